/*
 * Sends typed requests and matches the server's typed responses to them by Id, using the factory
 * and serializers held in BuildArgs. Send gives each request a new Guid and registers a
 * MessageHandler under that Id before writing the bytes. OnDataReceived parses the buffer into a
 * response, removes the matching handler and signals it, and Receive blocks on that signal until
 * the handler's timeout. Responses whose Id is Guid.Empty are server-pushed stream messages: each
 * is acknowledged with ACK and then raised through OnStreamMessage. StartStreaming and
 * StopStreaming send the register and unregister commands and wait for the reply.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Almero.Colloquium.Messaging;
using Almero.Colloquium.Server;
using NLog;

namespace Almero.Colloquium.Client
{
    /// <summary>
    /// 	Клиентская часть приложения
    /// </summary>
    /// <typeparam name="T1">Тип аргумента для метода Send*</typeparam>
    /// <typeparam name="T2">Тип результата для метода Receive</typeparam>
    public class Client<T1, T2> : BaseClient, IStreamableClient<T2>
		where T1 : class
        where T2 : class
    {
		private readonly BuildArgs<T1, T2> buildArgs;

	    /// <summary>
	    /// Raised on the receive callback's thread, after the ACK for that message has been sent.
	    /// </summary>
	    public event OnMessageHandler<T2> OnStreamMessage;

	    /// <summary>
	    /// Send and SendAck can run on different threads, and this lock keeps their socket.Send
	    /// calls from running at the same time.
	    /// </summary>
	    private readonly object _sendLocker = new object();

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

		/// <summary>
        /// Таймаут для подключения к серверу.
        /// </summary>
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Pending requests keyed by request Id, guarded by locking the dictionary itself; an entry
        /// is removed when its response arrives.
        /// </summary>
        private readonly Dictionary<Guid, MessageHandler<T2>> handlers = new Dictionary<Guid, MessageHandler<T2>>();

        /// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="endpoint"></param>
		/// <param name="buildArgs"></param>
		public Client(IPEndPoint endpoint, BuildArgs<T1, T2> buildArgs) : base(endpoint, "dummy")
		{
			this.buildArgs = buildArgs;
		}

		private void SendAck()
		{
			// The ACK carries Guid.Empty, like the stream message it answers, so no handler is
			// registered for it.
			var request = buildArgs.MessageFactory.CreateRequest(Guid.Empty, ServerCommand.ACK);

			var bytes = buildArgs.RequestSerializer.Serialize(request);

			lock (_sendLocker)
			{
				socket.Send(bytes);
			}

			_logger.Debug("Send ACK to ${0}", socket.RemoteEndPoint);
		}

		public MessageHandler<T2> Send(T1 data, ServerCommand command)
		{
			var request = buildArgs.MessageFactory.CreateRequest(Guid.NewGuid(), command);
			request.Payload = data;

			var bytes = buildArgs.RequestSerializer.Serialize(request);
			// The handler copies the client's current Timeout, and Reset leaves it unsignalled so
			// Wait blocks until the response calls Set.
			var handler = new MessageHandler<T2> { Timeout = Timeout };
			handler.Reset();
			lock (handlers)
			{
				// Registered before the bytes go out, so a reply that arrives before socket.Send
				// returns still finds its handler.
				handlers.Add(request.Id, handler);
			}

			lock (_sendLocker)
			{
				socket.Send(bytes);
			}

			return handler;
		}

		public MessageHandler<T2> SendRequest(T1 data)
		{
			return Send(data, ServerCommand.REQUEST);
		}

		public MessageHandler<T2> SendRequest(T1 data, TimeSpan timeout)
		{
			// Send copies Timeout into the handler, so swapping it around the call changes only
			// the returned handler's timeout.
			var oldTimeout = this.Timeout;
			this.Timeout = timeout;
			var result = SendRequest(data);
			this.Timeout = oldTimeout;

			return result;
		}

		public IServerResponse<T2> StartStreaming()
		{
			// No payload is sent: the command alone asks the server to subscribe this connection.
			var handler = Send(null, ServerCommand.REGISTER_STREAM);
			return Receive(handler);
		}

		public IServerResponse<T2> StopStreaming()
		{
			var handler = Send(null, ServerCommand.UNREGISTER_STREAM);
			return Receive(handler);
		}

		public IServerResponse<T2> Receive(MessageHandler<T2> handler)
		{
			if (!handler.Wait(handler.Timeout))
			{
				throw new TimeoutException("Timeout for handler");
			}
			return handler.Response;
		}

		protected override void OnDataReceived(IAsyncResult result)
        {
			var state = (SocketState)result.AsyncState;
			int read = 0;
			try
			{
				read = socket.EndReceive(result);
                state.BytesRead += read;

                if (!Connected)
                {
                    _logger.Warn("Socket disconnected: {0}", socket.RemoteEndPoint);
                    state.Dispose();
                    return;
                }

			    // Every byte held so far, from offset 0, is parsed as one response.
			    var response = buildArgs.MessageFactory.CreateResponse(buildArgs.ResponseSerializer, state.Buffer, 0, state.BytesRead);
				_logger.Trace("Socket read {0} bytes", state.BytesRead);

				// Guid.Empty marks a pushed stream or keep-alive message. It is acknowledged
				// before the event runs.
				if (response.Id == Guid.Empty)
				{
					SendAck();
					OnStreamMessage?.Invoke(response);
				}
				else
				{
					MessageHandler<T2> handler;
					lock (handlers)
					{
						// an answered request is forgotten
						if (handlers.TryGetValue(response.Id, out handler))
						{
							handlers.Remove(response.Id);
						}
					}
					// A response whose Id has no pending handler is dropped.
					if (handler != null)
					{
						handler.Response = response;
						handler.Set();
					}
				}

				// The next read starts again at the beginning of the buffer.
				state.BytesRead = 0;
                BeginReceive(state);
			}
            catch (SocketException)
            {
                state.Dispose();
            }
            catch
			{
				// Zero bytes means the connection has ended. Otherwise parsing failed on data
				// already read, so reading resumes after the bytes held and the rest is parsed
				// together with them.
				if (read == 0)
				{
					state.Dispose();
				    Connected = false;
				}
				else
				{
					BeginReceive(state, state.BytesRead);
				}
			}
        }
    }
}
