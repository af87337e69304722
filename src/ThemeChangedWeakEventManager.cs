using System;
using System.Windows;

namespace ZALRIREN.Framework.ThemeManagement
{
    /// <summary>
    /// 主题改变事件的弱事件管理器
    /// </summary>
    /// <remarks>
    /// 通过使用从 WeakEventManager 派生的强类型管理器提供事件注册和取消注册逻辑以及内存分配解决方案，而方便事件的弱引用。
    /// 以类型安全的方式将事件添加到管理器，为基础管理器实例创建静态访问器来创建“单一实例”行为。
    /// </remarks>
    internal class ThemeChangedWeakEventManager
        : WeakEventManager
    {
        private ThemeChangedWeakEventManager()
        {
        }

        /// <summary>
        /// 向指定源注册处理程序，使其成为该事件的薄弱引用
        /// </summary>
        /// <param name="source">要向其添加事件处理程序的对象</param>
        /// <param name="handler">要添加的处理程序</param>
        /// <exception cref="ArgumentNullException">source 或 handler 为 null</exception>
        public static void AddHandler(ThemeManager source, EventHandler<ThemeChangedEventArgs> handler)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }

            // Routed through the shared manager so the source holds no strong reference to the
            // handler's target, letting listeners be collected without unsubscribing.
            CurrentManager.ProtectedAddHandler(source, handler);
        }

        /// <summary>
        /// 从指定源中移除处理程序启用的弱引用
        /// </summary>
        /// <param name="source">要从中移除事件处理程序的对象</param>
        /// <param name="handler">要移除的处理程序</param>
        /// <exception cref="ArgumentNullException">source 或 handler 为 null</exception>
        public static void RemoveHandler(ThemeManager source, EventHandler<ThemeChangedEventArgs> handler)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }

            // Removing a handler that was never added is passed to the base manager unchanged; this
            // manager adds no check of its own.
            CurrentManager.ProtectedRemoveHandler(source, handler);
        }

        /// <summary>
        /// 为此线程获取 <see cref="ThemeChangedWeakEventManager"/> 的当前实例
        /// </summary>
        private static ThemeChangedWeakEventManager CurrentManager
        {
            get
            {
                Type managerType = typeof(ThemeChangedWeakEventManager);
                // WeakEventManager keeps one instance per type per dispatcher thread, so a manager
                // created on one thread is not seen from another.
                var manager = (ThemeChangedWeakEventManager)GetCurrentManager(managerType);
                if (manager == null)
                {
                    manager = new ThemeChangedWeakEventManager();
                    // Registered on first use; later calls on the same thread reuse it, so
                    // StartListening hooks each source only once.
                    SetCurrentManager(managerType, manager);
                }

                return manager;
            }
        }

        /// <summary>
        /// 创建和返回在侦听器侦听集合中使用的列表的新实例
        /// </summary>
        protected override ListenerList NewListenerList()
        {
            // A typed list lets DeliverEvent call EventHandler of ThemeChangedEventArgs delegates
            // directly.
            return new ListenerList<ThemeChangedEventArgs>();
        }

        /// <summary>
        /// 重写该方法，以侦听所提供源上的事件
        /// </summary>
        /// <param name="source">ThemeChangedWeakEventManager 应开始侦听的源</param>
        protected override void StartListening(object source)
        {
            ((ThemeManager)source).ThemeChanged += OnThemeChanged;
        }

        /// <summary>
        /// 重写该方法，以停止侦听所提供源上的事件
        /// </summary>
        /// <param name="source">ThemeChangedWeakEventManager 应当停止侦听的源</param>
        protected override void StopListening(object source)
        {
            ((ThemeManager)source).ThemeChanged -= OnThemeChanged;
        }

        /// <summary>
        /// 事件处理程序
        /// </summary>
        private void OnThemeChanged(object sender, ThemeChangedEventArgs e)
        {
            // Forwards to every live weak listener; entries whose targets were collected are
            // dropped by the base class.
            DeliverEvent(sender, e);
        }
    }
}
