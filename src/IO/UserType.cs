namespace Dorvidex.WorldOfGoo.Cheat.IO
{
    /// <summary>
    /// 用户类型，按从低到高的顺序排列；数值即选择用户类型窗口中按钮的 Tag。
    /// </summary>
    internal enum UserType
    {
        Undefined, Player, SeniorAddinAuthor, Developer
    }
}
