// Stand-in for OpenNETCF.IoC (not served by any package registry): the event broker attributes.
using System;

namespace OpenNETCF.IoC
{
    public enum ThreadOption
    {
        Caller,
        UserInterface
    }

    [AttributeUsage(AttributeTargets.Event)]
    public class EventPublication : Attribute
    {
        public EventPublication(string topic)
        {
            Topic = topic;
        }

        public string Topic { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class EventSubscription : Attribute
    {
        public EventSubscription(string topic, ThreadOption threadOption)
        {
            Topic = topic;
            ThreadOption = threadOption;
        }

        public string Topic { get; private set; }
        public ThreadOption ThreadOption { get; private set; }
    }

    public abstract class ModuleInit
    {
        public abstract void AddServices();
    }
}
