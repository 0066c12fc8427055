/*
 * Exercises SpoolingRing, which decides per message whether to spool it and holds up to
 * FA.SpoolingCapability entries. It also exercises SpoolingManager, which spools only while
 * enabled and active and sends the spool out through GlobalData.NetSender. The constructor resets
 * the equipment variables, capacity and overwrite setting for each test, because SC settings and
 * the manager singleton are shared between tests. Messages enter the spool through
 * manager.Enqueue, or from a sender disposed with messages still queued.
 */
using System.Collections.Generic;
using System.Linq;
using Aitex.Core.RT.Event;
using Aitex.Core.RT.SCCore;
using Aitex.Core.Util;
using SecsGem.Core.Encoder;
using SecsGem.Core.EnumData;
using SecsGem.Core.Hsms;
using SecsGem.Core.SecsEnumData;
using SecsGem.Core.Spooling;
using SecsGem.Core.Variables;
using Xunit;
using static SecsGem.Core.Tests.Host;

namespace SecsGem.Core.Tests
{
    /// <summary>
    /// Spooling: the ring, its filter and the manager's enable, activate, purge and transmit.
    /// </summary>
    public class SpoolingTests
    {
        /// <summary>
        /// One shared instance. Each manager test calls Initialiize before using it.
        /// </summary>
        private readonly SpoolingManager manager = Singleton<SpoolingManager>.Instance;

        public SpoolingTests()
        {
            GlobalData.EquipmentVariables = new EquipmentVariables();
            SC.SetItemValue("FA.SpoolingCapability", 1000);
            SC.SetItemValue(SVID.FA_SpoolOverWrite, "Disable");
        }

        private static SpoolingRing Ring(int capacity, bool overwrite)
        {
            // The capacity is set in configuration just before building the ring that uses it.
            SC.SetItemValue("FA.SpoolingCapability", capacity);
            return new SpoolingRing(overwrite);
        }

        [Fact]
        public void Ring_TakesOnlyListedPrimaryDataMessagesOutsideStreamOne()
        {
            // While this list has entries, only the listed stream and function entries are
            // spooled.
            GlobalData.EquipmentVariables.SpoolingStreamFunctions.AddRange(new[] { "S6F11", "S5F5s" });
            SpoolingRing ring = Ring(10, false);

            // S6F11 and S5F1 are taken. S6F13 is not listed, S1F1 is stream 1, S6F12 is an even
            // reply function, and the link-test header is not a data message.
            Assert.True(ring.Enque(Request(6, 11, null)));
            Assert.True(ring.Enque(Request(5, 1, null)));
            Assert.False(ring.Enque(Request(6, 13, null)));
            Assert.False(ring.Enque(Request(1, 1, null)));
            Assert.False(ring.Enque(Request(6, 12, null)));
            Assert.False(ring.Enque(new SecsMessage(new SecsHsmsMessageHeader { Stream = 6, Function = 11, SType = SType.LinkTestRequest }, null)));
            Assert.Equal(2, ring.CountActual);

            // With the list empty, a primary data message outside stream 1 is taken.
            GlobalData.EquipmentVariables.SpoolingStreamFunctions.Clear();
            Assert.True(ring.Enque(Request(6, 13, null)));
            // A ring of capacity 0 takes nothing.
            Assert.False(Ring(0, false).Enque(Request(6, 11, null)));
        }

        [Fact]
        public void Ring_WhenFullRefusesOrOverwritesTheOldest()
        {
            List<SecsMessage> messages = Enumerable.Range(0, 5).Select(i => Request(6, 11, null)).ToList();
            SpoolingRing refusing = Ring(3, false);
            SpoolingRing overwriting = Ring(3, true);
            int fullEvents = 0;
            overwriting.OnQueueFull += (s, e) => fullEvents++;

            // The refusing ring takes three messages and turns down the fourth.
            Assert.Equal(new[] { true, true, true, false }, messages.Take(4).Select(refusing.Enque));
            // The overwriting ring accepts all five, dropping the two oldest.
            Assert.All(messages, m => Assert.True(overwriting.Enque(m)));

            Assert.Equal(SpoolingLoadState.Full, overwriting.LoadState);
            // Five enqueues into three slots raise OnQueueFull once.
            Assert.Equal(1, fullEvents);
            Assert.Equal(3, overwriting.CountActual);
            // CountTotal counts every accepted message, while CountActual counts those still held.
            Assert.Equal(5, overwriting.CountTotal);
            // Dequeue(0) returns every held message, messages 2 to 4 in order, and the state
            // returns to NotFull.
            Assert.Equal(messages.Skip(2), overwriting.Dequeue(0));
            Assert.Equal(SpoolingLoadState.NotFull, overwriting.LoadState);
            // Dequeue(2) returns the two oldest and leaves one behind.
            Assert.Equal(messages.Take(2), refusing.Dequeue(2));
            Assert.Equal(1, refusing.CountActual);
        }

