using System;
using System.Collections.Generic;
using System.Linq;

namespace Almero.Colloquium.Server
{
	/// <summary>
	/// A subscriber's message queue plus its ACK flag. Timestamp records when waiting began, or
	/// when the node was created.
	/// </summary>
	internal class StreamNode
	{
		private bool _waitForAck = false;
		public bool WaitForAck
		{
			get { return _waitForAck; }
			set
			{
				// Only a false-to-true change restamps, so ShouldDiscard measures 30 s from the
				// first send still unacknowledged.
				if (value && !_waitForAck)
				{
					Timestamp = DateTime.UtcNow;
				}
				_waitForAck = value;
			}
		}

		public DateTime Timestamp { get; private set; } = DateTime.UtcNow;

	    private readonly Queue<byte[]> _queue = new Queue<byte[]>();

	    public void Push(byte[] message) => _queue.Enqueue(message);
	    public byte[] Pop() => _queue.Dequeue();
	    public byte[] Peek() => _queue.Peek();
	    public bool IsPending => _queue.Any();
	    public bool ShouldDiscard => DateTime.UtcNow.Subtract(Timestamp) > TimeSpan.FromSeconds(30);
    }
}
