/*
 * Carries the old and new theme types for ThemeManager's ThemeChanged event; the setters are
 * internal, so only code in this assembly fills them in.
 */
using System;

namespace ZALRIREN.Framework.ThemeManagement
{
    /// <summary>
    /// 主题改变后引发的事件的事件数据信息
    /// </summary>
    public class ThemeChangedEventArgs
        : EventArgs
    {
        /// <summary>
        /// 改变前的主题类型
        /// </summary>
        public ThemeTypes OldThemeType
        {
            get;
            internal set;
        }

        /// <summary>
        /// 改变后的主题类型
        /// </summary>
        public ThemeTypes NewThemeType
        {
            get;
            internal set;
        }
    }
}
