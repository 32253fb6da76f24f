using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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

                Assert.Equal("GET VEHICLES", client.Receive(5000));
            }
        }

        [Fact]
        public void RawClientWithoutTimeoutWaitsForLateReply()
        {
            var endpoint = FreeEndpoint();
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
                socket.Send(first.Concat(second).ToArray());

                var replies = new byte[first.Length + second.Length];
                for (var read = 0; read < replies.Length; )
                {
                    read += socket.Receive(replies, read, replies.Length - read, SocketFlags.None);
                }

                var reply = FrameBuilder.Unwrap(StringClient.FD01_FRAME_ID, replies, 0, first.Length);
                Assert.Equal("FIRST", Encoding.UTF8.GetString(reply.Bytes.ToArray()));
                reply = FrameBuilder.Unwrap(StringClient.FD01_FRAME_ID, replies, first.Length, second.Length);
                Assert.Equal("SECOND", Encoding.UTF8.GetString(reply.Bytes.ToArray()));
            }
        }

        [Fact]
        public void StringClientSeesServerClose()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (var client = new StringClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port))
            {
                Assert.True(client.Connect(5000));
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

                var streamed = new ManualResetEvent(false);
                string message = null;
                client.OnStreamMessage += response =>
                {
                    if (response.ErrorCode == ErrorCode.STREAM_DATA)
                    {
                        message = response.Payload;
                        streamed.Set();
                    }
                };
                Assert.Equal(ErrorCode.OK, client.StartStreaming().ErrorCode);
                server.NotifyAll("vehicle passed");

                Assert.True(streamed.WaitOne(5000));
                Assert.Equal("vehicle passed", message);
            }
        }

        private static IPEndPoint FreeEndpoint()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return new IPEndPoint(IPAddress.Loopback, port);
        }

        private class UpperProvider : IResponseProvider<byte[], byte[]>, IResponseProvider<string, string>
        {
            public int Delay { get; set; }

            public byte[] GetResponse(byte[] request)
            {
                Thread.Sleep(Delay);
                return Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(request).ToUpperInvariant());
            }

            public string GetResponse(string request) => request?.ToUpperInvariant();
        }

        private class TextMessage : IServerRequest<string>, IServerResponse<string>
        {
            public Guid Id { get; set; }
            public string Payload { get; set; }
            public bool IsStream => Id == Guid.Empty;
            public ServerCommand Command { get; set; }
            public ErrorCode ErrorCode { get; set; }
            public bool IsResponse => true;
        }

        // Message layout: id (16 bytes), command, error code, UTF-8 payload.
        private class TextSerializer : ISerializer<string>
        {
            public byte[] Serialize(IServerMessage<string> message)
            {
                var text = (TextMessage)message;
                return text.Id.ToByteArray()
                    .Concat(new[] { (byte)text.Command, (byte)text.ErrorCode })
                    .Concat(Encoding.UTF8.GetBytes(text.Payload ?? ""))
                    .ToArray();
            }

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
