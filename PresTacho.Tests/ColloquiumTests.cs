/*
 * Exercises the messaging library over loopback TCP: frame wrapping, the raw frame server and its
 * clients, the typed request/response client and server, and stream notifications. Each socket
 * test takes a free loopback port from FreeEndpoint, starts the server before connecting, and
 * disposes server and client through using blocks. UpperProvider answers requests with their
 * upper-cased text, so every expected reply follows directly from its request. TextSerializer and
 * TextMessageFactory give the typed Server and Client a minimal message format. Raw sockets are
 * used where a test must control exactly how bytes are split across reads.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Almero.Colloquium;
using Almero.Colloquium.Client;
using Almero.Colloquium.Messaging;
using Almero.Colloquium.Server;
using Xunit;

namespace PresTacho.Tests
{
    public class ColloquiumTests
    {
        [Fact]
        public void Fd01FrameWrapsAndUnwraps()
        {
            var payload = Encoding.UTF8.GetBytes("RTM payload");
            // Wrap and Unwrap must be given the same frame id, and the round trip must return the
            // payload bytes unchanged.
            var wrapped = FrameBuilder.Wrap(StringClient.FD01_FRAME_ID, payload);

            var frame = FrameBuilder.Unwrap(StringClient.FD01_FRAME_ID, wrapped);

            Assert.True(frame.IsCorrect);
            Assert.Equal(payload, frame.Bytes.ToArray());
        }

        [Fact]
        public void Fd01FrameCutShortIsPending()
        {
            // The payload holds the suffix bytes, so a cut frame must not be taken for a whole one.
            var payload = new byte[] { 0, 0, 0, 0, 0xfd, 0x01, 0, 0, 0, 0 };
            var wrapped = FrameBuilder.Wrap(StringClient.FD01_FRAME_ID, payload);

            // Unwrap gets only the first 12 bytes of the wrapped frame (offset 0, length 12), so
            // the frame is incomplete and must be reported as pending rather than correct.
            var frame = FrameBuilder.Unwrap(StringClient.FD01_FRAME_ID, wrapped, 0, 12);

            Assert.False(frame.IsCorrect);
            Assert.True(frame.IsPending);
        }

        [Fact]
        public void StringClientGetsRawServerAnswer()
        {
            var endpoint = FreeEndpoint();
            using (var server = new RawServer(endpoint, new UpperProvider(), StringClient.FD01_FRAME_ID))
            using (var client = new StringClient("127.0.0.1", endpoint.Port))
            {
                server.StartListening();

                Assert.True(client.Connect(5000));
                client.Send("get vehicles");

                // UpperProvider upper-cases the text, so this exact string shows that the reply
                // belongs to this request and was decoded back out of its frame.
                Assert.Equal("GET VEHICLES", client.Receive(5000));
            }
        }

        [Fact]
        public void RawClientWithoutTimeoutWaitsForLateReply()
        {
            var endpoint = FreeEndpoint();
            // Delay = 300 makes UpperProvider sleep 300 ms before answering, so the reply comes
            // well after Send returns; Receive with no argument must block until it arrives.
            using (var server = new RawServer(endpoint, new UpperProvider { Delay = 300 }, StringClient.FD01_FRAME_ID))
            using (var client = new RawClient(endpoint, StringClient.FD01_FRAME_ID))
            {
                server.StartListening();
                Assert.True(client.Connect());

                client.Send(Encoding.UTF8.GetBytes("kr 9876c"));

                Assert.Equal("KR 9876C", Encoding.UTF8.GetString(client.Receive()));
            }
        }

        [Fact]
        public void RawServerAnswersEachFrameOfOneRead()
        {
            var endpoint = FreeEndpoint();
            using (var server = new RawServer(endpoint, new UpperProvider(), StringClient.FD01_FRAME_ID))
            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                server.StartListening();
                socket.Connect(endpoint);
                socket.ReceiveTimeout = 5000;
                var first = FrameBuilder.Wrap(StringClient.FD01_FRAME_ID, Encoding.UTF8.GetBytes("first"));
                var second = FrameBuilder.Wrap(StringClient.FD01_FRAME_ID, Encoding.UTF8.GetBytes("second"));
                // Both frames go out in a single Send, so the server probably gets them in one
                // read and has to split them itself.
                socket.Send(first.Concat(second).ToArray());

                // The reply buffer is sized from the request frames; upper-casing these ASCII
                // payloads keeps their byte counts (5 and 6), so each reply frame is taken to be
                // as long as its request frame.
                var replies = new byte[first.Length + second.Length];
                // Receive may return fewer bytes than asked for, so the loop keeps reading at the
                // running offset until both replies are in; the 5000 ms ReceiveTimeout turns a
                // missing reply into a SocketException rather than a hang.
                for (var read = 0; read < replies.Length; )
                {
                    read += socket.Receive(replies, read, replies.Length - read, SocketFlags.None);
                }

                // Each reply is unwrapped separately by offset and length, which also checks that
                // the replies come back in request order.
                var reply = FrameBuilder.Unwrap(StringClient.FD01_FRAME_ID, replies, 0, first.Length);
                Assert.Equal("FIRST", Encoding.UTF8.GetString(reply.Bytes.ToArray()));
                reply = FrameBuilder.Unwrap(StringClient.FD01_FRAME_ID, replies, first.Length, second.Length);
                Assert.Equal("SECOND", Encoding.UTF8.GetString(reply.Bytes.ToArray()));
            }
        }

        [Fact]
        public void RawServerAnswersWholeFrameBeforeNextFrameEnds()
        {
            var endpoint = FreeEndpoint();
            using (var server = new RawServer(endpoint, new UpperProvider(), StringClient.FD01_FRAME_ID))
            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                server.StartListening();
                socket.Connect(endpoint);
                socket.ReceiveTimeout = 5000;
                var first = FrameBuilder.Wrap(StringClient.FD01_FRAME_ID, Encoding.UTF8.GetBytes("first"));
                var second = FrameBuilder.Wrap(StringClient.FD01_FRAME_ID, Encoding.UTF8.GetBytes("second"));

                // one read: the first frame and the start of the second
                socket.Send(first.Concat(second.Take(3)).ToArray());
                // ReceiveFrame reads exactly one reply's length, and this must succeed while the
                // server still holds the first 3 bytes of the second frame, so a complete frame is
                // answered without waiting for the next one.
                Assert.Equal("FIRST", ReceiveFrame(socket, first.Length));

                // the rest: only the second frame is answered
                socket.Send(second.Skip(3).ToArray());
                // Only one more reply, as long as the second frame, is expected: the 3 held bytes
                // must be joined with the remainder into one frame.
                Assert.Equal("SECOND", ReceiveFrame(socket, second.Length));
            }
        }

        [Fact]
        public void RawServerGoesOnAfterProviderFails()
        {
            var endpoint = FreeEndpoint();
            using (var server = new RawServer(endpoint, new UpperProvider(), StringClient.FD01_FRAME_ID))
            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                server.StartListening();
                socket.Connect(endpoint);
                socket.ReceiveTimeout = 5000;
                // The payload "fail" makes UpperProvider throw, so the provider call fails for
                // this frame.
                socket.Send(FrameBuilder.Wrap(StringClient.FD01_FRAME_ID, Encoding.UTF8.GetBytes("fail")));
                // The pause lets the server finish with the failing frame before more bytes
                // arrive, so the two requests are not read together.
                Thread.Sleep(200);

                // the next request comes in two reads
                var request = FrameBuilder.Wrap(StringClient.FD01_FRAME_ID, Encoding.UTF8.GetBytes("next"));
                // Splitting after 5 bytes leaves the frame incomplete at the first read, so the
                // server must still keep partial data for this connection after the provider
                // failure.
                socket.Send(request.Take(5).ToArray());
                Thread.Sleep(200);
                socket.Send(request.Skip(5).ToArray());

                // ReceiveFrame reads exactly one reply of the request's length, so any bytes sent
                // back for the failed frame would be read first and the unwrapped text would not
                // be NEXT.
                Assert.Equal("NEXT", ReceiveFrame(socket, request.Length));
            }
        }

        [Fact]
        public void RawServerOnBoundSocketStopsAndStartsAgain()
        {
            // The socket is bound but never put into listening state before it is handed to
            // RawServer; port 0 lets the system pick a free port, which is read back from
            // LocalEndPoint.
            var listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            listener.Bind(new IPEndPoint(IPAddress.Loopback, 0));
            var endpoint = (IPEndPoint)listener.LocalEndPoint;
            // RawServer receives the bound socket instead of an endpoint, so stopping and
            // restarting must keep serving on that same port.
            using (var server = new RawServer(listener, new UpperProvider(), StringClient.FD01_FRAME_ID))
            {
                server.StartListening();
                Assert.Equal("ONE", Ask(endpoint, "one"));

                // After StopListening nothing accepts on the port, so a fresh connect is refused
                // with a SocketException.
                server.StopListening();
                using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                {
                    Assert.Throws<SocketException>(() => socket.Connect(endpoint));
                }

                // Listening again on the same socket must accept a new client; each Ask opens its
                // own StringClient connection.
                server.StartListening();
                Assert.Equal("TWO", Ask(endpoint, "two"));
            }
        }

        [Fact]
        public void RawServerClosesConnectionOnAcceptRefuses()
        {
            var endpoint = FreeEndpoint();
            using (var server = new RawServer(endpoint, new UpperProvider(), StringClient.FD01_FRAME_ID))
            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                // OnAccept receives the remote address and returns whether to keep the connection;
                // this predicate refuses loopback peers, and the test's own socket is one.
                server.OnAccept = address => !IPAddress.IsLoopback(address);
                server.StartListening();
                socket.Connect(endpoint);
                socket.ReceiveTimeout = 5000;

                // A Receive that returns 0 means the server closed the connection in an orderly
                // way; had it stayed open, the 5000 ms receive timeout would throw instead.
                Assert.Equal(0, socket.Receive(new byte[16]));
            }
        }

        [Fact]
        public void StringClientSeesServerClose()
        {
            // A plain TcpListener acts as the peer, so the test decides exactly when the server
            // side closes.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (var client = new StringClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port))
            {
                Assert.True(client.Connect(5000));
                // The accepted socket is closed at once, which gives the client a closed
                // connection carrying no data.
                listener.AcceptSocket().Close();
                // the closed connection is seen, so the next poll connects again
                for (var i = 0; i < 50 && client.Connected; i++)
                {
                    Thread.Sleep(100);
                }
                Assert.False(client.Connected);
            }
            listener.Stop();
        }

        [Fact]
        public void ClientWaitsItsRequestTimeoutAndForgetsAnsweredRequests()
        {
            var endpoint = FreeEndpoint();
            var args = TextArgs();
            using (var server = new Server<string, string>(endpoint, args.MessageFactory, new UpperProvider { Delay = 500 }, args.RequestSerializer, args.ResponseSerializer))
            using (var client = new Client<string, string>(endpoint, args))
            {
                server.StartListening();
                Assert.True(client.Connect());
                // The client-wide Timeout of 100 ms is shorter than the server's 500 ms delay, but
                // SendRequest gets its own 5 s timeout, and the reply must still arrive within
                // that per-request wait.
                client.Timeout = TimeSpan.FromMilliseconds(100);

                Assert.Equal("SLOW", client.Receive(client.SendRequest("slow", TimeSpan.FromSeconds(5))).Payload);

                // The private handlers field is read through reflection, so renaming it breaks
                // this test; once the answer is received it must be empty, meaning answered
                // requests are not kept.
                var handlers = typeof(Client<string, string>).GetField("handlers", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.Empty((System.Collections.IDictionary)handlers.GetValue(client));
            }
        }

        [Fact]
        public void ClientKeepsEveryRequestSentFromSeveralThreads()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (var client = new Client<string, string>((IPEndPoint)listener.LocalEndpoint, TextArgs()))
            {
                Assert.True(client.Connect());
                // The test accepts the connection itself and never answers, so no request ever
                // completes. The draining thread below runs in the background so it cannot keep
                // the process alive, and its reads keep the client's sends from stalling once the
                // TCP buffers fill.
                var server = listener.AcceptSocket();
                // the peer reads until the client disconnects
                new Thread(() => { while (server.Receive(new byte[4096]) > 0) { } server.Close(); }) { IsBackground = true }.Start();

                // Four threads each send 2000 requests at the same time, so handlers is written
                // concurrently: 4 × 2000 = 8000 entries.
                var senders = Enumerable.Range(0, 4).Select(_ => new Thread(() =>
                {
                    for (var i = 0; i < 2000; i++)
                    {
                        client.SendRequest("vehicle");
                    }
                })).ToList();
                senders.ForEach(sender => sender.Start());
                senders.ForEach(sender => sender.Join());

                var handlers = typeof(Client<string, string>).GetField("handlers", BindingFlags.NonPublic | BindingFlags.Instance);
                // With no answers every request stays registered, so any count below 8000 means
                // concurrent SendRequest calls lost an entry.
                Assert.Equal(8000, ((System.Collections.IDictionary)handlers.GetValue(client)).Count);
            }
            listener.Stop();
        }

        [Fact]
        public void ServerGoesOnAfterUnsolicitedAck()
        {
            var endpoint = FreeEndpoint();
            var args = TextArgs();
            // The ack is a TextMessage with the empty Guid as its id and the ACK command,
            // serialized like a request and sent from a socket that never goes through Client.
            var ack = args.RequestSerializer.Serialize(new TextMessage { Id = Guid.Empty, Command = ServerCommand.ACK });
            using (var server = new Server<string, string>(endpoint, args.MessageFactory, new UpperProvider(), args.RequestSerializer, args.ResponseSerializer))
            using (var client = new Client<string, string>(endpoint, args))
            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                server.StartListening();
                socket.Connect(endpoint);
                Assert.True(client.Connect());

                // no stream yet, then a stream this socket has not registered for
                socket.Send(ack);
                // Each pause gives the server time to handle the ack before the next step changes
                // the streaming state.
                Thread.Sleep(200);
                Assert.Equal(ErrorCode.OK, client.StartStreaming().ErrorCode);
                socket.Send(ack);
                Thread.Sleep(200);

                // A normal request from the typed client must still be answered afterwards, which
                // shows that neither ack stopped the server.
                Assert.Equal("PING", client.Receive(client.SendRequest("ping")).Payload);
            }
        }

        [Fact]
        public void StreamManagerNotifiesWhileSubscribersChange()
        {
            var manager = new StreamManager();
            // Twenty sockets are created and registered but never connected; the test concerns
            // registering and notifying at the same time.
            var sockets = Enumerable.Range(0, 20).Select(_ => new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)).ToArray();
            foreach (var socket in sockets)
            {
                manager.Register(socket);
            }
            // This thread unregisters and re-registers the sockets in turn, with i % 20 cycling
            // through 0..19, 20000 times while the test thread keeps calling Add.
            var subscribing = new Thread(() =>
            {
                for (var i = 0; i < 20000; i++)
                {
                    manager.Unregister(sockets[i % sockets.Length]);
                    manager.Register(sockets[i % sockets.Length]);
                }
            });
            subscribing.Start();
            var message = new byte[1];
            // Add runs in a loop for as long as the subscribing thread is alive, and the test
            // passes when no exception is thrown while the subscriber set changes under it.
            while (subscribing.IsAlive)
            {
                manager.Add(message);
            }
            // The sockets are disposed only after the subscribing thread has ended, so it never
            // registers a disposed socket.
            foreach (var socket in sockets)
            {
                socket.Dispose();
            }
        }

        [Fact]
        public void ClientGetsReplyAndStreamMessages()
        {
            var endpoint = FreeEndpoint();
            var args = new BuildArgs<string, string>
            {
                MessageFactory = new TextMessageFactory(),
                RequestSerializer = new TextSerializer(),
                ResponseSerializer = new TextSerializer(),
            };
            using (var server = new Server<string, string>(endpoint, args.MessageFactory, new UpperProvider(), args.RequestSerializer, args.ResponseSerializer))
            using (var client = new Client<string, string>(endpoint, args))
            {
                server.StartListening();
                Assert.True(client.Connect());

                Assert.Equal("PING", client.Receive(client.SendRequest("ping")).Payload);

                // The stream handler sets the event on another thread, and the test waits on it
                // here for up to 5 s.
                var streamed = new ManualResetEvent(false);
                string message = null;
                // The handler is attached before StartStreaming and NotifyAll, so the notification
                // cannot arrive unobserved; stream responses whose ErrorCode is not STREAM_DATA
                // are ignored.
                client.OnStreamMessage += response =>
                {
                    if (response.ErrorCode == ErrorCode.STREAM_DATA)
                    {
                        message = response.Payload;
                        streamed.Set();
                    }
                };
                Assert.Equal(ErrorCode.OK, client.StartStreaming().ErrorCode);
                // NotifyAll pushes the text to streaming clients, and the handler must receive it
                // unchanged, not upper-cased.
                server.NotifyAll("vehicle passed");

                Assert.True(streamed.WaitOne(5000));
                Assert.Equal("vehicle passed", message);
            }
        }

        /// <summary>
        /// Reads exactly length bytes, looping because Receive may return less, then unwraps them
        /// as one frame. When Unwrap yields no bytes the result is an empty string, so a bad frame
        /// fails the caller's string assertion instead of throwing here.
        /// </summary>
        private static string ReceiveFrame(Socket socket, int length)
        {
            var frame = new byte[length];
            for (var read = 0; read < length; )
            {
                read += socket.Receive(frame, read, length - read, SocketFlags.None);
            }
            return Encoding.UTF8.GetString(FrameBuilder.Unwrap(StringClient.FD01_FRAME_ID, frame).Bytes?.ToArray() ?? new byte[0]);
        }

        /// <summary>
        /// Opens a fresh StringClient, sends the request and returns the reply text; the client is
        /// disposed before returning, so every call uses its own connection.
        /// </summary>
        private static string Ask(IPEndPoint endpoint, string request)
        {
            using (var client = new StringClient("127.0.0.1", endpoint.Port))
            {
                Assert.True(client.Connect(5000));
                client.Send(request);
                return client.Receive(5000);
            }
        }

        /// <summary>
        /// The factory and both serializers all use TextMessage, the shared format of the typed
        /// tests.
        /// </summary>
        private static BuildArgs<string, string> TextArgs()
        {
            return new BuildArgs<string, string>
            {
                MessageFactory = new TextMessageFactory(),
                RequestSerializer = new TextSerializer(),
                ResponseSerializer = new TextSerializer(),
            };
        }

        /// <summary>
        /// Starting a listener on port 0 makes the system choose an unused loopback port; the
        /// listener is stopped so the server under test can bind that port itself.
        /// </summary>
        private static IPEndPoint FreeEndpoint()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return new IPEndPoint(IPAddress.Loopback, port);
        }

        /// <summary>
        /// One class serves both the byte-array RawServer and the string Server, and the server
        /// type decides which interface is used.
        /// </summary>
        private class UpperProvider : IResponseProvider<byte[], byte[]>, IResponseProvider<string, string>
        {
            /// <summary>
            /// The number of milliseconds to sleep before every answer, used to make replies arrive
            /// late; the default is 0.
            /// </summary>
            public int Delay { get; set; }

            public byte[] GetResponse(byte[] request)
            {
                Thread.Sleep(Delay);
                var text = Encoding.UTF8.GetString(request);
                // The exact text "fail" makes the byte-array answer throw, and
                // RawServerGoesOnAfterProviderFails relies on this; the string overload has no
                // such case.
                if (text == "fail")
                {
                    throw new InvalidOperationException("no answer to " + text);
                }
                return Encoding.UTF8.GetBytes(text.ToUpperInvariant());
            }

            public string GetResponse(string request)
            {
                Thread.Sleep(Delay);
                // A null request gives a null response instead of an exception.
                return request?.ToUpperInvariant();
            }
        }

        /// <summary>
        /// A single mutable type plays both request and response, so the serializer and the factory
        /// can cast every message to it.
        /// </summary>
        private class TextMessage : IServerRequest<string>, IServerResponse<string>
        {
            public Guid Id { get; set; }
            public string Payload { get; set; }
            /// <summary>
            /// A message whose id equals Guid.Empty counts as a stream message.
            /// </summary>
            public bool IsStream => Id == Guid.Empty;
            public ServerCommand Command { get; set; }
            public ErrorCode ErrorCode { get; set; }
            /// <summary>
            /// Every TextMessage reports itself as a response, including those sent as requests.
            /// </summary>
            public bool IsResponse => true;
        }

        // Message layout: id (16 bytes), command, error code, UTF-8 payload.
        private class TextSerializer : ISerializer<string>
        {
            /// <summary>
            /// Casts to TextMessage, so any other IServerMessage type throws InvalidCastException,
            /// and a null payload is written as no bytes. A payload of "ping" gives 16 + 1 + 1 + 4
            /// = 22 bytes.
            /// </summary>
            public byte[] Serialize(IServerMessage<string> message)
            {
                var text = (TextMessage)message;
                return text.Id.ToByteArray()
                    .Concat(new[] { (byte)text.Command, (byte)text.ErrorCode })
                    .Concat(Encoding.UTF8.GetBytes(text.Payload ?? ""))
                    .ToArray();
            }

            /// <summary>
            /// Reads the layout back from offset: the id from the first 16 bytes, the command and
            /// error code from the next two, and the payload from the remaining length - 18 bytes,
            /// which is 4 for the 22-byte "ping" message. Data shorter than 18 bytes throws before
            /// any message is built.
            /// </summary>
            public object Deserialize<T2>(byte[] data, int offset, int length) where T2 : IServerMessage<string>
            {
                return new TextMessage
                {
                    Id = new Guid(data.Skip(offset).Take(16).ToArray()),
                    Command = (ServerCommand)data[offset + 16],
                    ErrorCode = (ErrorCode)data[offset + 17],
                    Payload = Encoding.UTF8.GetString(data, offset + 18, length - 18),
                };
            }
        }

        /// <summary>
        /// Builds messages either by deserializing bytes through the given serializer or from an id
        /// plus a command or error code; every result is a TextMessage.
        /// </summary>
        private class TextMessageFactory : IMessageFactory<string, string>
        {
            public IServerRequest<string> CreateRequest(ISerializer<string> serializer, byte[] data, int offset, int length)
                => (TextMessage)serializer.Deserialize<TextMessage>(data, offset, length);

            public IServerRequest<string> CreateRequest(Guid id, ServerCommand command)
                => new TextMessage { Id = id, Command = command };

            public IServerResponse<string> CreateResponse(ISerializer<string> serializer, byte[] data, int offset, int length)
                => (TextMessage)serializer.Deserialize<TextMessage>(data, offset, length);

            public IServerResponse<string> CreateResponse(Guid id, ErrorCode errorCode)
                => new TextMessage { Id = id, ErrorCode = errorCode };
        }
    }
}
