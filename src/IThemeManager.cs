using System;

namespace ZALRIREN.Framework.ThemeManagement
{
    /// <summary>
    /// 提供主题管理相关的方法
    /// </summary>
    public interface IThemeManager
    {
        /// <summary>
        /// 当前程序使用的主题样式
        /// </summary>
        ThemeTypes CurrentTheme { get; }

        /// <summary>
        /// 将主题注册到主题管理器
        /// </summary>
        /// <param name="provider">实现 <see cref="IThemeProvider"/> 的主题提供对象</param>
        void RegisterTheme(IThemeProvider provider);

        /// <summary>
        /// 将指定主题单元从主题管理器中清除
        /// </summary>
        /// <param name="name">主题系统赋予各相似主题单元的名称，例如 Message、PasswordBox</param>
        void UnregisterTheme(string name);

        /// <summary>
        /// 将自身宿主注册到主题管理器，向主题系统通知当前主题类型
        /// </summary>
        void RegisterSelfHostTheme(IThemeSelfHost selfHost);

        /// <summary>
        /// 将自身宿主从主题管理器中清除，主题系统不再通知其主题改变
        /// </summary>
        void UnregisterSelfHostTheme(IThemeSelfHost selfHost);

        /// <summary>
        /// 更改主题类型
        /// </summary>
        void ChangeTheme(ThemeTypes themeType);

        /// <summary>
        /// 添加其他 ResourceDictionary
        /// </summary>
        void AddResource(string name, Uri uri);

        /// <summary>
        /// 删除 ResourceDictionary
        /// </summary>
        void RemoveResource(Uri uri);
    }
}
