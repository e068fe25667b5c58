/*
 * Records which USB device an instance refers to: a native handle, which reads IntPtr.Zero until
 * set, and a serial number string, which stays null until set.
 */
using System;
using System.Windows.Forms;


namespace TSG
{
    class USBDongle
    {
        private IntPtr DEVICE_HANDLE;
        private string SERIAL_NUMBER;

        public USBDongle()
        {
        }

        public IntPtr Device_Handle
        {
            get { return DEVICE_HANDLE; }
            set { DEVICE_HANDLE = value; }
        }

        public string Serial_Number
        {
            get { return SERIAL_NUMBER; }
            set { SERIAL_NUMBER = value; }
        }
    }
}
