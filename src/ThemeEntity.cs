using System;
using System.Diagnostics;
using System.Windows;

namespace ZALRIREN.Framework.ThemeManagement
{
    /// <summary>
    /// 表示该主题样式无关的主题实体
    /// </summary>
    [DebuggerDisplay("[ThemeEntity] {Name}")]
    public class ThemeEntity
        : ResourceDictionary
    {
        /// <summary>
        /// 资源涉及的主题类型
        /// </summary>
        public ThemeTypes ThemeType
        {
            get;
            set;
        }

        /// <summary>
        /// 主题名称
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ThemeEntity"/>
        /// </summary>
        public ThemeEntity(string name, ThemeTypes themeType, Uri source)
        {
            // Matched against a provider name by UnregisterTheme, so it must equal
            // IThemeProvider.Name for removal to find it.
            Name = name;
            ThemeType = themeType;
            // Assigning Source loads the resources at once; the entity is only added to the theme
            // dictionary after this succeeds.
            Source = source;
        }
    }
}
