/*
 * Declares the editor's keyboard commands as shared RoutedCommand instances, each carrying its
 * default key gesture, so that menus and command bindings can refer to one object per action. The
 * commands fall into groups for level lists, creature lists, materials, islands and their levels,
 * level progress records, and WorldOfGooCorporation coordinate, velocity and spring fields. Within
 * a group, Ctrl plus a top-row digit picks the field to edit, the Add… commands take Ctrl+N and
 * the Remove… commands take Delete. Groups reuse the same keys freely, so which command a key
 * press runs is decided by where each command is bound.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Dorvidex.WorldOfGoo.Cheat.UI
{
    /// <summary>
    /// All fields are static readonly and are built once by the type initializer on first use of
    /// the class; if any KeyGesture here were invalid, that first use would fail with a
    /// TypeInitializationException and no command would exist. Every letter key is paired with Ctrl
    /// because WPF's KeyGesture rejects a bare letter key, while Return and Delete are accepted
    /// alone.
    /// </summary>
    internal static class Commands
    {
        /// <summary>
        /// In WPF a gesture stored on a RoutedCommand only fires that command where a
        /// CommandBinding for it is reached from the focused element, so Ctrl+D here and on
        /// CheatBalls can coexist, kept apart by where each command is bound.
        /// </summary>
        public static readonly RoutedCommand CheatLevels = new RoutedCommand("CheatLevels", typeof(MenuItem),
                                                                               new InputGestureCollection { new KeyGesture(Key.D, ModifierKeys.Control) });
        /// <summary>
        /// Ctrl+Z and Ctrl+R are likewise shared with ReverseBalls and RestoreBalls; the level and
        /// creature groups give matching names the same keys: D, Z, R, C and Alt+Return.
        /// </summary>
        public static readonly RoutedCommand ReverseLevels = new RoutedCommand("ReverseLevels", typeof(MenuItem),
                                                                               new InputGestureCollection { new KeyGesture(Key.Z, ModifierKeys.Control) });
        public static readonly RoutedCommand RestoreLevels = new RoutedCommand("RestoreLevels", typeof(MenuItem),
                                                                               new InputGestureCollection { new KeyGesture(Key.R, ModifierKeys.Control) });
        /// <summary>
        /// Return carries no modifier, and KeyGesture matching compares modifiers exactly, so
        /// Alt+Return reaches LevelsProperties without also running ExecuteLevel, and Return with
        /// Ctrl or Shift held matches neither.
        /// </summary>
        public static readonly RoutedCommand ExecuteLevel = new RoutedCommand("ExecuteLevel", typeof(MenuItem),
                                                                              new InputGestureCollection { new KeyGesture(Key.Return) });
        public static readonly RoutedCommand LevelsProperties = new RoutedCommand("LevelsProperties", typeof(MenuItem),
                                                                               new InputGestureCollection { new KeyGesture(Key.Return, ModifierKeys.Alt) });
        public static readonly RoutedCommand CopyLevels = new RoutedCommand("CopyLevels", typeof(MenuItem),
                                                                               new InputGestureCollection { new KeyGesture(Key.C, ModifierKeys.Control) });
        /// <summary>
        /// Ctrl+S also appears on SaveMaterials and SaveCurrentIsland, so three different actions
        /// share it and are told apart only by their bindings.
        /// </summary>
        public static readonly RoutedCommand SortLevels = new RoutedCommand("SortLevels", typeof(MenuItem),
                                                                               new InputGestureCollection { new KeyGesture(Key.S, ModifierKeys.Control) });
        /// <summary>
        /// The creature-list group repeats the level group's gestures but has no execute or sort
        /// command; its properties and copy commands follow with Alt+Return and Ctrl+C.
        /// </summary>
        public static readonly RoutedCommand CheatBalls = new RoutedCommand("CheatBalls", typeof(MenuItem),
                                                                               new InputGestureCollection { new KeyGesture(Key.D, ModifierKeys.Control) });
        public static readonly RoutedCommand ReverseBalls = new RoutedCommand("ReverseBalls", typeof(MenuItem),
                                                                               new InputGestureCollection { new KeyGesture(Key.Z, ModifierKeys.Control) });
        public static readonly RoutedCommand RestoreBalls = new RoutedCommand("RestoreBalls", typeof(MenuItem),
                                                                               new InputGestureCollection { new KeyGesture(Key.R, ModifierKeys.Control) });
        public static readonly RoutedCommand BallsProperties = new RoutedCommand("BallsProperties", typeof(MenuItem),
                                                                               new InputGestureCollection { new KeyGesture(Key.Return, ModifierKeys.Alt) });
        public static readonly RoutedCommand CopyBalls = new RoutedCommand("CopyBalls", typeof(MenuItem),
                                                                              new InputGestureCollection { new KeyGesture(Key.C, ModifierKeys.Control) });
        /// <summary>
        /// Ctrl+T is used by no other command here, so it never competes with another gesture
        /// wherever its binding is reachable.
        /// </summary>
        public static readonly RoutedCommand ChangeThumbnailSize = new RoutedCommand("ChangeThumbnailSize", typeof(MenuItem),
                                                                              new InputGestureCollection { new KeyGesture(Key.T, ModifierKeys.Control) });
        /// <summary>
        /// SaveMaterials takes Ctrl+S, and Ctrl+1 to Ctrl+5 below follow the order ID, friction,
        /// bounce, minimum bounce velocity, stickiness, the same order in which Material takes its
        /// constructor arguments and writes its attributes.
        /// </summary>
        public static readonly RoutedCommand SaveMaterials = new RoutedCommand("SaveMaterials", typeof(MenuItem),
                                                                               new InputGestureCollection { new KeyGesture(Key.S, ModifierKeys.Control) });
        /// <summary>
        /// Key.D1 to Key.D9 are the digit keys on the main keyboard row; the numeric keypad sends
        /// Key.NumPad1 and so on, which none of these gestures match.
        /// </summary>
        public static readonly RoutedCommand EditMaterialID = new RoutedCommand("EditMaterialID", typeof(MenuItem),
                                                                                new InputGestureCollection { new KeyGesture(Key.D1, ModifierKeys.Control) });
        public static readonly RoutedCommand EditMaterialFriction = new RoutedCommand("EditMaterialFriction", typeof(MenuItem),
                                                                                      new InputGestureCollection { new KeyGesture(Key.D2, ModifierKeys.Control) });
        public static readonly RoutedCommand EditMaterialBounce = new RoutedCommand("EditMaterialBounce", typeof(MenuItem),
                                                                                      new InputGestureCollection { new KeyGesture(Key.D3, ModifierKeys.Control) });
        public static readonly RoutedCommand EditMaterialMinBounceVel = new RoutedCommand("EditMaterialMinBounceVel", typeof(MenuItem),
                                                                                      new InputGestureCollection { new KeyGesture(Key.D4, ModifierKeys.Control) });
        public static readonly RoutedCommand EditMaterialStickiness = new RoutedCommand("EditMaterialStickiness", typeof(MenuItem),
                                                                                         new InputGestureCollection { new KeyGesture(Key.D5, ModifierKeys.Control) });
        /// <summary>
        /// Ctrl+N for adding and an unmodified Delete for removing repeat in the island-level,
        /// played-level and WorldOfGooCorporation groups, and each of those pairs is told apart
        /// only by where it is bound.
        /// </summary>
        public static readonly RoutedCommand AddMaterial = new RoutedCommand("AddMaterial", typeof(MenuItem),
                                                                              new InputGestureCollection { new KeyGesture(Key.N, ModifierKeys.Control) });
        public static readonly RoutedCommand RemoveMaterial = new RoutedCommand("RemoveMaterial", typeof(MenuItem),
                                                                                  new InputGestureCollection { new KeyGesture(Key.Delete) });
        /// <summary>
        /// SaveCurrentIsland uses Ctrl+S and SaveIslands uses Ctrl+Alt+S; because modifiers must
        /// match exactly, pressing Ctrl+Alt+S does not also trigger the Ctrl+S command.
        /// </summary>
        public static readonly RoutedCommand SaveCurrentIsland = new RoutedCommand("SaveCurrentIsland", typeof(MenuItem),
                                                                                   new InputGestureCollection{ new KeyGesture(Key.S, ModifierKeys.Control) });
        public static readonly RoutedCommand SaveIslands = new RoutedCommand("SaveIslands", typeof(MenuItem),
                                                                                   new InputGestureCollection { new KeyGesture(Key.S, ModifierKeys.Alt | ModifierKeys.Control) });
        /// <summary>
        /// Island-level fields run from Ctrl+1 to Ctrl+8 in the order ID, name, text, OCD, depends,
        /// cutscene, on-complete and skip-end-of-level-sequence.
        /// </summary>
        public static readonly RoutedCommand EditIslandLevelID = new RoutedCommand("EditIslandLevelID", typeof(MenuItem),
                                                                                    new InputGestureCollection { new KeyGesture(Key.D1, ModifierKeys.Control) });
        public static readonly RoutedCommand EditIslandLevelName = new RoutedCommand("EditIslandLevelName", typeof(MenuItem),
                                                                                      new InputGestureCollection { new KeyGesture(Key.D2, ModifierKeys.Control) });
        public static readonly RoutedCommand EditIslandLevelText = new RoutedCommand("EditIslandLevelText", typeof(MenuItem),
                                                                                      new InputGestureCollection { new KeyGesture(Key.D3, ModifierKeys.Control) });
        public static readonly RoutedCommand EditIslandLevelOCD = new RoutedCommand("EditIslandLevelOCD", typeof(MenuItem),
                                                                                      new InputGestureCollection { new KeyGesture(Key.D4, ModifierKeys.Control) });
        public static readonly RoutedCommand EditIslandLevelDepends = new RoutedCommand("EditIslandLevelDepends", typeof(MenuItem),
                                                                                         new InputGestureCollection { new KeyGesture(Key.D5, ModifierKeys.Control) });
        public static readonly RoutedCommand EditIslandLevelCutscene = new RoutedCommand("EditIslandLevelCutscene", typeof(MenuItem),
                                                                                          new InputGestureCollection { new KeyGesture(Key.D6, ModifierKeys.Control) });
        public static readonly RoutedCommand EditIslandLevelOnComplete = new RoutedCommand("EditIslandLevelOnComplete", typeof(MenuItem),
                                                                                            new InputGestureCollection { new KeyGesture(Key.D7, ModifierKeys.Control) });
        public static readonly RoutedCommand EditIslandLevelSkipEndOfLevelSequence =
            new RoutedCommand("EditIslandLevelSkipEndOfLevelSequence", typeof(MenuItem),
                              new InputGestureCollection {new KeyGesture(Key.D8, ModifierKeys.Control)});
        public static readonly RoutedCommand AddIslandLevel = new RoutedCommand("AddIslandLevel", typeof(MenuItem),
                                                                              new InputGestureCollection { new KeyGesture(Key.N, ModifierKeys.Control) });
        public static readonly RoutedCommand RemoveIslandLevel = new RoutedCommand("RemoveIslandLevel", typeof(MenuItem),
                                                                                  new InputGestureCollection { new KeyGesture(Key.Delete) });
        /// <summary>
        /// Progress-record commands take Ctrl+1 to Ctrl+5: level ID, most goos, fewest moves, least
        /// seconds, then SkipLevels on Ctrl+5 although its name does not begin with Edit.
        /// </summary>
        public static readonly RoutedCommand EditLevelID = new RoutedCommand("EditLevelID", typeof(MenuItem),
                                                                                    new InputGestureCollection { new KeyGesture(Key.D1, ModifierKeys.Control) });
        public static readonly RoutedCommand EditMostGoos = new RoutedCommand("EditMostGoos", typeof(MenuItem),
                                                                                      new InputGestureCollection { new KeyGesture(Key.D2, ModifierKeys.Control) });
        public static readonly RoutedCommand EditFewestMoves = new RoutedCommand("EditFewestMoves", typeof(MenuItem),
                                                                                      new InputGestureCollection { new KeyGesture(Key.D3, ModifierKeys.Control) });
        public static readonly RoutedCommand EditLeastSeconds = new RoutedCommand("EditLeastSeconds", typeof(MenuItem),
                                                                                      new InputGestureCollection { new KeyGesture(Key.D4, ModifierKeys.Control) });
        public static readonly RoutedCommand SkipLevels = new RoutedCommand("SkipLevels", typeof(MenuItem),
                                                                                         new InputGestureCollection { new KeyGesture(Key.D5, ModifierKeys.Control) });
        /// <summary>
        /// AddPlayedLevel and RemovePlayedLevel give the progress group the same Ctrl+N and Delete
        /// pair as the material and island-level groups.
        /// </summary>
        public static readonly RoutedCommand AddPlayedLevel = new RoutedCommand("AddPlayedLevel", typeof(MenuItem),
                                                                              new InputGestureCollection { new KeyGesture(Key.N, ModifierKeys.Control) });
        public static readonly RoutedCommand RemovePlayedLevel = new RoutedCommand("RemovePlayedLevel", typeof(MenuItem),
                                                                                  new InputGestureCollection { new KeyGesture(Key.Delete) });
        /// <summary>
        /// WorldOfGooCorporation fields take Ctrl+1 to Ctrl+9 in the order X, Y, velocity X,
        /// velocity Y, start point, end point, spring constant, natural length and EditIsBall.
        /// </summary>
        public static readonly RoutedCommand EditCoordinateX = new RoutedCommand("EditCoordinateX", typeof(MenuItem),
                                                                                    new InputGestureCollection { new KeyGesture(Key.D1, ModifierKeys.Control) });
        public static readonly RoutedCommand EditCoordinateY = new RoutedCommand("EditCoordinateY", typeof(MenuItem),
                                                                                      new InputGestureCollection { new KeyGesture(Key.D2, ModifierKeys.Control) });
        public static readonly RoutedCommand EditVelocityX = new RoutedCommand("EditVelocityX", typeof(MenuItem),
                                                                                      new InputGestureCollection { new KeyGesture(Key.D3, ModifierKeys.Control) });
        public static readonly RoutedCommand EditVelocityY = new RoutedCommand("EditVelocityY", typeof(MenuItem),
                                                                                      new InputGestureCollection { new KeyGesture(Key.D4, ModifierKeys.Control) });
        public static readonly RoutedCommand EditStartPoint = new RoutedCommand("EditStartPoint", typeof(MenuItem),
                                                                                      new InputGestureCollection { new KeyGesture(Key.D5, ModifierKeys.Control) });
        public static readonly RoutedCommand EditEndPoint = new RoutedCommand("EditEndPoint", typeof(MenuItem),
                                                                                      new InputGestureCollection { new KeyGesture(Key.D6, ModifierKeys.Control) });
        public static readonly RoutedCommand EditSpringConstant = new RoutedCommand("EditSpringConstant", typeof(MenuItem),
                                                                                      new InputGestureCollection { new KeyGesture(Key.D7, ModifierKeys.Control) });
        public static readonly RoutedCommand EditNaturalLength = new RoutedCommand("EditNaturalLength", typeof(MenuItem),
                                                                                      new InputGestureCollection { new KeyGesture(Key.D8, ModifierKeys.Control) });
        public static readonly RoutedCommand EditIsBall = new RoutedCommand("EditIsBall", typeof(MenuItem),
                                                                                      new InputGestureCollection { new KeyGesture(Key.D9, ModifierKeys.Control) });
        /// <summary>
        /// Balls and strands are added by separate commands on Ctrl+N and Ctrl+M, while a single
        /// Delete-bound command, RemoveWorldOfGooCorporationData, serves this group's removal.
        /// </summary>
        public static readonly RoutedCommand AddWorldOfGooCorporationBall = new RoutedCommand("AddWorldOfGooCorporationBall", typeof(MenuItem),
                                                                              new InputGestureCollection { new KeyGesture(Key.N, ModifierKeys.Control) });
        public static readonly RoutedCommand AddWorldOfGooCorporationStrand = new RoutedCommand("AddWorldOfGooCorporationStrand", typeof(MenuItem),
                                                                              new InputGestureCollection { new KeyGesture(Key.M, ModifierKeys.Control) });

        public static readonly RoutedCommand RemoveWorldOfGooCorporationData = new RoutedCommand("RemoveWorldOfGooCorporationData", typeof(MenuItem),
                                                                                    new InputGestureCollection { new KeyGesture(Key.Delete) });
    }
}
