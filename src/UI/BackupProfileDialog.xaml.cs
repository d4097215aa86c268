/*
 * Shows the profile to back up (the one given on the command line, else the game's default
 * profile) and copies it beside itself with the backup extension, asking before it overwrites an
 * older backup.
 */
using System;
using System.IO;
using System.Windows;
using R = Dorvidex.WorldOfGoo.Cheat.SharedHelpers;

namespace Dorvidex.WorldOfGoo.Cheat.UI
{
    /// <summary>
    /// BackupProfileDialog.xaml 的交互逻辑
    /// </summary>
    public sealed partial class BackupProfileDialog
    {
        private readonly string path = App.ProfilePath ??
                                       Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), R.ProfilePath);

        public BackupProfileDialog()
        {
            InitializeComponent();
            PathText.Text = path;
        }

        private void Backup(object sender, RoutedEventArgs e)
        {
            var backupPath = path + R.BackupExtension;
            if (File.Exists(backupPath) && !Dialogs.OKCancelQuestion(this, R.OverwriteBackupInstruction, R.OverwriteBackupText)) return;
            File.Copy(path, backupPath, true);
            Dialogs.Finish(this, R.BackupSuccessfully);
            Close();
        }
    }
}