        [Fact]
        public void Manager_SpoolsOnlyWhileEnabledAndActive()
        {
            manager.Initialiize();
            // While spooling is disabled, SetActive leaves the state InActive.
            manager.DisableSpooling();
            manager.SetActive();
            Assert.Equal(SpoolingState.InActive, manager.State);

            manager.EnableSpooling();
            // EnableSpooling stores the flag in FA_SpoolEnable.
            Assert.True(SC.GetValue<bool>(SVID.FA_SpoolEnable));
            manager.SetActive();
            manager.Enqueue(Request(6, 11, null));
            manager.SetInActive();
            manager.Enqueue(Request(6, 11, null));
            // Purge empties the spool, so StartTransmit answers DeniedDataNotExist.
            manager.Purge();

            Assert.Equal(SecsRSDA.DeniedDataNotExist, manager.StartTransmit());
            // Activating and deactivating each post an event, and they are the last two posted, in
            // that order.
            Assert.Equal(new[] { "SpoolingActivated", "SpoolingDeactivated" }, EV.Notified.Reverse().Take(2).Reverse());
            Assert.True(EV.Subscribed.ContainsKey("SpoolingActivated"));
            manager.DisableSpooling();
            Assert.False(SC.GetValue<bool>(SVID.FA_SpoolEnable));
        }

        [Fact]
        public void Manager_TransmitsTheSpoolInOrderThroughTheSender()
        {
            using (Link link = new Link(2000))
            {
                // This second sender is never established, so nothing it queues is delivered.
                NetClientSender offline = new NetClientSender(2000, new SecsMessageEncoder());
                link.Establish();
                GlobalData.NetSender = link.Sender;
                manager.Initialiize();
                manager.EnableSpooling();
                manager.SetActive();

                List<SecsMessage> spooled = new[] { "a", "b", "c" }.Select(t => Request(6, 11, A(t))).ToList();
                spooled.ForEach(offline.AddIntoDataMessageQueue);
                // Disposing it with three messages still queued leaves them in the active spool,
                // which is where StartTransmit finds them below.
                offline.Dispose();
                manager.SetInActive();

                // The spool is sent through GlobalData.NetSender in enqueue order, and each
                // message is answered before the next is read.
                Assert.Equal(SecsRSDA.OK, manager.StartTransmit());
                List<string> sent = new List<string>();
                for (int i = 0; i < 3; i++)
                {
                    SecsMessage message = link.Read();
                    sent.Add(Sml(message));
                    link.Answer(message);
                }

                Assert.Equal(new[] { "S6F11 W <A \"a\">.", "S6F11 W <A \"b\">.", "S6F11 W <A \"c\">." }, sent);
                // Once all three are sent and answered the spool is empty.
                Assert.True(Link.Within(() => manager.StartTransmit() == SecsRSDA.DeniedDataNotExist));
                // Spooling is switched off again so the shared manager and FA_SpoolEnable do not
                // carry into other tests.
                manager.DisableSpooling();
            }
        }

        [Fact]
        public void S6F23_TransmitRequestStartsTheSpoolTransmit()
        {
            using (Link link = new Link(2000))
            {
                link.Establish();
                GlobalData.NetSender = link.Sender;
                manager.Initialiize();
                manager.EnableSpooling();
                manager.SetActive();
                manager.Enqueue(Request(6, 11, A("x")));
                manager.SetInActive();

                // S6F23 with RSDC 0 starts the transmit, and the spooled message then goes out on
                // the link.
                Assert.Equal("S6F24 <B 0>.", Sml(Ask(Module("SPL"), 6, 23, new SecsGem.Core.ItemModel.BinaryItem(0))));
                SecsMessage message = link.Read();
                link.Answer(message);

                Assert.Equal("S6F11 W <A \"x\">.", Sml(message));
                manager.DisableSpooling();
            }
        }
    }
}
