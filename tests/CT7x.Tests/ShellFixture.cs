using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CT7x.Shell;
using OpenNETCF.IoC;
using Xunit;

namespace CT7x.Tests
{
    /// <summary>
    /// Starts the terminal once, as Program.Main does, on a UI thread of its own with a fresh
    /// store; the tests drive it on that thread through Ui.
    /// </summary>
    public class ShellFixture : IDisposable
    {
        private readonly Thread m_ui;
        public Form Shell { get; private set; }

        public ShellFixture()
        {
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestDataStore.xml"));
            var started = new ManualResetEvent(false);
            m_ui = new Thread(() =>
            {
                Shell = Program.Start();
                Shell.Load += delegate { started.Set(); };
                Application.Run(Shell);
            });
            m_ui.SetApartmentState(ApartmentState.STA);
            m_ui.Start();
            Assert.True(started.WaitOne(30000), "the shell did not start");
        }

        public NavigationService Navigation
        {
            get { return RootWorkItem.Services.Get<NavigationService>(); }
        }

        public T Ui<T>(Func<T> function)
        {
            return (T)Shell.Invoke(function);
        }

        public void Ui(Action action)
        {
            Shell.Invoke(action);
        }

        /// <summary>Waits until the current view is a T (views change on the UI thread).</summary>
        public T WaitForView<T>() where T : BaseView
        {
            for (int i = 0; i < 100; i++)
            {
                T view = Ui(() => Navigation.CurrentView as T);
                if (view != null) return view;
                Thread.Sleep(50);
            }
            throw new Xunit.Sdk.XunitException("view " + typeof(T).Name + " not shown; current: " + Ui(() => Navigation.CurrentView).GetType().Name);
        }

        public void Dispose()
        {
            Shell.Invoke(new MethodInvoker(Shell.Close));
            m_ui.Join(10000);
            Program.Stop();
        }
    }

    [CollectionDefinition("Shell")]
    public class ShellCollection : ICollectionFixture<ShellFixture>
    {
    }
}
