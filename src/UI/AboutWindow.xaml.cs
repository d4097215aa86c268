/*
 * Code-behind for the About dialog. It fills the title and credit text from GetProgram and closes
 * on OK. The support button and the logo image open web pages in the default browser, and repeated
 * rapid clicks on the BoneBall image trigger a hidden reaction.
 */
using System.Diagnostics;
using System.IO;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Dorvidex.WorldOfGoo.Cheat.UI {
    /// <summary>
    /// AboutWindow.xaml 的互動邏輯
    /// </summary>
    public sealed partial class AboutWindow {
        public AboutWindow()
        {
            InitializeComponent();

            Title = "关于 " + GetProgram.Title;
            // CompilationTime is formatted with the current culture's default date and time
            // pattern.
            Details.Text = string.Format("{0} 由 示例作者 于 {1} 制作。", GetProgram.Title, GetProgram.CompilationTime);
        }

        private void TechSupport(object sender, RoutedEventArgs e)
        {
            Process.Start("http://vendor.example/Product/Details.aspx?ID=54");
        }

        private void OK(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void EasterEgg(object sender, MouseButtonEventArgs e)
        {
            // ClickCount counts rapid successive clicks, so the fifth click and every later one in
            // the same burst appends the text again and replays the sound.
            if (e.ClickCount < 5) return;
            Messages.Text += "啊！";
            BoneBall.Visibility = Visibility.Hidden;
            // Play loads and plays on another thread, so the handler returns at once. The path is
            // resolved against the application base directory rather than the working directory.
            new SoundPlayer(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Resources/Death.wav")).Play();
        }

        private void VisitHomePage(object sender, MouseButtonEventArgs e)
        {
            Process.Start("http://vendor.example/");
        }
    }
}
