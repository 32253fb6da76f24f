using System;
using System.Net;
using System.Net.Sockets;
using Almero.Colloquium.Server;
using NLog;

namespace Almero.Colloquium.Client
{
	/// <summary>
	/// 	Базовый класс клиента, подключающегося к серверу посредством сокета.
	/// </summary>
	public abstract class BaseClient : IDisposable
	{
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		private readonly IPEndPoint endpoint;
		private readonly int bufferSize;

		protected readonly string frameId;

		protected Socket socket;

		/// <summary>
		/// 	Клиент подключён к серверу.
		/// </summary>
		public bool Connected { get; protected set; }

		/// <summary>
		/// 	Таймаут для подключения к серверу.
		/// </summary>
		public TimeSpan ConnectionTimeout { get; set; } = TimeSpan.FromSeconds(10);

		protected BaseClient(IPEndPoint endpoint, string frameId)
			: this(endpoint, 1024 * 1024, frameId)
		{
		}

		protected BaseClient(IPEndPoint endpoint, int bufferSize, string frameId)
		{
			this.endpoint = endpoint;
			this.bufferSize = bufferSize;
			this.frameId = frameId;
		}

		/// <summary>
		/// 	Обработать данные, полученные из сокета.
		/// </summary>
		/// <param name="result">Результат асинхронного чтения из сокета.</param>
		protected abstract void OnDataReceived(IAsyncResult result);

		/// <summary>
		/// 	Подключиться к серверу и начать чтение из сокета.
		/// </summary>
		/// <returns>Удалось ли подключиться за <see cref="ConnectionTimeout"/>.</returns>
		public bool Connect()
		{
			// Closes any previous socket first, so calling Connect again replaces the old
			// connection rather than leaking it.
			Disconnect();
			socket = new Socket(endpoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			try
			{
				var result = socket.BeginConnect(endpoint, null, null);
				// BeginConnect has no timeout of its own, so waiting on its handle is what limits
				// the attempt to ConnectionTimeout; on expiry the half-open socket is closed.
				if (!result.AsyncWaitHandle.WaitOne(ConnectionTimeout))
				{
					logger.Warn("Cannot connect to {0} in {1}", endpoint, ConnectionTimeout);
					Disconnect();
					return false;
				}
				// A failed connect is rethrown here as SocketException and handled below.
				socket.EndConnect(result);
			}
			catch (SocketException e)
			{
				logger.Warn("Cannot connect to {0}: {1}", endpoint, e.SocketErrorCode);
				Disconnect();
				return false;
			}
			Connected = true;
			// Connected is set before reading starts because subclass callbacks stop as soon as
			// they see it false.
			BeginReceive(new SocketState(bufferSize) {Socket = socket});
			return true;
		}

		/// <summary>
		/// 	Отключиться от сервера.
		/// </summary>
		public void Disconnect()
		{
			// Connected is cleared even without a socket, so repeated calls and Dispose after
			// Disconnect do nothing more.
			Connected = false;
			if (socket == null)
			{
				return;
			}
			try
			{
				// Shutdown is attempted only on a connected socket. If it fails, the error is
				// logged and the socket is still closed.
				if (socket.Connected)
				{
					socket.Shutdown(SocketShutdown.Both);
				}
			}
			catch (SocketException e)
			{
				logger.Trace(e, "Cannot shutdown socket");
			}
			socket.Close();
			socket = null;
		}

		private protected void BeginReceive(SocketState state)
		{
			BeginReceive(state, 0);
		}

		private protected void BeginReceive(SocketState state, int offset)
		{
			try
			{
				// Fills the buffer from offset to its end, so bytes already held before offset are
				// kept and extended. If reading cannot start, the client is marked disconnected.
				state.Socket.BeginReceive(state.Buffer, offset, state.Buffer.Length - offset, SocketFlags.None, OnDataReceived, state);
			}
			catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
			{
				logger.Warn("Cannot begin receive from {0}: {1}", endpoint, e.Message);
				Connected = false;
			}
		}

		public void Dispose()
		{
			Disconnect();
		}
	}
}
