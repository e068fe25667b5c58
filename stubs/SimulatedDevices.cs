// Stand-in for the firmware of the three USB devices: the signal generator's packet protocol and
// stored state, the attenuator's three stages, and the spectrum analyzer's sweep, computed from
// the last-configured generator. All methods run under Devices.Sync.
using System;
using System.Collections.Generic;
using System.Text;

namespace Stubs
{
    /// <summary>A simulated signal generator: what it was sent and acknowledged.</summary>
    public sealed class GeneratorDevice
    {
        internal readonly Device Dev;

        // Sections 1-5 (working mode, frequency, timer, amplitude, IQ step) at these offsets.
        static readonly int[] SectionOffset = { 0, 1, 11, 24, 25 };
        static readonly int[] SectionLength = { 1, 10, 13, 1, 4 };
        const int ConfigLength = 29;

        readonly byte[] config = new byte[ConfigLength];
        readonly List<uint> hopping = new List<uint>();
        readonly List<uint> iq = new List<uint>();
        readonly byte[] calibration = new byte[88];
        readonly List<byte> configArray = new List<byte>();
        int hoppingTotal, iqTotal;
        string newSerial;

        internal GeneratorDevice(Device dev)
        {
            Dev = dev;
            // Power-on state: mode 0, sync off, RF off; start 100000000, step 100, 1 point;
            // period 10000, width 1000, delay 100, 1 pulse; amplitude 10; IQ step 200.
            config[0] = 0x20;
            Put(config, 1, 100000000, 4); Put(config, 5, 100, 4); Put(config, 9, 1, 2);
            Put(config, 11, 10000, 4); Put(config, 15, 1000, 4); Put(config, 19, 100, 4); config[23] = 1;
            config[24] = 10;
            Put(config, 25, 200, 4);
        }

        public string Serial { get { lock (Devices.Sync) return Dev.Serial; } }

        /// <summary>The 29 stored configuration bytes: sections 1-5 in order, as in a full Set_Configuration.</summary>
        public byte[] Configuration { get { lock (Devices.Sync) return (byte[])config.Clone(); } }

        public List<uint> Hopping { get { lock (Devices.Sync) return new List<uint>(hopping); } }

        public List<uint> IQ { get { lock (Devices.Sync) return new List<uint>(iq); } }

        /// <summary>The 88 calibration bytes.</summary>
        public byte[] Calibration { get { lock (Devices.Sync) return (byte[])calibration.Clone(); } }

        public byte[] ConfigArray { get { lock (Devices.Sync) return configArray.ToArray(); } }

        /// <summary>The serial written by the last SN packet, or null.</summary>
        public string NewSerial { get { lock (Devices.Sync) return newSerial; } }

        internal bool RfOn { get { return (config[0] & 0x80) != 0; } }
        internal uint StartFrequency { get { return Get(config, 1, 4); } }
        internal byte Amplitude { get { return config[24]; } }

        /// <summary>Handles one request report and returns the replies, in order.</summary>
        internal List<byte[]> Receive(byte[] p)
        {
            var replies = new List<byte[]>();
            if (p.Length < 10 || p[1] != 0x10) return replies;
            byte id = p[2];
            int sub = p[3] | p[4] << 8, block = sub & 0x7FFF;
            int n = Math.Min(p[5], p.Length - 6);
            switch (id)
            {
                case 0x01:                                          // Set_Configuration
                    for (int section = 0, at = 6; section < 5; section++)
                    {
                        if ((p[3] & (1 << section)) == 0) continue;
                        int len = SectionLength[section];
                        if (at + len > 6 + n) break;
                        Array.Copy(p, at, config, SectionOffset[section], len);
                        at += len;
                    }
                    Devices.LastConfigured = Dev;
                    break;
                case 0x05:                                          // Query_Configuration
                    replies.Add(Ack(id));
                    var reply = new byte[65];
                    reply[1] = 0x10; reply[2] = 0x85; reply[3] = 0x1F; reply[4] = 0; reply[5] = ConfigLength;
                    Array.Copy(config, 0, reply, 6, ConfigLength);
                    reply[35] = 0xAA; reply[36] = 0xAA; reply[37] = 0x10; reply[38] = 0x03;
                    replies.Add(reply);
                    return replies;
                case 0x02:                                          // Set_Hopping
                    ArrayBlock(hopping, ref hoppingTotal, block, p, n);
                    break;
                case 0x04:                                          // Set_IQ
                    ArrayBlock(iq, ref iqTotal, block, p, n);
                    break;
                case 0x03:                                          // Set_Calibration: 19 + 55 + 14 bytes
                    if (block <= 2)
                    {
                        int offset = block == 0 ? 0 : block == 1 ? 19 : 74;
                        Array.Copy(p, 6, calibration, offset, Math.Min(n, calibration.Length - offset));
                    }
                    break;
                case 0x09:                                          // Set_Config_Array, 38 bytes a block
                    {
                        int at = 6, count = n;
                        if (block == 0) { configArray.Clear(); at = 8; count = n - 2; }
                        for (int i = 0; i < count; i++) Store(configArray, block * 38 + i, p[at + i]);
                    }
                    break;
                default:
                    // The serial-number packet: N = 14, 0xFF, then 13 ASCII characters.
                    if (p[5] != 0x0E || p.Length < 20 || p[6] != 0xFF) return replies;
                    newSerial = Encoding.ASCII.GetString(p, 7, 13);
                    Devices.Rename(Dev, newSerial);
                    break;
            }
            replies.Add(Ack(id));
            return replies;
        }

