/*
 * Modal prompt returning one line of text checked against an EnterType: free text, a whole number,
 * a decimal number or an existing folder. Input sets the type and starting text, shows the window
 * and returns the text only if Accept found it valid. CheckValid marks a bad entry with a red
 * border and a tooltip, both when the box loses focus and when accepting.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using R = Dorvidex.WorldOfGoo.Cheat.SharedHelpers;

namespace Dorvidex.WorldOfGoo.Cheat.UI
{
    /// <summary>
    /// EnterDialog.xaml 的交互逻辑
    /// </summary>
    public sealed partial class EnterDialog
    {
        /// <summary>
        /// Border brush from the XAML, kept so a corrected entry returns to its normal look.
        /// </summary>
        private readonly Brush defaultBrush;
        private bool accepted;
        private EnterType type;

        public EnterDialog(string title)
        {
            InitializeComponent();
            Title = title;
            defaultBrush = EnterBox.BorderBrush;
        }

        /// <summary>
        /// Returns null when the window closes through Cancel, Escape or the title bar, because
        /// accepted is reset here and only Accept sets it.
        /// </summary>
        internal string Input(string defaultValue, EnterType enterType = EnterType.String)
        {
            accepted = false;
            type = enterType;
            EnterBox.Text = defaultValue;
            EnterBox.SelectAll();
            EnterBox.Focus();
            BrowseButton.Visibility = enterType == EnterType.Directory ? Visibility.Visible : Visibility.Collapsed;
            ShowDialog();
            return accepted ? EnterBox.Text : null;
        }

        private void Load(object sender, RoutedEventArgs e)
        {
            // Locks the height to the measured content height while the width stays resizable.
            MaxHeight = MinHeight = ActualHeight;
        }

        private void Accept(object sender, RoutedEventArgs e)
        {
            // Runs the visual check first so a rejected entry shows why the dialog stays open.
            CheckValid(sender, e);
            if (!IsValid()) return;
            accepted = true;
            Close();
        }
        private void Cancel(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private bool IsValid()
        {
            switch (type)
            {
                case EnterType.String:
                    return true;
                case EnterType.Int32:
                    int i;
                    return Int32.TryParse(EnterBox.Text, out i);
                case EnterType.Double:
                    double d;
                    return Double.TryParse(EnterBox.Text, out d);
                case EnterType.Directory:
                    return Directory.Exists(EnterBox.Text);
                default:
                    return false;
            }
        }

        private void CheckValid(object sender, RoutedEventArgs e)
        {
            try
            {
                // Parse throws on bad input, and the catch turns that into the red border and
                // tooltip; String input never throws, so its border is always restored.
                if (type == EnterType.Int32) int.Parse(EnterBox.Text);
                if (type == EnterType.Double) double.Parse(EnterBox.Text);
                if (type == EnterType.Directory && !Directory.Exists(EnterBox.Text)) throw new Exception("指定的文件夹不存在！");
                EnterBox.BorderBrush = defaultBrush;
                EnterBox.ToolTip = null;
            }
            catch (Exception exc)
            {
                EnterBox.BorderBrush = new SolidColorBrush(Colors.Red);
                EnterBox.ToolTip = new ToolTip {Content = R.GetMessage(exc)};
            }
        }

        private void Browse(object sender, RoutedEventArgs e)
        {
            if (type != EnterType.Directory) return;
            var dialog = new System.Windows.Forms.FolderBrowserDialog {Description = Title};
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) EnterBox.Text = dialog.SelectedPath;
        }
    }
}
