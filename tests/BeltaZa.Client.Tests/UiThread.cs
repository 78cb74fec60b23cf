using System;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BeltaZa.Client.Tests
{
    /// <summary>
    /// One long-lived STA thread that owns a control and runs the message loop: Mono binds the
    /// WinForms synchronization context to the first thread that created a control.
    /// </summary>
    public static class UiThread
    {
        private static Control owner;

        private static Control Owner
        {
            get
            {
                if (owner == null)
                {
                    var ready = new ManualResetEvent(false);
                    var thread = new Thread(() =>
                    {
                        owner = new Control();
                        owner.CreateControl();
                        var handle = owner.Handle;
                        ready.Set();
                        Application.Run();
                    });
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.IsBackground = true;
                    thread.Start();
                    ready.WaitOne();
                }
                return owner;
            }
        }

        /// <summary>Runs the action on the UI thread and returns its result.</summary>
        public static T Run<T>(Func<T> action)
        {
            return (T)Owner.Invoke(action);
        }

        public static void Run(Action action)
        {
            Owner.Invoke(action);
        }

        /// <summary>Pumps messages on the UI thread until the condition holds or the time is up.</summary>
        public static bool WaitFor(Func<bool> condition, int timeoutMs = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (DateTime.Now < end)
            {
                if (Run(() => { Application.DoEvents(); return condition(); })) return true;
                Thread.Sleep(20);
            }
            return false;
        }
    }
}
