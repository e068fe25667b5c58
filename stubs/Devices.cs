// Stand-in for the USB hardware itself: the registry of simulated devices (signal generator,
// spectrum analyzer, attenuator) that API.USB, Splash.IO.PORTS and TSA.TSA_DLL talk to, the
// handle table those calls share, and the list of attached devices, read from a text file.
//
// Device list file: named by the environment variable TSG_DEVICES, else devices.txt beside the
// executable. One device per line, "KIND SERIAL [VID PID]" with KIND TSG, TSA or ATT and VID/PID
// in hex; '#' starts a comment. Line order is enumeration order. A missing file means nothing is
// attached. The file is read on every enumeration, so editing it plugs and unplugs devices.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Stubs
{
    public static class Devices
    {
        public const ushort Vendor_ID = 0x1234;
        public const ushort TSG_Product_ID = 0x0101;
        public const ushort TSA_Product_ID = 0x0102;
        public const ushort ATT_Product_ID = 0x0103;

        /// <summary>Environment variable naming the device list file.</summary>
        public const string ListVariable = "TSG_DEVICES";

        /// <summary>The simulated generator that ever had this serial, or null.</summary>
        public static GeneratorDevice Generator(string serial)
        {
            lock (Sync) { Device d; return records.TryGetValue(Key(Kind.TSG, serial), out d) ? d.Generator : null; }
        }

        /// <summary>The simulated attenuator that ever had this serial, or null.</summary>
        public static AttenuatorDevice Attenuator(string serial)
        {
            lock (Sync) { Device d; return records.TryGetValue(Key(Kind.ATT, serial), out d) ? d.Attenuator : null; }
        }

        // ---- everything below is shared by the stand-ins only ----

        /// <summary>The one lock around registry, handles and device state.</summary>
        internal static readonly object Sync = new object();

        internal const string HidGuid = "4d1e55b2-f16f-11cf-88cb-001111000030";

        static readonly Dictionary<string, Device> records = new Dictionary<string, Device>();   // kind|serial, old serials too
        static readonly List<Device> all = new List<Device>();
        static readonly Dictionary<string, string> renames = new Dictionary<string, string>();  // kind|old serial -> new serial
        static readonly Dictionary<long, Handle> handles = new Dictionary<long, Handle>();
        static List<Entry> lastRead = new List<Entry>();
        static string lastText;
        static long nextHandle = 0x1000;

        /// <summary>This thread's latest SetupDiGetClassDevs snapshot, and whether its enumeration is still running.</summary>
        [ThreadStatic] internal static List<Entry> Snapshot;
        [ThreadStatic] internal static bool EnumerationOpen;

        /// <summary>The generator that received the last Set_Configuration; the analyzer looks at it.</summary>
        internal static Device LastConfigured;

        static string Key(Kind k, string serial) { return k + "|" + serial; }

        static string ListFile()
        {
            string f = Environment.GetEnvironmentVariable(ListVariable);
            return string.IsNullOrEmpty(f) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt") : f;
        }

        /// <summary>Reads the list file, updates who is attached and returns the attached devices in file order.</summary>
        internal static List<Entry> ReadAttached()
        {
            string file = ListFile();
            string text = ReadText(file);
            if (text != null && text != lastText)
            {
                // Changed: accept it only once it holds still, so a half-written file is not taken
                // for an unplug of everything.
                Thread.Sleep(20);
                if (ReadText(file) != text) text = null;
            }
            lock (Sync)
            {
                if (text == null) return lastRead;
                lastText = text;
                string[] lines = text.Split('\n');
                var list = new List<Entry>();
                var seen = new HashSet<Device>();
                foreach (string raw in lines)
                {
                    string line = raw;
                    int hash = line.IndexOf('#');
                    if (hash >= 0) line = line.Substring(0, hash);
                    string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length < 2) continue;
                    Kind kind;
                    switch (words[0].ToUpperInvariant())
                    {
                        case "TSG": kind = Kind.TSG; break;
                        case "TSA": kind = Kind.TSA; break;
                        case "ATT": kind = Kind.ATT; break;
                        default: continue;
                    }
                    ushort vid = Vendor_ID, pid = kind == Kind.TSG ? TSG_Product_ID : kind == Kind.TSA ? TSA_Product_ID : ATT_Product_ID;
                    if (words.Length >= 4 && !(Hex(words[2], ref vid) && Hex(words[3], ref pid))) continue;
                    string serial = words[1];
                    string next;
                    for (int guard = 0; guard < 16 && renames.TryGetValue(Key(kind, serial), out next); guard++) serial = next;
                    Device d;
                    if (!records.TryGetValue(Key(kind, serial), out d))
                    {
                        d = new Device(kind, serial, all.Count + 1);
                        records[Key(kind, serial)] = d;
                        all.Add(d);
                    }
                    if (!seen.Add(d)) continue;           // a repeated line is one device
                    d.Vid = vid; d.Pid = pid;
                    list.Add(new Entry(d));
                }
                foreach (Device d in all)
                {
                    bool now = seen.Contains(d);
                    if (now && !d.Attached) d.Generation++;   // plugged in: old handles stay dead
                    if (!now) d.Replies.Clear();
                    d.Attached = now;
                }
                lastRead = list;
                return list;
            }
        }

        static string ReadText(string file)
        {
            try { return File.Exists(file) ? File.ReadAllText(file) : ""; }
            catch (IOException) { return null; }
            catch (UnauthorizedAccessException) { return null; }
        }

        static bool Hex(string s, ref ushort v)
        {
            if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) s = s.Substring(2);
            return ushort.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v);
        }

        /// <summary>Opens a new handle on the attached device with this path; -1 if none.</summary>
        internal static IntPtr Open(string path)
        {
            lock (Sync)
            {
                foreach (Device d in all)
                    if (d.Attached && string.Equals(d.Path, path, StringComparison.OrdinalIgnoreCase))
                    {
                        long h = nextHandle;
                        nextHandle += 4;
                        handles[h] = new Handle { Dev = d, Generation = d.Generation };
                        return new IntPtr(h);
                    }
                return new IntPtr(-1);
            }
        }

        /// <summary>The live device behind a handle, or null if the handle is unknown, closed or its device gone. Call under Sync.</summary>
        internal static Device Live(IntPtr handle)
        {
            Handle h;
            if (!handles.TryGetValue(handle.ToInt64(), out h)) return null;
            return h.Dev.Attached && h.Generation == h.Dev.Generation ? h.Dev : null;
        }

        /// <summary>Total attenuation of the attached attenuators, all taken to sit in the signal path. Call under Sync.</summary>
        internal static double AttachedAttenuationDb()
        {
            double db = 0;
            foreach (Device d in all) if (d.Attached && d.Attenuator != null) db += d.Attenuator.AttenuationDb;
            return db;
        }

        internal static bool Close(IntPtr handle)
        {
            lock (Sync) return handles.Remove(handle.ToInt64());
        }

        /// <summary>Applies a serial written by the SN packet: the device reports it from now on. Call under Sync.</summary>
        internal static void Rename(Device d, string serial)
        {
            if (serial == d.Serial) return;
            renames[Key(d.Kind, d.Serial)] = serial;
            renames.Remove(Key(d.Kind, serial));
            d.Serial = serial;
            if (!records.ContainsKey(Key(d.Kind, serial))) records[Key(d.Kind, serial)] = d;
        }
    }

    internal enum Kind { TSG, TSA, ATT }

    /// <summary>One simulated device; it lives for the whole process, attached or not.</summary>
    internal sealed class Device
    {
        public readonly Kind Kind;
        public readonly int Instance;
        public string Serial;
        public ushort Vid, Pid;
        public bool Attached;
        public int Generation;
        public readonly Queue<byte[]> Replies = new Queue<byte[]>();
        public readonly GeneratorDevice Generator;
        public readonly AttenuatorDevice Attenuator;
        public readonly AnalyzerDevice Analyzer;

        public Device(Kind kind, string serial, int instance)
        {
            Kind = kind; Serial = serial; Instance = instance;
            if (kind == Kind.TSG) Generator = new GeneratorDevice(this);
            if (kind == Kind.ATT) Attenuator = new AttenuatorDevice(this);
            if (kind == Kind.TSA) Analyzer = new AnalyzerDevice(this);
        }

        /// <summary>Interface instance id; it appears in this device's path and in no other.</summary>
        public string InstanceId { get { return "7&1A2B3C00&0&" + Instance.ToString("X4"); } }

        public string Path
        {
            get { return string.Format("\\\\?\\hid#vid_{0:x4}&pid_{1:x4}#{2}#{{{3}}}", Vid, Pid, InstanceId.ToLowerInvariant(), Devices.HidGuid); }
        }
    }

    /// <summary>One attached device as seen by one reading of the list.</summary>
    internal sealed class Entry
    {
        public readonly Device Dev;
        public readonly string Serial, Path, InstanceId;
        public readonly ushort Vid, Pid;

        public Entry(Device d)
        {
            Dev = d; Serial = d.Serial; Path = d.Path; InstanceId = d.InstanceId; Vid = d.Vid; Pid = d.Pid;
        }
    }

    internal sealed class Handle
    {
        public Device Dev;
        public int Generation;
    }
}
