// Stand-in for TSA.TSA_DLL, the spectrum analyzer's native DLL. Only the four functions the
// program calls are here; they drive the simulated analyzer of Stubs.Devices, reached through a
// handle from API.USB.CreateFile. Its trace shows the last-configured simulated generator.
using System;
using Stubs;

namespace TSA
{
    public static class TSA_DLL
    {
        /// <summary>Starts a sweep of points samples at cf (frequency / 100000); 0 on success, 1 for a
        /// handle that is unknown, dead or not an analyzer. The other settings are accepted and unused.</summary>
        public static byte Start_Dongle(IntPtr dev, double cf, uint step, byte rbw, ushort points, byte refLevel,
                                        byte sweepTime, byte extAtt, ref byte calFilePath)
        {
            lock (Devices.Sync)
            {
                AnalyzerDevice a = Analyzer(dev);
                if (a == null) return 1;
                a.Start(cf, points);
                return 0;
            }
        }

        public static byte Stop_Dongle(IntPtr dev)
        {
            lock (Devices.Sync)
            {
                AnalyzerDevice a = Analyzer(dev);
                if (a == null) return 1;
                a.Running = false;
                return 0;
            }
        }

        /// <summary>Drops queued chunks: the stream restarts at chunk 0.</summary>
        public static bool HidD_FlushQueue(IntPtr dev)
        {
            lock (Devices.Sync)
            {
                AnalyzerDevice a = Analyzer(dev);
                if (a == null) return false;
                a.Cursor = 0;
                return true;
            }
        }

        /// <summary>Returns 1 and writes the next chunk: exactly 61 samples (dBm) into buffer, the index of
        /// its first sample into count. Returns 0 with nothing written when stopped or the device is gone.</summary>
        public static unsafe byte Receive_Data_From_Dongle(IntPtr dev, ref int count, ref double buffer, ref int centerIndex)
        {
            double[] samples;
            int first, center;
            lock (Devices.Sync)
            {
                AnalyzerDevice a = Analyzer(dev);
                if (a == null || !a.Running) return 0;
                samples = a.NextChunk(out first);
                center = a.Points / 2;
            }
            fixed (double* p = &buffer)
                for (int j = 0; j < AnalyzerDevice.ChunkSize; j++) p[j] = samples[j];
            count = first;
            centerIndex = center;
            return 1;
        }

        static AnalyzerDevice Analyzer(IntPtr dev)
        {
            Device d = Devices.Live(dev);
            return d == null ? null : d.Analyzer;
        }
    }
}
