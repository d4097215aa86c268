/*
 * The main window. It asks for the user type on the first run, finds the game and the profile
 * (from the command line, the default place or a file dialog), loads Features.xml, and holds the
 * tabs that edit the game's levels, goo balls, materials, islands and the profile.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Xml;
using Microsoft.Win32;
using Dorvidex.WorldOfGoo.Cheat.IO;
using R = Dorvidex.WorldOfGoo.Cheat.SharedHelpers;

namespace Dorvidex.WorldOfGoo.Cheat.UI
{
    /// <summary>
    /// WelcomingWindow.xaml 的交互逻辑
    /// </summary>
    public sealed partial class WelcomingWindow
    {
        private string gameDirectory;
        private readonly XmlDocument features = new XmlDocument();

        public WelcomingWindow()
        {
            // The first choice is stored before the window builds its menus, so UserHelper's
            // values already reflect it.
            if (Settings.UserLevel == UserType.Undefined) new SelectUserTypeDialog().ShowDialog();
            InitializeComponent();
            Title = GetProgram.Title;
            Icon = GetProgram.MainIcon;
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            if (!FindGame() || !FindProfile())
            {
                Close();
                return;
            }
            try
            {
                features.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Features.xml"));
            }
            catch (Exception exc)
            {
                Dialogs.Error(this, R.FeaturesParseError, exc);
            }
            Tabs.IsEnabled = true;
            Log.Performance.Write("启动完毕，" + string.Format(R.TimeUsed, (DateTime.Now - App.StartupTime).TotalSeconds));
        }

        /// <summary>
        /// 查找游戏主程序，它所在的文件夹中须有关卡文件夹；用户取消时返回 false。
        /// </summary>
        private bool FindGame()
        {
            var path = App.GamePath;
            while (path == null || !File.Exists(path) || !Directory.Exists(Path.Combine(Path.GetDirectoryName(path), R.LevelsPath)))
            {
                if (path != null) Dialogs.Error(this, R.PathError);
                var dialog = new OpenFileDialog { Title = R.OpenGameTitle, Filter = R.OpenGameFilter };
                if (dialog.ShowDialog(this) != true) return false;
                path = dialog.FileName;
            }
            App.GamePath = path;
            gameDirectory = Path.GetDirectoryName(path);
            return true;
        }

        /// <summary>
        /// 查找并读取存档；用户取消时返回 false。
        /// </summary>
        private bool FindProfile()
        {
            var path = App.ProfilePath;
            var defaultPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), R.ProfilePath);
            if (path == null && File.Exists(defaultPath)) path = defaultPath;
            while (true)
            {
                if (path == null)
                {
                    var dialog = new OpenFileDialog { Title = R.OpenProfileTitle, Filter = R.ProfileFilter };
                    if (dialog.ShowDialog(this) != true) return false;
                    path = dialog.FileName;
                }
                try
                {
                    BinaryFile.Read(path, false);
                    App.ProfilePath = path;
                    return true;
                }
                catch (Exception e)
                {
                    Dialogs.Error(this, R.ProfilePathError, e);
                    path = null;
                }
            }
        }

        private void BackupProfile(object sender, RoutedEventArgs e) { new BackupProfileDialog { Owner = this }.ShowDialog(); }

        private void EditBinFiles(object sender, RoutedEventArgs e) { Process.Start(GetProgram.FileName, "-selectbinfiles"); }

        private void SelectUserType(object sender, RoutedEventArgs e) { new SelectUserTypeDialog { Owner = this }.ShowDialog(); }

        private void About(object sender, RoutedEventArgs e) { new AboutWindow { Owner = this }.ShowDialog(); }
    }
}
