using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Management;
using System.IO;
using System.Text;
using DevComponents.Instrumentation;

namespace TSG
{
    public partial class frmMain : Form
    {
        #region "Functionality"
        #region "Fill in the IQ Shift Array"

        /// <summary>
        /// This function will read the text files containing the digital 
        /// IQ patterns and fill the IQ shift arrays with the parameters, 
        /// it returns a bool type variable whether the read file is in 
        /// the correct format. It will call 'Make_Raw_Data_File' to optionally
        /// make the pre-computed I and Q mapping file.
        /// </summary>
        /// <param name="File_Name">File name of user selected file, e.g. '3.txt'.</param>
        /// <param name="File_Path">Complete file path of user selected file.</param>
        /// <param name="_Pattern">The IQPattern class variable to store the modulation pattern.</param>
        /// <param name="_IQ">The 16bit I and 16bit Q array computed by processing the modulation pattern.</param>
        private bool Read_Digital_IQ_File(string File_Name, string File_Path, bool IfPhaseModulation, ref IQPattern _Pattern, ref List<uint> _IQ, sbyte _IQAmplitudeShiftValue, short _IQPhaseShiftValue)
        {
            bool Success_Flag = true;
            List<ushort> _II = new List<ushort>();
            List<ushort> _QQ = new List<ushort>();

            // Read the file if exist.
            if (File_Path != "")
            {
                int IQ_Index = 0;
                int Line_Index = 1;
                int Total_MaxLine = 0;
                _Pattern.PatternIQ.Clear();
                _Pattern.PatternLength = 0;
                StreamReader Sr = new StreamReader(File_Path);
                do
                {
                    String Line;
                    Line = Sr.ReadLine();

                    // Read flag.
                    if (Line == null)
                    {
                        Success_Flag = false;
                    }
                    if (Success_Flag)
                    {
                        // Split line.
                        string[] Split_String = Line.Split(',');

                        // Match format.
                        if (Line_Index == 1)
                        {
                            if (Split_String.Length != 3) // Check split array length.
                            { Success_Flag = false; }
                            else
                            {
                                if (Split_String[0] != Digital_IQ_Text_Format[0])  // Check format.
                                { Success_Flag = false; }
                                else
                                {
                                    if (!IsUnsign(Split_String[1]))  // Check number.
                                    { Success_Flag = false; }
                                    else
                                    {
                                        for (int i = 0; i < Split_String[2].Length; i++)
                                        {
                                            if (Split_String[2].Substring(i, 1) != "1" && Split_String[2].Substring(i, 1) != "0")  // Check number.
                                            { Success_Flag = false; }
                                        }

                                        if (Success_Flag)
                                        {
                                            _Pattern.DataStream = Split_String[2];
                                            _Pattern.R = Convert.ToUInt32(Split_String[1]);
                                        }
                                    }
                                }
                            }
                        }
                        else if (Line_Index == 2)
                        {
                            if (Split_String.Length != 3) // Check split array length.
                            { Success_Flag = false; }
                            else
                            {
                                if (Split_String[0] != Digital_IQ_Text_Format[1])  // Check format.
                                { Success_Flag = false; }
                                else
                                {
                                    if (!IsUnsign(Split_String[1]) || !IsUnsign(Split_String[2]))  // Check number.
                                    { Success_Flag = false; }
                                    else
                                    {
                                        _Pattern.S = Convert.ToUInt32(Split_String[1]);
                                        _Pattern.P = Convert.ToUInt32(Split_String[2]);

                                        IQ_Index = 0;

                                        Total_MaxLine = 2 * Convert.ToInt32(Math.Pow(2, _Pattern.P)) + 3;
                                    }
                                }
                            }
                        }
                        else if (Line_Index == 3)
                        {
                            if (Split_String.Length != 2) // Check split array length.
                            { Success_Flag = false; }
                            else
                            {
                                if (Split_String[0] != Digital_IQ_Text_Format[2])  // Check format.
                                { Success_Flag = false; }
                                else
                                {
                                    if (!IsUnsign(Split_String[1]))  // Check number.
                                    { Success_Flag = false; }
                                    else
                                    {
                                        _Pattern.C = Convert.ToUInt32(Split_String[1]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (Line_Index % 2 == 0)
                            {
                                if (Split_String[0] != Digital_IQ_Text_Format[3] + Return_Binary_String_Length(Convert.ToString(IQ_Index, 2), _Pattern.P))
                                { Success_Flag = false; }
                            }
                            else
                            {
                                if (Split_String[0] != Digital_IQ_Text_Format[4] + Return_Binary_String_Length(Convert.ToString(IQ_Index, 2), _Pattern.P))
                                { Success_Flag = false; }
                                IQ_Index++;
                            }

                            if (Success_Flag)
                            {
                                if (_Pattern.PatternLength == 0)
                                {
                                    _Pattern.PatternLength = Split_String.Length - 1;  // Including the first one, reset PatternLength.
                                    // In phase-modulation mode each constellation point must be a
                                    // single sample.
                                    if (IfPhaseModulation)
                                    {
                                        if (_Pattern.PatternLength != 1)
                                        { Success_Flag = false; }
                                    }
                                }

                                if (Success_Flag)
                                {
                                    if (_Pattern.PatternLength != Split_String.Length - 1)  // Check if the pattern length is all the same.
                                    { Success_Flag = false; }
                                    else
                                    {
                                        for (int i = Split_String.GetLowerBound(0) + 1; i <= Split_String.GetUpperBound(0); i++)
                                        {
                                            // Samples must be 0..4095; they are stored as 16-bit
                                            // values and later packed into the upper or lower half
                                            // of a 32-bit word.
                                            if (!If_Match_Unsigned_Format_String(Split_String[i], 0, 4095)) // Check number: 0~4095.
                                            { Success_Flag = false; }
                                            else
                                            {
                                                if (Line_Index % 2 == 0)
                                                {
                                                    _II.Add(Convert.ToUInt16(Split_String[i]));
                                                }
                                                else
                                                {
                                                    _QQ.Add(Convert.ToUInt16(Split_String[i]));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Line_Index counts every line read, including lines that failed, so the
                    // completeness check below compares against the full line total.
                    Line_Index++;
                } while (Sr.EndOfStream != true);
                Sr.Close();

                if (Success_Flag)
                {
                    // A file that ends early or has extra rows fails here even if every row it has
                    // was well formed.
                    if (Line_Index - 1 != Total_MaxLine)  // Check if the file is complete.
                    { Success_Flag = false; }

                    // Check if it is over limit.
                    uint Bits_Per_Symbol = 0;
                    // ASK, PSK and QPSK (S 1..3) use P bits per symbol; MSK (S 4) uses one bit per
                    // symbol. Any other S, or a P of 0, leaves Bits_Per_Symbol at 0 and fails the file.
                    if (_Pattern.S >= 1 && _Pattern.S <= 3)
                    {
                        Bits_Per_Symbol = _Pattern.P;
                    }
                    else if (_Pattern.S == 4)
                    {
                        Bits_Per_Symbol = 1;
                    }
                    // Limits the produced sample count to 4096: samples per point times symbol
                    // count, where symbol count is bits after R-fold repetition divided by bits
                    // per symbol; e.g. length 2, bit stream 10 bits, R=4, P=2 gives 2*(40/2) = 40.
                    if (Bits_Per_Symbol == 0 || (_Pattern.PatternLength * ((_Pattern.DataStream.Length * _Pattern.R) / Bits_Per_Symbol)) > IQ_AxisX_MaxValue)
                    {
                        Success_Flag = false;
                    }
                }
            }
            else
            {
                Success_Flag = false;
            }
            if (!Success_Flag)
            {
                Show_MessageBox(File_Name, MessageBoxType.FileFormatError);
            }
            else
            {
                // Form bit DataStream.
                string _DataStream = "";
                // Each bit is repeated R times in place; e.g. "10" with R=3 becomes "111000".
                for (int i = 0; i < _Pattern.DataStream.Length; i++)
                {
                    for (int j = 0; j < _Pattern.R; j++)
                    {
                        _DataStream = _DataStream + _Pattern.DataStream.Substring(i, 1);
                    }
                }
                _Pattern.DataStream = _DataStream;

                // For S 2 and 3, trailing bits that do not fill a whole P-bit symbol are dropped;
                // e.g. 7 bits with P=2 keep 6.
                if ((_Pattern.S >= 2 && _Pattern.S <= 3))
                {
                    _Pattern.DataStream = _Pattern.DataStream.Substring(0, Convert.ToInt32(_Pattern.DataStream.Length / _Pattern.P * _Pattern.P));
                }

                // Combine pattern.
                for (int i = 0; i < _II.Count; i++)
                {
                    _Pattern.PatternIQ.Add(Convert.ToUInt32(_II[i]) << 16 | Convert.ToUInt32(_QQ[i]));
                }

                // Process signal.
                Processing_Digital_IQ_Pattern(_Pattern, ref _IQ);

                // Optionally make pre-computed I and Q mapping file. 
                Make_Raw_Data_File(File_Path, _IQ, _IQAmplitudeShiftValue, _IQPhaseShiftValue);
            }
            return Success_Flag;
        }


        /// <summary>
        /// This function will process the pattern and compute the 32-bit
        /// I and Q array to be transferred to the hardware later. 
        /// </summary>
        /// <param name="_Pattern">The class variable of modulation pattern.</param>
        /// <param name="_IQ">The resulted 32-bit IQ array.</param>
        private void Processing_Digital_IQ_Pattern(IQPattern _Pattern, ref List<uint> _IQ)
        {
            // The output list is rebuilt from scratch, so callers can reuse the same list between
            // files.
            _IQ.Clear();

            // Get data stream string Array.
            List<String> DataStreamString = new List<String>();
            List<int> Index = new List<int>();
            uint Bits_Per_Symbol = 0;
            // MSK codes are three characters: the current data bit followed by a two-bit state.
            // The sequence starts from state "00", and this seed entry is skipped when the output
            // is built.
            string CurMSKString = "000";
            if (_Pattern.S >= 1 && _Pattern.S <= 3) // Not MSK.
            {
                Bits_Per_Symbol = _Pattern.P;
            }
            else if (_Pattern.S == 4) // MSK.
            {
                Bits_Per_Symbol = 1;
                DataStreamString.Add(CurMSKString);
            }
            // Symbol count is the bit count divided by bits per symbol, using integer division, so
            // leftover bits are ignored.
            for (int i = 0; i < _Pattern.DataStream.Length / Bits_Per_Symbol; i++)
            {
                if (_Pattern.S >= 1 && _Pattern.S <= 2) // ASK or PSK.
                {
                    DataStreamString.Add(_Pattern.DataStream.Substring(Convert.ToInt32(i * Bits_Per_Symbol), Convert.ToInt32(Bits_Per_Symbol)));
                }
                else if (_Pattern.S == 3) // QPSK.
                {
                    string QPSK_Symbol = "";
                    for (int j = 0; j < Bits_Per_Symbol; j++)
                    {
                        // QPSK takes one bit from each of P interleaved positions spaced a P-th of
                        // the stream apart, rather than P consecutive bits; e.g. P=2 with 8 bits
                        // and i=1 take bits 1 and 5.
                        QPSK_Symbol = QPSK_Symbol + _Pattern.DataStream.Substring(Convert.ToInt32(j * (_Pattern.DataStream.Length / Bits_Per_Symbol) + i), 1);
                    }

                    DataStreamString.Add(QPSK_Symbol);
                }
                else if (_Pattern.S == 4) // MSK.
                {
                    // Each MSK code depends on the previous code's state bits, so codes must be
                    // produced in stream order.
                    CurMSKString = Return_Next_MSK_Code(_Pattern.DataStream.Substring(i, Convert.ToInt32(Bits_Per_Symbol)), CurMSKString);
                    DataStreamString.Add(CurMSKString);
                }
            }

            if (_Pattern.C == 1 || _Pattern.C == 2) // Bin or gray.
            {
                for (int i = 0; i < DataStreamString.Count; i++)
                {
                    Index.Add(Convert.ToInt32(DataStreamString[i], 2));
                    if (_Pattern.C == 2) // gray
                    {
                        // Binary-reflected Gray code is n XOR (n>>1); e.g. 3 (011) maps to 2
                        // (010).
                        Index[i] = (Index[i] / 2) ^ Index[i];  // exclusive or.
                    }
                }
            }
            else if (_Pattern.C == 3) // GMSK.
            {
                for (int i = 0; i < DataStreamString.Count; i++)
                {
                    // GMSK indexes use each entry's neighbouring first bits, so the whole list
                    // must exist before this loop.
                    Index.Add(Convert.ToInt32(Return_GMSK_Code(DataStreamString, i), 2));
                }
            }

            // Convert m-Ary data stream to IQ.
            int Index_lowerbound = 0;
            // The first entry is skipped when it is the MSK seed or when GMSK is used.
            if (_Pattern.C == 3 || _Pattern.S == 4)
            {
                Index_lowerbound = 1;
            }
            for (int i = Index_lowerbound; i < Index.Count; i++)
            {
                for (int j = 0; j < _Pattern.PatternLength; j++)
                {
                    // Index selects a constellation point, and PatternLength consecutive packed
                    // samples of that point are copied; an index of 2^P or more lies outside
                    // PatternIQ.
                    _IQ.Add(_Pattern.PatternIQ[Index[i] * _Pattern.PatternLength + j]);
                }
            }
        }

        /// <summary>
        /// This function will make the difference between original and the file tobe transferred, 
        /// by offsetting by the percentage of rate. It will also make the pre-computed IQ mapping 
        /// file if it doesn't exist.
        /// </summary>
        /// <param name="File_Path">Complete file path of user selected file.</param>
        /// <param name="_IQ">The 16bit I and 16bit Q array computed by processing the modulation pattern.</param>
        /// <param name="_IQAmplitudeShiftValue">The percentage of amplitude shift (%).</param>
        /// <param name="_IQPhaseShiftValue">The phase shift in degrees.</param>
        private void Make_Raw_Data_File(string File_Path, List<uint> _IQ, sbyte _IQAmplitudeShiftValue, short _IQPhaseShiftValue)
        {
            // Make pre-computed IQ mapping file.
            string File_Raw_Name = File_Path.Substring(0, File_Path.Length - 4) + "_rawdata.txt";
            // Strips the last four characters, assumed to be the extension, and appends the
            // amplitude and phase values; e.g. "3.txt" with A5 and P-10 gives
            // "3_rawdata_A5_P-10.txt".
            string File_RawWithShift_Name = File_Path.Substring(0, File_Path.Length - 4) + "_rawdata_A" + _IQAmplitudeShiftValue + "_P" + _IQPhaseShiftValue + ".txt";

            // Delete previous raw data file.
            if (File.Exists(File_Raw_Name)) File.Delete(File_Raw_Name);
            if (File.Exists(File_RawWithShift_Name)) File.Delete(File_RawWithShift_Name);

            // Split to I and Q array.
            List<short> Ii = new List<short>();
            List<short> Qq = new List<short>();
            // Split_IQ fills Ii and Qq from the packed words before _IQ is overwritten in the loop
            // below.
            Split_IQ(_IQ, ref Ii, ref Qq);

            // Write I and Q array to text file.
            StreamWriter Sw = new StreamWriter(File_Raw_Name);
            for (int i = 0; i < _IQ.Count; i++)
            {
                Sw.WriteLine(Ii[i] + "," + Qq[i]);  // Write pre-computed IQ mapping file.
                // _IQ is replaced in place with shifted values, so the caller's list holds the
                // shifted samples once this method returns.
                _IQ[i] = IQ_Shift(Ii[i], Qq[i], _IQAmplitudeShiftValue, _IQPhaseShiftValue);  // Compute shifted 32bit IQ.
            }
            Sw.Close();

            // Write shifted 32-bit IQ to processed file.
            Split_IQ(_IQ, ref Ii, ref Qq);
            Sw = new StreamWriter(File_RawWithShift_Name);
            for (int i = 0; i < _IQ.Count; i++)
            {
                Sw.WriteLine(Ii[i] + "," + Qq[i]);
            }
            Sw.Close();
        }

        /// <summary>
        /// This funciton will calculate the shifted 16-bit I and 16-bit Q values.
        /// </summary>
        /// <param name="I">16-bit I value.</param>
        /// <param name="Q">16-bit Q value.</param>
        /// <param name="_IQAmplitudeShiftValue">The percentage of amplitude shift.</param>
        /// <param name="_IQPhaseShiftValue">The phase shift in degrees.</param>
        private uint IQ_Shift(short I, short Q, sbyte _IQAmplitudeShiftValue, short _IQPhaseShiftValue)
        {
            Int16 AfterShift_I = 0;
            Int16 AfterShift_Q = 0;

            // A positive amplitude shift scales only Q toward 683 and a negative one scales only
            // I, so one axis is always left untouched; e.g. +10% maps Q=1000 to (317*0.9)+683 =
            // 968.
            if (_IQAmplitudeShiftValue > 0)
            {
                AfterShift_I = I;
                AfterShift_Q = (Int16)((Q - 683) * (1 - (double)(_IQAmplitudeShiftValue) / 100) + 683);
            }
            else
            {
                AfterShift_I = (Int16)((I - 683) * (1 + (double)(_IQAmplitudeShiftValue) / 100) + 683);
                AfterShift_Q = Q;
            }

            // Rotates about the centre 683 by the phase in degrees. Both lines add the cross term,
            // so this is not a pure rotation matrix; the Int16 casts truncate toward zero.
            Int16 AfterPhaseShift_I = (Int16)((AfterShift_I - 683) * Math.Cos(Math.PI / 180 * (_IQPhaseShiftValue)) + (AfterShift_Q - 683) * Math.Sin(Math.PI / 180 * (_IQPhaseShiftValue)) + 683);
            Int16 AfterPhaseShift_Q = (Int16)((AfterShift_Q - 683) * Math.Cos(Math.PI / 180 * (_IQPhaseShiftValue)) + (AfterShift_I - 683) * Math.Sin(Math.PI / 180 * (_IQPhaseShiftValue)) + 683);

            // A shifted component below zero is held at 0, the lowest sample.
            return Convert.ToUInt32(Math.Max(AfterPhaseShift_I, (short)0)) << 16 | Convert.ToUInt32(Math.Max(AfterPhaseShift_Q, (short)0));
        }
        #endregion


        #region "Others"
        /// <summary>
        /// This function will create a empty calibration file, if it doesn't exist.
        /// </summary>
        /// <param name="File_Path">Calibration file path.</param>
        private void Create_Empty_Cal_File(string File_Path)
        {
            if (!System.IO.File.Exists(File_Path + "\\ofst_zero.dat"))
            {
                // The file is created and closed first, so the StreamWriter below opens a file
                // that already exists.
                System.IO.File.Create(File_Path + "\\ofst_zero.dat").Close();

                // Read SN.
                int SN_Start = 0;
                int SN_Length = 0;
                // The serial number is taken as the last path segment of the folder, and it is
                // written as the first line of the file.
                SN_Start = File_Path.LastIndexOf("\\") + 1;
                SN_Length = File_Path.Length - SN_Start;

                // Create empty file.
                StreamWriter Sw = new StreamWriter(File_Path + "\\ofst_zero.dat");
                Sw.WriteLine(File_Path.Substring(SN_Start, SN_Length));  // SN.
                string Zeros_Line = "";
                // Writes 69 zeros, the count Read_Cal_File requires on line 2.
                for (int i = 0; i < 69; i++)
                {
                    Zeros_Line = Zeros_Line + "0,";
                }
                Sw.WriteLine(Zeros_Line.Substring(0, Zeros_Line.Length - 1));  // Zeros.
                Sw.Close();
            }
        }

        /// <summary>
        /// This function will read the calibration file to an array and check to make sure that 
        /// the calibration file is the one for the connected TSG. It returns a bool type variable 
        /// to indentify whether the file is in the correct format.
        /// </summary>
        /// <param name="File_Path">File path of the TSG calibration file.</param>
        /// <param name="Cal_File_Array">The calibration file array.</param>
        private bool Read_Cal_File(string File_Path, ref List<byte> Cal_File_Array)
        {
            bool Success_Flag = true;
            int File_Array_Index = 0;
            if (!File.Exists(File_Path))
            {
                Success_Flag = false;
            }
            else
            {
                Cal_File_Array.Clear();
                int Line_Index = 0;
                StreamReader Sr = new StreamReader(File_Path);
                do
                {
                    String Line;
                    Line = Sr.ReadLine();
                    // Read flag.
                    if (Line == null)
                    {
                        Success_Flag = false;
                    }
                    Line_Index++;
                    if (Success_Flag)
                    {
                        // Match table.
                        if (Line_Index == 1)
                        {
                            // The first line must match the serial number selected in the combo
                            // box, so a calibration file from another unit is rejected.
                            if (Line != cboTSG_SN.Text)
                            { Success_Flag = false; }
                            else
                            {
                                ASCIIEncoding asc = new ASCIIEncoding();
                                byte[] byteArray = asc.GetBytes(Line);
                                for (int i = byteArray.GetLowerBound(0); i <= byteArray.GetUpperBound(0); i++)
                                {
                                    // Add new parameter to the buffer.
                                    Cal_File_Array.Add(byteArray[i]);
                                    File_Array_Index++;
                                }
                            }
                        }
                        else if (Line_Index == 2)
                        {
                            // Nine placeholder bytes (4+1+2+2) are written after the serial number
                            // bytes, ahead of the 69 calibration values, so the buffer layout
                            // stays fixed.
                            Add_Data_To_Buffer(0, 4, ref File_Array_Index, ref Cal_File_Array); // Hardware ID.
                            Add_Data_To_Buffer(0, 1, ref File_Array_Index, ref Cal_File_Array); // Integer part.
                            Add_Data_To_Buffer(0, 2, ref File_Array_Index, ref Cal_File_Array); // Sag reference.
                            Add_Data_To_Buffer(0, 2, ref File_Array_Index, ref Cal_File_Array); // Reserved for sweep power.

                            // Match format.
                            string[] Split_String = Line.Split(',');
                            // Exactly 69 comma-separated values are required; each is stored below
                            // as one byte.
                            if (Split_String.GetLongLength(0) != 69)
                            { Success_Flag = false; }
                            else
                            {
                                for (int i = Split_String.GetLowerBound(0); i <= Split_String.GetUpperBound(0); i++)
                                {
                                    if (!If_Match_Unsigned_Format_String(Split_String[i], 0, Amp_Max_Value))  // Check number:0~Amp_Max_Value.
                                    { Success_Flag = false; }
                                }
                            }
                            // Collect data if all flags are true.
                            if (Success_Flag)
                            {
                                for (int i = Split_String.GetLowerBound(0); i <= Split_String.GetUpperBound(0); i++)
                                {
                                    Add_Data_To_Buffer(Convert.ToUInt32(Split_String[i]), 1, ref File_Array_Index, ref Cal_File_Array);
                                }
                            }
                        }
                    }
                } while (Sr.EndOfStream != true);
                Sr.Close();
            }

            if (!Success_Flag)
            {
                // On any failure the partial buffer is discarded, so callers never see a
                // half-filled array.
                Cal_File_Array.Clear();
                Show_MessageBox("of the calibration", MessageBoxType.FileFormatError);
            }

            return Success_Flag;
        }

        /// <summary>
        /// This function is to read the system parameter file to 
        /// an array and check to make sure that the parameters are properly formatted.
        /// It returns a bool type value to indentify whether the file is in the correct format.
        /// </summary>
        /// <param name="File_Path">File path of the system parameter file.</param>
        /// <param name="dlpArray">The array containing all the system parameters.</param>
        /// <returns>
        /// True when the system parameter file is in the correct format,
        /// False when the system parameter file is NOT in the correct format.
        /// </returns>
        private bool Read_SystemPara_File(string File_Path, DonglePara dlpArray)
        {
            bool Success_Flag = true;
            int Line_Index = 0;
            if (!File.Exists(File_Path))
            {
                Success_Flag = false;
            }
            else
            {
                StreamReader Sr = new StreamReader(File_Path);
                do
                {
                    String Line;
                    Line = Sr.ReadLine();
                    // Read flag.
                    if (Line == null)
                    {
                        Success_Flag = false;
                    }
                    Line_Index++;
                    if (Success_Flag)
                    {
                        if (Line_Index == 1)
                        {
                            string[] Split_String = Line.Split(',');
                            if (Split_String.GetLength(0) != 3)
                            {
                                Success_Flag = false;
                            }
                            else
                            {
                                // Only the first two fields are range-checked; the third, the
                                // phase shift, is converted without a range check.
                                if (If_Match_Interger_Format_String(Split_String[0], Amp_Cal_Min_Value, Amp_Cal_Max_Value) == false || If_Match_Interger_Format_String(Split_String[1], Amp_Cal_Min_Value, Amp_Cal_Max_Value) == false)  // Check number:-100~100;-100~100.
                                {
                                    Success_Flag = false;
                                }
                            }

                            if (Success_Flag)
                            {
                                // AMP_Cal, IQ_Amplitude_Shift and IQ_Phase_Shift.
                                dlpArray.AMP_Cal = new Value((uint)Convert.ToInt32(Split_String[0]), dB_Unit[0], Value_Para_Title[(int)ValueIndex.AMP_Cal]); 
                                dlpArray.IQ_Amplitude_Shift = new Value((uint)Convert.ToInt32(Split_String[1]), "", Value_Para_Title[(int)ValueIndex.IQ_Amp]);
                                dlpArray.IQ_Phase_Shift = new Value((uint)Convert.ToInt32(Split_String[2]), "", Value_Para_Title[(int)ValueIndex.IQ_Phase]);
                            }
                        }
                    }
                } while (Sr.EndOfStream != true);
                Sr.Close();
            }

            // An unreadable or invalid file is replaced with "0,0,0", so the next read succeeds
            // with zero values.
            if (!Success_Flag)
            {
                // Delete current file and create a new one.
                File.Delete(File_Path);
                File.Create(File_Path).Close();
                StreamWriter Sw = new StreamWriter(File_Path);
                Sw.WriteLine("0,0,0");
                Sw.Close();
            }

            return Success_Flag;
        }

        /// <summary>
        /// This function is to re-write the system parameter file.
        /// </summary>
        /// <param name="File_Path">File path of the system parameter file.</param>
        /// <param name="dlpArray">The array containing all the system parameters.</param>
        private void Modify_SystemPara_File(string File_Path, DonglePara dlpArray)
        {
            // Delete current file and create a new one.
            File.Delete(File_Path);
            File.Create(File_Path).Close();
            StreamWriter Sw = new StreamWriter(File_Path);
            // The sbyte and short casts reverse the uint storage so negative values are written
            // with their sign, e.g. -5 rather than 4294967291.
            Sw.WriteLine(((sbyte)dlpArray.AMP_Cal.Num).ToString() + "," + ((sbyte)dlpArray.IQ_Amplitude_Shift.Num).ToString() + "," + ((short)dlpArray.IQ_Phase_Shift.Num).ToString());
            Sw.Close();
        }


        /// <summary>
        /// This function is for checking if the unsigned number is in the input range, 
        /// returns true if the input is in the input range.
        /// </summary>
        /// <param name="strIN">The unsigned string to be compared.</param>
        /// <param name="Min_Value">Minimal value of the unsigned string.</param>
        /// <param name="Max_Value">Maximum value of the unsigned string.</param>
        /// <returns>
        /// True when the string is in the input range.
        /// False when the string is NOT in the input range.
        /// </returns>
        private bool If_Match_Unsigned_Format_String(string strIN, uint Min_Value, uint Max_Value)
        {
            bool Success_Flag = true;
            try
            {
                if (IsUnsign(strIN) == false)
                {
                    Success_Flag = false; // Field is not unsigned integer.
                }
                else
                {
                    // Convert.ToUInt32 throws for values above uint.MaxValue; the catch reports
                    // that case as a mismatch.
                    if (Convert.ToUInt32(strIN) > Max_Value || Convert.ToUInt32(strIN) < Min_Value)
                    {
                        Success_Flag = false; // Field is not unsigned within Min_Value~Max_Value.
                    }
                }
            }
            catch
            {
                Success_Flag = false;  // Field is not unsigned.
            }
            return Success_Flag;
        }

        /// <summary>
        /// This function is for checking if the integer number is in the input range, 
        /// returns true if the input is in the input range.
        /// </summary>
        /// <param name="strIN">The integer string to be compared.</param>
        /// <param name="Min_Value">Minimal value of the integer string.</param>
        /// <param name="Max_Value">Maximum value of the integer string.</param>
        /// <returns>
        /// True when the string is in the input range.
        /// False when the string is NOT in the input range.
        /// </returns>
        private bool If_Match_Interger_Format_String(string strIN, int Min_Value, int Max_Value)
        {
            bool Success_Flag = true;
            try
            {
                if (IsInteger(strIN) == false)
                {
                    Success_Flag = false;  // Field is not interger.
                }
                else
                {
                    if (Convert.ToInt32(strIN) > Max_Value || Convert.ToInt32(strIN) < Min_Value)
                    {
                        Success_Flag = false;  // Field is not interger within Min_Value~Max_Value.
                    }
                }
            }
            catch
            {
                Success_Flag = false;  // Field is not interger.
            }
            return Success_Flag;
        }

        // "Return the string with the appended '0's to meet the global length.
        private string Return_Binary_String_Length(string strIN, uint Length)
        {
            string Final_String = strIN;
            // Left-pads with zeros up to Length; a longer input is returned unchanged, not
            // truncated.
            for (int i = strIN.Length; i < Length; i++)
                Final_String = "0" + Final_String;
            return Final_String;
        }

        private string Return_Next_MSK_Code(string CurChar, string CurMSKCode)
        {
            string Next_MSK_Code = "";
            // State transition table keyed by the two state bits of the previous code and the new
            // data bit; e.g. state "00" with bit 1 gives "101".
            if (CurMSKCode.Substring(1, 2) == "00")
            {
                if (CurChar == "0") { Next_MSK_Code = CurChar + "11"; }
                else if (CurChar == "1") { Next_MSK_Code = CurChar + "01"; }
            }
            else if (CurMSKCode.Substring(1, 2) == "01")
            {
                if (CurChar == "0") { Next_MSK_Code = CurChar + "00"; }
                else if (CurChar == "1") { Next_MSK_Code = CurChar + "10"; }
            }
            else if (CurMSKCode.Substring(1, 2) == "10")
            {
                if (CurChar == "0") { Next_MSK_Code = CurChar + "01"; }
                else if (CurChar == "1") { Next_MSK_Code = CurChar + "11"; }
            }
            else if (CurMSKCode.Substring(1, 2) == "11")
            {
                if (CurChar == "0") { Next_MSK_Code = CurChar + "10"; }
                else if (CurChar == "1") { Next_MSK_Code = CurChar + "00"; }
            }
            return Next_MSK_Code;
        }

        private string Return_GMSK_Code(List<String> DataStreamString, int CurDataStreamIndex)
        {
            // At the first and last entries a missing neighbour is treated as "1".
            string StringBefore = "1";
            string StringAfter = "1";
            if (CurDataStreamIndex != 0)
            {
                StringBefore = DataStreamString[CurDataStreamIndex - 1].Substring(0, 1);
            }
            if (CurDataStreamIndex != DataStreamString.Count - 1)
            {
                StringAfter = DataStreamString[CurDataStreamIndex + 1].Substring(0, 1);
            }
            // Result is previous first bit + current first bit + next first bit + the rest of the
            // current code; e.g. neighbours "1" and "0" around "011" give "1011".
            return StringBefore + DataStreamString[CurDataStreamIndex].Substring(0, 1) + StringAfter + DataStreamString[CurDataStreamIndex].Substring(1);
        }

        /// <summary>
        /// This function is to check whether the mode parameter text
        /// file is in the correct text format and properly filled with comment 
        /// and parameters. Return a bool type variable to indentify whether the
        /// mode parameter text file is in the correct text format.
        /// </summary>
        /// <param name="File_Path">File path of the user selected mode parameter text file.</param>
        /// <param name="_Mode">The array containing all the system parameters.</param>
        /// <returns>
        /// True when the mode parameter text file is in the correct text format.
        /// False when the mode parameter text file is NOT in the correct text format.
        /// </returns>
        private bool Read_Mode_File(string File_Path, ref List<byte> _Mode)
        {
            // Loops until a valid file is read: on failure the preset is written to the same path
            // and the file is read again.
            bool Success_Flag = false;  // False: Read till user select the right format file.
            do
            {
                Success_Flag = true;
                if (File_Path != "")
                {                    
                    _Mode.Clear();
                    // Multi-byte fields start at offset 1, leaving byte 0 for the mode flags byte
                    // added in the TX mode row.
                    int File_Array_Index = 1; // Null byte for FPGA.
                    StreamReader Sr = new StreamReader(File_Path);
                    int Index = 0;
                    do
                    {
                        String Line;
                        Line = Sr.ReadLine();
                        // Read flag.
                        if (Line == null)
                        {
                            Success_Flag = false;
                        }
                        // Check format and collect data.
                        if (Success_Flag)
                        {
                            string[] Split_String = Line.Split(',');
                            if (Split_String.GetLength(0) != 2)
                            {
                                Success_Flag = false;
                            }
                            else
                            {
                                // Rows must appear in the exact order of Mode_Name; Index advances
                                // only on a valid row.
                                if (Mode_Name[Index] == Split_String[0])
                                {
                                    if (IsUnsign(Split_String[1]))
                                    {
                                        if (Index == 0)  // TX mode.
                                        {
                                            if (Convert.ToInt32(Split_String[1]) <= 5 && Convert.ToInt32(Split_String[1]) >= 0)
                                            {
                                                if (Convert.ToInt32(Split_String[1]) == 0) // Preset Mode.
                                                {                                                    
                                                    _Mode.Add(0); 
                                                }
                                                else if (Convert.ToInt32(Split_String[1]) == 1) // Sweep Mode.
                                                {                                                    
                                                    // File mode numbers do not map to the same device
                                                    // codes: sweep 1 becomes 2 and hop 2 becomes 1.
                                                    _Mode.Add(2);
                                                }
                                                else if (Convert.ToInt32(Split_String[1]) == 2) // Hop Mode.
                                                {                                                    
                                                    _Mode.Add(1); 
                                                }
                                                else if (Convert.ToInt32(Split_String[1]) == 3) // Audio Sweep Mode.
                                                {                                                    
                                                    _Mode.Add(4); 
                                                }
                                                else if (Convert.ToInt32(Split_String[1]) == 4) // Audio Hop Mode.
                                                {                                                    
                                                    _Mode.Add(6); 
                                                }
                                                else if (Convert.ToInt32(Split_String[1]) == 5) // Video Hop Mode.
                                                {                                                    
                                                    _Mode.Add(5)  ;
                                                }                                                
                                            }
                                            else
                                            {
                                                Success_Flag = false;
                                            }
                                        }
                                        else if (Index == 1) // AMP Switch.
                                        {
                                            if (Convert.ToInt32(Split_String[1]) <= 3 && Convert.ToInt32(Split_String[1]) >= 0)
                                            {
                                                if (Convert.ToInt32(Split_String[1]) == 0) // Force ON.
                                                {
                                                }
                                                else if (Convert.ToInt32(Split_String[1]) == 1) // Force OFF.
                                                {
                                                    // AMP switch, pulse type, trigger polarity and
                                                    // direction are ORed into the same byte 0 as bit
                                                    // flags, so the TX mode row must come first.
                                                    _Mode[0] = (Byte)(_Mode[0] | 0x10);
                                                }
                                                else if (Convert.ToInt32(Split_String[1]) == 2) // Pulse Mode.
                                                {
                                                    _Mode[0] = (Byte)(_Mode[0] | 0x18);
                                                }
                                                else if (Convert.ToInt32(Split_String[1]) == 3) // Trig Mode.
                                                {
                                                    _Mode[0] = (Byte)(_Mode[0] | 0x8);
                                                }
                                            }
                                            else
                                            {
                                                Success_Flag = false;
                                            }
                                        }
                                        else if (Index == 2) // Pulse Mode Switch.
                                        {
                                            if (Convert.ToInt32(Split_String[1]) <= 1 && Convert.ToInt32(Split_String[1]) >= 0)
                                            {
                                                if (Convert.ToInt32(Split_String[1]) == 0) // Pulse Duration Mode.
                                                {
                                                    _Mode[0] = (Byte)(_Mode[0] | 0x20);
                                                }
                                                else if (Convert.ToInt32(Split_String[1]) == 1) // Duty Cycle Mode.
                                                {
                                                }
                                            }
                                            else
                                            {
                                                Success_Flag = false;
                                            }
                                        }
                                        else if (Index == 3)  // Trigger Polarity.
                                        {
                                            if (Convert.ToInt32(Split_String[1]) <= 1 && Convert.ToInt32(Split_String[1]) >= 0)
                                            {
                                                if (Convert.ToInt32(Split_String[1]) == 0) // Input Trigger.
                                                {
                                                }
                                                else if (Convert.ToInt32(Split_String[1]) == 1) // Output Trigger.
                                                {
                                                    _Mode[0] = (Byte)(_Mode[0] | 0x40);
                                                }
                                            }
                                            else
                                            {
                                                Success_Flag = false;
                                            }
                                        }
                                        else if (Index == 4)  // Trigger Direction.
                                        {
                                            if (Convert.ToInt32(Split_String[1]) <= 1 && Convert.ToInt32(Split_String[1]) >= 0)
                                            {
                                                if (Convert.ToInt32(Split_String[1]) == 0) // Rising Edge.
                                                {
                                                }
                                                else if (Convert.ToInt32(Split_String[1]) == 1) // Falling Edge.
                                                {
                                                    _Mode[0] = (Byte)(_Mode[0] | 0x80);
                                                }
                                            }
                                            else
                                            {
                                                Success_Flag = false;
                                            }
                                        }
                                        else if (Index == 5)  // Frequency in Hz.
                                        { 
                                            if(Convert.ToInt32(Split_String[1]) <= Frequency_Max_Value && Convert.ToInt32(Split_String[1]) >= Frequency_Min_Value)
                                            {
                                                Add_Data_To_Buffer(Convert.ToUInt32(Split_String[1]), 4, ref File_Array_Index, ref _Mode);
                                            }
                                            else
                                            {
                                                Success_Flag = false;
                                            }
                                        }
                                        else if (Index == 6) // Span Frequency in Hz.
                                        { 
                                            if (Convert.ToInt32(Split_String[1]) <= Step_Max_Value && Convert.ToInt32(Split_String[1]) >= 100)
                                            {
                                                Add_Data_To_Buffer(Convert.ToUInt32(Split_String[1]), 4, ref File_Array_Index, ref _Mode);
                                            }
                                            else
                                            {
                                                Success_Flag = false;
                                            }
                                        }
                                        else if (Index == 7) // Step Frequency in Hz.
                                        { 
                                            if (Convert.ToInt32(Split_String[1]) <= Frequency_Cal_Max_Value && Convert.ToInt32(Split_String[1]) >= 1)
                                            {
                                                Add_Data_To_Buffer(Convert.ToUInt32(Split_String[1]), 2, ref File_Array_Index, ref _Mode); 
                                            }
                                            else
                                            {
                                                Success_Flag = false;
                                            }
                                        }
                                        else if (Index == 8) // Satellite Frequency in Hz.
                                        { 
                                            if (Convert.ToInt32(Split_String[1]) <= Time_Period_Max_Value && Convert.ToInt32(Split_String[1]) >= Time_Period_Min_Value)
                                            {
                                                Add_Data_To_Buffer(Convert.ToUInt32(Split_String[1]), 4, ref File_Array_Index, ref _Mode);
                                            }
                                            else
                                            {
                                                Success_Flag = false;
                                            }                                            
                                        }                                        
                                        else if (Index == 9) // Entry Frequency in Hz.
                                        { 
                                            if (Convert.ToInt32(Split_String[1]) <= 5000000 && Convert.ToInt32(Split_String[1]) >= Pulse_Width_Min_Value)
                                            {
                                                Add_Data_To_Buffer(Convert.ToUInt32(Split_String[1]), 4, ref File_Array_Index, ref _Mode);
                                            }
                                            else
                                            {
                                                Success_Flag = false;
                                            }                                            
                                        }                                        
                                        else if (Index == 10) // Exit Frequency in Hz.
                                        { 
                                            if (Convert.ToInt32(Split_String[1]) <= 5000000 && Convert.ToInt32(Split_String[1]) >= 100)
                                            {
                                                Add_Data_To_Buffer(Convert.ToUInt32(Split_String[1]), 4, ref File_Array_Index, ref _Mode);
                                            }
                                            else
                                            {
                                                Success_Flag = false;
                                            }                                            
                                        }
                                        else if (Index == 11) // Data Package.
                                        { 
                                            if (Convert.ToInt32(Split_String[1]) <= 250 && Convert.ToInt32(Split_String[1]) >= 1)
                                            {
                                                Add_Data_To_Buffer(Convert.ToUInt32(Split_String[1]), 1, ref File_Array_Index, ref _Mode);
                                            }
                                            else
                                            {
                                                Success_Flag = false;
                                            }                                             
                                        }
                                        else if (Index == 12) // AMP Cal.
                                        {
                                            if (Convert.ToInt32(Split_String[1]) <= Amp_Cal_Max_Value && Convert.ToInt32(Split_String[1]) >= Amp_Cal_Min_Value)
                                            {
                                                Add_Data_To_Buffer(Convert.ToUInt32(Split_String[1]), 1, ref File_Array_Index, ref _Mode);
                                            }
                                            else
                                            {
                                                Success_Flag = false;
                                            }
                                        }
                                        else if (Index == 13) // Dwell Time.
                                        {
                                            if (Convert.ToInt32(Split_String[1]) <= IQ_Step_Time_Max_Value && Convert.ToInt32(Split_String[1]) >= IQ_Step_Time_Min_Value)
                                            {
                                                Add_Data_To_Buffer(Convert.ToUInt32(Split_String[1]), 4, ref File_Array_Index, ref _Mode);
                                            }
                                            else
                                            {
                                                Success_Flag = false;
                                            } 
                                        }
                                    }
                                    else
                                    {
                                        Success_Flag = false; // Field is not unsigned integer.
                                    }
                                }
                                else
                                {
                                    Success_Flag = false; // Title is not matched.
                                }
                            }

                            if (Success_Flag)
                            {
                                Index++;
                            }
                        }
                    } while (Sr.EndOfStream != true);
                    Sr.Close();
                    // A valid mode file has exactly 14 rows, indexes 0 through 13.
                    if (Index != 14)
                    {
                        Success_Flag = false;
                    }
                }
                else
                {
                    Success_Flag = false;
                }
                
                if (Success_Flag == false)
                {
                    Save_Preset_To_File(File_Path);
                }
            } while (Success_Flag == false);

            return Success_Flag;
        }


        /// <summary>
        /// This function is to collect the file name in the sepecified format 
        /// 'File Path + File Name + '.txt''.Return the file name to be saved.
        /// </summary>
        /// <param name="FilePathString">File path of the user selected file.</param>
        /// <returns>
        /// Return the user selected file name.
        /// </returns>
        private string Return_FileName(string FilePathString)
        {
            if (FilePathString == "")
            {
                return "";
            }
            else
            {
                // Returns the text between the last separator and the last dot; e.g.
                // "C:\\a\\3.txt" gives "3".
                return (FilePathString.Substring(FilePathString.LastIndexOfAny(new[] { '\\', '/' }) + 1, FilePathString.Substring(FilePathString.LastIndexOfAny(new[] { '\\', '/' }) + 1).Length - FilePathString.Substring(FilePathString.LastIndexOf(".")).Length));
            }
        }
        #endregion

        #region "SecondaryFunctionButton Clicked, btnSencond_Function_Button_F0_Click, btnSencond_Function_Button_F1_Click, btnSencond_Function_Button_F2_Click"
        private void btnSencond_Function_Button_F0_Click(object sender, EventArgs e)
        {
            // Highlight the button user clicked.
            Set_Second_Function_Button_Tag(((Button)sender).Parent, Convert.ToByte(((Button)sender).Name));
            Set_Second_Function_Button_Color(((Button)sender).Parent, true);          

            // Send new information to the TSG.
            byte Option = Convert.ToByte(Return_Option_Byte(sender));
            Make_Command(ref TX_Buffer, (byte)ID.Set_Configuration_To_Dongle, Return_SubID(Option));
            // A negative first argument to Show_Upload_Message reports result only, without a
            // percentage.
            bool Success_Flag = Processing_Config_Command(cboTSG_SN.SelectedIndex, TX_Buffer, false);

            // Test progress.
            Show_Upload_Message(-1, Success_Flag);            
        }

        private void btnSencond_Function_Button_F1_Click(object sender, EventArgs e)
        {
            if (txtInput.Visible)
            {
                Button btnEnter = Get_Enter_Button(lblUnit.Text);
                // Commits any open input box before a new button is handled, so its value is not
                // lost.
                btnEnter.PerformClick();  // Exit the text box if there was one appeared previously.
            }

            // Cahnge both unit and textbox position and size.
            if (((Button)sender).Tag is Value)
            {
                // Show input text box when clicked.
                if (Convert.ToString(txtInput.Tag) != ((Button)sender).Name)
                {
                    // Set input box tag.
                    txtInput.Tag = ((Button)sender).Name;

                    // Get data from the button.
                    Return_InputBox_Value((Value)((Button)sender).Tag);
                    Set_Input_TextBox_Location_And_Size((Button)sender);  // Set input textbox to the button clicked.
                    lblUnit.Visible = true;
                    txtInput.Visible = true;
                }

                // Select the text in the text box in all conditions.
                txtInput.Focus();
                txtInput.Select(txtInput.Text.Length, 0);
            }
            else
            {                
                // Exit any input mode of this button.
                Exit_Input_TextBox();

                // Send new information to the TSG.
                byte Option = Convert.ToByte(Return_Option_Byte(sender));
                Make_Command(ref TX_Buffer, (byte)ID.Set_Configuration_To_Dongle, Return_SubID(Option));
                bool Success_Flag = Processing_Config_Command(cboTSG_SN.SelectedIndex, TX_Buffer, false);

                // Test progress.
                Show_Upload_Message(-1, Success_Flag);
            }
        }

        private void btnSencond_Function_Button_F2_Click(object sender, EventArgs e)
        {
            // Highlight the button user clicked.
            Set_Second_Function_Button_Tag(((Button)sender).Parent, Convert.ToByte(((Button)sender).Name));
            Set_Second_Function_Button_Color(((Button)sender).Parent, true);          
            
            // Find demo pattern if exist.
            string File_Name = "";
            Open_File(sender, Hopping_Path, Hopping_Demo_File_Path, ref File_Name);
            if (File_Name != "")
            {
                // Read file and get the Hopping_TX parameters.
                bool Success_Flag = Read_Hopping_File(((Button)sender).Text, File_Name, ref Hopping_TX);

                // Check if format is correct.
                if (Success_Flag)
                {
                    // Send Hopping_TX to the TSG.
                    Success_Flag = false;
                    ushort Max_Sequence = Return_Max_Sequence(Hopping_TX);
                    // Sends one hopping table packet per sequence index; progress is reported
                    // after each packet, and the first failure stops the upload at the last
                    // reached percentage.
                    for (ushort i = 0; i < Max_Sequence; i++)
                    {
                        Make_Command(ref TX_Buffer, (byte)ID.Set_Hopping_To_Dongle, Return_SubID(i));
                        Success_Flag = Processing_Array_Command(cboTSG_SN.SelectedIndex, TX_Buffer);
                        if (Success_Flag == false)
                        {
                            Show_Upload_Message(Convert.ToDouble(i) / Convert.ToDouble(Max_Sequence) * 100, Success_Flag);
                            break;
                        }
                        Show_Upload_Message(Convert.ToDouble(i + 1) / Convert.ToDouble(Max_Sequence) * 100, Success_Flag);
                    }

                    // Re-start Hopping.
                    if (Success_Flag)
                    {
                        // TX_Buffer still holds the last hopping command built in the loop, and
                        // that command is resent here.
                        Processing_Packet(cboTSG_SN.SelectedIndex, TX_Buffer);

                        // Write hopping file to table.
                        Set_Hopping_Table(File_Name);

                        // Radio button.
                        rbtFunction[1].PerformClick(); // Open label box.
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
