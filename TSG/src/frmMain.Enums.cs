/*
 * Declares the byte codes the form uses in its dongle packets, the bit options for separate status
 * queries, the kinds of message box it shows, and a delegate type with no parameters.
 */
using System.Windows.Forms;
using System.Management;
using System.Threading;

namespace TSG
{
    public partial class frmMain : Form
    {
        //------------------------------------------------------------------------
        // 客戶端指令
        private enum ID
        {
            //命令由上位机发送给下位机（以下命令是針對dongle）
            Set_Configuration_To_Dongle = 0x01,   //键盘设置后发送给Dongle包括转由PC发送,對應舊韌體CMD中的Settings
            Set_Hopping_To_Dongle = 0x02,
            Set_Calibration_To_Dongle = 0x03,
            Set_IQ_To_Dongle = 0x04,   //IQ Arb. 存入Dongle

            //返回状态
            Query_Configuration_To_Dongle = 0x05,   //键盘设置后发送给Dongle包括转由PC发送,對應舊韌體CMD中的Settings
            Query_Hopping_To_Dongle = 0x06,
            Query_Calibration_To_Dongle = 0x07,
            Query_IQ_To_Dongle = 0x08,   //IQ Arb. 存入Dongle
            Set_Config_Array = 0x09,
            Preset_To_Dongle = 0x0A,   //切换预设
            Set_SN_From_Dongle = 0x0B,   //寫入序號

            //封包的結尾 (Data_Link_Escape, End_Of_Text)
            Data_Link_Escape = 0x10,
            /// <summary>
            /// End_Of_Text shares the value 0x03 with Set_Calibration_To_Dongle, so converting the
            /// byte 0x03 back to an ID name cannot tell the two apart.
            /// </summary>
            End_Of_Text = 0x03,

            //返回自dongle (除錯用,當接收到Dongle回傳值為0x81~時代表已接收到Dongle回傳)
            Set_Configuration_From_Dongle = 0x81,   //派送Setting參數包至Dongle，返回自dongle (除錯用,當接收到Dongle回傳值為0x81時代表已接收到Dongle回傳)
            /// <summary>
            /// Each reply code is its request code plus 0x80, so 0x02 comes back as 0x82 and 0x0A
            /// as 0x8A; Set_Config_Array (0x09) and Set_SN_From_Dongle (0x0B) have no reply member
            /// in this enum.
            /// </summary>
            Set_Hopping_From_Dongle = 0x82,
            Set_Calibration_From_Dongle = 0x83,
            Set_IQ_From_Dongle = 0x84,   //IQ Arb. 存入Dongle

            //返回自dongle
            Query_Configuration_From_Dongle = 0x85,   //查詢Setting參數包至Dongle，返回自dongle 
            Query_Hopping_From_Dongle = 0x86,
            Query_Calibration_From_Dongle = 0x87,
            Query_IQ_From_Dongle = 0x88,    //IQ Arb. 存入Dongle
            Preset_From_Dongle = 0x8A,   //開機預設值
        }

        //獨立指令(須走獨立RUN線)，用於查詢與IQ未連在一片的機台溫漂後狀態的FREQ AMP(目前WORKING MODE為SCAN或是VECTOR)或是查詢IQ未連在一片的機台狀態(目前WORKING MODE為STEP)
        private enum SubIDOption
        {
            None = 0x00,
            /// <summary>
            /// Each nonzero option is a distinct bit, with 0x20 unused, so options OR together
            /// without overlap: Frequency | Amplitude gives 0x0A.
            /// </summary>
            Working_Mode = 0x01,
            Frequency = 0x02,
            Timer = 0x04,
            Amplitude = 0x08,
            IQ_Step_Count = 0x10,
            Preset = 0x40
        }

        //------------------------------------------------------------------------
        private enum MessageBoxType
        {
            FileDoNotExist,
            FileFormatError,
            ImageHasBeenSaved
        }

        // 宣告一個「委派型別」
        public delegate void MyInvoke();
    }
}
