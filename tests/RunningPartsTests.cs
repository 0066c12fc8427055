/*
 * Covers three runtime services. A trace defined over S2F23 samples status variables and sends
 * S6F1 through the module's SendMessage operation. InnerOperation maps names to handlers once a
 * manager is set. LogUtil writes to a rolling file under Log in the working directory. The trace
 * test collects outgoing messages by subscribing to the send operation rather than by reading from
 * a socket.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using Aitex.Core.Util;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Operation;
using SecsGem.Core.Utility;
using Xunit;
using static SecsGem.Core.Tests.Host;

namespace SecsGem.Core.Tests
{
    /// <summary>
    /// Trace reports, named operations and logging.
    /// </summary>
    public class RunningPartsTests
    {
        [Fact]
        public void TraceReport_SendsSampledValuesThroughTheSendMessageOperation()
        {
            string module = Module("TRC");
            BlockingCollection<SecsMessage> sent = new BlockingCollection<SecsMessage>();
            Singleton<InnerOperationManager>.Instance.Initialize();
            // Trace output leaves through this operation, so the subscription collects every S6F1
            // the trace sends.
            InnerOperation.Subscribe(module + SecsGemConstData.SendMessageOperation, (name, args) => { sent.Add((SecsMessage)args[0]); return true; });

            // 99 hundredths: two samples take 1.98 s.
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            // Trace 3 takes 2 samples in groups of 2 over variables 1 and 2, so both samples
            // arrive together in one S6F1.
            Assert.Equal("S2F24 <B 0>.", Sml(Ask(module, 2, 23, L(new IntItem(3), A("00000099"), new IntItem(2), new IntItem(2), L(new IntItem(1), new IntItem(2))))));

            SecsMessage trace;
            Assert.True(sent.TryTake(out trace, 5000));
            Assert.True(watch.ElapsedMilliseconds >= 1900);
            Assert.Matches("^S6F1 W <L <I4 3> <I4 2> <A \"\\d{16}\"> <L <A \"IDLE\"> <U4 25> <A \"IDLE\"> <U4 25> > >.$", Sml(Wire(trace)));
            // After its last sample the trace is removed from the module.
            Assert.True(Link.Within(() => !SecsGemDataUtil.IsTraceReportContained(module, 3)));
            // Nothing further is sent once the trace has ended.
            Assert.False(sent.TryTake(out trace, 700));

            // A group size of 0 fails at the first sample, which ends the trace.
            Assert.Equal("S2F24 <B 0>.", Sml(Ask(module, 2, 23, L(new IntItem(4), A("000000"), new IntItem(2), new IntItem(0), L(new IntItem(1))))));
            Assert.True(Link.Within(() => !SecsGemDataUtil.IsTraceReportContained(module, 4)));
        }

        [Fact]
        public void InnerOperation_RunsTheLatestHandlerOnceAManagerIsSet()
        {
            string seen = null;
            // With no manager set, Subscribe and DoOperation do nothing, so the early handler
            // never runs.
            InnerOperation.InnerOperationManager = null;
            InnerOperation.Subscribe("Op", (name, args) => { seen = "early"; return true; });
            InnerOperation.DoOperation("Op");
            Assert.Null(seen);

            Singleton<InnerOperationManager>.Instance.Initialize();
            InnerOperation.Subscribe("Op", (name, args) => { seen = "first"; return true; });
            // A later subscription under the same name replaces the earlier one, so only this
            // handler runs, whatever it returns.
            InnerOperation.Subscribe("Op", (name, args) => { seen = name + ":" + args[0]; return false; });
            InnerOperation.DoOperation("Op", 7);
            // Running an unknown name does not throw.
            InnerOperation.DoOperation("Unknown", 8);

            Assert.Equal("Op:7", seen);
            // The manager itself answers true for an unknown name.
            Assert.True(Singleton<InnerOperationManager>.Instance.DoOperation("Unknown"));
            // A blank name or a null handler throws ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => InnerOperation.Subscribe(" ", (name, args) => true));
            Assert.Throws<ArgumentNullException>(() => InnerOperation.Subscribe("Op", null));
        }

        [Fact]
        public void LogUtil_WritesTheRollingLogFile()
        {
            string marker = Guid.NewGuid().ToString();

            LogUtil.Info(marker);
            LogUtil.Error("failed " + marker, new InvalidOperationException("broken"));
            // Send buffers are logged as spaced hex bytes after "[B->H]\tSend:".
            LogUtil.WriteSendBuffer(new byte[] { 0, 0x0A, 0xFF });

            // Exactly one log file must match under the working directory.
            string file = Directory.GetFiles(Directory.GetCurrentDirectory(), "Log\\SECSSecsGem-*.log").Single();
            string text;
            // FileShare.ReadWrite lets the file be read while the logger still holds it open.
            using (StreamReader reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                text = reader.ReadToEnd();
            }
            Assert.Contains("[INFO]" + marker, text);
            Assert.Contains("[ERROR]failed " + marker, text);
            Assert.Contains("broken", text);
            Assert.Contains("[B->H]\tSend:[00 0A FF]", text);
        }
    }
}
