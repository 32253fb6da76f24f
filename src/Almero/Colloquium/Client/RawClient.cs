/*
 * Sends frame-wrapped byte payloads over a socket and hands complete incoming frames to a caller
 * blocked in Receive. The receive callback gathers bytes in the socket state and tries to unwrap a
 * frame from them. On a complete frame it stores the frame's bytes in a shared reset event and
 * signals it. Send clears that event before writing, so a following Receive waits for a frame that
 * arrives after the latest send.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Almero.Colloquium.Messaging;
using Almero.Colloquium.Server;
using NLog;

namespace Almero.Colloquium.Client
{
	public class RawClient : BaseClient
	{
		private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

		private readonly ResetEvent<byte[]> resetEvent = new ResetEvent<byte[]>();

		#region Constructors
		public RawClient(IPEndPoint endpoint, string frameId)
			: base(endpoint, frameId)
		{
		}

		public RawClient(IPEndPoint endpoint, string frameId, int bufferSize)
			: base(endpoint, bufferSize, frameId)
		{
		}
		#endregion

		#region ResetEvent
		/// <summary>
		/// Pairs a manual-reset event with the value from the most recent Set. A second Set before
		/// anyone waits overwrites the first value.
		/// </summary>
		private class ResetEvent<T>
		{
			readonly ManualResetEvent manualReset = new ManualResetEvent(false);
			T data;

			public void Set(T data)
			{
				this.data = data;
				manualReset.Set();
			}

			public void Reset()
			{
				manualReset.Reset();
			}

			public bool WaitOne(int timeout, out T data)
			{
				var isOk = manualReset.WaitOne(timeout);
				if (isOk)
				{
					data = this.data;
				}
				else
				{
					// On timeout, data is the default, which is null for byte[].
					data = default(T);
				}
				return isOk;
			}
		}
		#endregion

		protected override void OnDataReceived(IAsyncResult result)
		{
			var state = (SocketState)result.AsyncState;
			try
			{
				var count = socket?.EndReceive(result) ?? 0;
				state.BytesRead += count;
				// EndReceive returns 0 when the remote side has closed the connection.
				if (count == 0 || !Connected)
				{
					if (count == 0)
					{
						_logger.Warn($"No data read from: {socket.RemoteEndPoint}");
					}
					else if (!Connected)
					{
						_logger.Warn($"Socket disconnected: {socket.RemoteEndPoint}");
					}
					// The client is marked disconnected only if this state belongs to the current
					// socket. A late callback from a replaced socket leaves the newer connection's
					// status alone.
					if (state.Socket == socket)
					{
						Connected = false;
					}
					state.Dispose();
					return;
				}

				// Unwrap scans everything read so far from offset 0, because partial reads pile up
				// in the same buffer.
				var frame = FrameBuilder.Unwrap(frameId, state.Buffer, 0, state.BytesRead);
				if (frame.IsCorrect)
				{
					_logger.Trace($"Socket read {state.BytesRead} bytes");
					state.BytesRead = 0;
					resetEvent.Set(frame.Bytes.ToArray());
				}
				else if (!frame.IsPending)
				{
					// Bytes that form neither a complete frame nor a pending one are dropped. A
					// pending frame keeps its bytes, and the next receive appends after them.
					state.BytesRead = 0;
				}
				BeginReceive(state, state.BytesRead);
			}
			catch (Exception ex)
			{
				_logger.Warn(ex, "Cannot receive data");
				state.Dispose();
			}
		}

		public void Send(byte[] data)
		{
			int offset = 0;
			data = FrameBuilder.Wrap(frameId, data);
			resetEvent.Reset();
			while (offset < data.Length)
			{
				// Socket.Send may write fewer bytes than asked, so the loop repeats until the
				// whole frame is sent.
				offset += socket.Send(data, offset, data.Length - offset, SocketFlags.None);
			}
		}

		public byte[] Receive()
		{
			byte[] data;
			// A ReceiveTimeout of 0 means no socket timeout, so it maps to an infinite wait. On
			// timeout, null is returned.
			resetEvent.WaitOne(socket.ReceiveTimeout == 0 ? Timeout.Infinite : socket.ReceiveTimeout, out data);
			return data;
		}
	}
}
