/*
 * Runs a measurement loop that steps the TSG dongle through a list of frequencies and records the
 * TSA dongle's peak reading at each one on a chart. It also reads setting-group files into the
 * mode byte list and IQ sample list, and turns knob rotation into digit edits in the input box.
 * Measurement_Init must run first: it resets the shared state, sends a working-mode command and
 * starts the worker thread, which repeats Cal_One_Point. After each reading the worker hands
 * Set_Wave to the UI thread, and Set_Wave advances FreqIndex. FreqIndex, DataMax, FreqCal, IfCal,
 * IfDel and TX_Buffer are shared between that worker and the UI thread.
 */
#region -- 引用的命名空間 --
using System;
using System.IO;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using System.Management;
using System.Collections.Generic;
using System.Linq;
using TSA;
using API;
#endregion

namespace TSG
{
    public partial class frmMain : Form
    {
        #region 初始化設定Dongle的Mode
        /// <summary>
        /// Prepares one measurement run from the current form state, sends the TSG dongle a
        /// working-mode command, and starts the worker thread only if the dongle acknowledges it.
        /// If the frequency list can't be built or no TSA calibration file path is returned, it
        /// shows a message code and nothing is started.
        /// </summary>
        private void Measurement_Init()
        {
            // IfDel starts false so the first pass adds chart points instead of replacing them,
            // and Cal_Count and FreqIndex restart at the first frequency.
            IfDel = false;
            Cal_Count = 0;
            FreqIndex = 0;
            // Both handles are chosen by the combo boxes' selected indexes, so TSADongle,
            // TSGDongle and DongleArray must list devices in the same order as their combo items.
            // SYN_MODE comes from DongleArray at the TSG index.
            hTSADongle = TSADongle[cboTSA_SN.SelectedIndex].Device_Handle;
            hTSGDongle = TSGDongle[cboTSG_SN.SelectedIndex].Device_Handle;
            SYN_MODE = DongleArray[cboTSG_SN.SelectedIndex].Syn_Mode.Status;
            IfCal = ReferenceLineSwitch.Status;
            Cal_Amount = (int)CalCount.Num;

            // FreqCal is zeroed only when a calibration run starts; otherwise the offsets from an
            // earlier calibration keep being added to every reading in Cal_One_Point.
            if (IfCal)
            {
                for (int index = 0; index < FreqCal.Length; index++)
                {
                    FreqCal[index] = 0;
                }
            }
            // Only measurement mode 2 yields option 30, and option 30 is the only case that sets
            // EXT_ATT to 1; EXT_ATT is later passed to Start_Dongle.
            if (MeasurementPara.Mode == 2)
            {
                option = 30;
            }
            else
            {
                option = 0;
            }
            if (option == 30)
            {
                EXT_ATT = 1;
            }
            else
            {
                EXT_ATT = 0;
            }
            TSA_SN = cboTSA_SN.Text;

            //To Set TSG AMP
            TSG_AMP = (UInt32)(10 - (Convert.ToDouble(MeasurementPara.Amplitude.Num * 10) - 60) - Return_Legal_Double_Number(MeasurementPara.Loss.Title, MeasurementPara.Loss.Num, MeasurementPara.Loss.Unit));

            // TSG_AMP, set just above, is 10 minus (Amplitude × 10 − 60) minus the loss value. For
            // example, with Amplitude 5 and loss 0 it is 10 − (50 − 60) − 0 = 20, and
            // Set_Mode_Panel later shows 10 − 20 = −10.
            Read_TSA_Settings_File();
            // The frequency list is built with SCANINGPOINTS entries. On failure, message code −4
            // is shown and no command is sent.
            if (Create_FreqArray(SCANINGPOINTS))
            {
                // The waveform argument is (Amplitude − 6) × 10; for example, Amplitude 8 gives
                // 20.
                Make_Waveform(((byte)MeasurementPara.Amplitude.Num - 6) * 10);
                TSACalFilePath = Return_TSA_CalFile_Path();
                // An empty path means no TSA calibration file is available. Message code −3 is
                // shown and no command is sent.
                if (TSACalFilePath != "")
                {

                    //Create Command Arrary
                    TX_Buffer[1] = 0x10;
                    // Command frame: byte 1 is 0x10, byte 2 the command ID and byte 3 the
                    // sub-option. Bytes 4–5 hold the payload size, here one byte (0xA0 at byte 6).
                    // The frame ends with 0xAA 0xAA, then Data_Link_Escape and End_Of_Text.
                    // Cal_One_Point builds the same layout with an 11-byte payload.
                    TX_Buffer[2] = Convert.ToByte(frmMain.ID.Set_Configuration_To_Dongle);
                    TX_Buffer[3] = Convert.ToByte(Convert.ToByte(frmMain.SubIDOption.Working_Mode) & 0xff);
                    TX_Buffer[4] = 0;
                    TX_Buffer[5] = 0x1;
                    TX_Buffer[6] = 0xA0;
                    TX_Buffer[7] = 0xAA;
                    TX_Buffer[8] = 0xAA;
                    TX_Buffer[9] = (Byte)ID.Data_Link_Escape;
                    TX_Buffer[10] = (Byte)ID.End_Of_Text;

                    Send_Command_To_Dongle(hTSGDongle, TX_Buffer);   //Set Configuration to Dongle
                    Byte[] RX_Buffer = new byte[65];
                    UInt32 NumberOfBytesRead = 0;
                    // The reply counts as an acknowledgement only if the read succeeds, byte 2
                    // echoes the command ID with bit 0x80 set, and byte 3 is zero. Otherwise the
                    // method returns silently without starting the thread.
                    if ((API.USB.ReadFile(hTSGDongle, RX_Buffer, (UInt32)RX_Buffer.Length, ref NumberOfBytesRead, IntPtr.Zero) == true) && 
                        RX_Buffer[2] == (TX_Buffer[2] | 0x80) && RX_Buffer[3] == 0)
                    {
                        // A new thread is created only when none is alive, so calling this again
                        // during a run just resets the shared fields that the running loop reads.
                        if (MeasurementThread == null || (MeasurementThread.IsAlive == false))
                        {
                            // As a background thread it does not keep the process alive after the
                            // form closes.
                            MeasurementThread = new System.Threading.Thread(Measurement_Running);
                            MeasurementThread.IsBackground = true;

                            //開始測試
                            MeasurementThread.Start();
                        }
                    }
                }
                else
                {
                    Show_Upload_Message(-3, false);
                }
            }
            else
            {
                Show_Upload_Message(-4, false);
            }
        }
        /// <summary>
        /// 在Thread裡面運行頻譜分析儀看Dongle做量測，量測結果做Chart的處理。
        /// </summary>
        private void Measurement_Running()
        {
            // The loop has no exit condition; it ends only when Measuremen_Abort aborts the
            // thread.
            while (true)
            {
                Cal_One_Point();
                if(IfCal)
                {
                    // During calibration, each pass adds the gap between TopLineValue and the
                    // corrected reading. For example, with TopLineValue −10 and a raw peak of −12,
                    // FreqCal becomes 2; if the next raw peak is −11.5, DataMax is −9.5 and
                    // FreqCal drops to 1.5. So the offset moves toward the value that brings the
                    // reading to the top line.
                    FreqCal[FreqIndex] += TopLineValue - DataMax;
                }
                // BeginInvoke queues Set_Wave on the UI thread without waiting, because chart and
                // label controls must be updated there. FreqIndex therefore advances on the UI
                // thread, not here.
                this.BeginInvoke(new MyInvoke(Set_Wave));
                // The delay field sets the pause between points.
                System.Threading.Thread.Sleep(delay);
            }
        }
        #endregion

