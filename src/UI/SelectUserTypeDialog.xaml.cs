/*
 * Each button's Tag string holds a level number that ButtonClick parses into Settings.UserLevel
 * before closing the window, and WindowClosing then decides what to do from two flags.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Dorvidex.WorldOfGoo.Cheat.IO;

namespace Dorvidex.WorldOfGoo.Cheat.UI
{
	/// <summary>
	/// SelectUserTypeDialog.xaml 的交互逻辑
	/// </summary>
	public sealed partial class SelectUserTypeDialog
	{
		/// <summary>
		/// Read before any click, so WindowClosing can tell a first choice from a later change.
		/// </summary>
		private readonly bool firstTime = Settings.UserLevel == UserType.Undefined;
		private bool setted;

		public SelectUserTypeDialog() 
		{
			InitializeComponent();
			// Focuses the button whose Tag matches the stored level, e.g. level 2 matches Tag "2".
			var button = Container.Children.OfType<Button>().SingleOrDefault(b => (string)b.Tag == ((int)Settings.UserLevel).ToString());
			if (button != null) button.Focus();
		}
		private void ButtonClick(object sender, RoutedEventArgs e)
		{
			Settings.UserLevel = (UserType)Convert.ToInt32(((Button)sender).Tag.ToString());
			setted = true;
			Close();
		}
		private void WindowClosing(object sender, CancelEventArgs e)
		{
			// ButtonClick's Close also lands here, so setted separates a click from a plain
			// dismissal.
			if (firstTime && !setted) Settings.UserLevel = UserType.Player;
			else if (!firstTime && setted) Dialogs.Finish(this, "修改完毕。", "请重新启动该程序生效。");
		}
	}
}
