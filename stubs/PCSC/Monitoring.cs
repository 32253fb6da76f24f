// Stand-in for pcsc-sharp's card monitor (namespace PCSC.Monitoring), only the members PresTacho calls:
// it polls the simulated reader (see Simulation.cs) and reports a card image file appearing/disappearing.
using System;
using System.Threading;

namespace PCSC.Monitoring
{
    public class CardStatusEventArgs : EventArgs
    {
        public CardStatusEventArgs(SCRState state)
        {
            State = state;
        }

        public SCRState State { get; }
    }

    public class StatusChangeEventArgs : EventArgs
    {
        public StatusChangeEventArgs(SCRState newState)
        {
            NewState = newState;
        }

        public SCRState NewState { get; }
    }

    public interface ISCardMonitor : IDisposable
    {
        event EventHandler<CardStatusEventArgs> Initialized;
        event EventHandler<CardStatusEventArgs> CardInserted;
        event EventHandler<CardStatusEventArgs> CardRemoved;
        event EventHandler<StatusChangeEventArgs> StatusChanged;
        void Start(string readerName);
        void Cancel();
    }

    public class MonitorFactory
    {
        public static MonitorFactory Instance { get; } = new MonitorFactory();

        private MonitorFactory()
        {
        }

        public ISCardMonitor Create(SCardScope scope)
        {
            return new SCardMonitor();
        }
    }

    internal class SCardMonitor : ISCardMonitor
    {
        private static readonly TimeSpan PollInterval = TimeSpan.FromMilliseconds(200);

        private readonly ManualResetEvent stop = new ManualResetEvent(false);

        public event EventHandler<CardStatusEventArgs> Initialized;
        public event EventHandler<CardStatusEventArgs> CardInserted;
        public event EventHandler<CardStatusEventArgs> CardRemoved;
        public event EventHandler<StatusChangeEventArgs> StatusChanged;

        /// <summary>
        /// Initialized is raised on the caller's thread before Start returns. Changes are then
        /// found by polling every 200 ms, not by waiting on the PC/SC service, so an insert and
        /// removal within one interval go unseen.
        /// </summary>
        public void Start(string readerName)
        {
            SCRState state = Simulation.GetState(readerName);
            Initialized?.Invoke(this, new CardStatusEventArgs(state));
            new Thread(() =>
            {
                while (!stop.WaitOne(PollInterval))
                {
                    SCRState newState = Simulation.GetState(readerName);
                    if (newState == state)
                    {
                        continue;
                    }
                    bool wasPresent = state == SCRState.Present;
                    state = newState;
                    StatusChanged?.Invoke(this, new StatusChangeEventArgs(newState));
                    if (newState == SCRState.Present)
                    {
                        CardInserted?.Invoke(this, new CardStatusEventArgs(newState));
                    }
                    else if (wasPresent)
                    {
                        CardRemoved?.Invoke(this, new CardStatusEventArgs(newState));
                    }
                }
            }) { IsBackground = true, Name = "PC/SC monitor " + readerName }.Start();
        }

        /// <summary>
        /// The stop event is never reset, so a later Start raises Initialized but its polling
        /// thread exits at once.
        /// </summary>
        public void Cancel()
        {
            stop.Set();
        }

        public void Dispose()
        {
            Cancel();
        }
    }
}
