/*
 * Loads an optional theme, reads command-line arguments to set the game and profile paths or to
 * start file editing and profile backup, then either shows the welcome window or shuts down. The
 * paths and the dispatcher sit in static fields, and unhandled UI exceptions go to a fatal-error
 * dialog.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using Microsoft.Win32;
using Dorvidex.WorldOfGoo.Cheat.IO;
using Dorvidex.WorldOfGoo.Cheat.UI;
using R = Dorvidex.WorldOfGoo.Cheat.SharedHelpers;

namespace Dorvidex.WorldOfGoo.Cheat
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public sealed partial class App
    {
        public static string GamePath, ProfilePath;
        public static Dispatcher Dispatcher;
        public static DateTime StartupTime;

        static App()
        {
            StartupTime = DateTime.Now;
            Log.Initialize();
        }

        /// <summary>
        /// A compiled .baml theme named by Settings.ThemeFile wins over a .xaml one; if neither
        /// exists the resources stay as they were, and any load error sets them to null.
        /// </summary>
        public void RefreshResources()
        {
            try
            {
                var str = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources/Themes", Settings.ThemeFile + ".baml");
                if (File.Exists(str))
                {
                    using (var stream = new FileStream(str, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        Resources = (ResourceDictionary) BamlReader.Load(stream);
                    return;
                }
                str = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources/Themes", Settings.ThemeFile + ".xaml");
                if (!File.Exists(str)) return;
                using (var stream = new FileStream(str, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    Resources = (ResourceDictionary) XamlReader.Load(stream);
            }
            catch
            {
                Resources = null;
            }
        }

        private void ApplicationStartup(object sender, StartupEventArgs e)
        {
            RefreshResources();
            // Copies the instance dispatcher into the static field of the same name, reachable
            // without an App reference.
            Dispatcher = base.Dispatcher;
            // type holds the option still waiting for its value, result is the -c choice (null
            // when absent), and flag records that a file edit or backup was started.
            var type = ArgumentType.Invalid;
            bool? result = null;
            var flag = false;
            foreach (var str in e.Args)
            {
                // An option only sets type; the next argument is taken as its value and type is
                // reset. For "-g game.exe -c 0", GamePath becomes game.exe and result becomes
                // false.
                switch (type)
                {
                    case ArgumentType.Game:
                        GamePath = str;
                        type = ArgumentType.Invalid;
                        continue;
                    case ArgumentType.Profile:
                        ProfilePath = str;
                        type = ArgumentType.Invalid;
                        continue;
                    case ArgumentType.CreateWindow:
                        // Any value containing the digit 1 counts as true, so "1" and "10" both
                        // show the window.
                        result = str.Contains("1");
                        type = ArgumentType.Invalid;
                        continue;
                }
                // Options match by prefix after lowercasing and trimming leading space, so "-game"
                // also counts as -g.
                if (str.ToLower().TrimStart().StartsWith("-g")) type = ArgumentType.Game;
                else if (str.ToLower().TrimStart().StartsWith("-p")) type = ArgumentType.Profile;
                else if (str.ToLower().TrimStart().StartsWith("-c")) type = ArgumentType.CreateWindow;
                else if (str.ToLower().TrimStart().StartsWith("-selectbinfiles"))
                {
                    var dialog = new OpenFileDialog
                                     {
                                         Title = R.OpenBinFileTitle,
                                         Filter = R.OpenBinFileFilter,
                                         Multiselect = true
                                     };
                    if (dialog.ShowDialog() != true)
                    {
                        // Cancelling the file picker ends the app at once, skipping any remaining
                        // arguments.
                        Shutdown();
                        return;
                    }
                    foreach (var t in dialog.FileNames)
                    {
                        flag = true;
                        BinaryFile.Edit(t);
                    }
                }
                else if (str.ToLower().TrimStart().StartsWith("-backupprofile"))
                {
                    flag = true;
                    new BackupProfileDialog().ShowDialog();
                }
                else if (File.Exists(str))
                {
                    var s = str;
                    // A shortcut is resolved first so its target is sorted by extension; any other
                    // existing file is opened for editing.
                    if (s.ToLower().EndsWith(".lnk")) s = R.GetShortcutTarget(s);
                    if (s.ToLower().EndsWith(".exe")) GamePath = s;
                    else if (s.ToLower().EndsWith(".dat")) ProfilePath = s;
                    else
                    {
                        flag = true;
                        BinaryFile.Edit(s, true);
                    }
                }
            }
            // Without -c, the window shows when a path was given or nothing was edited. With only
            // "-backupprofile", flag is set and no path exists, so result is false and Shutdown is
            // called; with no arguments the welcome window opens.
            if (result == null) result = GamePath != null || ProfilePath != null || !flag;
            if (result.Value)
            {
                // The start-up backup dialog closes without ending the app; from the main window on,
                // closing the last window ends it.
                ShutdownMode = ShutdownMode.OnLastWindowClose;
                MainWindow = new WelcomingWindow();
                MainWindow.Show();
            }
            else Shutdown();
        }

        private void ErrorOccurred(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled stops WPF from ending the process; thread aborts are
            // ignored, and the app keeps running when Dialogs.Fatal returns true, otherwise it
            // exits with code -1.
            e.Handled = true;
            if (e.Exception is System.Threading.ThreadAbortException) return;
            if (Dialogs.Fatal(e.Exception)) return;
            Shutdown(-1);
        }

        private void ApplicationExit(object sender, ExitEventArgs e) { Log.Performance.Dispose(); }

        enum ArgumentType
        {
            Invalid, Game, Profile, CreateWindow
        }
    }
}
