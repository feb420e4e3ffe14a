// Stand-in for OpenNETCF.Extensions (not served by any package registry): the types and
// extension methods the terminal calls, in the namespaces its using lines name.
using System.Windows.Forms;

namespace OpenNETCF
{
    public class GenericEventArgs<T> : System.EventArgs
    {
        public GenericEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }
}

namespace System
{
    public abstract class DisposableBase : IDisposable
    {
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            if (IsDisposed) return;
            IsDisposed = true;
            ReleaseManagedResources();
            GC.SuppressFinalize(this);
        }

        protected virtual void ReleaseManagedResources()
        {
        }
    }

    public static class EventHandlerExtensions
    {
        public static void Fire(this EventHandler handler, object sender, EventArgs e)
        {
            if (handler != null) handler(sender, e);
        }

        public static void Fire<T>(this EventHandler<T> handler, object sender, T e) where T : EventArgs
        {
            if (handler != null) handler(sender, e);
        }
    }

    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string s)
        {
            return string.IsNullOrEmpty(s);
        }
    }
}

namespace System.Windows.Forms
{
    public static class ControlExtensions
    {
        public static void InvokeIfRequired<T>(this T control, Action<T> action) where T : Control
        {
            if (control.InvokeRequired) control.Invoke(action, control);
            else action(control);
        }

        public static void BeginInvokeIfRequired<T>(this T control, Action<T> action) where T : Control
        {
            if (control.InvokeRequired) control.BeginInvoke(action, control);
            else action(control);
        }
    }
}
