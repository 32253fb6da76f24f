/*
 * Holds a response and a timeout next to a manual-reset event, so one thread can block in Wait
 * until another calls Set. The event stays signalled, letting every later Wait pass at once, until
 * Reset is called.
 */
using System;
using System.Threading;
using Almero.Colloquium.Messaging;

namespace Almero.Colloquium.Client
{
	public class MessageHandler<T>
	{
		readonly ManualResetEvent _resetEvent = new ManualResetEvent(false);
		internal IServerResponse<T> Response { get; set; }
		internal TimeSpan Timeout { get; set; }

		internal void Set()
		{
			_resetEvent.Set();
		}

		internal void Reset()
		{
			_resetEvent.Reset();
		}

		internal void Wait()
		{
			_resetEvent.WaitOne();
		}

		internal bool Wait(TimeSpan timeout)
		{
			// The timeout is truncated to whole milliseconds. Returns false if it elapses before
			// Set.
			return _resetEvent.WaitOne((int)timeout.TotalMilliseconds);
		}
	}
}
