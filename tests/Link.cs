using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Aitex.Core.Util;
using SecsGem.Core.Encoder;
using SecsGem.Core.Hsms;
using SecsGem.Core.ItemModel;
using Xunit;

namespace SecsGem.Core.Tests
{
    /// <summary>
    /// A NetClientSender on one end of a loopback connection and the host on the other.
    /// </summary>
    internal sealed class Link : IDisposable
    {
        public readonly NetClientSender Sender;

        private readonly Socket client;

        private readonly Socket host;

        public Link(int t3)
        {
            // The sender blocks pool threads while it waits for replies; on a two-core machine the
            // pool would add threads slower than a short T3.
            ThreadPool.SetMinThreads(16, 16);
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            client.Connect((IPEndPoint)listener.LocalEndpoint);
            host = listener.AcceptSocket();
            listener.Stop();
            host.ReceiveTimeout = 5000;
            Sender = new NetClientSender(t3, new SecsMessageEncoder()) { ChannelId = "link", Socket = client };
        }

        /// <summary>
        /// Reads the next frame the host receives.
        /// </summary>
        public SecsMessage Read()
        {
            byte[] length = Receive(4);
            byte[] frame = Receive(BitConverter.ToInt32(length.Reverse().ToArray(), 0));
            SecsHsmsMessageHeader header;
            new SecsMessageHeaderDecoder().DecodeHsmsHeader(frame, out header);
            Item body = null;
            if (frame.Length > 10)
            {
                int index = 0;
                body = ItemDecoder.Decode(frame.Skip(10).ToArray(), ref index);
            }
            return new SecsMessage(header, body);
        }

        /// <summary>
        /// Hands the host's reply to the sender, as the receiving side does.
        /// </summary>
        public void Answer(SecsMessage request)
        {
            SecsMessageHeader reply = Singleton<SecsMessageHeaderBuilder>.Instance.BuilderReplyHeader(request.Header);
            Sender.AddReplyIntoDictionary(request.Header.TransactionId, new SecsMessage(reply, null));
        }

        public void Establish()
        {
            using (ManualResetEventSlim communicating = new ManualResetEventSlim())
            {
                Sender.OnClientChannelCommunicating += (s, id) => communicating.Set();
                Sender.SendBuildCommunication(SecsSendMessageFactory.CreateS1F13Message(0, "LINK"));
                SecsMessage request = Read();
                Assert.Equal(13, request.Header.Function);
                Answer(request);
                Assert.True(communicating.Wait(5000));
            }
        }

        public void CloseClient()
        {
            client.Close();
        }

        private byte[] Receive(int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = host.Receive(buffer, read, count - read, SocketFlags.None);
                Assert.True(n > 0);
                read += n;
            }
            return buffer;
        }

        public void Dispose()
        {
            Sender.Dispose();
            client.Dispose();
            host.Dispose();
        }

        /// <summary>
        /// Polls until the condition holds, for at most five seconds.
        /// </summary>
        public static bool Within(Func<bool> condition)
        {
            for (int i = 0; i < 500 && !condition(); i++)
            {
                Thread.Sleep(10);
            }
            return condition();
        }
    }
}
