using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using NLog;

namespace Almero.Colloquium.Server
{
    /// <summary>
    ///     Базовый класс сервера, подключающегося посредством сокетов.
    /// </summary>
    /// <typeparam name="T1">Тип запроса от клиента.</typeparam>
    /// <typeparam name="T2">Тип ответа от сервера.</typeparam>
    public abstract class BaseServer<T1, T2> : IDisposable
        where T1 : class
        where T2 : class
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        ///     Логгер для сообщений внутри методов класса и его наследников.
        /// </summary>
        protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private Socket listener;
        private readonly EndPoint endpoint;
        private CancellationTokenSource cancellationTokenSource;
        private readonly ManualResetEvent acceptDone;
        private readonly int LISTENING_TIMEOUT;

        protected readonly string frameId;

        /// <summary>
        /// 	Используется для получения ответа от сервера.
        /// </summary>
        protected IResponseProvider<T1, T2> provider;

        private Task listeningTask;

        /// <summary>
        /// Событие вызывается при получении серверным сокетом данных.
        /// </summary>
        public Action<string, EventArgs> OnReceive;

        /// <summary>
        /// Событие отправляется при подключении клиента к серверному сокету. Определяет возможность
        /// подключения.
        /// </summary>
        public Func<IPAddress, bool> OnAccept;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="endpoint">
        /// 	Адрес на котором будет запущен сервер.
        /// </param>
        /// <param name="provider">
        /// 	Объект, который отвечает за переработку клиентского запроса и возврат ответа клиенту.
        /// </param>
        /// <param name="frameId">
        /// 	Тип фрейма.
        /// </param>
        /// <param name="name">
        ///     Имя сервера.
        /// </param>
        protected BaseServer(EndPoint endpoint, IResponseProvider<T1, T2> provider, string frameId = "dummy", string name = "")
            : this(new Socket(endpoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp), provider, frameId, name)
        {
            // Runs after the chained constructor, which took LocalEndPoint of the new, still
            // unbound socket; this sets the address that StartListening binds to.
            this.endpoint = endpoint;
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="socket">
        /// 	Объект конечной точки соединения.
        /// </param>
        /// <param name="provider">
        /// 	Объект, который отвечает за переработку клиентского запроса и возврат ответа клиенту.
        /// </param>
        /// <param name="frameId">
        /// 	Тип фрейма.
        /// </param>
        /// <param name="name">
        ///     Имя сервера.
        /// </param>
        protected BaseServer(Socket socket, IResponseProvider<T1, T2> provider, string frameId = "dummy", string name = "")
        {
            if (socket == null)
            {
                throw new ArgumentNullException("socket");
            }

            listener = socket;
            // For an already bound socket this is its bound address, and StartListening then skips
            // Bind.
            endpoint = socket.LocalEndPoint;

            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            this.provider = provider;
            this.frameId = frameId;

            // Set by RegisterConnection when an accept attempt finishes, which lets the loop issue
            // the next BeginAccept.
            acceptDone = new ManualResetEvent(false);

            Name = name;

            // 1000 ms: the loop checks for cancellation this often, and CancelListening waits
            // twice this long for the loop to end.
            LISTENING_TIMEOUT = (int)TimeSpan.FromSeconds(1).TotalMilliseconds;
        }

        /// <summary>
        ///     Имя сервера.
        /// </summary>
        public string Name { get; }
        /// <summary>
        ///     Сервер находится в состоянии прослушки порта и готов к подключению новых клиентов.
        /// </summary>
        public bool IsListening { get; protected set; }


        /// <summary>
        ///     Запустить сервер для прослушки порта и возможного подключения клиентов.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException">Если сервер уже запущен ранее.</exception>
        public virtual Task StartListening()
        {
            if (IsListening)
            {
                throw new InvalidOperationException("Server currently listening");
            }
            // A cancelled token source cannot be reset, so every start gets a new one.
            cancellationTokenSource?.Dispose();
            cancellationTokenSource = new CancellationTokenSource();
            // The socket left by CancelListening is unbound, so a restart binds it again to the
            // same endpoint.
            if (!listener.IsBound)
            {
                listener.Bind(endpoint);
            }
            // At most 10 connections may wait in the backlog for an accept.
            listener.Listen(10);
            IsListening = true;
            // The loop captures this local; it is refreshed only while waiting for an accept to
            // finish.
            var cancelled = cancellationTokenSource.IsCancellationRequested;
            listeningTask = Task.Factory.StartNew(() =>
            {
                // Only one BeginAccept is outstanding at a time. The next one is issued after
                // acceptDone is set for the previous one.
                while (!cancelled)
                {
                    acceptDone.Reset();
                    listener.BeginAccept(RegisterConnection, listener);
                    // Waits in 1 s slices, so a cancellation is noticed within about a second even
                    // when no client connects.
                    while (!acceptDone.WaitOne(LISTENING_TIMEOUT))
                    {
                        cancelled = cancellationTokenSource.IsCancellationRequested;
                        if (cancelled)
                        {
                            // Leaves the wait; the outer loop then sees cancelled and ends.
                            break;
                        }
                    }
                }
                // The task clears IsListening itself when the loop ends.
                IsListening = false;
            }, TaskCreationOptions.LongRunning);
            return listeningTask;
        }

        private void CancelListening()
        {
            cancellationTokenSource.Cancel();
            // The loop should end within one slice. After two slices (2000 ms) TimeoutException is
            // thrown, and the listener is left as it is.
            if (!listeningTask.Wait(2 * LISTENING_TIMEOUT))
            {
                throw new TimeoutException("Cannot close listeningTask in specified time");
            }
            IsListening = false;
            // the port is no longer listened on: the next StartListening binds a new socket to it
            var closed = listener;
            // The replacement has the same family, type and protocol but is unbound. Closing the
            // old one ends its pending BeginAccept, which RegisterConnection sees as
            // ObjectDisposedException.
            listener = new Socket(closed.AddressFamily, closed.SocketType, closed.ProtocolType);
            closed.Close();
        }

        /// <summary>
        /// Остановить сервер: полностью отключить прослушивание порта и деактивировать сервер.
        /// Для того, что активировать сервер снова используйте метод <see cref="StartListening"/>.
        /// </summary>
        /// <exception cref="InvalidOperationException">Если сервер уже был выключен.</exception>
        public void StopListening()
        {
            if (!IsListening)
            {
                throw new InvalidOperationException("Server currently not listening");
            }
            CancelListening();
        }

        /// <summary>
        /// Остановить сервер: полностью отключить прослушивание порта и деактивировать сервер.
        /// Для того, что активировать сервер снова используйте метод <see cref="StartListening"/>.
        /// </summary>
        /// <exception cref="InvalidOperationException">Если сервер уже был выключен.</exception>
        public Task StopListeningAsync()
        {
            if (!IsListening)
            {
                throw new InvalidOperationException("Server currently not listening");
            }
            // The state check runs on the caller's thread. Cancelling and the wait of up to 2 s
            // run on a pool task, and their exceptions come out through the returned task.
            return Task.Factory.StartNew(CancelListening);
        }


        /// <summary>
        ///     Обработать данные, полученные из сокета клиента.
        /// </summary>
        /// <param name="ar">Результат асинхронного чтения из сокета.</param>
        private protected abstract void ReceiveCallback(IAsyncResult ar);

        /// <summary>
        ///     Запустить стандартную версию метода, служащего для чтения сообщения из буерра сокета.
        /// </summary>
        /// <param name="state">Состояние сокета.</param>
        private protected void BeginReceive(SocketState state)
        {
            BeginReceive(state, 0, state.Buffer.Length);
        }

        /// <summary>
        ///     Запустить стандартную версию метода, служащего для чтения сообщения из буерра сокета.
        /// </summary>
        /// <param name="state">Состояние сокета.</param>
        private protected void BeginReceive(SocketState state, int offset, int size)
        {
            var socket = state.Socket;
            var buffer = state.Buffer;
            try
            {
                // On SocketException the state is disposed. A disposed socket is only logged. Any
                // other exception goes back to the caller.
                socket.BeginReceive(buffer, offset, size, SocketFlags.None, ReceiveCallback, state);
            }
            catch (Exception e)
            {
                var sockException = e as SocketException;
                if (sockException != null)
                {
                    logger.Warn("Server {0} cannot begin receive on socket {1}: {2}", Name, socket.RemoteEndPoint, sockException.SocketErrorCode);
                    state.Dispose();
                }
                else if (e is ObjectDisposedException)
                {
                    logger.Warn("Server {0} cannot begin receive on disposed socket",  Name);
                }
                else
                {
                    throw;
                }
            }
        }

        private void RegisterConnection(IAsyncResult result)
        {
            // Takes the listener from AsyncState, not the field, because CancelListening may
            // already have replaced the field with a new socket.
            var listener = (Socket) result.AsyncState;
            Socket socket;
            try
            {
                socket = listener.EndAccept(result);
            }
            catch (ObjectDisposedException)
            {
                // The listener was closed by a stop. acceptDone is left unset, because the loop
                // ends through cancellation.
                logger.Info("Server {0} stopped accepting connections", Name);
                return;
            }
            catch (SocketException e)
            {
                logger.Warn("Server {0} cannot accept connection: {1}", Name, e.SocketErrorCode);
                // After a failed accept the loop still moves on to the next BeginAccept.
                acceptDone.Set();
                return;
            }
            // Without OnAccept every client is accepted. A refused client is closed before any
            // read.
            if (OnAccept != null && !OnAccept(((IPEndPoint) socket.RemoteEndPoint).Address))
            {
                socket.Close();
                acceptDone.Set();
                return;
            }
            _logger.Info("Register connection from {0}", socket.RemoteEndPoint);
            var state = new SocketState {Socket = socket};
            BeginReceive(state);
            // Set only after reading has started, so this client is fully registered before the
            // next accept.
            acceptDone.Set();
        }

        /////////////////////////////////////////////////////////////////////////
        private bool isDisposed;

        /// <summary>
        /// Диспоузер.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing.
            if (isDisposed)
            {
                return;
            }

            if (disposing)
            {
                // Cancelling stops the loop within a slice, and closing the listener ends its
                // pending accept. The listening task is not awaited here.
                cancellationTokenSource?.Cancel();
                listener.Close();
                listener.Dispose();
                cancellationTokenSource?.Dispose();
            }

            isDisposed = true;
        }

	    /// <summary>
        ///  Диспоузер
        /// </summary>
        public virtual void Dispose()
        {
            Dispose(true);
        }
    }
}
