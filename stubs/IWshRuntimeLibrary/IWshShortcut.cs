/*
 * Stand-in for the Windows Script Host COM library's shortcut interface: TargetPath only, read
 * late-bound through IDispatch (see WshShell.cs).
 */
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
    [ComImport, Guid("00020400-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWshShortcut
    {
        string TargetPath { get; }
    }
}
