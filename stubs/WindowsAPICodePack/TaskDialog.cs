/*
 * Stand-in for the Windows API Code Pack's TaskDialog (the package registry does not serve the
 * Code Pack). Only the members that UI/Dialogs.cs uses are here. IsPlatformSupported is false, so
 * Dialogs always takes its own MessageBox path; Show and Close throw PlatformNotSupportedException.
 */
using System;
using System.Collections.Generic;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public sealed class TaskDialog
    {
        public static bool IsPlatformSupported { get { return false; } }

        public string Text { get; set; }
        public string InstructionText { get; set; }
        public string Caption { get; set; }
        public IntPtr OwnerWindowHandle { get; set; }
        public TaskDialogStandardIcon Icon { get; set; }
        public string DetailsCollapsedLabel { get; set; }
        public string DetailsExpandedLabel { get; set; }
        public string DetailsExpandedText { get; set; }
        public TaskDialogStandardButtons StandardButtons { get; set; }
        public bool Cancelable { get; set; }

        private readonly List<TaskDialogCommandLink> controls = new List<TaskDialogCommandLink>();
        public List<TaskDialogCommandLink> Controls { get { return controls; } }

        public TaskDialogResult Show() { throw new PlatformNotSupportedException(); }

        public void Close(TaskDialogResult result) { throw new PlatformNotSupportedException(); }
    }
}
