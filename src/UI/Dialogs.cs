/*
 * Shows modal info, completion, error, crash and question dialogs over a WPF window, and writes
 * error and crash entries to the log. Every method checks the static IsSupported flag, which is
 * read once from TaskDialog.IsPlatformSupported when the class is first used. When it is true, the
 * method builds a Windows API Code Pack TaskDialog with an owner handle, an icon and, for errors,
 * an expandable details area. Otherwise it falls back to a WPF MessageBox that squeezes the same
 * text into one message. The question methods turn the chosen button into a bool or nullable bool,
 * so callers never see either library's result enums.
 */
using System;
using System.Windows;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Windows.Interop;
using Dorvidex.WorldOfGoo.Cheat.IO;
using R = Dorvidex.WorldOfGoo.Cheat.SharedHelpers;

namespace Dorvidex.WorldOfGoo.Cheat.UI
{
    /// <summary>
    /// 弹窗。
    /// </summary>
    public static class Dialogs
    {
        /// <summary>
        /// 是否支持新版本弹窗。
        /// </summary>
        private static readonly bool IsSupported = TaskDialog.IsPlatformSupported;

        /// <summary>
        /// 弹出提示。
        /// </summary>
        /// <param name="parent">父窗口。</param>
        /// <param name="instruction">导读文字。</param>
        /// <param name="text">内容。</param>
        /// <param name="title">窗口标题。</param>
        public static void Information(Window parent, string instruction, string text, string title)
        {
            // On the fallback path there is no owner window, and text is appended on its own line
            // only when it is not null, so the message is just the instruction when text is null.
            if (IsSupported)
                new TaskDialog
                    {
                        Text = text,
                        InstructionText = instruction,
                        Caption = title,
                        OwnerWindowHandle = new WindowInteropHelper(parent).Handle,
                        Icon = TaskDialogStandardIcon.Information
                    }.Show();
            else MessageBox.Show(instruction + (text == null ? null : Environment.NewLine + text),
                                 title, MessageBoxButton.OK, MessageBoxImage.Information);
        }
        /// <summary>
        /// 弹出完成提示。
        /// </summary>
        /// <param name="parent">父窗口。</param>
        /// <param name="instruction">导读文字。</param>
        /// <param name="text">内容。</param>
        public static void Finish(Window parent, string instruction, string text = null)
        {
            // Finish is Information with the fixed R.Finish caption, and text defaults to null, so
            // by default only the instruction line is shown.
            Information(parent, instruction, text, R.Finish);
        }

        /// <summary>
        /// 弹出错误提示。
        /// </summary>
        /// <param name="parent">父窗口。</param>
        /// <param name="pos">错误位置。</param>
        /// <param name="e">错误内容。</param>
        public static void Error(Window parent, string pos, Exception e = null)
        {
            // Unlike the other methods, Error accepts a null parent, so it can report failures
            // before any window exists.
            if (IsSupported)
            {
                var dialog = new TaskDialog { Caption = R.Error, InstructionText = pos, Icon = TaskDialogStandardIcon.Error };
                // The owner handle is set only when a window is given; otherwise the task dialog
                // has no owner.
                if (parent != null) dialog.OwnerWindowHandle = new WindowInteropHelper(parent).Handle;
                // The details expander is added only when there is an exception, so with e null
                // the dialog shows just the caption, the icon and the pos text.
                if (e != null)
                {
                    // The collapsed and expanded states share one label, so the toggle text does
                    // not change when the user opens the details.
                    dialog.DetailsCollapsedLabel = dialog.DetailsExpandedLabel = R.ErrorDetailsLabel;
                    dialog.DetailsExpandedText = R.GetMessage(e);
                }
                dialog.Show();
            }
            else MessageBox.Show(pos + (e == null ? null : Environment.NewLine + R.Details + '：' + R.GetMessage(e)), R.Error,
                                 MessageBoxButton.OK, MessageBoxImage.Error);
            // Both dialogs are modal, so the log entry is written after the user closes the
            // dialog, on either path and even when e is null.
            Log.Error.Write(e);
        }

