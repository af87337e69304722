/*
 * Keeps theme and non-theme resource dictionaries inside one container, by default the
 * application's merged dictionaries. Each registered provider is asked for a theme for the current
 * type, and the result is loaded as a ThemeEntity and merged into a single ThemeDictionary.
 * ChangeTheme asks every provider again for the new type, swaps in a fresh ThemeDictionary,
 * notifies self hosts and ThemeChanged listeners, and only then updates CurrentTheme. Other
 * resources go into a separate ScatteredResourceDictionary through AddResource and RemoveResource,
 * and every state-changing method runs under one shared lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace ZALRIREN.Framework.ThemeManagement
{
    /// <summary>
    /// 主题管理器，除非手动指定，默认使用全局样式字典容器
    /// </summary>
    public sealed class ThemeManager
        : IThemeManager
    {
        /// <summary>
        /// Taken by each of the seven IThemeManager methods that change state; reads of
        /// CurrentTheme are not locked.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Keyed by provider name with the default comparer, so names are case-sensitive and a null
        /// name throws from the dictionary.
        /// </summary>
        private readonly Dictionary<string, IThemeProvider> _providers = new Dictionary<string, IThemeProvider>();
        /// <summary>
        /// A Collection allows duplicates, so a host registered twice is notified twice.
        /// </summary>
        private readonly Collection<IThemeSelfHost> _selfHosts = new Collection<IThemeSelfHost>();
        private readonly Collection<ResourceDictionary> _resContainer;
        /// <summary>
        /// Starts as Dark, so providers registered before any ChangeTheme are asked for their Dark
        /// theme.
        /// </summary>
        private ThemeTypes _themeType = ThemeTypes.Dark;

        /// <summary>
        /// 当前程序使用的主题样式
        /// </summary>
        public ThemeTypes CurrentTheme { get { return _themeType; } private set { _themeType = value; } }

        /// <summary>
        /// 主题改变后引发
        /// </summary>
        internal event EventHandler<ThemeChangedEventArgs> ThemeChanged;

        /// <summary>
        /// Initializes a new instance of <see cref="ThemeManager"/>，使用 Application.Current.Resources.MergedDictionaries 
        /// <exception cref="ArgumentNullException"> is thrown when Application is not yet instaniated. </exception>
        /// </summary>
        public ThemeManager()
        {
            if (Application.Current == null)
            {
                // Thrown before the container is set, so no half-built manager is returned.
                throw new ArgumentNullException("Application.Current");
            }

            // Dictionaries added here are merged into the application resources and apply
            // app-wide.
            _resContainer = Application.Current.Resources.MergedDictionaries;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ThemeManager"/>
        /// <param name="container">手动指定样式容器</param>
        /// </summary>
        internal ThemeManager(Collection<ResourceDictionary> container)
        {
            // No null check here, so a null container fails only when a method first touches it.
            _resContainer = container;
        }

        /// <summary>
        /// 添加主题事件处理程序
        /// </summary>
        public void AddThemeChangedHandler(EventHandler<ThemeChangedEventArgs> handler)
        {
            // The weak event manager holds the handler weakly, so subscribing does not keep the
            // subscriber alive; a null handler throws ArgumentNullException.
            ThemeChangedWeakEventManager.AddHandler(this, handler);
        }

        /// <summary>
        /// 移除主题事件处理程序
        /// </summary>
        public void RemoveThemeChangedHandler(EventHandler<ThemeChangedEventArgs> handler)
        {
            ThemeChangedWeakEventManager.RemoveHandler(this, handler);
        }

        /// <summary>
        /// 将主题注册到主题管理器
        /// </summary>
        /// <param name="provider">实现 <see cref="IThemeProvider"/> 的主题提供对象</param>
        /// <exception cref="ArgumentNullException">参数为 null</exception>
        /// <exception cref="Exception">该单元已经注册</exception>
        /// <exception cref="Exception">当前正在使用的主题，该实现类无法支持</exception>
        public void RegisterTheme(IThemeProvider provider)
        {
            lock (_lock)
            {
                if (provider == null)
                {
                    throw new ArgumentNullException("provider");
                }

                // Duplicate names throw instead of replacing the earlier provider.
                if (_providers.ContainsKey(provider.Name))
                {
                    throw new Exception(string.Format("主题单元 {0} 已经存在", provider.Name));
                }

                // Asked for CurrentTheme, but the returned ThemeType is stored as given and not
                // checked against it.
                ITheme theme = provider.ProvideTheme(CurrentTheme);
                if (theme == null || theme.Source == null)
                {
                    throw new Exception(string.Format("主题 {0} 提供的主题对象或者其 Source 为 null", provider.Name));
                }
                // UnregisterTheme removes the provider by this name and the entity by the theme's
                // name, so a mismatch would leave the entity merged after its provider is gone.
                if (theme.Name != provider.Name)
                {
                    throw new Exception(string.Format("注册的 name 为 {0}，而提供的主题对象的 name 为 {1}", provider.Name, theme.Name));
                }

                // Added only after validation and loading, so a provider that throws, returns a bad
                // theme or whose source fails to load leaves no partial registration.
                var entity = new ThemeEntity(theme.Name, theme.ThemeType, theme.Source);
                _providers.Add(provider.Name, provider);

                // The first registration creates the ThemeDictionary and tags it with the current
                // type.
                ThemeDictionary td = TryGetOrAddThemeDictionary(CurrentTheme);
                td.MergedDictionaries.Add(entity);
            }
        }

        /// <summary>
        /// 将指定主题单元从主题管理器中清除
        /// </summary>
        /// <param name="name">主题系统赋予各相似主题单元的名称，例如 Message、PasswordBox</param>
        public void UnregisterTheme(string name)
        {
            lock (_lock)
            {
                if (string.IsNullOrEmpty(name))
                {
                    return;
                }

                // An unknown name is a no-op here, and the entity search below then finds nothing.
                _providers.Remove(name);

                // Uses the lookup that never creates, so unregistering before any registration
                // leaves the container untouched.
                ThemeDictionary td = GetThemeDictionary();
                if (td == null)
                {
                    return;
                }

                // Only the first entity with this name is removed.
                ThemeEntity entity = td.MergedDictionaries.OfType<ThemeEntity>().FirstOrDefault(d => d.Name == name);
                if (entity != null)
                {
                    td.MergedDictionaries.Remove(entity);
                }
            }
        }

        /// <summary>
        /// 将自身宿主注册到主题管理器，向主题系统通知当前主题类型
        /// </summary>
        public void RegisterSelfHostTheme(IThemeSelfHost selfHost)
        {
            lock (_lock)
            {
                if (selfHost == null)
                {
                    throw new ArgumentNullException("selfHost");
                }

                _selfHosts.Add(selfHost);

                // Passing the current type as both old and new lets a new host apply the active
                // theme at once.
                selfHost.OnThemeChanged(CurrentTheme, CurrentTheme);
            }
        }

        /// <summary>
        /// 将自身宿主从主题管理器中清除，主题系统不再通知其主题改变
        /// </summary>
        public void UnregisterSelfHostTheme(IThemeSelfHost selfHost)
        {
            lock (_lock)
            {
                if (selfHost == null)
                {
                    throw new ArgumentNullException("selfHost");
                }

                // An unknown host is ignored, and only its first occurrence is removed.
                _selfHosts.Remove(selfHost);
            }
        }

        /// <summary>
        /// 更改主题类型
        /// </summary>
        public void ChangeTheme(ThemeTypes themeType)
        {
            lock (_lock)
            {
                // The same type returns early, without rebuilding or notifying anyone.
                if (themeType == CurrentTheme)
                {
                    return;
                }

                // Built before the old theme is removed, so a null theme or a source that fails to
                // load throws with the old dictionary and CurrentTheme left as they were.
                IEnumerable<ThemeEntity> entities = _providers.Select(pair => pair.Value.ProvideTheme(themeType))
                                                              .Select(theme => new ThemeEntity(theme.Name, theme.ThemeType, theme.Source))
                                                              .ToList();

                // 重建主题，销毁先前主题及该主题下所有子元素，创建新主题并使之生效
                ThemeDictionary td = RebuildThemeDictionary(themeType);

                // Entities are merged in the provider dictionary's enumeration order.
                foreach (ThemeEntity entity in entities)
                {
                    td.MergedDictionaries.Add(entity);
                }

                // 将改变通知到自身宿主
                foreach (IThemeSelfHost selfHost in _selfHosts)
                {
                    // CurrentTheme still holds the old value here and while the event is raised
                    // below, so a change from Dark to Light reports old Dark and new Light to
                    // both. If a host throws, the new dictionary stays in place but CurrentTheme
                    // keeps its old value.
                    selfHost.OnThemeChanged(CurrentTheme, themeType);
                }

                // 向主题系统发送该改变
                OnThemeChanged(new ThemeChangedEventArgs { NewThemeType = themeType, OldThemeType = CurrentTheme });

                // 指定新的主题类型
                CurrentTheme = themeType;
            }
        }

        /// <summary>
        /// 添加其他 ResourceDictionary
        /// </summary>
        public void AddResource(string name, Uri uri)
        {
            lock (_lock)
            {
                // Only the uri is required; a null name is stored as is.
                if (uri == null)
                {
                    throw new ArgumentNullException("uri");
                }

                // Only the first ScatteredResourceDictionary is used, and it is created when first
                // needed.
                ScatteredResourceDictionary sd = _resContainer.OfType<ScatteredResourceDictionary>().FirstOrDefault();
                if (sd == null)
                {
                    sd = new ScatteredResourceDictionary("Scattered Resources Dictionary");
                    _resContainer.Add(sd);
                }

                var entity = new ScatteredResourceEntity(name, uri);
                // Adding the same uri twice creates two entries, and each RemoveResource call
                // removes one of them.
                sd.MergedDictionaries.Add(entity);
            }
        }

        /// <summary>
        /// 删除 ResourceDictionary
        /// </summary>
        public void RemoveResource(Uri uri)
        {
            lock (_lock)
            {
                if (uri == null)
                {
                    throw new ArgumentNullException("uri");
                }

                ScatteredResourceDictionary sd = _resContainer.OfType<ScatteredResourceDictionary>().FirstOrDefault();
                if (sd == null)
                {
                    // Nothing was ever added, so there is nothing to remove.
                    return;
                }

                // Matching uses Uri.Equals, so the uri must compare equal to the one given to
                // AddResource.
                ResourceDictionary resource = sd.MergedDictionaries.FirstOrDefault(r => r.Source.Equals(uri));
                if (resource != null)
                {
                    sd.MergedDictionaries.Remove(resource);
                }
            }
        }

        /// <summary>
        /// 获取当前主题字典
        /// </summary>
        private ThemeDictionary GetThemeDictionary()
        {
            // Only the first ThemeDictionary in the container is considered.
            return _resContainer.OfType<ThemeDictionary>().FirstOrDefault();
        }

        /// <summary>
        /// 尝试获取 <see cref="ThemeDictionary"/>，如果不存在，则创建新的
        /// </summary>
        private ThemeDictionary TryGetOrAddThemeDictionary(ThemeTypes themeType)
        {
            // An existing dictionary keeps its own ThemeType; the argument is used only when a new
            // one is created.
            ThemeDictionary td = _resContainer.OfType<ThemeDictionary>().FirstOrDefault();
            if (td == null)
            {
                td = new ThemeDictionary("Theme Resources Dictionary", themeType);
                _resContainer.Add(td);
            }

            return td;
        }

        /// <summary>
        /// 销毁先前主题及该主题下所有子元素，创建新主题并使之生效
        /// </summary>
        private ThemeDictionary RebuildThemeDictionary(ThemeTypes themeType)
        {
            ThemeDictionary td = _resContainer.OfType<ThemeDictionary>().FirstOrDefault();
            if (td != null)
            {
                // The old dictionary and all its entities leave the container together.
                _resContainer.Remove(td);
            }

            td = new ThemeDictionary("Theme Resources Dictionary", themeType);
            // The new dictionary is appended at the end of the container; since WPF gives later
            // merged dictionaries precedence, its keys win over a scattered dictionary added
            // earlier.
            _resContainer.Add(td);
            return td;
        }

        /// <summary>
        /// 引发主题改变后的主题系统事件
        /// </summary>
        private void OnThemeChanged(ThemeChangedEventArgs e)
        {
            // Raised only when there are subscribers; the weak event manager attaches its own
            // handler once the first handler is added.
            ThemeChanged?.Invoke(this, e);
        }
    }
}
