/*
 * Stand-in for the Windows Script Host COM library's interop types (the package registry does not
 * serve IWshRuntimeLibrary). Only WshShell.CreateShortcut and IWshShortcut.TargetPath, which
 * SharedHelpers.GetShortcutTarget uses, are declared. Both are late-bound IDispatch interfaces, so
 * on Windows the shell object that GetShortcutTarget creates answers them by name; there is no
 * COM elsewhere.
 */
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
    [ComImport, Guid("00020400-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface WshShell
    {
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateShortcut(string pathLink);
    }
}
