/*
 * Stand-in for the Windows API Code Pack's TaskDialogCommandLink: a named link button with a text,
 * an instruction and a Click event, the members that UI/Dialogs.cs uses.
 */
using System;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public sealed class TaskDialogCommandLink
    {
        public TaskDialogCommandLink(string name, string text, string instruction)
        {
            Name = name;
            Text = text;
            Instruction = instruction;
        }

        public string Name { get; private set; }
        public string Text { get; private set; }
        public string Instruction { get; private set; }

        public event EventHandler Click;
    }
}
