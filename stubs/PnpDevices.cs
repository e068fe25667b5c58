// Stand-in for Splash.IO.PORTS.USB.WhoUsbDevice and PnPEntityInfo, a WMI (Win32_PnPEntity)
// query for the Plug and Play entries of a vendor and product id. It answers from the simulated
// device list of Stubs.Devices with two entries per attached device: the USB device entry, whose
// last segment is the serial, then the HID interface entry, whose last segment appears in that
// device's interface path.
using System;
using System.Collections.Generic;
using System.Threading;
using Stubs;

namespace Splash.IO.PORTS
{
    public struct PnPEntityInfo
    {
        public string PNPDeviceID;
    }

    public static class USB
    {
        /// <summary>The entries for vendorID/productID, or null if no such device is attached.
        /// Inside an open enumeration on this thread it answers from that enumeration's snapshot,
        /// otherwise it re-reads the device list. Each call takes about 50 ms, as the WMI query does.</summary>
        public static PnPEntityInfo[] WhoUsbDevice(UInt16 vendorID, UInt16 productID)
        {
            Thread.Sleep(50);
            List<Entry> list = Devices.EnumerationOpen && Devices.Snapshot != null ? Devices.Snapshot : Devices.ReadAttached();
            var result = new List<PnPEntityInfo>();
            foreach (Entry e in list)
            {
                if (e.Vid != vendorID || e.Pid != productID) continue;
                string ids = string.Format("VID_{0:X4}&PID_{1:X4}", e.Vid, e.Pid);
                result.Add(new PnPEntityInfo { PNPDeviceID = "USB\\" + ids + "\\" + e.Serial });
                result.Add(new PnPEntityInfo { PNPDeviceID = "HID\\" + ids + "\\" + e.InstanceId });
            }
            return result.Count == 0 ? null : result.ToArray();
        }
    }
}
