// Stand-in for Android's main looper: the main thread's queue of work, with the
// SynchronizationContext that brings awaits back to it. An exception thrown by queued work goes
// to AndroidEnvironment.UnhandledExceptionRaiser and ends the app unless a handler marks it
// handled.
using System;
using System.Collections.Concurrent;
using System.Threading;
using Android.Runtime;

namespace Android.OS
{
    public static class Looper
    {
        private static readonly ConcurrentQueue<Action> Queue = new ConcurrentQueue<Action>();
        private static readonly AutoResetEvent Signal = new AutoResetEvent(false);

        public static Thread MainThread { get; private set; }

        /// <summary>Makes the calling thread the main thread.</summary>
        public static void Prepare()
        {
            MainThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(new MainContext());
        }

        public static void Post(Action action)
        {
            Queue.Enqueue(action);
            Signal.Set();
        }

        /// <summary>Runs the queued work; false when there was none.</summary>
        public static bool RunPending()
        {
            var ran = false;
            while (Queue.TryDequeue(out var action))
            {
                ran = true;
                try
                {
                    action();
                }
                catch (Exception exception) when (AndroidEnvironment.Raise(exception))
                {
                }
            }
            return ran;
        }

        /// <summary>Waits until work is queued or the time is up.</summary>
        public static void WaitForWork(int milliseconds)
        {
            Signal.WaitOne(milliseconds);
        }

        private class MainContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Looper.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state) => d(state);
        }
    }
}
