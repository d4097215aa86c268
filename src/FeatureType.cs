namespace Dorvidex.WorldOfGoo.Cheat
{
    /// <summary>
    /// 子功能类型：CheckBox 应用功能，Reverse 撤销同一 ID 的功能。
    /// </summary>
    internal enum FeatureType
    {
        CheckBox, Reverse
    }
}
