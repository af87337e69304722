namespace ZALRIREN.Framework.ThemeManagement
{
    /// <summary>
    /// 主题类型
    /// </summary>
    public enum ThemeTypes
    {
        /// <summary>
        /// 明亮
        /// </summary>
        Light,

        /// <summary>
        /// 默认黑暗
        /// </summary>
        Dark,

        /// <summary>
        /// 蓝色
        /// </summary>
        Blue
    }
}
