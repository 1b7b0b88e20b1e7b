/*
 * Records real audio through the engine and checks what the targets receive: format, tone, length,
 * network stream, removal and pause. The assembly attribute runs the tests one at a time, since
 * they share one temp folder and open loopback ports.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using AudRecordCLI;
using AudRecordTestCLI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AudRecord.Tests
{
    public class RecordingTests
    {
        internal static string TempFile(string name)
        {
            // All tests write to one folder under the temp path, and fixed names mean each run
            // overwrites the last one's files.
            string folder = Path.Combine(Path.GetTempPath(), "AudRecordTests");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, name);
        }

        // records the mixer for the given time; returns the time that it really recorded
        static double RecordFor(AudRecordData data, int mixer, int milliseconds)
        {
            // The stopwatch starts before Record and is read after Stop returns, so the elapsed
            // time is an upper bound on the audio recorded. The callers' ranges allow 0.1 s less
            // but only 0.02 s more.
            Stopwatch watch = Stopwatch.StartNew();
            data.Record(mixer);
            Thread.Sleep(milliseconds);
            data.RecordObj.Stop();
            return watch.Elapsed.TotalSeconds;
        }

        [Fact]
        public void RecorderMadeForOneConfigurationRecordsInTheOneItIsMovedTo()
        {
            AudRecordData data = new AudRecordData();
            CodecConfig first = data.GetCodecConfig(0, 0), second = data.GetCodecConfig(1, 1);
            Assert.Equal("PCM WAV 8000 Hz, stereo, 8 bit", second.Name);
            Recorder recorder = data.CreateRecorder(first);
            // The recorder is created for the first configuration and moved to 8000 Hz stereo 8
            // bit before any target is added. The file must show the second format.
            recorder.ChangeCodec(second);
            string path = TempFile("changed.wav");
            recorder.AddFileTarget(path);
            RecordFor(data, 0, 300);

            Wav wav = Wav.Read(path);
            Assert.Equal(new[] { 8000, 2, 8 }, new[] { wav.Rate, wav.Channels, wav.Bits });
            // Mixer 0 carries a 440 Hz tone, so the measured frequency must fall between 430 and
            // 450.
            Assert.InRange(wav.Frequency(), 430, 450);
        }

        [Fact]
        public void FileTargetGetsTheChosenMixersToneInRealTime()
        {
            AudRecordData data = new AudRecordData();
            data.CreateRecorder(data.GetCodecConfig(0, 1));
            string path = TempFile("file.wav");
            data.RecordObj.AddFileTarget(path);
            double seconds = RecordFor(data, 1, 500);

            Wav wav = Wav.Read(path);
            // Configuration (0, 1) is 22050 Hz mono 16 bit. Mixer 1 carries a 1000 Hz tone.
            Assert.Equal(new[] { 22050, 1, 16 }, new[] { wav.Rate, wav.Channels, wav.Bits });
            Assert.InRange(wav.Frequency(), 990, 1010);
            Assert.InRange(wav.Seconds, seconds - 0.1, seconds + 0.02);
        }

        [Fact]
        public void NetworkClientGetsTheStreamThatTheArchiveFileGets()
        {
            AudRecordData data = new AudRecordData();
            data.CreateRecorder(data.GetCodecConfig(0, 1));
            // Port 0 and a null archive path let the engine pick both. The archive name is
            // expected to end in "AudRecord-<port>.wav".
            uint port = 0;
            string archive = null;
            data.RecordObj.AddNetworkBroadcastTarget(ref port, 0, true, ref archive);
            Assert.NotEqual(0u, port);
            Assert.EndsWith("AudRecord-" + port + ".wav", archive);

            using (TcpClient client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, (int)port);
                MemoryStream received = new MemoryStream();
                // The copy ends only when the server closes the connection, so the Join below
                // checks that Stop ends the stream.
                Thread reader = new Thread(() => client.GetStream().CopyTo(received));
                reader.Start();
                RecordFor(data, 1, 400);
                Assert.True(reader.Join(5000), "the stream did not end at Stop");

                byte[] bytes = received.ToArray();
                // The stream starts with an HTTP/1.0 header. Wav.Parse skips its length to reach
                // the RIFF header.
                string answer = "HTTP/1.0 200 OK\r\nContent-Type: audio/wav\r\n\r\n";
                Assert.Equal(answer, Encoding.ASCII.GetString(bytes, 0, answer.Length));
                Wav stream = Wav.Parse(bytes, answer.Length), file = Wav.Read(archive);
                Assert.Equal(22050, stream.Rate);
                // At 22050 Hz mono 16 bit, 400 ms is about 17640 bytes, so 8000 bytes, about 0.18
                // s, shows the archive really got audio.
                Assert.True(file.Data.Length > 8000);
                Assert.Equal(file.Data, stream.Data);
            }
        }

        [Fact]
        public void RemovedTargetGetsNothing()
        {
            AudRecordData data = new AudRecordData();
            data.CreateRecorder(data.GetCodecConfig(0, 1));
            string kept = TempFile("kept.wav"), removed = TempFile("removed.wav");
            data.RecordObj.AddFileTarget(kept);
            // The target is removed before recording starts, yet its file must still read as a WAV
            // file with an empty data part.
            data.RecordObj.RemoveTarget(data.RecordObj.AddFileTarget(removed));
            RecordFor(data, 0, 200);

            Assert.Empty(Wav.Read(removed).Data);
            Assert.NotEmpty(Wav.Read(kept).Data);
        }

        [Fact]
        public void PausedTimeAddsNothingAndResumeGoesOn()
        {
            AudRecordData data = new AudRecordData();
            data.CreateRecorder(data.GetCodecConfig(0, 1));
            string path = TempFile("paused.wav");
            data.RecordObj.AddFileTarget(path);
            Stopwatch watch = Stopwatch.StartNew();
            data.Record(0);
            Thread.Sleep(300);
            Assert.Equal(AudPausedState.kAudPausedPaused, data.RecordObj.TogglePause());
            Stopwatch paused = Stopwatch.StartNew();
            Thread.Sleep(600);
            Assert.Equal(AudPausedState.kAudPausedRecording, data.RecordObj.TogglePause());
            paused.Stop();
            Thread.Sleep(300);
            data.RecordObj.Stop();

            // The pause stopwatch runs from after the first TogglePause returns to after the
            // second one returns. Its time is taken away from the total.
            double recorded = watch.Elapsed.TotalSeconds - paused.Elapsed.TotalSeconds;
            Assert.InRange(Wav.Read(path).Seconds, recorded - 0.1, recorded + 0.05);
        }
    }
}
