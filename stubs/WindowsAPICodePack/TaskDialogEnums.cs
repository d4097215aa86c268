/*
 * Stand-in for the Windows API Code Pack's task dialog enums: the values that UI/Dialogs.cs uses.
 */
using System;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum TaskDialogStandardIcon
    {
        None, Information, Error
    }

    [Flags]
    public enum TaskDialogStandardButtons
    {
        None = 0, Ok = 1, Yes = 2, No = 4, Cancel = 8
    }

    public enum TaskDialogResult
    {
        None, Ok, Yes, No, Cancel
    }
}
