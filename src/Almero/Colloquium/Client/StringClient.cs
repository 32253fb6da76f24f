/*
 * Fixes the raw client to one frame id and carries UTF-8 text. Strings are encoded to bytes for
 * Send, and received frames are decoded back to strings.
 */
using System;
using System.Net;
using System.Text;

namespace Almero.Colloquium.Client
{
	public class StringClient : RawClient
	{
		public const string FD01_FRAME_ID = "fd01";

		Encoding _clientEncoding = Encoding.UTF8;

		public StringClient(IPEndPoint endpoint)
			: base(endpoint, FD01_FRAME_ID)
		{
		}

		public StringClient(IPEndPoint endpoint, int bufferSize)
			: base(endpoint, FD01_FRAME_ID, bufferSize)
		{
		}

		public StringClient(string address, int port)
			: this(ParseToEndpoint(address, port))
		{
		}

		public StringClient(string address, int port, int bufferSize)
			: this(ParseToEndpoint(address, port), bufferSize)
		{
		}

		static IPEndPoint ParseToEndpoint(string address, int port)
		{
			return new IPEndPoint(IPAddress.Parse(address), port);
		}

		public bool Connect(int timeout)
		{
			var savedTimeout = ConnectionTimeout;
			// The override lasts only for this one Connect call, and the previous timeout is
			// restored afterwards.
			ConnectionTimeout = TimeSpan.FromMilliseconds(timeout);
			var result = Connect();
			ConnectionTimeout = savedTimeout;
			return result;
		}

		public void Send(string message)
		{
			var data = _clientEncoding.GetBytes(message);
			Send(data);
		}

		public string Receive(int timeout)
		{
			// The timeout is in milliseconds and stays set on the socket for later receives.
			// Receive reads it to bound its wait, and 0 means wait forever.
			socket.ReceiveTimeout = timeout;
			var data = Receive();
			// A timed-out wait gives null bytes, which come back here as a null string.
			return data != null ? _clientEncoding.GetString(data) : null;
		}

	}
}
