namespace ZALRIREN.Framework.ThemeManagement
{
    /// <summary>
    /// 所有可能使用主题系统的消费端都应实现该接口
    /// </summary>
    public interface IThemeProvider
    {
        /// <summary>
        /// 提供该系统主题单元的主题
        /// </summary>
        /// <param name="themeType">提供特定主题类型下的主题资源集合</param>
        /// <returns>一份实现了 <see cref="ITheme"/> 接口的主题对象</returns>
        ITheme ProvideTheme(ThemeTypes themeType);

        /// <summary>
        /// 主题系统赋予各相似主题单元的名称，<remarks>例如 Message、PasswordBox</remarks>
        /// </summary>
        string Name { get; }
    }
}
