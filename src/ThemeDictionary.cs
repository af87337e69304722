using System.Diagnostics;
using System.Windows;

namespace ZALRIREN.Framework.ThemeManagement
{
    /// <summary>
    /// 特定主题样式的资源容器，包括该样式的全部子主题
    /// </summary>
    [DebuggerDisplay("[ThemeDictionary] {Name}")]
    public class ThemeDictionary
        : ResourceDictionary
    {
        /// <summary>
        /// 资源字典涵盖的主题类型
        /// </summary>
        public ThemeTypes ThemeType
        {
            get;
            set;
        }

        /// <summary>
        /// 资源字典的名称
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ThemeDictionary"/>
        /// </summary>
        public ThemeDictionary(string name, ThemeTypes themeType)
        {
            // Used only for debugger display; lookup is always by type, and the manager assumes at
            // most one ThemeDictionary in its container.
            Name = name;
            // Records the theme at creation; RegisterTheme reuses an existing dictionary, so after
            // ChangeTheme this matches the rebuilt theme.
            ThemeType = themeType;
        }
    }
}
