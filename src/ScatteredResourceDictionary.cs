using System.Diagnostics;
using System.Windows;

namespace ZALRIREN.Framework.ThemeManagement
{
    /// <summary>
    /// “泛化”的资源字典，用于存储各种非主题资源
    /// <remarks>
    /// 非主题资源包括首次加载时就需要存在的资源，以及运行时动态添加的资源
    /// </remarks>
    /// </summary>
    [DebuggerDisplay("[ScatteredResourceDictionary] {Name}")]
    public class ScatteredResourceDictionary
        : ResourceDictionary
    {
        /// <summary>
        /// 资源字典的名称
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ScatteredResourceDictionary"/>
        /// </summary>
        public ScatteredResourceDictionary(string name)
        {
            // The name is kept for debugger display only; ThemeManager finds this dictionary by
            // its type, never by name, so any value works.
            Name = name;
        }
    }
}
