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
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources/Themes", Settings.ThemeFile + ".baml");
                if (File.Exists(path))
                {
                    using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        Resources = (ResourceDictionary) BamlReader.Load(stream);
                    return;
                }
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources/Themes", Settings.ThemeFile + ".xaml");
                if (!File.Exists(path)) return;
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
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
            // type holds the option still waiting for its value, createWindow is the -c choice
            // (null when absent), and edited records that a file edit or backup was started.
            var type = ArgumentType.Invalid;
            bool? createWindow = null;
            var edited = false;
            foreach (var arg in e.Args)
            {
                // An option only sets type; the next argument is taken as its value and type is
                // reset. For "-g game.exe -c 0", GamePath becomes game.exe and createWindow
                // becomes false.
                switch (type)
                {
                    case ArgumentType.Game:
                        GamePath = arg;
                        type = ArgumentType.Invalid;
                        continue;
                    case ArgumentType.Profile:
                        ProfilePath = arg;
                        type = ArgumentType.Invalid;
                        continue;
                    case ArgumentType.CreateWindow:
                        // Any value containing the digit 1 counts as true, so "1" and "10" both
                        // show the window.
                        createWindow = arg.Contains("1");
                        type = ArgumentType.Invalid;
                        continue;
                }
                // Options match by prefix after lowercasing and trimming leading space, so "-game"
                // also counts as -g.
                if (arg.ToLower().TrimStart().StartsWith("-g")) type = ArgumentType.Game;
                else if (arg.ToLower().TrimStart().StartsWith("-p")) type = ArgumentType.Profile;
                else if (arg.ToLower().TrimStart().StartsWith("-c")) type = ArgumentType.CreateWindow;
                else if (arg.ToLower().TrimStart().StartsWith("-selectbinfiles"))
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
                    foreach (var fileName in dialog.FileNames)
                    {
                        edited = true;
                        BinaryFile.Edit(fileName);
                    }
                }
                else if (arg.ToLower().TrimStart().StartsWith("-backupprofile"))
                {
                    edited = true;
                    new BackupProfileDialog().ShowDialog();
                }
                else if (File.Exists(arg))
                {
                    var path = arg;
                    // A shortcut is resolved first so its target is sorted by extension; any other
                    // existing file is opened for editing.
                    if (path.ToLower().EndsWith(".lnk")) path = R.GetShortcutTarget(path);
                    if (path.ToLower().EndsWith(".exe")) GamePath = path;
                    else if (path.ToLower().EndsWith(".dat")) ProfilePath = path;
                    else
                    {
                        edited = true;
                        BinaryFile.Edit(path, true);
                    }
                }
            }
            // Without -c, the window shows when a path was given or nothing was edited. With only
            // "-backupprofile", edited is set and no path exists, so createWindow is false and
            // Shutdown is called; with no arguments the welcome window opens.
            if (createWindow == null) createWindow = GamePath != null || ProfilePath != null || !edited;
            if (createWindow.Value)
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
