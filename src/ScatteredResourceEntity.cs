using System;
using System.Diagnostics;
using System.Windows;

namespace ZALRIREN.Framework.ThemeManagement
{
    /// <summary>
    /// 表示一个“泛化”的资源实体
    /// </summary>
    [DebuggerDisplay("[ScatteredResourceEntity] {Name}")]
    public class ScatteredResourceEntity
        : ResourceDictionary
    {
        /// <summary>
        /// 资源名称，BuildIn 表示内置资源，而 External 表示外部程序资源
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ScatteredResourceEntity"/>
        /// </summary>
        public ScatteredResourceEntity(string name, Uri source)
        {
            // Name is only a label; RemoveResource matches entries by Source, so two entities with
            // the same name can coexist.
            Name = name;
            // Setting Source makes WPF load the referenced resources immediately, so a bad URI
            // throws here, before the entity is added anywhere.
            Source = source;
        }
    }
}
