/*
 * Turns the configured user level into WPF Visibility values, so bound elements show only for
 * users at or above a given level.
 */
using System.Windows;
using Dorvidex.WorldOfGoo.Cheat.IO;

namespace Dorvidex.WorldOfGoo.Cheat
{
    public sealed class UserHelper
    {
        /// <summary>
        /// Relies on the enum order: SeniorAddinAuthor and every higher level see the element,
        /// while lower levels get Collapsed, which frees the layout space.
        /// </summary>
        public static Visibility AddinAuthor { get { return Settings.UserLevel >= UserType.SeniorAddinAuthor ? Visibility.Visible : Visibility.Collapsed; } }

        public static Visibility Developer { get { return Settings.UserLevel >= UserType.Developer ? Visibility.Visible : Visibility.Collapsed; } }
    }
}
