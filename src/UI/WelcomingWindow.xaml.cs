/*
 * The main window. It asks for the user type on the first run, finds the game and the profile
 * (from the command line, the default place or a file dialog), loads Features.xml, and holds the
 * tabs that edit the game's levels, goo balls, materials, islands and the profile. Each list holds
 * its own command bindings and a context menu item per command, so the keys the groups share act
 * on the focused list only.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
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
        /// <summary>
        /// Folder of the game executable, set by FindGame; every path to levels, balls, materials
        /// and islands is built from it.
        /// </summary>
        private string gameDirectory;
        /// <summary>
        /// Features.xml as loaded in WindowLoaded; if loading throws, it is left as loaded so far.
        /// </summary>
        private readonly XmlDocument features = new XmlDocument();
        /// <summary>
        /// Both lists start empty, so Reverse and Restore still run, with nothing to apply, when
        /// Features.xml fails to load. They hold both CheckBox and Reverse subfeatures, while the
        /// feature lists on screen show only the CheckBox ones.
        /// </summary>
        private List<Subfeature> levelFeatures = new List<Subfeature>(), ballFeatures = new List<Subfeature>();
        /// <summary>
        /// Every key/value item of the profile file in file order, not only the player profiles, so
        /// SaveProfile can write the whole file back.
        /// </summary>
        private List<ProfileItem> profileItems;
        /// <summary>
        /// The same collection that Materials shows, so added and removed materials appear at once
        /// and SaveMaterials writes exactly what is listed.
        /// </summary>
        private ObservableCollection<Material> materials;
        /// <summary>
        /// Only the island files among island1 to island5 that exist; LoadLevels takes level names
        /// from them.
        /// </summary>
        private List<Island> islands;

        public WelcomingWindow()
        {
            // The first choice is stored before the window builds its menus, so UserHelper's
            // values already reflect it.
            if (Settings.UserLevel == UserType.Undefined) new SelectUserTypeDialog().ShowDialog();
            // InitializeComponent must come before the Bind calls, because the named lists are
            // created from the XAML here.
            InitializeComponent();
            Title = GetProgram.Title;
            Icon = GetProgram.MainIcon;
            LanguageBox.SelectedIndex = 0;

            // The three Levels commands differ only in the subfeatures they pass to
            // Cheater.CheatLevel: those ticked in LevelFeatures, the Reverse subfeatures whose IDs
            // match the ticked ones, or whatever Cheater.RestoreSubfeatures derives from the
            // level's record. Here d is that record (cheated.xml), which Cheat loads separately
            // for each level.
            Bind(Levels, Commands.CheatLevels, "应用所选功能", (s, e) => Cheat<Level>(Levels, R.Level, LevelFolder, d => Selected(LevelFeatures), Cheater.CheatLevel));
            Bind(Levels, Commands.ReverseLevels, "撤销所选功能", (s, e) => Cheat<Level>(Levels, R.Level, LevelFolder, d => Reverse(LevelFeatures, levelFeatures), Cheater.CheatLevel));
            Bind(Levels, Commands.RestoreLevels, "还原全部修改", (s, e) => Cheat<Level>(Levels, R.Level, LevelFolder, d => Cheater.RestoreSubfeatures(d.DocumentElement, levelFeatures), Cheater.CheatLevel));
            Bind(Levels, Commands.ExecuteLevel, "运行关卡", ExecuteLevel);
            Bind(Levels, Commands.LevelsProperties, R.Properties, (s, e) => ShowProperties<Level>(Levels, R.Level, LevelFolder));
            // Copies the names in the language currently shown, one line per selected level.
            Bind(Levels, Commands.CopyLevels, "复制", (s, e) => Clipboard.SetText(string.Join(Environment.NewLine, Levels.SelectedItems.Cast<Level>().Select(l => l.Show))));
            Bind(Levels, Commands.SortLevels, "排序", SortLevels);

            // Mirrors the Levels commands for goo balls, using each ball's folder and
            // Cheater.CheatBall.
            Bind(Balls, Commands.CheatBalls, "应用所选功能", (s, e) => Cheat<GooBall>(Balls, R.Ball, BallFolder, d => Selected(BallFeatures), Cheater.CheatBall));
            Bind(Balls, Commands.ReverseBalls, "撤销所选功能", (s, e) => Cheat<GooBall>(Balls, R.Ball, BallFolder, d => Reverse(BallFeatures, ballFeatures), Cheater.CheatBall));
            Bind(Balls, Commands.RestoreBalls, "还原全部修改", (s, e) => Cheat<GooBall>(Balls, R.Ball, BallFolder, d => Cheater.RestoreSubfeatures(d.DocumentElement, ballFeatures), Cheater.CheatBall));
            Bind(Balls, Commands.BallsProperties, R.Properties, (s, e) => ShowProperties<GooBall>(Balls, R.Ball, BallFolder));
            // Copies the ball folder names, one per line.
            Bind(Balls, Commands.CopyBalls, "复制", (s, e) => Clipboard.SetText(string.Join(Environment.NewLine, Balls.SelectedItems.Cast<GooBall>().Select(b => b.Name))));
            Bind(Balls, Commands.ChangeThumbnailSize, "缩略图大小", ChangeThumbnailSize);

            // Writes the listed materials back to the game's materials file; until then, edits
            // live only in memory.
            Bind(Materials, Commands.SaveMaterials, "保存", (s, e) => Save(() => Material.Save(Path.Combine(gameDirectory, R.MaterialsPath), materials)));
            // Each material edit changes only the objects in memory; nothing is written until
            // SaveMaterials runs.
            BindEdit<Material>(Materials, Commands.EditMaterialID, "ID", EnterType.String, m => m.ID, (m, v) => m.ID = v);
            BindEdit<Material>(Materials, Commands.EditMaterialFriction, "摩擦力", EnterType.Double, m => m.Friction, (m, v) => m.Friction = Convert.ToDouble(v));
            BindEdit<Material>(Materials, Commands.EditMaterialBounce, "弹力", EnterType.Double, m => m.Bounce, (m, v) => m.Bounce = Convert.ToDouble(v));
            BindEdit<Material>(Materials, Commands.EditMaterialMinBounceVel, "最小弹跳速度", EnterType.Double, m => m.MinimumBounceVelocity, (m, v) => m.MinimumBounceVelocity = Convert.ToDouble(v));
            BindEdit<Material>(Materials, Commands.EditMaterialStickiness, "粘性", EnterType.Double, m => m.Stickiness, (m, v) => m.Stickiness = Convert.ToDouble(v));
            Bind(Materials, Commands.AddMaterial, "添加材质", (s, e) => materials.Add(new Material()));
            Bind(Materials, Commands.RemoveMaterial, "删除材质", (s, e) => Remove(Materials, materials));

            // Saves the island currently chosen in IslandBox, which is also the island whose
            // levels IslandLevels edits.
            Bind(IslandLevels, Commands.SaveCurrentIsland, "保存当前岛屿", (s, e) => Save(((Island)IslandBox.SelectedItem).Save));
            Bind(IslandLevels, Commands.SaveIslands, "保存全部岛屿", (s, e) => Save(() => islands.ForEach(i => i.Save())));
            BindEdit<IslandLevel>(IslandLevels, Commands.EditIslandLevelID, "ID", EnterType.String, l => l.ID, (l, v) => l.ID = v);
            BindEdit<IslandLevel>(IslandLevels, Commands.EditIslandLevelName, "名称", EnterType.String, l => l.Name, (l, v) => l.Name = v);
            BindEdit<IslandLevel>(IslandLevels, Commands.EditIslandLevelText, "说明", EnterType.String, l => l.Text, (l, v) => l.Text = v);
            BindEdit<IslandLevel>(IslandLevels, Commands.EditIslandLevelOCD, "OCD", EnterType.String, l => l.OCD, (l, v) => l.OCD = v);
            BindEdit<IslandLevel>(IslandLevels, Commands.EditIslandLevelDepends, "前置关卡", EnterType.String, l => l.Depends, (l, v) => l.Depends = v);
            BindEdit<IslandLevel>(IslandLevels, Commands.EditIslandLevelCutscene, "过场动画", EnterType.String, l => l.Cutscene, (l, v) => l.Cutscene = v);
            BindEdit<IslandLevel>(IslandLevels, Commands.EditIslandLevelOnComplete, "完成后", EnterType.String, l => l.OnComplete, (l, v) => l.OnComplete = v);
            // Any value other than R.True, including a missing (null) one, becomes R.True, and
            // R.True becomes R.False. After a toggle, the attribute is therefore always present
            // and written.
            Bind(IslandLevels, Commands.EditIslandLevelSkipEndOfLevelSequence, "切换跳过结束动画", (s, e) =>
                {
                    foreach (var level in IslandLevels.SelectedItems.Cast<IslandLevel>())
                        level.SkipEndOfLevelSequence = level.SkipEndOfLevelSequence == R.True ? R.False : R.True;
                });
            // Adds the new level to the island selected in IslandBox; it has only the ID
            // "Unnamed".
            Bind(IslandLevels, Commands.AddIslandLevel, "添加关卡", (s, e) => ((Island)IslandBox.SelectedItem).Levels.Add(new IslandLevel()));
            Bind(IslandLevels, Commands.RemoveIslandLevel, "删除关卡", (s, e) => Remove(IslandLevels, ((Island)IslandBox.SelectedItem).Levels));

            BindEdit<PlayedLevel>(PlayedLevels, Commands.EditLevelID, "关卡ID", EnterType.String, l => l.LevelID, (l, v) => l.LevelID = v);
            BindEdit<PlayedLevel>(PlayedLevels, Commands.EditMostGoos, "最多取得收集球数", EnterType.Int32, l => l.MostGoos, (l, v) => l.MostGoos = Convert.ToInt32(v));
            BindEdit<PlayedLevel>(PlayedLevels, Commands.EditFewestMoves, "最快胜利移动数", EnterType.Int32, l => l.FewestMoves, (l, v) => l.FewestMoves = Convert.ToInt32(v));
            BindEdit<PlayedLevel>(PlayedLevels, Commands.EditLeastSeconds, "最快胜利时间", EnterType.Int32, l => l.LeastSeconds, (l, v) => l.LeastSeconds = Convert.ToInt32(v));
            // Marks the selected levels as skipped; the profile's Value getter then writes them in
            // the skipped group instead of the played one.
            Bind(PlayedLevels, Commands.SkipLevels, "跳过关卡", (s, e) => { foreach (var level in PlayedLevels.SelectedItems.Cast<PlayedLevel>()) level.Skipped = true; });
            Bind(PlayedLevels, Commands.AddPlayedLevel, "添加关卡", (s, e) => CurrentProfile.PlayedLevels.Add(new PlayedLevel("Unnamed", 0, 9999, 9999)));
            Bind(PlayedLevels, Commands.RemovePlayedLevel, "删除关卡", (s, e) => Remove(PlayedLevels, CurrentProfile.PlayedLevels));

            // BindEdit filters the selection with OfType, so ball commands ignore selected strands
            // and strand commands ignore balls. If nothing of the right type is selected, the
            // command does nothing.
            BindEdit<WorldOfGooCorporationBall>(Tower, Commands.EditCoordinateX, "横坐标", EnterType.Double, b => b.CoordinateX, (b, v) => b.CoordinateX = Convert.ToDouble(v));
            BindEdit<WorldOfGooCorporationBall>(Tower, Commands.EditCoordinateY, "纵坐标", EnterType.Double, b => b.CoordinateY, (b, v) => b.CoordinateY = Convert.ToDouble(v));
            BindEdit<WorldOfGooCorporationBall>(Tower, Commands.EditVelocityX, "横向速度", EnterType.Double, b => b.VelocityX, (b, v) => b.VelocityX = Convert.ToDouble(v));
            BindEdit<WorldOfGooCorporationBall>(Tower, Commands.EditVelocityY, "纵向速度", EnterType.Double, b => b.VelocityY, (b, v) => b.VelocityY = Convert.ToDouble(v));
            BindEdit<WorldOfGooCorporationStrand>(Tower, Commands.EditStartPoint, "起始粘粘球编号", EnterType.Int32, t => t.StartPoint, (t, v) => t.StartPoint = Convert.ToInt32(v));
            BindEdit<WorldOfGooCorporationStrand>(Tower, Commands.EditEndPoint, "结束粘粘球编号", EnterType.Int32, t => t.EndPoint, (t, v) => t.EndPoint = Convert.ToInt32(v));
            BindEdit<WorldOfGooCorporationStrand>(Tower, Commands.EditSpringConstant, "弹力常数", EnterType.Double, t => t.SpringConstant, (t, v) => t.SpringConstant = Convert.ToDouble(v));
            BindEdit<WorldOfGooCorporationStrand>(Tower, Commands.EditNaturalLength, "自然长度", EnterType.Double, t => t.NaturalLength, (t, v) => t.NaturalLength = Convert.ToDouble(v));
            Bind(Tower, Commands.EditIsBall, "切换是否由连接产生", (s, e) =>
                {
                    foreach (var strand in Tower.SelectedItems.OfType<WorldOfGooCorporationStrand>()) strand.IsBall = !strand.IsBall;
                });
            // Balls come before strands in the tower, so a new ball goes after the last ball.
            Bind(Tower, Commands.AddWorldOfGooCorporationBall, "添加粘粘球", (s, e) =>
                 CurrentProfile.Tower.Insert(CurrentProfile.Tower.Count(d => d is WorldOfGooCorporationBall), new WorldOfGooCorporationBall()));
            // Strands are appended at the end, after all balls, which keeps balls first. For
            // example, with 3 balls and 2 strands, a new ball goes in at index 3 and a new strand
            // at index 5.
            Bind(Tower, Commands.AddWorldOfGooCorporationStrand, "添加粘粘架", (s, e) => CurrentProfile.Tower.Add(new WorldOfGooCorporationStrand()));
            // Removes from the selected profile's tower; the selection is copied first inside
            // Remove.
            Bind(Tower, Commands.RemoveWorldOfGooCorporationData, "删除", (s, e) => Remove(Tower, CurrentProfile.Tower));
        }

        /// <summary>
        /// ProfileBox holds only PlayerProfile items (see WindowLoaded), so the cast matches
        /// whatever is selected.
        /// </summary>
        private PlayerProfile CurrentProfile { get { return (PlayerProfile)ProfileBox.SelectedItem; } }

        /// <summary>
        /// Loading order matters: the game folder and profile come first, then Features.xml, then
        /// the islands, which LoadLevels reads names from, then balls, materials and profiles. Tabs
        /// are enabled only at the end.
        /// </summary>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            // Thanks to short-circuiting, the profile is looked for only once the game is found;
            // cancelling either dialog closes the window.
            if (!FindGame() || !FindProfile())
            {
                Close();
                return;
            }
            // A Features.xml error is reported, but loading goes on with whatever subfeature lists
            // were filled before the error.
            try
            {
                features.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Features.xml"));
                levelFeatures = Subfeature.Load(features, "Levels");
                ballFeatures = Subfeature.Load(features, "Balls");
            }
            catch (Exception exc)
            {
                Dialogs.Error(this, R.FeaturesParseError, exc);
            }
            // Only CheckBox subfeatures can be ticked; their Reverse partners are found later by
            // ID in Reverse.
            LevelFeatures.ItemsSource = levelFeatures.Where(f => f.Type == FeatureType.CheckBox).ToList();
            BallFeatures.ItemsSource = ballFeatures.Where(f => f.Type == FeatureType.CheckBox).ToList();

            // Checks island1 to island5 and keeps only the files that exist. If island4 is
            // missing, for example, the list holds islands 1, 2, 3 and 5.
            islands = Enumerable.Range(1, 5).Where(n => File.Exists(Path.Combine(gameDirectory, string.Format("res/islands/island{0}.xml.bin", n))))
                                .Select(n => new Island(gameDirectory, n)).ToList();
            IslandBox.ItemsSource = islands;
            // Picks the first island; with an empty list, nothing ends up selected.
            IslandBox.SelectedIndex = 0;
            LoadLevels();
            // Only ball folders that contain a balls file become GooBalls, and each ball's image
            // is looked up now, at startup.
            Balls.ItemsSource = Directory.GetDirectories(Path.Combine(gameDirectory, R.BallsPath)).Select(Path.GetFileName)
                                         .Where(n => File.Exists(Path.Combine(gameDirectory, string.Format(R.BallBallsPath, n)))).Select(LoadBall).ToList();
            Materials.ItemsSource = materials = Material.Load(Path.Combine(gameDirectory, R.MaterialsPath));
            // Only player profiles appear in the box; the other items stay in profileItems and are
            // still saved.
            ProfileBox.ItemsSource = profileItems.OfType<PlayerProfile>().ToList();
            ProfileBox.SelectedIndex = 0;

            Tabs.IsEnabled = true;
            // Logs the time from App.StartupTime to the point where the window is ready.
            Log.Performance.Write("启动完毕，" + string.Format(R.TimeUsed, (DateTime.Now - App.StartupTime).TotalSeconds));
        }

        /// <summary>
        /// 查找游戏主程序，它所在的文件夹中须有关卡文件夹；用户取消时返回 false。
        /// </summary>
        private bool FindGame()
        {
            var path = App.GamePath;
            // Repeats until the path is an existing file whose folder contains the levels folder.
            // The error message is shown only for a bad path, not when no path was given at all.
            while (path == null || !File.Exists(path) || !Directory.Exists(Path.Combine(Path.GetDirectoryName(path), R.LevelsPath)))
            {
                if (path != null) Dialogs.Error(this, R.PathError);
                var dialog = new OpenFileDialog { Title = R.OpenGameTitle, Filter = R.OpenGameFilter };
                if (dialog.ShowDialog(this) != true) return false;
                path = dialog.FileName;
            }
            // Stored so that ExecuteLevel can start the same executable later.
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
            // A path from the command line is used even if the file is missing; reading it then
            // fails in the catch below, and the user is asked again.
            if (path == null && File.Exists(defaultPath)) path = defaultPath;
            while (true)
            {
                if (path == null)
                {
                    var dialog = new OpenFileDialog { Title = R.OpenProfileTitle, Filter = R.ProfileFilter };
                    if (dialog.ShowDialog(this) != true) return false;
                    path = dialog.FileName;
                }
                // App.ProfilePath is set only after a successful read. On failure the error is
                // shown and path is cleared, so the next pass opens the file dialog.
                try
                {
                    profileItems = PlayerProfile.ReadFile(path);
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

        /// <summary>
        /// 读取关卡列表，名称来自岛屿文件中的名称ID和 text.xml.bin 中的各语言文本。
        /// </summary>
        private void LoadLevels()
        {
            var text = new XmlDocument();
            text.LoadXml(BinaryFile.Read(Path.Combine(gameDirectory, R.TextPath), true));
            // A level ID can appear on more than one island; grouping keeps the name ID from the
            // first island in the list. Levels without an id or name are skipped.
            var names = islands.SelectMany(i => i.Levels).Where(l => l.ID != null && l.Name != null).GroupBy(l => l.ID).ToDictionary(g => g.Key, g => g.First().Name);
            Levels.ItemsSource = Directory.GetDirectories(Path.Combine(gameDirectory, R.LevelsPath)).Select(Path.GetFileName).Select(id =>
                {
                    string name;
                    // Level folders with no island entry, or whose name ID has no string in the
                    // text file, get a Level made from the ID alone.
                    var node = names.TryGetValue(id, out name) ? text.SelectSingleNode("strings/string[@id='" + name + "']") : null;
                    if (node == null) return new Level(id);
                    return new Level(id, R.GetAttribute(node, "text", true), R.GetAttribute(node, "cn", true), R.GetAttribute(node, "de", true),
                                     R.GetAttribute(node, "en", true), R.GetAttribute(node, "es", true), R.GetAttribute(node, "fr", true),
                                     R.GetAttribute(node, "it", true), R.GetAttribute(node, "nl", true));
                }).ToList();
        }

        /// <summary>
        /// 粘粘球的图片是 resources.xml.bin 中第一个存在对应 .png 文件的 Image。
        /// </summary>
        private GooBall LoadBall(string name)
        {
            // A ball with no resources file gets no image.
            var path = Path.Combine(gameDirectory, string.Format(R.BallResourcesPath, name));
            if (!File.Exists(path)) return new GooBall(name, null);
            var resources = new XmlDocument();
            resources.LoadXml(BinaryFile.Read(path, true));
            // //Image matches Image elements at any depth. Each path attribute plus ".png" is
            // resolved against the game folder, and the first file that exists wins; if none
            // exists, the image is null.
            return new GooBall(name, resources.SelectNodes("//Image").Cast<XmlNode>()
                                              .Select(n => Path.Combine(gameDirectory, R.GetAttribute(n, "path") + ".png")).FirstOrDefault(File.Exists));
        }

        /// <summary>
        /// Each level's folder is also where its cheated.xml record lives.
        /// </summary>
        private string LevelFolder(Level level) { return Path.Combine(gameDirectory, R.LevelsPath, level.ID); }

        private string BallFolder(GooBall ball) { return Path.Combine(gameDirectory, R.BallsPath, ball.Name); }

        /// <summary>
        /// Returns a lazy sequence; it is read only when Cheat calls ToList for each item.
        /// </summary>
        private static IEnumerable<Subfeature> Selected(ListBox featureList) { return featureList.SelectedItems.Cast<Subfeature>(); }

        /// <summary>
        /// 所选功能的 Reverse 子功能。
        /// </summary>
        private static IEnumerable<Subfeature> Reverse(ListBox featureList, IEnumerable<Subfeature> all)
        {
            // If a feature with ID X is ticked, every subfeature of type Reverse whose ID is X is
            // returned. The IDs are read once, but the filter over all runs lazily.
            var ids = Selected(featureList).Select(f => f.ID).ToList();
            return all.Where(f => f.Type == FeatureType.Reverse && ids.Contains(f.ID));
        }

        /// <summary>
        /// 在列表上绑定命令，并在列表的右键菜单中加入它的菜单项。
        /// </summary>
        private static void Bind(ListBox list, RoutedCommand command, string header, ExecutedRoutedEventHandler executed)
        {
            // Bindings live on each list, so a command runs only when routed from that list (by
            // focus or by its own context menu). The menu is created on the first Bind, and items
            // appear in the order Bind is called.
            list.CommandBindings.Add(new CommandBinding(command, executed));
            if (list.ContextMenu == null) list.ContextMenu = new ContextMenu();
            list.ContextMenu.Items.Add(new MenuItem { Command = command, Header = header });
        }

        /// <summary>
        /// 绑定一个编辑命令：以第一个选中项的值打开输入框，将输入的值赋给所有选中项。
        /// </summary>
        private void BindEdit<T>(ListBox list, RoutedCommand command, string name, EnterType type, Func<T, object> get, Action<T, string> set)
        {
            // With three materials selected, for example, the dialog starts with the first one's
            // Friction; entering 0.5 sets all three. A null value from the getter shows as empty
            // text, and a null from Input leaves every item unchanged.
            Bind(list, command, "编辑" + name, (s, e) =>
                {
                    var items = list.SelectedItems.OfType<T>().ToList();
                    if (items.Count == 0) return;
                    var value = new EnterDialog("请输入" + name + "：（按回车键确定）") { Owner = this }.Input(Convert.ToString(get(items[0])), type);
                    if (value == null) return;
                    foreach (var item in items) set(item, value);
                });
        }

        private static void Remove<T>(ListBox list, ICollection<T> collection)
        {
            // The selection is copied first, because removing items from the bound collection
            // changes SelectedItems while it is being read.
            foreach (var item in list.SelectedItems.Cast<T>().ToList()) collection.Remove(item);
        }

        /// <summary>
        /// The finish message appears only if save returns without throwing.
        /// </summary>
        private void Save(Action save)
        {
            save();
            Dialogs.Finish(this, "保存完毕。");
        }

        /// <summary>
        /// 用 Cheater 修改列表中选中的每一项，记录用时，然后询问是否查看详细资料。
        /// </summary>
        /// <param name="subfeaturesOf">由该项的修改记录得出要执行的子功能。</param>
        private void Cheat<T>(ListBox list, string kind, Func<T, string> folderOf, Func<XmlDocument, IEnumerable<Subfeature>> subfeaturesOf,
                              Func<T, IEnumerable<Subfeature>, string, XmlDocument, XmlNode, string, StringBuilder, StringBuilder, bool> cheat)
        {
            // Each item loads its own record before its subfeatures are chosen, since Restore
            // derives them from that record. Warnings and errors pile up across all items, and
            // cheat returns whether the item changed.
            var items = list.SelectedItems.Cast<T>().ToList();
            var used = new HashSet<Subfeature>();
            StringBuilder warning = new StringBuilder(), error = new StringBuilder();
            var changed = 0;
            var watch = Stopwatch.StartNew();
            foreach (var item in items)
            {
                var docPath = Path.Combine(folderOf(item), "cheated.xml");
                var doc = Cheater.LoadRecord(docPath);
                var subfeatures = subfeaturesOf(doc).ToList();
                // Counts distinct subfeatures across all items for the log. For example, 2 levels
                // with the same 3 subfeatures log 3 subfeatures and 2 items.
                used.UnionWith(subfeatures);
                if (cheat(item, subfeatures, gameDirectory, doc, doc.DocumentElement, docPath, warning, error)) changed++;
            }
            var seconds = watch.Elapsed.TotalSeconds;
            Log.Performance.Write(string.Format(R.CheatLog, used.Count, items.Count, kind) + string.Format(R.TimeUsed, seconds));
            // Errors take precedence over warnings, and warnings over plain success, when choosing
            // the summary wording.
            var clause = string.Format(error.Length > 0 ? R.ChangeError : warning.Length > 0 ? R.ChangeWarning : R.ChangeSuccessfully, kind);
            // Details (item count, changed count, then the errors and warnings) are shown only if
            // the user answers yes.
            if (Dialogs.YesNoQuestion(this, R.ChangeFinishInstruction, string.Format(R.ChangeFinishText, seconds, clause)))
                Dialogs.Information(this, string.Format(R.ChangeDetails, kind, items.Count, changed),
                                    R.ErrorStart + error + R.WarningStart + warning, R.Details);
        }

        /// <summary>
        /// 显示选中各项的修改记录。
        /// </summary>
        private void ShowProperties<T>(ListBox list, string kind, Func<T, string> folderOf)
        {
            var text = new StringBuilder();
            // For each selected item, writes a header with its folder name, then the ID and
            // ChangedTime of every Feature in its record.
            foreach (var item in list.SelectedItems.Cast<T>())
            {
                text.AppendFormat(R.EditDetails, kind, Path.GetFileName(folderOf(item)));
                foreach (XmlElement node in Cheater.LoadRecord(Path.Combine(folderOf(item), "cheated.xml")).DocumentElement.SelectNodes("Feature"))
                    text.AppendFormat(R.FeatureEditDetails, node.GetAttribute("ID"), node.GetAttribute("ChangedTime"));
            }
            Dialogs.Information(this, R.Properties, text.ToString(), R.Properties);
        }

        private void LanguageChanged(object sender, SelectionChangedEventArgs e)
        {
            // Level.CurrentShow is shared by all levels, so Refresh is needed for the list to read
            // each Show again.
            Level.CurrentShow = (string)((ComboBoxItem)LanguageBox.SelectedItem).Tag;
            Levels.Items.Refresh();
        }

        private void SortLevels(object sender, ExecutedRoutedEventArgs e)
        {
            // Replaces the source with a new list sorted by the names in the current language;
            // changing the language later keeps this order.
            Levels.ItemsSource = Levels.Items.Cast<Level>().OrderBy(l => l.Show).ToList();
            Dialogs.Finish(this, R.SortSuccessfully);
        }

        private void ExecuteLevel(object sender, ExecutedRoutedEventArgs e)
        {
            // Only the first selected level runs; its ID is passed to the game as the argument,
            // with the game folder as working directory.
            var level = (Level)Levels.SelectedItem;
            if (level != null) Process.Start(new ProcessStartInfo(App.GamePath, level.ID) { WorkingDirectory = gameDirectory });
        }

        private void ChangeThumbnailSize(object sender, ExecutedRoutedEventArgs e)
        {
            // GooBall.MaxHeight is shared by all balls; Refresh redraws them at the new size.
            var value = new EnterDialog(R.EnterHeightTitle) { Owner = this }.Input(GooBall.MaxHeight.ToString(), EnterType.Double);
            if (value == null) return;
            GooBall.MaxHeight = Convert.ToDouble(value);
            Balls.Items.Refresh();
        }

        private void SaveProfile(object sender, RoutedEventArgs e)
        {
            // Suggests the current profile path and writes every item read at startup, not just
            // the selected profile.
            var dialog = new SaveFileDialog { Title = R.SaveProfileTitle, Filter = R.ProfileFilter, FileName = App.ProfilePath };
            if (dialog.ShowDialog(this) != true) return;
            Save(() => PlayerProfile.WriteFile(dialog.FileName, profileItems));
        }

        private void BackupProfile(object sender, RoutedEventArgs e) { new BackupProfileDialog { Owner = this }.ShowDialog(); }

        /// <summary>
        /// Starts a new instance of this program with the -selectbinfiles argument instead of
        /// opening anything in this window.
        /// </summary>
        private void EditBinFiles(object sender, RoutedEventArgs e) { Process.Start(GetProgram.FileName, "-selectbinfiles"); }

        private void SelectUserType(object sender, RoutedEventArgs e) { new SelectUserTypeDialog { Owner = this }.ShowDialog(); }

        private void About(object sender, RoutedEventArgs e) { new AboutWindow { Owner = this }.ShowDialog(); }
    }
}
