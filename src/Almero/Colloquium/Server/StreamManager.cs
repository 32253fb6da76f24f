/*
 * Keeps a queue of stream messages for each subscribed socket and delivers them stop-and-wait. Add
 * appends a message to every queue. SendOrWait sends the head of each queue that is not awaiting
 * an ACK, and Ack pops that head so the next message can go. All access is under a lock on the
 * dictionary.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using NLog;

namespace Almero.Colloquium.Server
{
	internal class StreamManager
	{
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private readonly Dictionary<Socket, StreamNode> Socket2Node = new Dictionary<Socket, StreamNode>();

		public int SubscribersNumber => Socket2Node.Count;

		public void Register(Socket socket)
		{
			try
			{
				lock (Socket2Node)
				{
					Socket2Node.Add(socket, new StreamNode());
				}
			}
			catch(System.ArgumentException e)
			{
                _logger.Trace(e, "Socket already registered");
            }
		}

		public void Unregister(Socket socket)
		{
			lock (Socket2Node)
			{
				Socket2Node.Remove(socket);
			}
		}

		public void Add(byte[] data)
		{
			if (data == null)
			{
				return;
			}

            _logger.Trace("Data added to stream queue");
			lock (Socket2Node)
			{
				foreach (var node in Socket2Node.Values)
				{
					node.Push(data);
				}
			}
		}

		public void Ack(Socket socket)
		{
            _logger.Trace("ACK received from {0}", socket.RemoteEndPoint);
			lock (Socket2Node)
			{
				// an ACK answers only a message sent to a subscriber
				StreamNode node;
				// ACKs from unknown sockets, or from sockets with nothing outstanding, are
				// ignored.
				if (!Socket2Node.TryGetValue(socket, out node) || !node.WaitForAck)
				{
					return;
				}
				node.Pop();
				node.WaitForAck = false;
			}
		}

		public void SendOrWait()
		{
			lock (Socket2Node)
			{
				// Iterates over a copy, so Unregister can remove entries during the loop. The lock
				// is re-entrant, so taking it again inside Unregister does not block.
				foreach (var connection in new Dictionary<Socket, StreamNode>(Socket2Node))
				{
					var node = connection.Value;
					var socket = connection.Key;
					if (!node.WaitForAck && node.IsPending)
					{
						_logger.Trace("Send stream message for {0}", socket.RemoteEndPoint);
						// Peek leaves the message queued until the ACK pops it.
						var data = node.Peek();
						socket.Send(data, data.Length, SocketFlags.None);
						node.WaitForAck = true;
					}
					else if (node.ShouldDiscard)
					{
						// Reached only by a node that is waiting or has an empty queue, and only
						// once ShouldDiscard is true.
						Unregister(socket);
					}
				}
			}
		}
	}
}
