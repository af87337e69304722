using System;

namespace ZALRIREN.Framework.ThemeManagement
{
    /// <summary>
    /// 所有主题单元都必须实现此接口
    /// </summary>
    public interface ITheme
    {
        /// <summary>
        /// 资源的相对路径，主题系统会根据与当前主体保持一致
        /// </summary>
        Uri Source { get; }

        /// <summary>
        /// 主题系统赋予各相似主题单元的名称，<remarks>例如 Message、PasswordBox</remarks>
        /// </summary>
        string Name { get; }

        /// <summary>
        /// 该主题适应的主题类型
        /// </summary>
        ThemeTypes ThemeType { get; }
    }
}
