namespace ZALRIREN.Framework.ThemeManagement
{
    /// <summary>
    /// 主题系统自身宿主应实现该接口
    /// </summary>
    public interface IThemeSelfHost
    {
        /// <summary>
        /// 主题改变后引发
        /// </summary>
        /// <param name="oldThemeType">先前主题类型</param>
        /// <param name="newThemeType">当前主题类型</param>
        void OnThemeChanged(ThemeTypes oldThemeType, ThemeTypes newThemeType);
    }
}
