/*
 * Parses a WAV file, or a stream that starts at a given offset, by reading fixed places in the
 * canonical 44-byte header. It then works out the data's length in seconds and the first channel's
 * tone frequency.
 */
using System;
using System.IO;
using Xunit;

namespace AudRecord.Tests
{
    /// <summary>
    /// Reads what a target got: a WAV file's format, its data, and the tone in it.
    /// </summary>
    class Wav
    {
        public int Rate, Channels, Bits, DataSize;
        public byte[] Data;

        public static Wav Parse(byte[] bytes, int offset = 0)
        {
            Wav wav = new Wav();
            // Only the RIFF tag is checked. The fields are read from the canonical header offsets
            // 22, 24, 34 and 40.
            Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(bytes, offset, 4));
            wav.Channels = BitConverter.ToInt16(bytes, offset + 22);
            wav.Rate = BitConverter.ToInt32(bytes, offset + 24);
            wav.Bits = BitConverter.ToInt16(bytes, offset + 34);
            wav.DataSize = BitConverter.ToInt32(bytes, offset + 40);
            // Everything after the 44-byte header counts as data. Only Read checks it against the
            // header's data size.
            wav.Data = new byte[bytes.Length - offset - 44];
            Array.Copy(bytes, offset + 44, wav.Data, 0, wav.Data.Length);
            return wav;
        }

        public static Wav Read(string path)
        {
            Wav wav = Parse(File.ReadAllBytes(path));
            Assert.Equal(wav.Data.Length, wav.DataSize);
            return wav;
        }

        public double Seconds
        {
            // Example: 44100 bytes at 22050 Hz, 1 channel, 16 bits is 44100 / 44100 = 1 second.
            get { return (double)this.Data.Length / (this.Rate * this.Channels * this.Bits / 8); }
        }

        // the tone's frequency, from the first channel's rising zero crossings
        public double Frequency()
        {
            int frameSize = this.Channels * this.Bits / 8, frames = this.Data.Length / frameSize, crossings = 0;
            double previous = 0;
            for (int i = 0; i < frames; i++)
            {
                int at = i * frameSize;
                // 8-bit samples are unsigned around 128. 16-bit samples are signed little-endian.
                double sample = this.Bits == 8 ? this.Data[at] - 128 : BitConverter.ToInt16(this.Data, at);
                if (i > 0 && previous < 0 && sample >= 0)
                {
                    crossings++;
                }
                previous = sample;
            }
            // One rising crossing per cycle. Example: 1000 crossings in 22050 frames at 22050 Hz
            // gives 1000 Hz.
            return (double)crossings * this.Rate / frames;
        }
    }
}
