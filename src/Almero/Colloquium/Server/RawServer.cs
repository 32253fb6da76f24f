using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using NLog;

namespace Almero.Colloquium.Server
{
    /// <summary>
    ///     Сервер, обменивающийся с клиентами фреймами байт.
    /// </summary>
    public class RawServer : BaseServer<byte[], byte[]>
    {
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
        public RawServer(EndPoint endpoint, IResponseProvider<byte[], byte[]> provider, string frameId = "dummy", string name = "")
            : base(endpoint, provider, frameId, name)
        {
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
        public RawServer(Socket socket, IResponseProvider<byte[], byte[]> provider, string frameId = "dummy", string name = "")
            : base(socket, provider, frameId, name)
        {
        }

        private protected override void ReceiveCallback(IAsyncResult ar)
        {
            var state = ar.AsyncState as SocketState;
            var socket = state.Socket;
            var receiving = false;
            try
            {
                var read = socket.EndReceive(ar);
				// Zero bytes means the peer closed; the socket is shut down and no further read is
				// started.
				if (read == 0)
				{
					_logger.Info("0b read from client, socket will be closed");

					socket.Shutdown(SocketShutdown.Both);
					socket.Dispose();
					return;
				}
				state.BytesRead += read;

				var stopWatch = new Stopwatch();
				stopWatch.Start();

			    var request = FrameBuilder.Unwrap(frameId, state.Buffer, 0, state.BytesRead);
				// one read may hold several frames: take each whole one, in order
				var requests = new List<byte[]>();
				var offset = 0;
				// Each pass unwraps from offset over the bytes that remain after the frames
				// already taken.
				for (; request.IsCorrect; request = FrameBuilder.Unwrap(frameId, state.Buffer, offset, state.BytesRead - offset))
				{
					requests.Add(request.Bytes.ToArray());
					// The offset advances by the wire size of the frame just taken, found by
					// wrapping its payload again.
					offset += FrameBuilder.Wrap(frameId, requests.Last()).Length;
					if (offset >= state.BytesRead)
					{
						// The buffer is used up, and the last frame was complete, so it is not
						// pending and the buffer is cleared below.
						break;
					}
				}

				// Bytes that neither form a complete frame nor start a pending one are dropped
				// with the whole buffer.
				if (!request.IsPending)
				{
					state.BytesRead = 0;
				}
				else if (offset > 0)
				{
					// the frames answered below leave the buffer: the next one's start moves to its beginning
					Array.Copy(state.Buffer, offset, state.Buffer, 0, state.BytesRead - offset);
					state.BytesRead -= offset;
				}
				// Reading resumes before the responses are built, so new frames are received while
				// the provider works. New bytes go after the kept partial frame.
				BeginReceive(state, state.BytesRead, state.Buffer.Length - state.BytesRead);
				// Tells the general handler below that a read is already running, so it does not
				// start a second one on the same buffer.
				receiving = true;

                foreach (var req in requests)
                {
                    var respPayload = provider.GetResponse(req);
                    var response = FrameBuilder.Wrap(frameId, respPayload);

                    stopWatch.Stop();
                    _logger.Trace("Server needs {0} ms to serialize response", stopWatch.ElapsedMilliseconds);

                    // Непосредственно отправляем ответ клиенту.
                    var totalSent = 0;
                    // Send may write fewer bytes than asked, so it repeats until the whole
                    // response is out.
                    while (totalSent < response.Length)
                    {
                        totalSent += socket.Send(response, totalSent, response.Length - totalSent, SocketFlags.None);
                    }
                }
            }
            catch (SocketException e)
            {
                _logger.Warn(e, "Cannot receive message, socket will be disposed");
                state.Dispose();
            }
            catch (ObjectDisposedException e)
            {
                // Only logged: the state is not disposed and no new read is started.
                _logger.Warn(e, "Socket for was disposed");
            }
            catch (Exception e)
            {
				_logger.Warn(e, "Unknown exception");
				// Restarts reading if a failure came before the next read was issued, so one bad
				// request does not stop the connection.
				if (!receiving)
				{
					BeginReceive(state);
				}
            }
        }
    }
}