        /// <summary>Block k of a hopping or IQ upload: block 0 starts with the 2-byte total and clears the list.</summary>
        static void ArrayBlock(List<uint> list, ref int total, int block, byte[] p, int n)
        {
            int at = 6;
            if (block == 0)
            {
                if (n < 2) return;
                list.Clear();
                total = p[6] | p[7] << 8;
                at = 8; n -= 2;
            }
            for (int i = 0; i + 4 <= n; i += 4)
            {
                int index = block * 13 + i / 4;
                if (index >= total) break;
                Store(list, index, Get(p, at + i, 4));
            }
        }

        /// <summary>Puts v at index, filling any gap before it with zeros.</summary>
        static void Store<T>(List<T> list, int index, T v)
        {
            while (list.Count < index) list.Add(default(T));
            if (index < list.Count) list[index] = v; else list.Add(v);
        }

        internal static byte[] Ack(byte id)
        {
            var a = new byte[65];
            a[1] = 0x10; a[2] = (byte)(id | 0x80);
            a[6] = 0xAA; a[7] = 0xAA; a[8] = 0x10; a[9] = 0x03;
            return a;
        }

        static void Put(byte[] b, int at, uint v, int size)
        {
            for (int i = 0; i < size; i++) b[at + i] = (byte)(v >> (8 * i));
        }

        static uint Get(byte[] b, int at, int size)
        {
            uint v = 0;
            for (int i = 0; i < size; i++) v |= (uint)b[at + i] << (8 * i);
            return v;
        }
    }

    /// <summary>A simulated three-stage attenuator.</summary>
    public sealed class AttenuatorDevice
    {
        internal readonly Device Dev;
        readonly byte[] stages = new byte[3];

        internal AttenuatorDevice(Device dev) { Dev = dev; }

        public string Serial { get { lock (Devices.Sync) return Dev.Serial; } }

        /// <summary>Stages 1-3 as last written (command 97).</summary>
        public byte[] Stages { get { lock (Devices.Sync) return (byte[])stages.Clone(); } }

        /// <summary>Attenuation in dB: stage 1 counts 1 unit, stages 2 and 3 two units; a unit is 0.5 dB.
        /// Serial digits 5..9 "00003" / "00002" mean only 1 / 2 stages are fitted.</summary>
        internal double AttenuationDb
        {
            get
            {
                string code = Dev.Serial.Length >= 10 ? Dev.Serial.Substring(5, 5) : "";
                int units = stages[0];
                if (code != "00003") units += 2 * stages[1];
                if (code != "00003" && code != "00002") units += 2 * stages[2];
                return units * 0.5;
            }
        }

        internal List<byte[]> Receive(byte[] p)
        {
            var replies = new List<byte[]>();
            if (p.Length < 10 || p[1] != 0x10) return replies;
            var reply = new byte[65];
            reply[1] = 0x10; reply[2] = (byte)(p[2] | 0x80);
            if (p[2] == 97 && p[5] == 3)                            // write stages
            {
                Array.Copy(p, 6, stages, 0, 3);
                reply[6] = 0xAA; reply[7] = 0xAA; reply[8] = 0x10; reply[9] = 0x03;
            }
            else if (p[2] == 98)                                    // read stages
            {
                reply[5] = 3;
                Array.Copy(stages, 0, reply, 6, 3);
                reply[9] = 0xAA; reply[10] = 0xAA; reply[11] = 0x10; reply[12] = 0x03;
            }
            else return replies;
            replies.Add(reply);
            return replies;
        }
    }

    /// <summary>A simulated spectrum analyzer: a sweep of POINTS samples around CF, sent in chunks of 61.</summary>
    internal sealed class AnalyzerDevice
    {
        public const int ChunkSize = 61;
        public const double Floor = -100;

        readonly Device dev;
        public bool Running;
        public double CF;
        public int Points;
        public int Cursor;

        public AnalyzerDevice(Device dev) { this.dev = dev; }

        public void Start(double cf, int points)
        {
            CF = cf; Points = points; Cursor = 0; Running = true;
        }

        /// <summary>The next chunk, computed now from the last-configured generator.</summary>
        public double[] NextChunk(out int first)
        {
            int last = Math.Max(0, (Points - 1) / ChunkSize);
            int chunk = Cursor;
            Cursor = chunk >= last ? 0 : chunk + 1;
            first = chunk * ChunkSize;
            var samples = new double[ChunkSize];
            for (int j = 0; j < ChunkSize; j++) samples[j] = Floor;
            int peak = Points / 2 - first;
            GeneratorDevice g = Devices.LastConfigured != null && Devices.LastConfigured.Attached ? Devices.LastConfigured.Generator : null;
            if (g != null && g.RfOn && Math.Round(CF * 100000) == g.StartFrequency && peak >= 0 && peak < ChunkSize)
            {
                // Model 428 tops out at 0 dBm, 628 and 228 at 10 dBm; the amplitude byte counts down from there.
                string serial = g.Dev.Serial;
                double ceiling = serial.Length >= 5 && serial.Substring(2, 3) == "428" ? 0 : 10;
                samples[peak] = Math.Max(Floor, ceiling - g.Amplitude - Devices.AttachedAttenuationDb());
            }
            return samples;
        }
    }
}
