/*
 * Checks that engine failures reach callers as exceptions with the matching HRESULT and text. Each
 * case is set up to fail for one reason: a missing folder, a port already in use, calls made in
 * the wrong recording state, an unknown target id, or a port out of range.
 */
using System;
using System.Net;
using System.Net.Sockets;
using AudRecordCLI;
using AudRecordTestCLI;
using Xunit;

namespace AudRecord.Tests
{
    public class ErrorTests
    {
        static void AssertFails(int hr, string text, Action call)
        {
            AudRecordException e = Assert.Throws<AudRecordException>(call);
            Assert.Equal(hr, e.HResult);
            Assert.Equal(text, e.Message);
        }

        [Fact]
        public void EngineFailuresThrowWithTheirOwnText()
        {
            AudRecordData data = new AudRecordData();
            Recorder recorder = data.CreateRecorder(data.GetCodecConfig(0, 1));
            AssertFails(unchecked((int)0x80070003), "The folder of the path cannot be found.",
                () => recorder.AddFileTarget("/no/such/folder/target.wav"));

            // Port 0 makes the listener take a free port from the system. The broadcast target is
            // then asked for that same port while the listener still holds it.
            TcpListener taken = new TcpListener(IPAddress.Loopback, 0);
            taken.Start();
            uint port = (uint)((IPEndPoint)taken.LocalEndpoint).Port;
            string archive = null;
            AssertFails(unchecked((int)0x80072740), "The network port is already in use.",
                () => recorder.AddNetworkBroadcastTarget(ref port, 0, false, ref archive));
            taken.Stop();

            // No recording has started yet, so Stop and TogglePause both fail with the "not
            // recording" code.
            AssertFails(unchecked((int)0x80040202), "The recorder is not recording.", () => recorder.Stop());
            AssertFails(unchecked((int)0x80040202), "The recorder is not recording.", () => recorder.TogglePause());
            AssertFails(unchecked((int)0x80040203), "The target does not belong to this recorder.",
                () => recorder.RemoveTarget(new IntPtr(1)));
            data.Record(0);
            // A second Record while the first one runs must fail.
            AssertFails(unchecked((int)0x80040201), "The recorder is already recording.", () => data.Record(1));
            recorder.Stop();

            // 70000 is above 65535, the largest TCP port, and this case is expected to throw
            // ArgumentException instead of AudRecordException.
            port = 70000;
            ArgumentException invalid = Assert.Throws<ArgumentException>(
                () => recorder.AddNetworkBroadcastTarget(ref port, 0, false, ref archive));
            Assert.Equal("An argument is out of its range.", invalid.Message);
            // 0x80004005 has facility 0, not 4, so FindErrorString skips the string table. The
            // expected text is its fallback, which is used when FormatMessageW returns 0.
            Assert.Equal("Unknown error 0x80004005", Module1.FindErrorString(unchecked((int)0x80004005)));
        }
    }
}
