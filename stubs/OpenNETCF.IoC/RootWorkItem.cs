// Stand-in for OpenNETCF.IoC (not served by any package registry): the root container, its
// services and items, and the broker that joins [EventPublication] events to
// [EventSubscription] methods of the same topic.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace OpenNETCF.IoC
{
    public static class RootWorkItem
    {
        /// <summary>Id of the item (a control made on the UI thread) that runs UserInterface subscribers.</summary>
        public const string EventInvokerID = "IOCEventInvoker";

        static RootWorkItem()
        {
            Services = new ServiceCollection();
            Items = new ManagedObjectCollection<object>();
        }

        public static ServiceCollection Services { get; private set; }
        public static ManagedObjectCollection<object> Items { get; private set; }
    }

    public class ServiceCollection
    {
        private readonly Dictionary<Type, object> m_services = new Dictionary<Type, object>();

        public void Add<TService>(TService instance)
        {
            Add(typeof(TService), instance);
        }

        public TService AddNew<TService>() where TService : class
        {
            // Only the type's parameterless constructor runs here (private ones too), and nothing
            // is injected; OpenNETCF.IoC's AddNew instead can use a constructor marked
            // [InjectionConstructor] and fill its [ServiceDependency] parameters from the
            // registered services.
            var instance = (TService)Activator.CreateInstance(typeof(TService), true);
            Add<TService>(instance);
            return instance;
        }

        public TService Get<TService>() where TService : class
        {
            lock (m_services)
            {
                object instance;
                return m_services.TryGetValue(typeof(TService), out instance) ? (TService)instance : null;
            }
        }

        public TService GetOrCreate<TService>() where TService : class
        {
            return Get<TService>() ?? AddNew<TService>();
        }

        private void Add(Type registrationType, object instance)
        {
            lock (m_services)
            {
                m_services[registrationType] = instance;
            }
            EventBroker.Join(instance);
        }
    }

    public static class ExtensionMethods
    {
        public static TService GetOrAdd<TService>(this ServiceCollection services) where TService : class
        {
            return services.GetOrCreate<TService>();
        }
    }

    public class ManagedObjectCollection<TItem> where TItem : class
    {
        private readonly Dictionary<string, TItem> m_items = new Dictionary<string, TItem>();

        public TItem Add(TItem item, string id)
        {
            lock (m_items)
            {
                m_items[id] = item;
            }
            EventBroker.Join(item);
            return item;
        }

        public TItem Get(string id)
        {
            lock (m_items)
            {
                TItem item;
                return m_items.TryGetValue(id, out item) ? item : null;
            }
        }

        public T Get<T>(string id) where T : class
        {
            return Get(id) as T;
        }
    }

    internal static class EventBroker
    {
        private class Publication
        {
            public object Source;
            public EventInfo Event;
        }

        private class Subscription
        {
            public object Target;
            public MethodInfo Method;
            public ThreadOption ThreadOption;

            // The handler added to a publishing event: it runs the subscriber on the thread asked for.
            public void Handle(object sender, EventArgs e)
            {
                var invoker = RootWorkItem.Items.Get(RootWorkItem.EventInvokerID) as Control;
                if (ThreadOption == ThreadOption.UserInterface && invoker != null && invoker.InvokeRequired)
                {
                    invoker.BeginInvoke(new EventHandler(Call), sender, e);
                }
                else
                {
                    Call(sender, e);
                }
            }

            private void Call(object sender, EventArgs e)
            {
                Method.Invoke(Target, new object[] { sender, e });
            }
        }

        private static readonly List<object> s_joined = new List<object>();
        private static readonly Dictionary<string, List<Publication>> s_publications = new Dictionary<string, List<Publication>>();
        private static readonly Dictionary<string, List<Subscription>> s_subscriptions = new Dictionary<string, List<Subscription>>();

        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static void Join(object instance)
        {
            if (instance == null) return;

            lock (s_joined)
            {
                foreach (var o in s_joined)
                {
                    if (ReferenceEquals(o, instance)) return;
                }
                s_joined.Add(instance);

                for (var type = instance.GetType(); type != null; type = type.BaseType)
                {
                    foreach (var ev in type.GetEvents(Members))
                    {
                        foreach (EventPublication attr in ev.GetCustomAttributes(typeof(EventPublication), false))
                        {
                            var pub = new Publication { Source = instance, Event = ev };
                            ListFor(s_publications, attr.Topic).Add(pub);
                            foreach (var sub in ListFor(s_subscriptions, attr.Topic)) Connect(pub, sub);
                        }
                    }
                    foreach (var method in type.GetMethods(Members))
                    {
                        foreach (EventSubscription attr in method.GetCustomAttributes(typeof(EventSubscription), false))
                        {
                            var sub = new Subscription { Target = instance, Method = method, ThreadOption = attr.ThreadOption };
                            ListFor(s_subscriptions, attr.Topic).Add(sub);
                            foreach (var pub in ListFor(s_publications, attr.Topic)) Connect(pub, sub);
                        }
                    }
                }
            }
        }

        private static List<T> ListFor<T>(Dictionary<string, List<T>> table, string topic)
        {
            List<T> list;
            if (!table.TryGetValue(topic, out list))
            {
                list = new List<T>();
                table[topic] = list;
            }
            return list;
        }

        private static void Connect(Publication pub, Subscription sub)
        {
            var handler = Delegate.CreateDelegate(pub.Event.EventHandlerType, sub, typeof(Subscription).GetMethod("Handle"));
            pub.Event.GetAddMethod(true).Invoke(pub.Source, new object[] { handler });
        }
    }
}
