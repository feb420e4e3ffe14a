using System;
using System.Threading;
using System.Windows.Forms;
using OpenNETCF.IoC;
using Xunit;

namespace CT7x.Tests
{
    public class EventBrokerTests
    {
        class Publisher
        {
            [EventPublication("event:TestPrivate")]
            public event EventHandler Raised;
            [EventPublication("event:TestUserInterface")]
            public event EventHandler RaisedForUI;

            public void Raise() { Raised(this, EventArgs.Empty); }
            public void RaiseForUI() { RaisedForUI(this, EventArgs.Empty); }
        }

        class Subscriber
        {
            public int Calls;
            public readonly ManualResetEvent UICalled = new ManualResetEvent(false);
            public int UIThreadId;

            [EventSubscription("event:TestPrivate", ThreadOption.Caller)]
            private void OnRaised(object sender, EventArgs e) { Calls++; }

            [EventSubscription("event:TestUserInterface", ThreadOption.UserInterface)]
            private void OnRaisedForUI(object sender, EventArgs e)
            {
                UIThreadId = Thread.CurrentThread.ManagedThreadId;
                UICalled.Set();
            }
        }

        [Fact]
        public void PublishedEventReachesPrivateSubscriberWhicheverEntersFirst()
        {
            var subscriber = new Subscriber();
            RootWorkItem.Services.Add(subscriber);
            var publisher = new Publisher();
            RootWorkItem.Items.Add(publisher, "item:TestPublisher");
            RootWorkItem.Services.Add(publisher); // entering twice joins once

            publisher.Raise();

            Assert.Equal(1, subscriber.Calls);
        }

        [Fact]
        public void UserInterfaceSubscriberRunsOnTheUIThread()
        {
            int uiThreadId = 0;
            var ready = new ManualResetEvent(false);
            Form form = null;
            var ui = new Thread(() =>
            {
                form = new Form();
                var invoker = new Control();
                invoker.CreateControl();
                RootWorkItem.Items.Add(invoker, RootWorkItem.EventInvokerID);
                form.Load += delegate { ready.Set(); };
                uiThreadId = Thread.CurrentThread.ManagedThreadId;
                Application.Run(form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ready.WaitOne(10000));

            var publisher = new Publisher();
            var subscriber = new Subscriber();
            RootWorkItem.Services.Add(publisher);
            RootWorkItem.Services.Add(subscriber);
            publisher.RaiseForUI();

            Assert.True(subscriber.UICalled.WaitOne(10000));
            Assert.Equal(uiThreadId, subscriber.UIThreadId);
            form.Invoke(new MethodInvoker(form.Close));
            ui.Join(5000);
        }
    }
}
