/*
 * An exception that carries only a message, for warnings raised during modification.
 */
using System;

namespace Dorvidex.WorldOfGoo.Cheat
{
    /// <summary>
    /// 修改时发生的警告。
    /// </summary>
    internal sealed class Warning : Exception
    {
        public Warning(string message) : base(message) { }
    }
}
