/*
 * Drives NetClientSender over a Link: each test puts messages in through link.Sender, reads what
 * reaches the far end with link.Read, and either answers with link.Answer or stays silent.
 * Answered data messages leave the queue. Unanswered ones are resent in turn until they are
 * dropped. An unanswered S1F13 raises OnDisConnection, and a closed client turns the next write
 * into a disconnection. All but the last test call Establish before sending.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SecsGem.Core.ItemModel;
using Xunit;
using static SecsGem.Core.Tests.Host;

namespace SecsGem.Core.Tests
{
    /// <summary>
    /// The send queue on a loopback socket.
    /// </summary>
    public class NetClientSenderTests
    {
        [Fact]
        public void Queue_SendsAndDequeuesOnTheReplyWithinT3()
        {
            using (Link link = new Link(2000))
            {
                link.Establish();
                // Two primary S1F3 messages are queued back to back with bodies 1 and 2.
                link.Sender.AddIntoDataMessageQueue(Request(1, 3, L(new IntItem(1))));
                link.Sender.AddIntoDataMessageQueue(Request(1, 3, L(new IntItem(2))));

                SecsMessage first = link.Read();
                // The first message has been read but not answered, so both are still counted: a
                // queued message stays until its reply arrives.
                Assert.Equal(2, link.Sender.GetQueueCount());
                // Answering replies to the message just read, which is what removes it from the
                // queue.
                link.Answer(first);
                SecsMessage second = link.Read();
                link.Answer(second);

                Assert.Equal("S1F3 W <L <I4 1> >.", Sml(first));
                Assert.Equal("S1F3 W <L <I4 2> >.", Sml(second));
                // The count is checked through Link.Within rather than once, so the removal after
                // the last Answer need not have happened yet.
                Assert.True(Link.Within(() => link.Sender.GetQueueCount() == 0));
            }
        }

        [Fact]
        public void Queue_WithoutReplyRotatesAndGivesUpAfterThreeRetries()
        {
            // 300 is short, so the unanswered sends below time out quickly.
            using (Link link = new Link(300))
            {
                link.Establish();
                SecsMessage a = Request(6, 11, A("a"));
                SecsMessage b = Request(6, 11, A("b"));
                link.Sender.AddIntoDataMessageQueue(a);
                link.Sender.AddIntoDataMessageQueue(b);

                // Eight reads with no answers: each of the two messages goes out four times, the
                // first send plus three retries, alternating a, b, a, b.
                List<int> sent = Enumerable.Range(0, 8).Select(i => link.Read().Header.TransactionId).ToList();

                int ta = a.Header.TransactionId;
                int tb = b.Header.TransactionId;
                Assert.Equal(new[] { ta, tb, ta, tb, ta, tb, ta, tb }, sent);
                // After the fourth unanswered send of each, both are dropped and the queue
                // empties.
                Assert.True(Link.Within(() => link.Sender.GetQueueCount() == 0));
            }
        }

        [Fact]
        public void Queue_TimeoutDisconnectMessageWithoutReplyDisconnects()
        {
            using (Link link = new Link(300))
            using (ManualResetEventSlim disconnected = new ManualResetEventSlim())
            {
                link.Establish();
                link.Sender.OnDisConnection += (s, id) => disconnected.Set();

                // S1F13, the establish-communication request, is handled differently from the
                // S6F11 data messages above: when it goes unanswered it disconnects instead of
                // rotating.
                link.Sender.AddIntoDataMessageQueue(SecsSendMessageFactory.CreateS1F13Message(0, "LINK"));

                Assert.Equal(13, link.Read().Header.Function);
                Assert.True(disconnected.Wait(5000));
                // The timed-out S1F13 is not kept for another try.
                Assert.Equal(0, link.Sender.GetQueueCount());
            }
        }

        [Fact]
        public void Queue_TimedOutWaitTakesNoLaterReply()
        {
            // AutoResetEvent clears itself after each WaitOne, so every round must raise both
            // events afresh.
            using (Link link = new Link(300))
            using (AutoResetEvent disconnected = new AutoResetEvent(false))
            using (AutoResetEvent communicating = new AutoResetEvent(false))
            {
                link.Establish();
                link.Sender.OnDisConnection += (s, id) => disconnected.Set();
                link.Sender.OnClientChannelCommunicating += (s, id) => communicating.Set();

                // Each round leaves a timed-out wait behind; the next establish must still get its
                // own reply.
                for (int round = 0; round < 6; round++)
                {
                    // This S1F13 is read but not answered, so it times out and disconnects.
                    link.Sender.AddIntoDataMessageQueue(SecsSendMessageFactory.CreateS1F13Message(0, "LINK"));
                    link.Read();
                    Assert.True(disconnected.WaitOne(5000));

                    // SendBuildCommunication sends S1F13 outside the data queue, and answering it
                    // raises OnClientChannelCommunicating.
                    link.Sender.SendBuildCommunication(SecsSendMessageFactory.CreateS1F13Message(0, "LINK"));
                    link.Answer(link.Read());
                    Assert.True(communicating.WaitOne(5000));
                }
            }
        }

        [Fact]
        public void SendBuildCommunication_DuringADataWaitKeepsBothWaits()
        {
            using (Link link = new Link(1000))
            using (AutoResetEvent communicating = new AutoResetEvent(false))
            {
                link.Establish();
                link.Sender.OnClientChannelCommunicating += (s, id) => communicating.Set();
                SecsMessage data = Request(6, 11, A("a"));
                link.Sender.AddIntoDataMessageQueue(data);
                // The data message is now out and waiting for its reply when the establish request
                // is sent.
                Assert.Equal(data.Header.TransactionId, link.Read().Header.TransactionId);

                link.Sender.SendBuildCommunication(SecsSendMessageFactory.CreateS1F13Message(0, "LINK"));
                // The establish reply must satisfy the establish wait while the data wait stays
                // open.
                link.Answer(link.Read());
                Assert.True(communicating.WaitOne(5000));

                // The unanswered data message times out and is sent again.
                Assert.Equal(data.Header.TransactionId, link.Read().Header.TransactionId);
            }
        }

        [Fact]
        public void FailedWrite_RaisesDisconnection()
        {
            using (Link link = new Link(2000))
            using (ManualResetEventSlim disconnected = new ManualResetEventSlim())
            {
                link.Establish();
                string channel = null;
                link.Sender.OnDisConnection += (s, id) => { channel = id; disconnected.Set(); };
                // With the client end closed, the next write fails.
                link.CloseClient();

                // A header-only S1F1 is enough to trigger the write.
                link.Sender.AddIntoDataMessageQueue(Request(1, 1, null));

                Assert.True(disconnected.Wait(5000));
                // OnDisConnection passes the channel id, which for this Link is "link".
                Assert.Equal("link", channel);
            }
        }

        [Fact]
        public void SendBuildCommunication_WithoutReplyDisconnects()
        {
            using (Link link = new Link(200))
            using (ManualResetEventSlim disconnected = new ManualResetEventSlim())
            {
                link.Sender.OnDisConnection += (s, id) => disconnected.Set();

                // No Establish here: this S1F13 is the only message, and with no reply it
                // disconnects after the 200 wait.
                link.Sender.SendBuildCommunication(SecsSendMessageFactory.CreateS1F13Message(0, "LINK"));

                Assert.Equal(13, link.Read().Header.Function);
                Assert.True(disconnected.Wait(5000));
            }
        }
    }
}