        /// <summary>
        /// 弹出严重错误提示。
        /// </summary>
        /// <param name="e">错误内容。</param>
        public static bool Fatal(Exception e)
        {
            bool cont;
            if (IsSupported)
            {
                // StandardButtons is None, so the two command links added below are the only
                // buttons; Cancelable still lets the user dismiss the dialog.
                var dialog = new TaskDialog
                    {
                        Caption = R.Error,
                        InstructionText = "程序运行时出现了一个非预期的错误。",
                        Icon = TaskDialogStandardIcon.Error,
                        DetailsCollapsedLabel = R.ErrorDetailsLabel,
                        DetailsExpandedLabel = R.ErrorDetailsLabel,
                        DetailsExpandedText = R.GetMessage(e),
                        StandardButtons = TaskDialogStandardButtons.None,
                        Cancelable = true
                    };
                var contl = new TaskDialogCommandLink("cont", "继续运行(&C)",
                                         "记录错误后继续运行，这可能导致错误进一步发展。如果您确定该错误没有影响请点击此选项。");
                // Each link closes the dialog with its own result: Yes for continue and No for
                // break.
                contl.Click += (sender, ee) => dialog.Close(TaskDialogResult.Yes);
                dialog.Controls.Add(contl);
                var breakl = new TaskDialogCommandLink("brea", "中断运行(&B)", "立即中断运行并记录错误，避免错误进一步发展。");
                breakl.Click += (sender, ee) => dialog.Close(TaskDialogResult.No);
                dialog.Controls.Add(breakl);
                // Only the continue link gives true; the break link or dismissing the dialog,
                // which returns another result, both give false.
                cont = dialog.Show() == TaskDialogResult.Yes;

            }
            else
                cont = MessageBox.Show("程序运行时出现了一个非预期的错误。是否要继续？" + Environment.NewLine + R.Details + '：' + R.GetMessage(e),
                                       R.Error, MessageBoxButton.YesNo, MessageBoxImage.Error) == MessageBoxResult.Yes;
            // The crash entry is written after the user has chosen and before the choice is
            // returned, whichever way they chose.
            Log.Crash.Write(e);
            return cont;
        }

        /// <summary>
        /// 弹出询问提示。
        /// </summary>
        /// <param name="parent">父窗口。</param>
        /// <param name="instruction">导读文字。</param>
        /// <param name="text">内容。</param>
        /// <param name="title">窗口标题。</param>
        public static bool YesNoQuestion(Window parent, string instruction, string text = null, string title = null)
        {
            // A null title falls back to the shared R.Ask caption; the two question methods below
            // do the same.
            if (title == null) title = R.Ask;
            // The result is true only for Yes; every other outcome is false.
            return IsSupported
                       ? new TaskDialog
                           {
                               Caption = title,
                               InstructionText = instruction,
                               Text = text,
                               Icon = TaskDialogStandardIcon.Information,
                               StandardButtons = TaskDialogStandardButtons.Yes | TaskDialogStandardButtons.No,
                               OwnerWindowHandle = new WindowInteropHelper(parent).Handle
                           }.Show() == TaskDialogResult.Yes
                       : MessageBox.Show(instruction + (text == null ? null : Environment.NewLine + text), title,
                                         MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }
        /// <summary>
        /// 弹出询问提示。
        /// </summary>
        /// <param name="parent">父窗口。</param>
        /// <param name="instruction">导读文字。</param>
        /// <param name="title">窗口标题。</param>
        public static bool? YesNoCancelQuestion(Window parent, string instruction, string title = null)
        {
            if (title == null) title = R.Ask;
            // Each case of this switch returns, so the MessageBox switch further down runs only
            // when task dialogs are not supported.
            if (IsSupported) switch (new TaskDialog
                {
                    Caption = title,
                    InstructionText = instruction,
                    Cancelable = true,
                    StandardButtons = TaskDialogStandardButtons.Yes | TaskDialogStandardButtons.No | TaskDialogStandardButtons.Cancel,
                    OwnerWindowHandle = new WindowInteropHelper(parent).Handle,
                    Icon = TaskDialogStandardIcon.Information
                }.Show())
            {
                case TaskDialogResult.Yes:
                    return true;
                case TaskDialogResult.No:
                    return false;
                // Cancel, or closing the cancelable dialog, returns null, giving a three-way
                // result: true for yes, false for no, null for cancel.
                default:
                    return null;
            }
            // The fallback box shows only the instruction, since this method takes no separate
            // body text.
            switch (MessageBox.Show(instruction, title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question))
            {
                case MessageBoxResult.Yes:
                    return true;
                case MessageBoxResult.No:
                    return false;
                default:
                    return null;
            }
        }
        /// <summary>
        /// 弹出询问提示。
        /// </summary>
        /// <param name="parent">父窗口。</param>
        /// <param name="instruction">导读文字。</param>
        /// <param name="text">内容。</param>
        /// <param name="title">窗口标题。</param>
        public static bool OKCancelQuestion(Window parent, string instruction, string text = null, string title = null)
        {
            if (title == null) title = R.Ask;
            // The result is true only for OK; Cancel or dismissing the dialog gives false.
            return IsSupported
                       ? new TaskDialog
                           {
                               Caption = title,
                               InstructionText = instruction,
                               Text = text,
                               Icon = TaskDialogStandardIcon.Information,
                               Cancelable = true,
                               StandardButtons = TaskDialogStandardButtons.Ok | TaskDialogStandardButtons.Cancel,
                               OwnerWindowHandle = new WindowInteropHelper(parent).Handle
                           }.Show() == TaskDialogResult.Ok
                       : MessageBox.Show(instruction + (text == null ? null : Environment.NewLine + text), title,
                                         MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK;
        }
    }
}
