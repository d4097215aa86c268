/*
 * Lists the kinds of value an input box can be asked to accept.
 */
namespace Dorvidex.WorldOfGoo.Cheat.UI
{
    /// <summary>
    /// 输入框接受的内容类型。
    /// </summary>
    internal enum EnterType
    {
        String, Int32, Double, Directory
    }
}
