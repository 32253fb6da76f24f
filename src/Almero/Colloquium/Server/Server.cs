/*
 * Serves typed request/response exchanges and a push stream over the sockets accepted by
 * BaseServer. Each read is deserialized as one request through the message factory. The reply
 * carries the request's Id and ErrorCode.OK. REGISTER_STREAM and UNREGISTER_STREAM add or remove
 * the socket as a stream subscriber, and every other command goes to the response provider.
 * NotifyAll and a keep-alive timer serialize stream messages and queue them in a StreamManager.
 * That manager, the StreamRunner built on it and the timer exist only while at least one socket is
 * subscribed. They are created for the first subscriber and torn down under _streamLocker when the
 * last one leaves.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using Almero.Colloquium.Messaging;
using NLog;

namespace Almero.Colloquium.Server
{
    /// <summary>
    ///     Серверный сокет осуществляющий обработку запросов пользователя.
    /// </summary>
    /// <typeparam name="T1">Тип запроса от клиента.</typeparam>
    /// <typeparam name="T2">Тип ответа от сервера.</typeparam>
    public class Server<T1, T2> : BaseServer<T1, T2>
        where T1 : class
        where T2 : class
    {
        /// <summary>
        /// Created along with the first subscriber and disposed when the last one leaves. It fires
        /// every KeepAliveTimeout.
        /// </summary>
        private Timer _keepAliveTimer;

        /// <summary>
        /// 	Таймаут для для посылки внутренних пакетов <see cref="ErrorCode.KEEP_ALIVE" />.
        /// </summary>
        public TimeSpan KeepAliveTimeout { get; set; } = TimeSpan.FromSeconds(30);
        /// <summary>
        /// Kept apart from the base class's flag, so this override's cleanup runs once.
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// The same provider object that the base constructor stores in provider.
        /// </summary>
        public readonly IResponseProvider<T1, T2> _responseProvider;
        private readonly IMessageFactory<T1, T2> _messageFactory;
        private readonly ISerializer<T1> _requestSerializer;
        private readonly ISerializer<T2> _responseSerializer;

        /// <summary>
        /// Null whenever no socket is subscribed. Callers use ?. on it, so data queued then is
        /// dropped.
        /// </summary>
        private StreamManager _streamManager;
        private StreamRunner _streamRunner;
        private readonly object _streamLocker = new object();

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="endpoint">
        /// 	Адрес на котором будет запущен сервер.
        /// </param>
        /// <param name="messageFactory">
        ///     Билдер пакетов.
        /// </param>
        /// <param name="provider">
        /// 	Объект, который отвечает за переработку клиентского запроса и возврат ответа клиенту.
        /// </param>
        /// <param name="requestSerializer">
        /// 	Объект, переводящий полезную нагрузку запроса от клиента в удобный для дальнейшей работы с ним вид.
        /// </param>
        /// <param name="responseSerializer">
        /// 	Объект, переводящий полезную нагрузку ответа от сервера в закодированный для передачи клиенту вид.
        /// </param>
        /// <param name="name">
        ///     Имя сервера.
        /// </param>
        public Server(IPEndPoint endpoint, IMessageFactory<T1, T2> messageFactory, IResponseProvider<T1, T2> provider, ISerializer<T1> requestSerializer, ISerializer<T2> responseSerializer, string name = "")
            : base(endpoint, provider, name: name)
        {
            _responseProvider = provider;

            if (messageFactory == null)
            {
                throw new ArgumentNullException("messageFactory");
            }

            _messageFactory = messageFactory;

            if (requestSerializer == null)
            {
                throw new ArgumentNullException("requestSerializer");
            }
            _requestSerializer = requestSerializer;

            if (responseSerializer == null)
            {
                throw new ArgumentNullException("responseSerializer");
            }
            _responseSerializer = responseSerializer;
        }

        /// <summary>
        /// 	Отправить сообщение всем подписанным клиентам.
        /// </summary>
        /// <param name="data"></param>
        public void NotifyAll(T2 data)
        {
            // Guid.Empty marks a stream message. The client acknowledges it and raises it as a
            // stream event instead of matching it to a request.
            var response = _messageFactory.CreateResponse(Guid.Empty, ErrorCode.STREAM_DATA);
            response.Payload = data;

            var bytes = _responseSerializer.Serialize(response);

            _logger.Trace("{0} called with message size {1} bytes", nameof(NotifyAll), bytes.Length);

			// Queued once for each registered subscriber.
			_streamManager?.Add(bytes);
            // Pushing data restarts the keep-alive period. With the 30 s default, a NotifyAll at
            // t=10 s moves the next keep-alive from t=30 s to t=40 s.
            _keepAliveTimer?.Change(KeepAliveTimeout, KeepAliveTimeout);
        }

        /// <summary>
        /// Timer callback, run on a thread-pool thread.
        /// </summary>
        private void KeepAliveHandler(object sender)
        {
            var keepAlive = _messageFactory.CreateResponse(Guid.Empty, ErrorCode.KEEP_ALIVE);
            var bytes = _responseSerializer.Serialize(keepAlive);
	        // The ?. skips queuing if the last subscriber has already left.
	        _streamManager?.Add(bytes);
            _logger.Trace("Add KeepAlive to message queue");
        }

        private protected override void ReceiveCallback(IAsyncResult ar)
        {
            var state = ar.AsyncState as SocketState;
            var socket = state.Socket;
            try
            {
                var read = socket.EndReceive(ar);
                // Zero bytes means the peer closed its side, so the socket also leaves the
                // subscribers.
                if (read == 0)
                {
                    _logger.Info("0b read from client, socket will be closed");
                    RemoveSocketFromSubscribers(socket);
                    state.Dispose();
                    return;
                }

                var stopWatch = new Stopwatch();
                stopWatch.Start();

                // Each read is taken as exactly one whole request of read bytes from offset 0.
                // BytesRead is not used here.
                var request = _messageFactory.CreateRequest(_requestSerializer, state.Buffer, 0, read);
                _logger.Trace("Server needs {0} ms to deserialize request", stopWatch.ElapsedMilliseconds);

                // The reply reuses the request's Id, which is how the client finds the waiting
                // handler.
                var response = _messageFactory.CreateResponse(request.Id, ErrorCode.OK);
                response.Payload = default(T2);

				// An ACK gets no reply. It only frees the subscriber's queue for the next message,
				// and the receive is restarted here because return skips the later call.
				if (request.IsStream && request.Command == ServerCommand.ACK)
				{
					_streamManager?.Ack(socket);
					BeginReceive(state);
					return;
				}


                if (request.Command == ServerCommand.REGISTER_STREAM)
                {
                    _logger.Trace("Start streaming for {0}", socket.RemoteEndPoint);
                    // The reply is still sent, with OK and a default payload, which is what
                    // StartStreaming waits for.
                    AddSocketToSubscribers(socket);
                }
                else if (request.Command == ServerCommand.UNREGISTER_STREAM)
                {
                    _logger.Trace("Stop streaming for {0}", socket.RemoteEndPoint);
                    RemoveSocketFromSubscribers(socket);
                }
                else
                {
                    // Only commands other than the stream ones reach the provider.
                    response.Payload = _responseProvider.GetResponse(request.Payload);
                }

                stopWatch.Restart();

                var bytes = _responseSerializer.Serialize(response);
                _logger.Trace("Server needs {0} ms to serialize response", stopWatch.ElapsedMilliseconds);

                // Непосредственно отправляем ответ клиенту.
                socket.Send(bytes, 0, bytes.Length, SocketFlags.None);
                // The next receive starts only after the reply is sent, so each socket's requests
                // are handled one at a time.
                BeginReceive(state);
            }
            catch (SocketException e)
            {
                // Only socket errors are handled here: the socket is unsubscribed and disposed,
                // and reading stops.
                _logger.Info(e, $"Cannot receive message, socket <{socket.RemoteEndPoint}> will be disposed");
                RemoveSocketFromSubscribers(socket);
                state.Dispose();
            }
        }

        private void AddSocketToSubscribers(Socket socket)
        {
            lock (_streamLocker)
            {
                // A new manager also gets a new runner, and any old runner is disposed first.
                if (_streamManager == null)
                {
                    _streamManager = new StreamManager();
                    _streamRunner?.Dispose();
                    _streamRunner = new StreamRunner(_streamManager);
                    _streamRunner.Run();
                }

                if (_keepAliveTimer == null)
                {
                    _keepAliveTimer = new Timer(KeepAliveHandler, null, KeepAliveTimeout, KeepAliveTimeout);
                }

                // Register ignores a socket already present, so a repeated REGISTER_STREAM keeps a
                // single queue.
                _streamManager.Register(socket);
            }
        }

        private void RemoveSocketFromSubscribers(Socket socket)
        {
            lock (_streamLocker)
            {
                if (_streamManager == null)
                {
                    return;
                }

                _streamManager.Unregister(socket);

                // When the last subscriber leaves, the manager, runner and timer are all released.
                // The next registration builds them again.
                if (_streamManager.SubscribersNumber == 0)
                {
                        _streamManager = null;

                    _streamRunner.Dispose();
                    _streamRunner = null;

                    _keepAliveTimer.Dispose();
                    _keepAliveTimer = null;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (isDisposed)
            {
                return;
            }
            // base.Dispose closes the listener before the stream runner and timer are released.
            if (disposing)
            {
                // ReSharper disable once ExceptionNotDocumented
                base.Dispose(disposing);

                _keepAliveTimer?.Dispose();
                _streamRunner?.Dispose();
            }
            isDisposed = true;
        }

        public override void Dispose()
        {
            Dispose(true);
        }
    }
}