        #region 中斷Thread
        /// <summary>
        /// Stops the measurement worker if one was created; Abort is skipped when the thread
        /// already reports the Aborted state.
        /// </summary>
        private void Measuremen_Abort()
        {
            if (MeasurementThread != null)
            {
                if (MeasurementThread.ThreadState!= System.Threading.ThreadState.Aborted)
                {
                    MeasurementThread.Abort();
                }
            }
        }
        #endregion

        #region 開啟TSA運作和量測一個頻率點的DataMax
        /// <summary>
        /// Measures the peak level at FreqArray[FreqIndex]. It starts a TSA sweep centred there,
        /// tells the TSG dongle to output that frequency and TSG_AMP, then collects POINTS samples
        /// and stores their maximum plus FreqCal in DataMax. If any step fails, DataMax keeps its
        /// previous value.
        /// </summary>
        private void Cal_One_Point()
        {
            // Stopping and flushing the TSA dongle first keeps samples from the previous sweep out
            // of this reading.
            TSA.TSA_DLL.Stop_Dongle(hTSADongle);
            TSA.TSA_DLL.HidD_FlushQueue(hTSADongle);
            // In SYN_MODE nothing is measured, so DataMax and the chart keep repeating the last
            // value.
            if (!SYN_MODE)
            {
                //開啟TSA
                double CF = (double)FreqArray[FreqIndex] / 100000;
                // CF is the list frequency divided by 100000; for example, 250000000 gives 2500.
                Byte REF_LEV = (Byte)MeasurementPara.Amplitude.Num;
                // The calibration file path reaches the DLL as ASCII bytes, passed by reference to
                // the first byte.
                Byte[] buf_CalFilePath = System.Text.Encoding.ASCII.GetBytes(TSACalFilePath);
                Byte hr=TSA.TSA_DLL.Start_Dongle(hTSADongle, CF, STEP, iRBW, POINTS, REF_LEV, SWEEP_TIME, EXT_ATT, ref buf_CalFilePath[0]);

                // A return of 0 from Start_Dongle is treated as success; any other value skips the
                // rest, leaving DataMax unchanged.
                if (0==hr)
                {
                    TX_Buffer[1] = 0x10;
                    TX_Buffer[2] = Convert.ToByte(frmMain.ID.Set_Configuration_To_Dongle);
                    // Because & binds before |, the 0xff mask applies only to the Amplitude flag,
                    // and the result combines the Frequency and Amplitude sub-options.
                    TX_Buffer[3] = Convert.ToByte(Convert.ToByte(frmMain.SubIDOption.Frequency) | Convert.ToByte(frmMain.SubIDOption.Amplitude) & 0xff);
                    TX_Buffer[4] = 0;
                    // The payload size 0xB is 11, the sum of the field sizes written below: 4 + 4
                    // + 2 + 1.
                    TX_Buffer[5] = 0xB;

                    // Payload writing starts at byte 6. In order it writes the current frequency
                    // (4 bytes), the constant 100 (4 bytes), the constant 1 (2 bytes) and the
                    // amplitude (1 byte). 6 + 11 = 17, where the fixed trailer starts.
                    Byte Option = 6;
                    Updata_Data_To_Buffer(FreqArray[FreqIndex], 4, ref Option, ref TX_Buffer);
                    Updata_Data_To_Buffer(100, 4, ref Option, ref TX_Buffer);
                    Updata_Data_To_Buffer(1, 2, ref Option, ref TX_Buffer);
                    // Cur_TSG_AMP records the amplitude actually sent, and Set_Mode_Panel displays
                    // it.
                    Cur_TSG_AMP = TSG_AMP;
                    Updata_Data_To_Buffer(Cur_TSG_AMP, 1, ref Option, ref TX_Buffer);
                    //同步TSG_AMP
                    TX_Buffer[17] = 0xaa;
                    TX_Buffer[18] = 0xaa;
                    TX_Buffer[19] = (Byte)ID.Data_Link_Escape;
                    TX_Buffer[20] = (Byte)ID.End_Of_Text;

                    Send_Command_To_Dongle(hTSGDongle, TX_Buffer);   //Set Configuration to Dongle
                    Byte[] RX_Buffer = new byte[65];
                    UInt32 NumberOfBytesRead = 0;
                    // The same acknowledgement rule as in Measurement_Init applies; if it fails,
                    // no samples are read and DataMax is unchanged.
                    if ((API.USB.ReadFile(hTSGDongle, RX_Buffer, (UInt32)RX_Buffer.Length, ref NumberOfBytesRead, IntPtr.Zero) == true) &&                     //Read Dongle
                        RX_Buffer[2] == (TX_Buffer[2] | 0x80) && RX_Buffer[3] == 0)
                    {
                        //FFT Measurement
                        
                        int count_int = 0;
                        int CenterIndex = 0;

                        double[] buffer = new double[61];
                        int CurentIndex = 0;
                        // Num2Clear + 1 is the number of 61-sample blocks needed to cover POINTS.
                        // For example, POINTS 250 gives 4 (5 blocks); POINTS 244 divides exactly,
                        // so 4 is reduced to 3 (4 blocks).
                        int Num2Clear = POINTS / buffer.GetLength(0);
                        if (POINTS % buffer.GetLength(0) == 0)
                        {
                            Num2Clear--;
                        }
                        List<double> TotalBuf = new List<double>();

                        // The queue is flushed again, then 2 × Num2Clear blocks are read and
                        // thrown away, so collection starts on fresher sweep data.
                        TSA.TSA_DLL.HidD_FlushQueue(hTSADongle);
                        for (int i = 0; i < 2; i++)
                        {
                            for (int j = 0; j < Num2Clear; j++)
                            {
                                TSA.TSA_DLL.Receive_Data_From_Dongle(hTSADongle, ref count_int, ref buffer[0], ref CenterIndex);
                            }
                        }


                        // Reads blocks until indexes 0 through Num2Clear have all been accepted. A
                        // return of 1 means a block arrived.
                        do
                        {
                            hr = TSA.TSA_DLL.Receive_Data_From_Dongle(hTSADongle, ref count_int, ref buffer[0], ref CenterIndex);
                            if (hr == 1)
                            {
                                // count_int / 61 gives a block's position in the sweep. Only the
                                // next expected block is accepted, so out-of-order or repeated
                                // blocks are ignored and reading continues.
                                if (count_int / buffer.GetLength(0) == CurentIndex)
                                {
                                    for (int j = 0; j < buffer.GetLength(0); j++)
                                    {
                                        // The last block can run past POINTS; extra samples are
                                        // dropped so TotalBuf holds exactly POINTS values.
                                        if (TotalBuf.Count < POINTS)
                                        {
                                            TotalBuf.Add(buffer[j]);
                                        }
                                        else
                                        {
                                            break;
                                        }

                                    }
                                    CurentIndex++;
                                }
                            }
                        }while (CurentIndex <= Num2Clear);
                        // The stored reading is the sweep maximum plus the per-frequency offset;
                        // FreqCal is all zero unless a calibration has filled it.
                        DataMax = TotalBuf.Max() + FreqCal[FreqIndex];
                    }
                }
            }
        }
        /// <summary>
        /// Runs on the UI thread after each measurement: it plots DataMax at FreqIndex, refreshes
        /// the status labels, then advances FreqIndex for the worker's next point.
        /// </summary>
        private void Set_Wave()
        {
            // After the first full pass, each frequency's old point is deleted before the new one
            // is added, so the series keeps one point per frequency, updated in place.
            if (IfDel)
            {
                if (IfCal)
                {
                    tchSAChart.Series(1).Delete(FreqIndex);
                }
                else
                {
                    tchSAChart.Series(0).Delete(FreqIndex);
                }
            }
            // Calibration readings go to series 1 and normal readings to series 0.
            if (IfCal)
            {
                tchSAChart.Series(1).AddXY(FreqIndex, DataMax, "", tchSAChart.Series(1).Color);
            }
            else
            {
                tchSAChart.Series(0).AddXY(FreqIndex, DataMax, "", tchSAChart.Series(0).Color);
            }
            // The panel is refreshed before FreqIndex advances, so it shows the frequency just
            // plotted.
            Set_Mode_Panel();
            // At the end of the frequency list the index wraps to 0 in one step, so the worker
            // never reads an index past the list. While calibrating, each wrap counts one pass;
            // after Cal_Amount + 1 passes calibration ends and plotting goes back to series 0.
            FreqIndex = (FreqIndex + 1) % FreqArray.Count;
            if (FreqIndex == 0)
            {
                FreqIndex = 0;
                // Setting IfDel on each wrap makes later passes replace points rather than append
                // them.
                IfDel = true;
                if (IfCal)
                {
                    // Cal_Count counts completed passes; with Cal_Amount 2, calibration ends when
                    // the third wrap makes Cal_Count 3.
                    Cal_Count++;
                    if (Cal_Count > Cal_Amount)
                    {
                        IfCal = false;
                        // With IfDel cleared, the next pass appends fresh points to series 0
                        // instead of deleting from it.
                        IfDel = false;
                        if (ReferenceLineSwitch.Status)
                        {
                            // If the reference-line switch is still on, this button's Click
                            // handler is raised programmatically.
                            btnSencond_Function_Button_F11[8].PerformClick();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 更新現在輸出的狀態
        /// </summary>
        private void Set_Mode_Panel()
        {
            lblStart_Freq.Text = Convert.ToString(Return_Legal_Double_Number("Start Freq", FreqArray[FreqIndex], MeasurementPara.Start_Freq.Unit)) + MeasurementPara.Start_Freq.Unit;
            lblStop_Freq.Text = lblStart_Freq.Text;
            lblAmplitude.Text = Convert.ToString(10-(int)Cur_TSG_AMP) + MeasurementPara.Amplitude.Unit;
        }
        #endregion

        #region 複製amp_ofst.dat用lic.dat輔助
        /// <summary>
        /// 複製amp_ofst.dat用lic.dat輔助
        /// </summary>
        private void Create_TSA_Amp_Cal_File()
        {
            //檢查有無amp_ofst.dat
            if (!File.Exists(Default_Path + @"\Zenverix Tech\TSA Spectrum Analyzer\amp_ofst.dat"))
            {
                //複製amp_ofst.dat用lic.dat輔助
                if (File.Exists(Default_Path + @"\Zenverix Tech\TSA Spectrum Analyzer\lic.dat"))
                {
                    // lic.dat is copied to amp_ofst.dat only when amp_ofst.dat is missing and
                    // lic.dat exists, so an existing amp_ofst.dat is never overwritten.
                    File.Copy(Default_Path + @"\Zenverix Tech\TSA Spectrum Analyzer\lic.dat", Default_Path + @"\Zenverix Tech\TSA Spectrum Analyzer\amp_ofst.dat");
                }
            }
        }
        #endregion

        #region 檢查和讀入Setting的檔案
        /// <summary>
        /// Read mode group file from folder.
        /// </summary>
        private bool Read_Mode_Group_File(string File_Path, ref List<byte> _Mode, ref bool blPhaseModulation, ref bool IQ_On, ref SByte _AmpShift, ref Int16 _PhaseShift)
        {
            bool blResult = true;
            if (File_Path != "")
            {
                // InsertIndex starts one past the slot where this group's mode byte will be
                // appended, so the numeric fields follow it. For an empty list, the mode byte goes
                // at 0 and fields start at 1.
                int InsertIndex = _Mode.Count + 1;
                StreamReader Config_File = new StreamReader(File_Path);
                int Count = 0;
                while (true)
                {
                    // A null line means the file ended before all names were read, which makes the
                    // result false.
                    String Line = Config_File.ReadLine();
                    if (Line == null)
                    {
                        blResult = false;
                    }
                    if (blResult)
                    {
                        char[] Separator = { ',' };
                        String[] Split_Data = Line.Split(Separator);
                        // Each line must contain exactly one comma; "a,b,c" or a line without a
                        // comma fails.
                        if (Split_Data.GetLength(0) != 2)
                        {
                            blResult = false;
                        }
                        else
                        {
                            // Count is both the line number and the index into Mode_Group_Name, so
                            // names must appear in exactly that order.
                            if (Mode_Group_Name[Count] == Split_Data[0])
                            {
                                if (IsUnsign(Split_Data[1]) || IsInteger(Split_Data[1]))
                                {
                                    if (Count == 0)
                                    {
                                        // File values 0–5 map to mode bytes 0, 2, 1, 4, 6 and 5
                                        // respectively; anything outside 0–5 fails.
                                        if (Convert.ToInt32(Split_Data[1]) <= 5 && Convert.ToInt32(Split_Data[1]) >= 0)
                                        {
                                            if (Convert.ToInt32(Split_Data[1]) == 0)
                                            {
                                                _Mode.Add(0);
                                            }
                                            else if (Convert.ToInt32(Split_Data[1]) == 1)
                                            {
                                                _Mode.Add(2);
                                            }
                                            else if (Convert.ToInt32(Split_Data[1]) == 2)
                                            {
                                                _Mode.Add(1);
                                            }
                                            else if (Convert.ToInt32(Split_Data[1]) == 3)
                                            {
                                                _Mode.Add(4);
                                            }
                                            else if (Convert.ToInt32(Split_Data[1]) == 4)
                                            {
                                                _Mode.Add(6);
                                            }
                                            else if (Convert.ToInt32(Split_Data[1]) == 5)
                                            {
                                                _Mode.Add(5);
                                            }
                                        }
                                        else
                                        {
                                            blResult = false;
                                        }
                                    }
                                    else if (Count == 1)
                                    {
                                        // These flags are ORed into the last mode byte: 1 sets
                                        // 0x10 and is the only value that turns IQ_On on, 2 sets
                                        // 0x18, 3 sets 0x08, and 0 leaves the byte as it is.
                                        if ((Convert.ToInt32(Split_Data[1]) <= 3) && (Convert.ToInt32(Split_Data[1]) >= 0))
                                        {
                                            IQ_On = false;
                                            if (Convert.ToInt32(Split_Data[1]) == 0)
                                            {
                                            }
                                            else if (Convert.ToInt32(Split_Data[1]) == 1)
                                            {
                                                _Mode[_Mode.Count - 1] = Convert.ToByte(_Mode[_Mode.Count - 1] | 0x10);
                                                IQ_On = true;
                                            }
                                            else if (Convert.ToInt32(Split_Data[1]) == 2)
                                            {
                                                _Mode[_Mode.Count - 1] = Convert.ToByte(_Mode[_Mode.Count - 1] | 0x18);
                                            }
                                            else if (Convert.ToInt32(Split_Data[1]) == 3)
                                            {
                                                _Mode[_Mode.Count - 1] = Convert.ToByte(_Mode[_Mode.Count - 1] | 0x08);
                                            }
                                        }
                                        else
                                        {
                                            blResult = false;
                                        }
                                    }
                                    else if (Count == 2)
                                    {
                                        if ((Convert.ToInt32(Split_Data[1]) <= 1) && (Convert.ToInt32(Split_Data[1]) >= 0))
                                        {
                                            if (Convert.ToInt32(Split_Data[1]) == 0)
                                            {
                                                // This flag is inverted: a value of 0 sets 0x20,
                                                // while 1 leaves the bit clear.
                                                _Mode[_Mode.Count - 1] = Convert.ToByte(_Mode[_Mode.Count - 1] | 0x20);
                                            }
                                            else if (Convert.ToInt32(Split_Data[1]) == 1)
                                            {
                                            }
                                        }
                                        else
                                        {
                                            blResult = false;
                                        }
                                    }
                                    else if (Count == 3)
                                    {
                                        if ((Convert.ToInt32(Split_Data[1]) <= 1) && (Convert.ToInt32(Split_Data[1]) >= 0))
                                        {
                                            if (Convert.ToInt32(Split_Data[1]) == 0)
                                            {
                                            }
                                            else if (Convert.ToInt32(Split_Data[1]) == 1)
                                            {
                                                _Mode[_Mode.Count - 1] = Convert.ToByte(_Mode[_Mode.Count - 1] | 0x40);
                                            }
                                        }
                                        else
                                        {
                                            blResult = false;
                                        }
                                    }
                                    else if (Count == 4)
                                    {
                                        if ((Convert.ToInt32(Split_Data[1]) <= 1) && (Convert.ToInt32(Split_Data[1]) >= 0))
                                        {
                                            if (Convert.ToInt32(Split_Data[1]) == 0)
                                            {
                                            }
                                            else if (Convert.ToInt32(Split_Data[1]) == 1)
                                            {
                                                _Mode[_Mode.Count - 1] = Convert.ToByte(_Mode[_Mode.Count - 1] | 0x80);
                                            }
                                        }
                                        else
                                        {
                                            blResult = false;
                                        }
                                    }
                                    else if (Count == 5)
                                    {
                                        // The frequency is divided by 10 before the range check
                                        // and storage; for example, 1000000000 becomes 100000000
                                        // and is written as 4 bytes.
                                        if ((Convert.ToInt32(Convert.ToUInt64(Split_Data[1]) / 10) <= Frequency_Max_Value) && (Convert.ToInt32(Convert.ToUInt64(Split_Data[1]) / 10) >= Frequency_Min_Value))
                                        {
                                            Add_Data_To_Buffer(Convert.ToUInt32(Convert.ToUInt64(Split_Data[1]) / 10), 4, ref InsertIndex, ref _Mode);
                                        }
                                        else
                                        {
                                            blResult = false;
                                        }
                                    }
                                    else if (Count == 6)
                                    {
                                        // The step is also divided by 10, so the smallest accepted
                                        // file value is 1000 (stored as 100).
                                        if ((Convert.ToInt32(Convert.ToUInt64(Split_Data[1]) / 10) <= Step_Max_Value) && (Convert.ToInt32(Convert.ToUInt64(Split_Data[1]) / 10) >= 100))
                                        {
                                            Add_Data_To_Buffer(Convert.ToUInt32(Convert.ToUInt64(Split_Data[1]) / 10), 4, ref InsertIndex, ref _Mode);
                                        }
                                        else
                                        {
                                            blResult = false;
                                        }
                                    }
                                    else if (Count == 7)
                                    {
                                        if (Convert.ToInt32(Split_Data[1]) <= Frequency_Cal_Max_Value && Convert.ToInt32(Split_Data[1]) >= 1)
                                        {
                                            Add_Data_To_Buffer(Convert.ToUInt32(Split_Data[1]), 2, ref InsertIndex, ref _Mode);
                                        }
                                        else
                                        {
                                            blResult = false;
                                        }
                                    }
                                    else if (Count == 8)
                                    {
                                        if ((Convert.ToInt32(Split_Data[1]) <= Time_Period_Max_Value) && (Convert.ToInt32(Split_Data[1]) >= Time_Period_Min_Value))
                                        {
                                            Add_Data_To_Buffer(Convert.ToUInt32(Split_Data[1]), 4, ref InsertIndex, ref _Mode);
                                        }
                                        else
                                        {
                                            blResult = false;
                                        }
                                    }
                                    else if (Count == 9)
                                    {
                                        if ((Convert.ToInt32(Split_Data[1]) <= 5000000) && (Convert.ToInt32(Split_Data[1]) >= Pulse_Width_Min_Value))
                                        {
                                            Add_Data_To_Buffer(Convert.ToUInt32(Split_Data[1]), 4, ref InsertIndex, ref _Mode);
                                        }
                                        else
                                        {
                                            blResult = false;
                                        }
                                    }
                                    else if (Count == 10)
                                    {
                                        if ((Convert.ToInt32(Split_Data[1]) <= 5000000) && (Convert.ToInt32(Split_Data[1]) >= 100))
                                        {
                                            Add_Data_To_Buffer(Convert.ToUInt32(Split_Data[1]), 4, ref InsertIndex, ref _Mode);
                                        }
                                        else
                                        {
                                            blResult = false;
                                        }
                                    }
                                    else if (Count == 11)
                                    {
                                        if ((Convert.ToInt32(Split_Data[1]) <= 250) && (Convert.ToInt32(Split_Data[1]) >= 1))
                                        {
                                            Add_Data_To_Buffer(Convert.ToUInt32(Split_Data[1]), 1, ref InsertIndex, ref _Mode);
                                        }
                                        else
                                        {
                                            blResult = false;
                                        }
                                    }
                                    else if (Count == 12)
                                    {
                                        if (Convert.ToInt32(Split_Data[1]) <= Amp_Cal_Max_Value && Convert.ToInt32(Split_Data[1]) >= Amp_Cal_Min_Value)
                                        {
                                            Add_Data_To_Buffer(Convert.ToUInt32(Split_Data[1]), 1, ref InsertIndex, ref _Mode);
                                        }
                                        else
                                        {
                                            blResult = false;
                                        }
                                    }
                                    else if (Count == 13)
                                    {
                                        if ((Convert.ToInt32(Split_Data[1]) <= IQ_Step_Time_Max_Value) && (Convert.ToInt32(Split_Data[1]) >= IQ_Step_Time_Min_Value))
                                        {
                                            Add_Data_To_Buffer(Convert.ToUInt32(Split_Data[1]), 4, ref InsertIndex, ref _Mode);
                                        }
                                        else
                                        {
                                            blResult = false;
                                        }
                                    }
                                    else if ((Count == 14) || (Count == 15))
                                    {
                                        if ((Convert.ToUInt16(Split_Data[1]) <= 60000) && (Convert.ToUInt16(Split_Data[1]) > 0))
                                        {
                                            Add_Data_To_Buffer(Convert.ToUInt32(Split_Data[1]), 2, ref InsertIndex, ref _Mode);
                                        }
                                        else
                                        {
                                            blResult = false;
                                        }
                                    }
                                    else if (Count == 16)
                                    {
                                        if ((Convert.ToByte(Split_Data[1]) <= 200) && (Convert.ToByte(Split_Data[1]) > 0))
                                        {
                                            Add_Data_To_Buffer(Convert.ToUInt32(Split_Data[1]), 1, ref InsertIndex, ref _Mode);
                                        }
                                        else
                                        {
                                            blResult = false;
                                        }
                                    }
                                    else if (Count == 17)
                                    {
                                        if ((Convert.ToInt32(Split_Data[1]) <= 1) && (Convert.ToInt32(Split_Data[1]) >= 0))
                                        {
                                            // 0 or 1 becomes false or true for phase modulation;
                                            // this line adds nothing to _Mode.
                                            blPhaseModulation = Convert.ToBoolean(Convert.ToUInt32(Split_Data[1]));
                                        }
                                        else
                                        {
                                            blResult = false;
                                        }
                                    }
                                    else if (Count == 18)
                                    {
                                        if ((Convert.ToSByte(Split_Data[1]) <= Amp_Cal_Max_Value) && (Convert.ToSByte(Split_Data[1]) >= Amp_Cal_Min_Value))
                                        {
                                            _AmpShift = Convert.ToSByte(Split_Data[1]);
                                        }
                                        else
                                        {
                                            blResult = false;
                                        }
                                    }
                                    else if (Count == 19)
                                    {
                                        // The phase shift is taken without a range check beyond
                                        // what fits in an Int16.
                                        _PhaseShift = Convert.ToInt16(Split_Data[1]);
                                    }
                                }
                                else
                                {
                                    blResult = false;
                                }
                            }
                            else
                            {
                                blResult = false;
                            }
                        }
                        // Count advances only while every line so far has been valid. After the
                        // first failure, the remaining lines are still read but ignored, so the
                        // final count check fails too.
                        if (blResult == true)
                        {
                            //Strings Count + 1
                            Count++;
                        }
                    }
                    // Reading stops at end of stream. An empty file returns null on the first
                    // read, fails, and exits here.
                    if (Config_File.EndOfStream)
                    {
                        break;
                    }
                }
                Config_File.Close();
                // Fewer valid lines than Mode_Group_Name entries fails. _Mode keeps whatever bytes
                // were added before the failure.
                if (Count != Mode_Group_Name.Length)
                {
                    blResult = false;
                }
            }
            else
            {
                blResult = false;
            }
            return blResult;
        }

        /// <summary>
        /// Read setting files from folder.
        /// </summary>
        private bool Read_Setting_Group_Files(string _FolderPath)
        {
            // Rebuilds ModeArray and IQ_TX from group folders 1–9 under _FolderPath, stopping at
            // the first missing folder, so groups must be numbered without gaps. If folder 1 is
            // missing, the result is true with both lists empty.
            bool blResult = true;

            sbyte _AmpShift = 0; //0dBm
            short _PhaseShift = 0; //0 degree
            bool PhaseModulation = false;
            bool IQ_On = false;
            IQPattern IQ_Pattern = new IQPattern();
            List<UInt32> IQ_TempTX = new List<uint>();
            // Both lists are cleared first, so a failed read leaves only the groups parsed before
            // the failure.
            IQ_TX.Clear();
            ModeArray.Clear();
            //We only read setting files whose group number in 1-9.
            for (int GroupNum = 1; GroupNum < 10; GroupNum++)
            {
                //Check to see whether setting group exists.
                if (System.IO.Directory.Exists(_FolderPath + @"\" + SettingGroupFolderName + GroupNum))
                {
                    // A group folder without its config file (suffix index 0) fails the whole
                    // read.
                    if (System.IO.File.Exists(_FolderPath + @"\" + SettingGroupFolderName + GroupNum + @"\" + SettingGroupFolderName + GroupNum + ConfigFileSuffixName[0]))
                    {
                        // PhaseModulation, IQ_On and the shift values are shared across groups
                        // and are overwritten by each file read.
                        blResult = blResult & Read_Mode_Group_File(_FolderPath + @"\" + SettingGroupFolderName + GroupNum + @"\" + SettingGroupFolderName + GroupNum + ConfigFileSuffixName[0],
                                                                                ref ModeArray, ref PhaseModulation, ref IQ_On, ref _AmpShift, ref _PhaseShift);
                        // The phase-modulation, IQ and shift values are overwritten by each
                        // group's file, so later groups use their own values.
                        if (blResult == false)
                        {
                            break;
                        }
                        else
                        {
                            if (IQ_On)
                            {
                                if (System.IO.File.Exists(_FolderPath + @"\" + SettingGroupFolderName + GroupNum + @"\" + SettingGroupFolderName + GroupNum + ConfigFileSuffixName[2]))
                                {
                                    blResult = blResult & Read_Digital_IQ_File("Pattern File", _FolderPath + @"\" + SettingGroupFolderName + GroupNum + @"\" + SettingGroupFolderName + GroupNum + ConfigFileSuffixName[2],
                                                                                    PhaseModulation, ref IQ_Pattern, ref IQ_TempTX, _AmpShift, _PhaseShift);
                                }
                                else if (System.IO.File.Exists(_FolderPath + @"\" + SettingGroupFolderName + GroupNum + @"\" + SettingGroupFolderName + GroupNum + ConfigFileSuffixName[3]))
                                {
                                    blResult = blResult & Read_Analog_IQ_File("Raw Data File", _FolderPath + @"\" + SettingGroupFolderName + GroupNum + @"\" + SettingGroupFolderName + GroupNum + ConfigFileSuffixName[3],
                                                                                    ref IQ_TempTX);
                                }
                                else
                                {
                                    blResult = false;
                                }
                                if (blResult == false)
                                {
                                    break;
                                }
                                else
                                {
                                    // Each group's mode bytes are followed by two 2-byte fields:
                                    // the group's starting offset in IQ_TX, then its sample count.
                                    // For example, 100 samples then 50 give offset 0 count 100,
                                    // then offset 100 count 50.
                                    int InsertIndex = ModeArray.Count;
                                    Add_Data_To_Buffer(Convert.ToUInt32(IQ_TX.Count), 2, ref InsertIndex, ref ModeArray);
                                    InsertIndex = ModeArray.Count;
                                    Add_Data_To_Buffer(Convert.ToUInt32(IQ_TempTX.Count), 2, ref InsertIndex, ref ModeArray);
                                    for (int index = 0; index < IQ_TempTX.Count; index++)
                                    {
                                        IQ_TX.Add(IQ_TempTX[index]);
                                    }
                                }

                            }
                            else
                            {
                                // Groups without IQ still get both 2-byte fields, set to zero, so
                                // every group's entry has the same layout.
                                int InsertIndex = ModeArray.Count;
                                Add_Data_To_Buffer(0, 2, ref InsertIndex, ref ModeArray);
                                InsertIndex = ModeArray.Count;
                                Add_Data_To_Buffer(0, 2, ref InsertIndex, ref ModeArray);
                            }
                        }
                    }
                    else
                    {
                        blResult = false;
                        break;
                    }
                }
                else
                {
                    // The first missing group folder ends the scan without failing.
                    break;
                }
            }
            // All groups' IQ samples together must not exceed IQ_AxisX_MaxValue.
            if (IQ_TX.Count > IQ_AxisX_MaxValue)
            {
                blResult = false;
            }
            return blResult;
        }
        #endregion

        #region Knob控制
        private void knbControl_MouseDown(object sender, MouseEventArgs e)
        {
            // The knob value at press time is the baseline for the first ValueChanged delta.
            flgMouseDown = true;
            KnobControlOldValue = knbControl.Value;
        }

        private void knbControl_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the mouse makes ValueChanged ignore further value changes.
            flgMouseDown = false;
        }

        /// <summary>
        /// 旋鈕控制，依據Focus的欄位而定
        /// </summary>
        private void knbControl_ValueChanged(object sender, DevComponents.Instrumentation.ValueChangedEventArgs e)
        {
            // Turns knob movement into a step on the digit left of the caret in txtInput, keeping
            // the text's digit layout and caret position. It then raises the Click of the enter
            // button for the current unit so the value is applied.
            decimal IncValue = 0;
            Boolean RightRound = false;
            // Only changes made while the mouse is held down are handled.
            if (flgMouseDown)
            {
                IncValue = knbControl.Value - KnobControlOldValue;
                // A change longer than the way round through MinValue and MaxValue is taken as a
                // wrap past the end. For example, with range 0–100, going from 95 to 5 gives 90 >
                // 10, so IncValue becomes −90 + 100 = 10 and counts as an increase (RightRound).
                // Going from 50 to 45 stays a decrease of 5.
                if (e.OldValue > e.NewValue)
                {
                    if ((e.OldValue - e.NewValue) > ((knbControl.MaxValue - e.OldValue) + (e.NewValue - knbControl.MinValue)))
                    {
                        IncValue += knbControl.MaxValue;
                        RightRound = true;
                    }
                    else
                    {
                        RightRound = false;
                    }
                }
                else
                {
                    // This is the mirror case: going from 5 to 95 gives 90 > 10, so IncValue
                    // becomes 90 − 100 = −10 and counts as a decrease.
                    if ((e.NewValue - e.OldValue) > ((knbControl.MaxValue - e.NewValue) + (e.OldValue - knbControl.MinValue)))
                    {
                        IncValue -= knbControl.MaxValue;
                        RightRound = false;
                    }
                    else
                    {
                        RightRound = true;
                    }
                }
                // The baseline moves to the current value so the next event measures only its own
                // movement.
                KnobControlOldValue = knbControl.Value;

                if (IncValue != 0)
                {
                    if (txtInput.Visible)
                    {
                        txtInput.Focus();
                        if (txtInput.Text == "")
                        {
                            // An empty box is treated as "0" so there is a digit to step.
                            txtInput.Text = "0";
                        }
                        int CursorPosition = txtInput.SelectionStart;
                        int IndexDot = txtInput.Text.IndexOf(btnKey[10].Text);
                        int IndexNegative = txtInput.Text.IndexOf(btnKey[11].Text);
                        // The keypad texts for btnKey[10] and btnKey[11] mark the decimal point
                        // and minus sign. No step happens with the caret at the start, right after
                        // a leading minus, or right after the decimal point, because then there is
                        // no digit to its left.
                        if ((CursorPosition != 0) && ((IndexNegative != 0) || (CursorPosition != 1)) && (CursorPosition != (IndexDot + 1)))
                        {
                            int AfterDotDigit = 0;
                            if (IndexDot != -1)
                            {
                                // AfterDotDigit counts fraction digits; for "123.45" it is 2.
                                AfterDotDigit = txtInput.TextLength - IndexDot - 1;
                            }
                            int DigitShift = 0;
                            if (IndexDot == -1)
                            {
                                IndexDot = txtInput.TextLength;
                            }
                            // DigitShift is the power of ten of the digit left of the caret. For
                            // "123.45" (point at index 3), caret 3 gives 0 (step 1), caret 2 gives
                            // 1 (step 10), and caret 5 gives −2, raised to −1 (step 0.1).
                            DigitShift = IndexDot - CursorPosition;
                            if (DigitShift < 0)
                            {
                                DigitShift++;
                            }
                            double StepSize = Math.Pow(10, DigitShift);
                            double Result = 0;
                            // In CW Multi. Freq. mode, a tenths step becomes 0.5.
                            if (Get_Sender_Button().Text == btnSencond_Function_Button_F4[3].Text) //CW Multi. Freq.
                            {
                                if (StepSize == 0.1)
                                {
                                    StepSize = StepSize * 5;
                                }
                            }
                            // The step is multiplied by the size of the knob movement; for
                            // example, moving 3 positions on the tens digit changes the value by
                            // 30.
                            StepSize = StepSize * Math.Abs(Convert.ToSByte(IncValue));
                            if (RightRound)
                            {
                                Result = Convert.ToDouble(txtInput.Text) + (StepSize);
                            }
                            else
                            {
                                Result = Convert.ToDouble(txtInput.Text) - (StepSize);
                            }
                            // The format string rebuilds the original number of integer and
                            // fraction digits. For example, "123.45" gives 3 integer digits and
                            // format "000.00", so 123.45 − 100 becomes "023.45" and the digit
                            // under the caret stays in the same place.
                            int IsDot = 0;
                            int IsNegative = 0;
                            if (txtInput.Text.IndexOf(btnKey[10].Text) >= 0)
                            {
                                IsDot = 1;
                            }
                            if (txtInput.Text.IndexOf(btnKey[11].Text) >= 0)
                            {
                                IsNegative = 1;
                            }
                            int BeforeDotDigit = txtInput.TextLength - AfterDotDigit - IsDot - IsNegative;
                            String DigitFormat = "";
                            for (int index = 0; index < BeforeDotDigit; index++)
                            {
                                DigitFormat += "0";//讀取整數的個數
                            }
                            DigitFormat += btnKey[10].Text;
                            for (int index = 0; index < AfterDotDigit; index++)
                            {
                                DigitFormat += "0";//讀取小數的個數
                            }
                            txtInput.Text = Result.ToString(DigitFormat);//製作整數和小數的格式
                            IndexDot = txtInput.Text.IndexOf(btnKey[10].Text);
                            if (IndexDot == -1)
                            {
                                IndexDot = txtInput.TextLength;
                            }
                            // The caret is placed again relative to the new decimal point position
                            // and clamped at 0, so it stays on the same decimal place even if the
                            // text length changed.
                            CursorPosition = IndexDot - DigitShift;
                            if (DigitShift < 0)
                            {
                                CursorPosition++;
                            }
                            if (CursorPosition < 0)
                            {
                                CursorPosition = 0;
                            }
                            txtInput.SelectionStart = CursorPosition;
                            // The enter button matching lblUnit's text is clicked to commit the
                            // edited value.
                            Get_Enter_Button(lblUnit.Text).PerformClick();
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only on an explicit Dispose, not
            // during finalization; base.Dispose then releases the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.tmrShow = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // tmrShow
            // 
            this.tmrShow.Interval = 1000;
            this.tmrShow.Tick += new System.EventHandler(this.tmrShow_Tick);
            // 
            // frmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DodgerBlue;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "frmMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
