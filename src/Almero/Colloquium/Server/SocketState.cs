/*
 * Holds one connection's socket, its receive buffer (4096 bytes by default) and the count of bytes
 * held; Dispose disposes the socket.
 */
using System;
using System.Net.Sockets;

namespace Almero.Colloquium.Server
{
	internal class SocketState : IDisposable
	{
		public readonly byte[] Buffer;
		public Socket Socket { get; set; }
		public int BytesRead { get; set; } = 0;

		public object Sync = new object();

		public SocketState(int bufferSize)
        {
            Buffer = new byte[bufferSize];
        }

		public SocketState() : this(4096)
		{
		}

	    public void Dispose()
	    {
	        Socket.Dispose();
	    }
	}
}
