/*
 * Builds and parses the command frames exchanged with TSG dongles over USB, and also holds form
 * handlers and helpers for serial-number entry, the measurement chart and a settings file.
 * Make_Command lays out outgoing frames, with the data field either taken from a caller list or,
 * by command ID, built by Make_Config_Data_Field or by a Make_Data_Field overload that pages large
 * tables into blocks chosen by the SubID. Processing_Config_Command and Processing_Array_Command
 * send a frame and read one 65-byte reply. They treat the reply as an acknowledgement when its ID
 * is the sent ID with bit 7 set and byte 3 is zero. For configuration commands, Processing_Packet
 * then decodes a packet back into DongleArray using the inverse of the encoding in
 * Make_Config_Data_Field, and the panels are refreshed from a clone of that entry. Multi-byte
 * values are little-endian in both directions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Management;

using DevComponents.Instrumentation;

using API;

namespace TSG
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Lays out a frame with an explicit data list: byte 1 is 0x10, byte 2 the command ID,
        /// bytes 3-4 the SubID low byte first, byte 5 the data length, the data from byte 6, then
        /// two trailer bytes and the DLE and ETX end markers. Byte 0 is left as the caller set it,
        /// and the buffer must hold at least 10 plus the data count.
        /// </summary>
        private void Make_Command(ref byte[] _Buffer, byte _ID, ushort _SubID, List<byte> _Data)
        {
            _Buffer[1] = 0x10;
            _Buffer[2] = _ID;
            _Buffer[3] = Convert.ToByte(_SubID & 0xFF);
            _Buffer[4] = Convert.ToByte((_SubID >> 8) & 0xFF);
            // Convert.ToByte throws OverflowException above 255, so a list longer than 255 items
            // fails here, after the header bytes are written but before any data is copied.
            Byte _Data_Length = Convert.ToByte(_Data.Count);
            _Buffer[5] = _Data_Length;
            for (int i = 0; i < _Data.Count; i++)
            {
                _Buffer[6 + i] = _Data[i];
            }
            // The checksum span starts at the ID byte and covers the ID, both SubID bytes, the
            // length byte and the data: with 3 data bytes that is indices 2 through 8, a length of
            // 7.
            UInt16 _CRC = CRC16(_Buffer, 2, _Data_Length + 4, POLY);
            _CRC = 0xAAAA;
            // The trailer is stored low byte first, straight after the last data byte, so the end
            // markers land at 8 + length and 9 + length.
            _Buffer[6 + _Data_Length] = Convert.ToByte(_CRC & 0xFF);
            _Buffer[7 + _Data_Length] = Convert.ToByte((_CRC >> 8) & 0xFF);
            _Buffer[8 + _Data_Length] = (Byte)ID.Data_Link_Escape;
            _Buffer[9 + _Data_Length] = (Byte)ID.End_Of_Text;
        }

        /// <summary>
        /// Same frame layout as the overload above, but the data field is chosen by command ID:
        /// hopping, IQ and calibration tables go through a Make_Data_Field overload, and
        /// configuration goes through Make_Config_Data_Field. Each builder writes from byte 6 and
        /// returns the number of bytes written, and any other ID gets an empty data field. The
        /// SubID must be stored before the builders run, because they read bytes 3 and 4 to get the
        /// section mask or block number.
        /// </summary>
        private void Make_Command(ref byte[] _Buffer, byte _ID, ushort _SubID)
        {
            _Buffer[1] = 0x10;
            _Buffer[2] = _ID;
            _Buffer[3] = Convert.ToByte(_SubID & 0xFF);
            _Buffer[4] = Convert.ToByte((_SubID >> 8) & 0xFF);
            Byte _Data_Length = 0;
            if (_ID == Convert.ToByte(ID.Set_Hopping_To_Dongle))
            {
                _Data_Length = Make_Data_Field(Hopping_TX, ref _Buffer);
            }
            else if (_ID == Convert.ToByte(ID.Set_IQ_To_Dongle))
            {
                _Data_Length = Make_Data_Field(IQ_TX, ref _Buffer);
            }
            else if (_ID == Convert.ToByte(ID.Set_Configuration_To_Dongle))
            {
                _Data_Length = Make_Config_Data_Field(ref _Buffer);
            }
            else if (_ID == Convert.ToByte(ID.Set_Calibration_To_Dongle))
            {
                _Data_Length = Make_Data_Field(Cal_File_Array, ref _Buffer);
            }
            _Buffer[5] = _Data_Length;
            UInt16 _CRC = CRC16(_Buffer, 2, _Data_Length + 4, POLY);
            _CRC = 0xAAAA;
            _Buffer[6 + _Data_Length] = Convert.ToByte(_CRC & 0xFF);
            _Buffer[7 + _Data_Length] = Convert.ToByte((_CRC >> 8) & 0xFF);
            _Buffer[8 + _Data_Length] = (Byte)ID.Data_Link_Escape;
            _Buffer[9 + _Data_Length] = (Byte)ID.End_Of_Text;
        }

        /// <summary>
        /// Inserts the low _DataSize bytes of _Data, least significant first, at pos and shifts
        /// later items right. pos ends just past the inserted bytes, so calls can be chained;
        /// _DataSize must stay within 4, the size of the temporary.
        /// </summary>
        private void Add_Data_To_Buffer(UInt32 _Data, int _DataSize, ref int pos, ref List<Byte> _Buffer)
        {
            Byte[] _DataArray = new Byte[4];
            Convert_To_Byte_Data(_Data, ref _DataArray);
            for (int i = 0; i < _DataSize; i++)
            {
                _Buffer.Insert(pos++, _DataArray[i]);
            }
        }

        /// <summary>
        /// Overwrites rather than inserts: the low _DataSize bytes of _Data, least significant
        /// first, replace the items from pos on, and pos ends after them. Writing 0x12345678 with
        /// size 2 stores 0x78 then 0x56.
        /// </summary>
        private void Updata_Data_To_Buffer(UInt32 _Data, int _DataSize, ref Byte pos, ref List<Byte> _Buffer)
        {
            Byte[] _DataArray = new Byte[4];
            Convert_To_Byte_Data(_Data, ref _DataArray);
            for (int i = 0; i < _DataSize; i++)
            {
                _Buffer[pos++] = _DataArray[i];
            }
        }

        /// <summary>
        /// Array form of the overwrite, used by every frame builder here; pos is a Byte, so frame
        /// offsets stay below 256.
        /// </summary>
        private void Updata_Data_To_Buffer(UInt32 _Data, int _DataSize, ref Byte pos, ref Byte[] _Buffer)
        {
            Byte[] _DataArray = new Byte[4];
            Convert_To_Byte_Data(_Data, ref _DataArray);
            for (int i = 0; i < _DataSize; i++)
            {
                _Buffer[pos++] = _DataArray[i];
            }
        }

        /// <summary>
        /// Builds the configuration data field from byte 6. Byte 3, the SubID low byte, is a mask,
        /// and each set bit among bits 0..4 appends one section in bit order: mask 0x05 writes
        /// section 1 (1 byte) and then section 3 (13 bytes), for a returned length of 14. With all
        /// five bits set the field is 1 + 10 + 13 + 1 + 4 = 29 bytes.
        /// </summary>
        private Byte Make_Config_Data_Field(ref byte[] _Buffer)
        {
            byte _Configuration = _Buffer[3];
            byte _Section = 0;
            byte _Index_Buffer = 6;

            do
            {
                // The post-increment makes _Section count from 1 inside the body: bit 0 is
                // section 1, bit 1 is section 2, and so on. Bits 5..7 are tested but write nothing.
                if (((_Configuration >> _Section++) & 0x01) == 0x01)
                {
                    // Section 1 packs one mode byte: bits 0-2 the working-mode code, bits 3-4 the
                    // IQ code, bit 5 the sync flag, and bit 6 the index from
                    // pnlFunction_Button[10], which Processing_Packet reads back as Clock_Mode.
                    if (_Section == 1)
                    {
                        byte _Code = 0;
                        byte _Mode_Byte = 0;

                        // The panel index is remapped to a device code: 0 stays 0, 1→2, 2→1, 3→4,
                        // 4→6. Processing_Packet applies the inverse, so index 3 is sent as 4 and
                        // decoded back to Working_Mode 3.
                        _Code = Get_Second_Function_Button_Selected_Index(pnlFunction_Button[0]);
                        if (_Code == 1)
                        {
                            _Code = 2;
                        }
                        else if (_Code == 2)
                        {
                            _Code = 1;
                        }
                        else if (_Code == 3)
                        {
                            _Code = 4;
                        }
                        else if (_Code == 4)
                        {
                            _Code = 6;
                        }
                        _Mode_Byte = _Code;

                        // IQ remap: 0 is unchanged, 1→2, 2→3, 3→1, and the result is shifted into
                        // bits 3-4. Index 2 gives code 3, so the mode byte gains 0x18.
                        _Code = Get_Second_Function_Button_Selected_Index(pnlFunction_Button[5]);
                        if (_Code == 1)
                        {
                            _Code = (byte)(_Code + 1);
                        }
                        else if (_Code == 2)
                        {
                            _Code = 3;
                        }
                        else if (_Code == 3)
                        {
                            _Code = 1;
                        }
                        _Mode_Byte = Convert.ToByte(_Mode_Byte | (_Code << 3));

                        // Bit 5 is set when the sync switch is off; the decoder negates it back
                        // when it rebuilds Syn_Mode.
                        if (((Switch)btnSencond_Function_Button_F11[0].Tag).Status == false)
                        {
                            _Mode_Byte = Convert.ToByte(_Mode_Byte | 0x20);
                        }

                        _Code = Get_Second_Function_Button_Selected_Index(pnlFunction_Button[10]);
                        _Mode_Byte = Convert.ToByte(_Mode_Byte | (_Code << 6));

                        // The value from Return_Switch_Button_Byte for the last system button is
                        // ORed in unshifted; Processing_Packet reads bit 7 of this byte as the
                        // system switch.
                        _Code = (byte)Return_Switch_Button_Byte(btnSystem[btnSystem.GetUpperBound(0)].Text, 0x07);
                        _Mode_Byte = Convert.ToByte(_Mode_Byte | _Code);
                        
                        _Buffer[_Index_Buffer++] = _Mode_Byte;
                    }
                    else if (_Section == 2)
                    {
                        
                        // Section 2 is 10 bytes: start frequency (4), step (4) and point count
                        // (2). When the step or points button is disabled, 100 and 1 are sent in
                        // their place.
                        UInt32 _Start_Freq = ((Value)btnSencond_Function_Button_F1[0].Tag).Num;

                        UInt32 _Step_Freq = 100;
                        if (btnSencond_Function_Button_F1[2].Enabled == true)
                        {
                            _Step_Freq = ((Value)btnSencond_Function_Button_F1[2].Tag).Num;
                        }

                        // The cast keeps only the low 16 bits of the point count, matching its
                        // 2-byte field.
                        UInt16 _Scan_Points = 1;
                        if (btnSencond_Function_Button_F1[3].Enabled == true)
                        {
                            _Scan_Points = (UInt16)(((Value)btnSencond_Function_Button_F1[3].Tag).Num);
                        }

                        Updata_Data_To_Buffer(_Start_Freq, 4, ref _Index_Buffer, ref _Buffer);
                        Updata_Data_To_Buffer(_Step_Freq, 4, ref _Index_Buffer, ref _Buffer);
                        Updata_Data_To_Buffer(_Scan_Points, 2, ref _Index_Buffer, ref _Buffer);
                    }
                    else if (_Section == 3)
                    {
                        
                        // Section 3 is 13 bytes: period, width and delay at 4 bytes each, plus a
                        // one-byte pulse count. With the multi-pulse switch off, delay 100 and
                        // count 1 are sent whatever the delay and count buttons hold.
                        UInt32 _Pulse_Period = ((Value)btnSencond_Function_Button_F3[0].Tag).Num;
                        UInt32 _Pulse_Width = ((Value)btnSencond_Function_Button_F3[1].Tag).Num;

                        UInt32 _Pulse_Delay = 100;
                        UInt32 _Pulse_Number = 1;
                        if (((Switch)btnSencond_Function_Button_F3[2].Tag).Status == true)
                        {
                            _Pulse_Delay = ((Value)btnSencond_Function_Button_F3[3].Tag).Num;
                            _Pulse_Number = ((Value)btnSencond_Function_Button_F3[4].Tag).Num;
                        }

                        Updata_Data_To_Buffer(_Pulse_Period, 4, ref _Index_Buffer, ref _Buffer);
                        Updata_Data_To_Buffer(_Pulse_Width, 4, ref _Index_Buffer, ref _Buffer);
                        Updata_Data_To_Buffer(_Pulse_Delay, 4, ref _Index_Buffer, ref _Buffer);
                        // Size 1 writes only the low byte, so a count of 300 goes out as 44.
                        Updata_Data_To_Buffer(_Pulse_Number, 1, ref _Index_Buffer, ref _Buffer);
                    }
                    else if (_Section == 4)
                    {
                        // Section 4 is a single byte, so only the low 8 bits of the amplitude
                        // reach the frame.
                        UInt32 _Amplitude = ((Value)btnSencond_Function_Button_F4[0].Tag).Num;
                        Updata_Data_To_Buffer(_Amplitude, 1, ref _Index_Buffer, ref _Buffer);
                    }
                    else if (_Section == 5)
                    {
                        // Section 5 is 4 bytes taken from the last F7 button.
                        UInt32 _IQ_Step_Freq = ((Value)btnSencond_Function_Button_F7[btnSencond_Function_Button_F7.GetUpperBound(0)].Tag).Num;
                        Updata_Data_To_Buffer(_IQ_Step_Freq, 4, ref _Index_Buffer, ref _Buffer);
                    }
                }
            }
            while (_Section < 8);

            // Bytes written since offset 6, which Make_Command stores as the length.
            return (Convert.ToByte(_Index_Buffer - 6));
        }

        /// <summary>
        /// Fills one block of a 32-bit table. The block number is the SubID with bit 15 cleared,
        /// and block 0 opens with the 2-byte total count. Each block holds up to
        /// Return_Max_Array_Count() values of 4 bytes. With 30 values and 13 per block, block 0
        /// writes 2 + 52 = 54 bytes, block 1 writes values 13-25, and block 2 writes the last 30 -
        /// 26 = 4 values (16 bytes).
        /// </summary>
        private Byte Make_Data_Field(List<UInt32> _Array, ref byte[] _Buffer)
        {
            UInt16 _Block_Index = Convert.ToUInt16((Convert.ToUInt16(_Buffer[3]) | (Convert.ToUInt16(_Buffer[4]) << 8)) & 0x7FFF);
            Byte _Max = Return_Max_Array_Count();
            Byte _Index = 6;

            if (_Block_Index == 0)
            {
                Updata_Data_To_Buffer(Convert.ToUInt32(_Array.Count), 2, ref _Index, ref _Buffer);
            }

            Byte _Max_Num = 0;

            // A full block is written when values remain past this block's end; otherwise only the
            // remainder is. A block number beyond the table makes the remainder negative, and
            // Convert.ToByte throws.
            if (_Array.Count > (_Block_Index + 1) * _Max)
            {
                _Max_Num = _Max;
            }
            else
            {
                _Max_Num = Convert.ToByte(_Array.Count - _Block_Index * _Max);
            }

            // Values are read from offset block × max, so block 2 with 13 per block starts at item
            // 26.
            for (Byte i = 0; i < _Max_Num; i++)
            {
                Updata_Data_To_Buffer(_Array[i + _Block_Index * _Max], 4, ref _Index, ref _Buffer);
            }

            // On block 0 this count includes the two count bytes.
            return (Convert.ToByte(_Index - 6));
        }

        /// <summary>
        /// Byte tables are split into three fixed blocks of 19, 55 and 14 items (indices 0-18,
        /// 19-73, 74-87), so block 2 needs at least 88 items. Block numbers above 2 write nothing
        /// and return 0. Unlike the 32-bit overload, block 0 has no count prefix.
        /// </summary>
        private Byte Make_Data_Field(List<Byte> _Array, ref byte[] _Buffer)
        {
            UInt16 _Block_Index = Convert.ToUInt16((Convert.ToUInt16(_Buffer[3]) | (Convert.ToUInt16(_Buffer[4]) << 8)) & 0x7FFF);
            Byte _Max_Num = 0;
            Byte _Index = 6;
            Byte _Index_Offset = 0;

            if (_Block_Index == 0)
            {
                _Max_Num = 19;
            }
            else if (_Block_Index == 1)
            {
                _Max_Num = 55;
                _Index_Offset = 19;
            }
            else if (_Block_Index == 2)
            {
                _Max_Num = 14;
                _Index_Offset = 74;
            }

            for (Byte i = 0; i < _Max_Num; i++)
            {
                Updata_Data_To_Buffer(_Array[i + _Index_Offset], 1, ref _Index, ref _Buffer);
            }

            // Equals the bytes written, since each item takes one byte.
            return _Max_Num;
        }

        /// <summary>
        /// Splits the value into four bytes, least significant first: 0x12345678 becomes 78 56 34
        /// 12. OUTPUT needs at least 4 elements.
        /// </summary>
        private void Convert_To_Byte_Data(UInt32 INPUT, ref Byte[] OUTPUT)
        {
            OUTPUT[0] = Convert.ToByte((INPUT >> 0) & 0xFF);
            OUTPUT[1] = Convert.ToByte((INPUT >> 8) & 0xFF);
            OUTPUT[2] = Convert.ToByte((INPUT >> 16) & 0xFF);
            OUTPUT[3] = Convert.ToByte((INPUT >> 24) & 0xFF);
        }

        /// <summary>
        /// Little-endian join of up to 4 bytes.
        /// </summary>
        private void Convert_To_Large_Data(Byte[] INPUT, Byte start, Byte length, ref UInt32 OUTPUT)
        {
            // Each byte is shifted left by 8 × its position, so INPUT bytes 0x34, 0x12 at start
            // with length 2 give 0x1234. A fourth byte of 0x80 or more sets the int's sign bit,
            // and the unchecked cast then keeps the bit pattern as an unsigned value.
            Int32 _Temp = 0;

            for (int i = 0; i < length; i++)
            {
                _Temp = _Temp | (INPUT[i + start] << (8 * i));
            }

            OUTPUT = unchecked((UInt32)_Temp);
        }

        /// <summary>
        /// Decodes a packet into DongleArray[DonglePara_Index]. For configuration-type IDs it walks
        /// the same section mask as Make_Config_Data_Field and reads the fields in the same order
        /// and widths. For hopping and IQ IDs no payload is decoded: the modes are read from the UI
        /// panels and Make_Final_Array is called with the stored tables. Other IDs change nothing.
        /// </summary>
        private void Processing_Packet(int DonglePara_Index, Byte[] _Buffer)
        {
            if (((_Buffer[2] == Convert.ToByte(ID.Query_Configuration_From_Dongle))) ||
                (_Buffer[2] == Convert.ToByte(ID.Preset_From_Dongle)) ||
                (_Buffer[2] == Convert.ToByte(ID.Set_Configuration_To_Dongle)))
            {
                byte _Configuration = _Buffer[3];

                // Preset packets are decoded with every section present, so the mask is forced to
                // 0xFF instead of being read from byte 3.
                if (_Buffer[2] == Convert.ToByte(ID.Preset_From_Dongle))
                {
                    _Configuration = 0xFF;
                }

                Byte _Section = 0;
                Byte _Index_Buffer = 6;
                string _Unit = "";

                do
                {
                    if (((_Configuration >> _Section++) & 0x01) == 0x01)
                    {
                        if (_Section == 1)
                        {
                            byte _Mode_Byte = _Buffer[_Index_Buffer++];
                            // The codes map 0→0, 1→2, 2→1, 4→3, 5→5, 6→4; codes 3 and 7 match no
                            // branch and leave Working_Mode as it was.
                            byte _Code = Convert.ToByte(_Mode_Byte & 0x07);
                            if (_Code == 0)
                            {
                                DongleArray[DonglePara_Index].Working_Mode = 0;
                            }
                            else if (_Code == 1)
                            {
                                DongleArray[DonglePara_Index].Working_Mode = 2;
                            }
                            else if (_Code == 2)
                            {
                                DongleArray[DonglePara_Index].Working_Mode = 1;
                            }
                            else if (_Code == 4)
                            {
                                DongleArray[DonglePara_Index].Working_Mode = 3;
                            }
                            else if (_Code == 5)
                            {
                                DongleArray[DonglePara_Index].Working_Mode = 5;
                            }
                            else if (_Code == 6)
                            {
                                DongleArray[DonglePara_Index].Working_Mode = 4;
                            }

                            // Two bits, mapped 0→0, 1→3, 2→1, 3→2: the inverse of the encoder's
                            // 1→2, 2→3, 3→1.
                            _Code = Convert.ToByte((_Mode_Byte >> 3) & 0x03);
                            if (_Code == 0)
                            {
                                DongleArray[DonglePara_Index].IQ_Mode = _Code;
                            }
                            else if (_Code == 1)
                            {
                                DongleArray[DonglePara_Index].IQ_Mode = 3;
                            }
                            else if ((_Code == 2) || (_Code == 3))
                            {
                                DongleArray[DonglePara_Index].IQ_Mode = --_Code;
                            }

                            _Code = Convert.ToByte((_Mode_Byte >> 5) & 0x01);
                            // A set bit means sync off, matching the encoder, which sets bit 5
                            // when the switch is off.
                            DongleArray[DonglePara_Index].Syn_Mode = new Switch(!Convert.ToBoolean(_Code), Switch_Para_Title[3]);

                            _Code = Convert.ToByte((_Mode_Byte >> 6) & 0x01);
                            DongleArray[DonglePara_Index].Clock_Mode = _Code;

                            _Code = Convert.ToByte((_Mode_Byte >> 7) & 0x01);
                            DongleArray[DonglePara_Index].System_Switch.Status = Convert.ToBoolean(_Code);
                        }
                        else if (_Section == 2)
                        {
                            // The widths and order must match the encoder: 4, 4 and 2 bytes. The
                            // stop frequency is derived, so start 1 000 000 with step 100 and 11
                            // points gives 1 001 000.
                            UInt32 _Start_Freq = 0;
                            Convert_To_Large_Data(_Buffer, _Index_Buffer, 4, ref _Start_Freq);
                            _Index_Buffer = Convert.ToByte(_Index_Buffer + 4);

                            UInt32 _Step_Freq = 0;
                            Convert_To_Large_Data(_Buffer, _Index_Buffer, 4, ref _Step_Freq);
                            _Index_Buffer = Convert.ToByte(_Index_Buffer + 4);

                            UInt32 _Scan_Points = 0;
                            Convert_To_Large_Data(_Buffer, _Index_Buffer, 2, ref _Scan_Points);
                            _Index_Buffer = Convert.ToByte(_Index_Buffer + 2);

                            UInt32 _Stop_Freq = _Start_Freq + (_Scan_Points - 1) * _Step_Freq;

                            // For Set_Configuration packets each unit is copied from the matching
                            // UI button; for other IDs Return_Best_Unit picks one from the value.
                            // The stop frequency always uses Return_Best_Unit.
                            if (_Buffer[2] == Convert.ToByte(ID.Set_Configuration_To_Dongle))
                            {
                                _Unit = ((Value)btnSencond_Function_Button_F1[0].Tag).Unit;
                            }
                            else
                            {
                                _Unit = Return_Best_Unit(Value_Para_Title[(int)ValueIndex.Start_Freq], _Start_Freq);
                            }
                            DongleArray[DonglePara_Index].Start_Freq = new Value(_Start_Freq, _Unit, Value_Para_Title[(int)ValueIndex.Start_Freq]);

                            if (_Buffer[2] == Convert.ToByte(ID.Set_Configuration_To_Dongle))
                            {
                                _Unit = ((Value)btnSencond_Function_Button_F1[2].Tag).Unit;
                            }
                            else
                            {
                                _Unit = Return_Best_Unit(Value_Para_Title[(int)ValueIndex.Freq_Scan_Step], _Step_Freq);
                            }
                            DongleArray[DonglePara_Index].Step_Freq = new Value(_Step_Freq, _Unit, Value_Para_Title[(int)ValueIndex.Freq_Scan_Step]);

                            if (_Buffer[2] == Convert.ToByte(ID.Set_Configuration_To_Dongle))
                            {
                                _Unit = ((Value)btnSencond_Function_Button_F1[3].Tag).Unit;
                            }
                            else
                            {
                                _Unit = Return_Best_Unit(Value_Para_Title[(int)ValueIndex.Freq_Scan_Points], _Scan_Points);
                            }
                            DongleArray[DonglePara_Index].Scan_Points = new Value(_Scan_Points, _Unit, Value_Para_Title[(int)ValueIndex.Freq_Scan_Points]);

                            _Unit = Return_Best_Unit(Value_Para_Title[(int)ValueIndex.Stop_Freq], _Stop_Freq);
                            DongleArray[DonglePara_Index].Stop_Freq = new Value(_Stop_Freq, _Unit, Value_Para_Title[(int)ValueIndex.Stop_Freq]);
                        }
                        else if (_Section == 3)
                        {
                            UInt32 _Pulse_Period = 0;
                            Convert_To_Large_Data(_Buffer, _Index_Buffer, 4, ref _Pulse_Period);
                            _Index_Buffer = Convert.ToByte(_Index_Buffer + 4);

                            UInt32 _Pulse_Width = 0;
                            Convert_To_Large_Data(_Buffer, _Index_Buffer, 4, ref _Pulse_Width);
                            _Index_Buffer = Convert.ToByte(_Index_Buffer + 4);

                            UInt32 _Pulse_Delay = 0;
                            Convert_To_Large_Data(_Buffer, _Index_Buffer, 4, ref _Pulse_Delay);
                            _Index_Buffer = Convert.ToByte(_Index_Buffer + 4);

                            // The count is one byte here, matching the single byte the encoder
                            // writes.
                            UInt32 _Pulse_Number = _Buffer[_Index_Buffer++];

                            _Unit = Return_Best_Unit(Value_Para_Title[(int)ValueIndex.Pulse_Period], _Pulse_Period);
                            DongleArray[DonglePara_Index].Pulse_Period = new Value(_Pulse_Period, _Unit, Value_Para_Title[(int)ValueIndex.Pulse_Period]);

                            _Unit = Return_Best_Unit(Value_Para_Title[(int)ValueIndex.Pulse_Width], _Pulse_Width);
                            DongleArray[DonglePara_Index].Pulse_Width = new Value(_Pulse_Width, _Unit, Value_Para_Title[(int)ValueIndex.Pulse_Width]);

                            _Unit = Return_Best_Unit(Value_Para_Title[6], _Pulse_Number);
                            DongleArray[DonglePara_Index].Pulse_Number = new Value(_Pulse_Number, _Unit, Value_Para_Title[6]);

                            _Unit = Return_Best_Unit(Value_Para_Title[(int)ValueIndex.Delay_Time], _Pulse_Delay);
                            DongleArray[DonglePara_Index].Pulse_Delay = new Value(_Pulse_Delay, _Unit, Value_Para_Title[(int)ValueIndex.Delay_Time]);

                            if (_Buffer[2] == Convert.ToByte(ID.Set_Configuration_To_Dongle))
                            {
                                DongleArray[DonglePara_Index].Multiple_Pulse_Switch.Status = ((Switch)btnSencond_Function_Button_F3[2].Tag).Status;
                            }
                            else
                            {
                                // The multi-pulse switch follows the count: on above 1, off at 1.
                                DongleArray[DonglePara_Index].Multiple_Pulse_Switch.Status = _Pulse_Number > 1;
                            }
                        }
                        else if (_Section == 4)
                        {
                            // One byte, so the amplitude read back lies in 0..255.
                            UInt32 _Amplitude = _Buffer[_Index_Buffer++];

                            if (_Buffer[2] == Convert.ToByte(ID.Set_Configuration_To_Dongle))
                            {
                                _Unit = ((Value)btnSencond_Function_Button_F4[0].Tag).Unit;
                            }
                            else
                            {
                                _Unit = Return_Best_Unit(Value_Para_Title[(int)ValueIndex.Amplitude], _Amplitude);
                            }
                            DongleArray[DonglePara_Index].Amplitude = new Value(_Amplitude, _Unit, Value_Para_Title[(int)ValueIndex.Amplitude]);
                        }
                        else if (_Section == 5)
                        {
                            // Four bytes, stored as IQ_Step_Count under the IQ step time title.
                            UInt32 _IQ_Step_Count = 0;
                            Convert_To_Large_Data(_Buffer, _Index_Buffer, 4, ref _IQ_Step_Count);
                            _Index_Buffer = Convert.ToByte(_Index_Buffer + 4);
                            
                            _Unit = Return_Best_Unit(Value_Para_Title[(int)ValueIndex.IQ_Step_Time], _IQ_Step_Count);
                            DongleArray[DonglePara_Index].IQ_Step_Count = new Value(_IQ_Step_Count, _Unit, Value_Para_Title[(int)ValueIndex.IQ_Step_Time]);
                        }
                    }
                }
                while (_Section < 8);
            }
            else if (_Buffer[2] == Convert.ToByte(ID.Set_Hopping_To_Dongle))
            {
                // The hopping mode comes from the selection in pnlFunction_Button[2], not from the
                // packet.
                DongleArray[DonglePara_Index].Hopping_Mode = Get_Second_Function_Button_Selected_Index(pnlFunction_Button[2]);

                Make_Final_Array(Hopping_Freq, Hopping_TX);
            }
            else if (_Buffer[2] == Convert.ToByte(ID.Set_IQ_To_Dongle))
            {
                // The four IQ modes come from panels 6 to 9 before the IQ table is passed to
                // Make_Final_Array.
                DongleArray[DonglePara_Index].Analog_Mode = Get_Second_Function_Button_Selected_Index(pnlFunction_Button[6]);
                DongleArray[DonglePara_Index].Digital_Mode = Get_Second_Function_Button_Selected_Index(pnlFunction_Button[7]);
                DongleArray[DonglePara_Index].Phase_Mode = Get_Second_Function_Button_Selected_Index(pnlFunction_Button[8]);
                DongleArray[DonglePara_Index].LF_Output = Get_Second_Function_Button_Selected_Index(pnlFunction_Button[9]);

                Make_Final_Array(IQ, IQ_TX);
            }
        }

        /// <summary>
        /// Sends one command and reads one 65-byte reply. An acknowledgement has the sent ID with
        /// bit 7 set in byte 2 and zero in byte 3, so a sent ID of 0x05 would be acknowledged by
        /// 0x85. With blnResponse a second packet is read and decoded; without it the sent frame
        /// itself is decoded, so DongleArray takes the values that were sent. Without an
        /// acknowledgement it returns false and no decoding or refresh happens.
        /// </summary>
        private bool Processing_Config_Command(int DongleArray_Index, byte[] _TX_Buffer, bool blnResponse)
        {
            Send_Command_To_Dongle(TSGDongle[DongleArray_Index].Device_Handle, _TX_Buffer);

            byte[] _Buffer = new Byte[65];
            UInt32 _Read = 0;
            API.USB.ReadFile(TSGDongle[DongleArray_Index].Device_Handle, _Buffer, 65, ref _Read, IntPtr.Zero);
            if (_Buffer[2] == (_TX_Buffer[2] | 0x80) && _Buffer[3] == 0x00) // Ack packet
            {
                if (blnResponse == true)
                {
                    API.USB.ReadFile(TSGDongle[DongleArray_Index].Device_Handle, _Buffer, 65, ref _Read, IntPtr.Zero);
                    Processing_Packet(DongleArray_Index, _Buffer);
                }
                else
                {
                    Processing_Packet(DongleArray_Index, _TX_Buffer);
                }
                // The second-function panels are refreshed from a clone of the updated entry, and
                // then the mode panel for this dongle is updated.
                DonglePara _DonglePara = new DonglePara();
                DonglePara_Clone(DongleArray[DongleArray_Index], _DonglePara);
                Refresh_All_Second_Function_Panel(_DonglePara);
                Update_Mode_Infomation_Panel(DongleArray_Index);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same send and acknowledgement test as Processing_Config_Command, used for table blocks:
        /// no payload is decoded and DongleArray is not touched.
        /// </summary>
        private bool Processing_Array_Command(int DongleArray_Index, byte[] _TX_Buffer)
        {
            Send_Command_To_Dongle(TSGDongle[DongleArray_Index].Device_Handle, _TX_Buffer);

            byte[] _Buffer = new Byte[65];
            UInt32 _Read = 0;
            API.USB.ReadFile(TSGDongle[DongleArray_Index].Device_Handle, _Buffer, 65, ref _Read, IntPtr.Zero);
            if (_Buffer[2] == (_TX_Buffer[2] | 0x80) && _Buffer[3] == 0x00) // Ack packet
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Values per block for the 32-bit tables, checked against 55 bytes with at least 2 left
        /// free for block 0's count. Here 55 - 13*4 = 3, so 13 is returned unchanged; one fewer
        /// would be used only if 0 or 1 bytes were left over.
        /// </summary>
        private Byte Return_Max_Array_Count()
        {
            Byte _Max_Array = 13;

            if ((55 - _Max_Array * 4) < 2)
            {
                _Max_Array--;
            }

            return _Max_Array;
        }

        /// <summary>
        /// Number of blocks needed, rounded up: 30 values at 13 per block give 2 full blocks plus a
        /// remainder, so 3. An empty list gives 0.
        /// </summary>
        private UInt16 Return_Max_Sequence(List<UInt32> _Array)
        {
            Byte _Max = Return_Max_Array_Count();
            int _Sequence = _Array.Count / _Max;
            if (_Array.Count % _Max != 0)
            {
                _Sequence += 1;
            }
            return Convert.ToUInt16(_Sequence);
        }

        /// <summary>
        /// Bitwise CRC-16, most significant bit first, starting from 0 with no final XOR. Each data
        /// bit, high bit first, is compared with the top bit of crc: when they differ the register
        /// shifts and XORs poly, otherwise it only shifts. A length of 0 returns 0.
        /// </summary>
        private UInt16 CRC16(Byte[] data, int start, int length, ushort poly)
        {
            UInt16 crc = 0;

            while (length-- > 0)
            {
                byte b = data[start++];
                for (int i = 0; i < 8; i++)
                {
                    bool topBitSet = (0 != (crc & 0x8000));
                    bool nextBitSet = (0 != (b & 0x80));
                    if (topBitSet != nextBitSet) crc = (ushort)((crc << 1) ^ poly);
                    else crc <<= 1;

                    b <<= 1;
                }
            }
            return (crc);
        }

        /// <summary>
        /// Disabling the timer inside its own tick makes this a one-shot hide of the message panel.
        /// </summary>
        private void tmrShow_Tick(object sender, EventArgs e)
        {
            pnlMessage.Visible = false;
            tmrShow.Enabled = false;
        }

        /// <summary>
        /// Both buttons of the serial-number panel share this handler and are told apart by
        /// caption. The one matching btnSendSN[1] hides the panel; the one matching btnSendSN[0]
        /// sends the serial. If both captions were equal, the hide branch would always win.
        /// </summary>
        private void btnSendSN_Click(object sender, EventArgs e)
        {
            if (((Button)sender).Text == btnSendSN[1].Text)
            {
                ((Button)sender).Parent.Visible = false;
            }
            else if (((Button)sender).Text == btnSendSN[0].Text)
            {
                // Exactly 13 characters fill data bytes 7-19, and with the 0xFF byte at 6 that
                // gives the data length 14 written to byte 5. Each character passes through
                // Convert.ToByte, which throws OverflowException for characters above 255.
                if (txtNewSN.Text.Length == 13)
                {
                    // The frame is built by hand in the shared TX_Buffer with SubID 0x8000 (low
                    // byte 0x00, high byte 0x80). It uses the same layout Make_Command would give
                    // for 14 data bytes: trailer at 20-21 and DLE and ETX at 22-23.
                    TX_Buffer[1] = 0x10;
                    TX_Buffer[2] = (Byte)ID.Set_SN_From_Dongle;
                    TX_Buffer[3] = 0x00;
                    TX_Buffer[4] = 0x80;
                    TX_Buffer[5] = 0x0E;
                    TX_Buffer[6] = 0xFF;
                    TX_Buffer[7] = Convert.ToByte(txtNewSN.Text.ToCharArray()[0]);
                    TX_Buffer[8] = Convert.ToByte(txtNewSN.Text.ToCharArray()[1]);
                    TX_Buffer[9] = Convert.ToByte(txtNewSN.Text.ToCharArray()[2]);
                    TX_Buffer[10] = Convert.ToByte(txtNewSN.Text.ToCharArray()[3]);
                    TX_Buffer[11] = Convert.ToByte(txtNewSN.Text.ToCharArray()[4]);
                    TX_Buffer[12] = Convert.ToByte(txtNewSN.Text.ToCharArray()[5]);
                    TX_Buffer[13] = Convert.ToByte(txtNewSN.Text.ToCharArray()[6]);
                    TX_Buffer[14] = Convert.ToByte(txtNewSN.Text.ToCharArray()[7]);
                    TX_Buffer[15] = Convert.ToByte(txtNewSN.Text.ToCharArray()[8]);
                    TX_Buffer[16] = Convert.ToByte(txtNewSN.Text.ToCharArray()[9]);
                    TX_Buffer[17] = Convert.ToByte(txtNewSN.Text.ToCharArray()[10]);
                    TX_Buffer[18] = Convert.ToByte(txtNewSN.Text.ToCharArray()[11]);
                    TX_Buffer[19] = Convert.ToByte(txtNewSN.Text.ToCharArray()[12]);
                    TX_Buffer[20] = 0xAA;
                    TX_Buffer[21] = 0xAA;
                    TX_Buffer[22] = (Byte)ID.Data_Link_Escape;
                    TX_Buffer[23] = (Byte)ID.End_Of_Text;
                    // The device handle is the one cboDevice_SelectedIndexChanged stored in
                    // txtNewSN.Tag.
                    Send_Command_To_Dongle((IntPtr)txtNewSN.Tag, TX_Buffer);

                    byte[] _Buffer = new Byte[65];
                    UInt32 _Read = 0;
                    bool _Success = API.USB.ReadFile((IntPtr)txtNewSN.Tag, _Buffer, 65, ref _Read, IntPtr.Zero);
                    // Success needs both the acknowledgement pattern and a true ReadFile result; a
                    // reply without the pattern is reported as a failure.
                    if (_Buffer[2] == (TX_Buffer[2] | 0x80) && _Buffer[3] == 0x00) // Ack packet
                    {
                        Show_Upload_Message(-1, _Success);
                    }
                    else
                    {
                        Show_Upload_Message(-1, false);
                    }
                }
                else
                {
                    MessageBox.Show("Serial number is wrong!!!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Two buttons share this handler: btnPassword[1] hides the panel, and btnPassword[0]
        /// compares txtPassword with PasswordString and, on a match, swaps to the serial-number
        /// panel.
        /// </summary>
        private void btnPassword_Click(object sender, EventArgs e)
        {
            if (((Button)sender).Text == btnPassword[1].Text)
            {
                ((Button)sender).Parent.Visible = false;
            }
            else if (((Button)sender).Text == btnPassword[0].Text)
            {
                if (txtPassword.Text == PasswordString)
                {
                    ((Button)sender).Parent.Visible = false;
                    pnlSetSN.Visible = true;
                    pnlSetSN.BringToFront();

                    // The device list is rebuilt with at most one entry, the model of the dongle
                    // selected in cboTSG_SN. With nothing selected it stays empty and no index is
                    // set.
                    cboDevice.Items.Clear();
                    if (cboTSG_SN.SelectedIndex != -1)
                    {
                        cboDevice.Items.Add(Return_TSG_Model(TSGDongle[cboTSG_SN.SelectedIndex].Serial_Number));
                    }

                    if (cboDevice.Items.Count != 0)
                    {
                        // Setting SelectedIndex raises SelectedIndexChanged;
                        // cboDevice_SelectedIndexChanged is the code that loads txtNewSN and its
                        // Tag.
                        cboDevice.SelectedIndex = 0;
                    }
                }
                else
                {
                    MessageBox.Show("Password is wrong!!!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        }

        /// <summary>
        /// The serial and handle are copied only when the chosen text equals lblDevice[0].Text.
        /// cboTSG_SN must have a selection, since its index addresses TSGDongle.
        /// </summary>
        private void cboDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboDevice.Text == lblDevice[0].Text)
            {
                txtNewSN.Text = TSGDongle[cboTSG_SN.SelectedIndex].Serial_Number;
                txtNewSN.Tag = TSGDongle[cboTSG_SN.SelectedIndex].Device_Handle;
            }
        }

        /// <summary>
        /// Resets the measurement parameters to fixed defaults: mode 1, with start, stop, loss and
        /// amplitude values and units picked by array index.
        /// </summary>
        private void Measurement_Para_Init()
        {
            MeasurementPara.Mode = 1;
            MeasurementPara.Loss = new Value(0, dB_Unit[0], MeasurementPara_Title[(int)MeasurementParaIndex.Loss]);
            MeasurementPara.Start_Freq = new Value(Step_Max_Value, Freq_Unit[1], MeasurementPara_Title[(int)MeasurementParaIndex.Start_Freq]);
            MeasurementPara.Stop_Freq = new Value(200000000, Freq_Unit[1], MeasurementPara_Title[(int)MeasurementParaIndex.Stop_Freq]);
            MeasurementPara.Amplitude = new Value(4, Amp_Unit[0], MeasurementPara_Title[(int)MeasurementParaIndex.Amplitude]);
        }

        /// <summary>
        /// Rescales the chart so that Amp is the top level, then rebuilds the frequency labels. The
        /// vertical ranges depend on MeasurementPara.Mode: mode 0 spans 40 below Amp, modes 1 and 2
        /// reach down by Measurement_Loss_Min_Value, and other modes leave the axes as they were.
        /// With sync off the bottom axis is set to 0..250.
        /// </summary>
        private void Make_Waveform(int Amp)
        {
            if (DongleArray[cboTSG_SN.SelectedIndex].Syn_Mode.Status == false)
            {
                tchSAChart.Axis.Bottom.SetMinMax(0, 250);
            }

            TopLineValue = Amp;

            if (MeasurementPara.Mode == 0)
            {
                tchSAChart.Axis.Left.SetMinMax(-40 + Amp, Amp);
                tchSAChart.Axis.Right.SetMinMax(0, 40);
                tchSAChart.Axis.Right.Inverted = true;
                tchSAChart.Axis.Right.Title.Caption = "RL(dB)";
            }
            else if (MeasurementPara.Mode == 1)
            {
                tchSAChart.Axis.Left.SetMinMax(Measurement_Loss_Min_Value + Amp, Amp);
                tchSAChart.Axis.Right.SetMinMax(0, 80);
                tchSAChart.Axis.Right.Inverted = true;
                tchSAChart.Axis.Right.Title.Caption = "S21 Loss(dB)";
            }
            else if (MeasurementPara.Mode == 2)
            {
                tchSAChart.Axis.Left.SetMinMax(Measurement_Loss_Min_Value + Amp, Amp);
                tchSAChart.Axis.Right.SetMinMax(0, -80);
                tchSAChart.Axis.Right.Inverted = false;
                tchSAChart.Axis.Right.Title.Caption = "S21 Gain(dB)";
            }

            // The left axis gets eight divisions, and the right axis increment is also computed
            // from the left span. The bottom axis gets ten, so 0..250 gives a step of 25.
            tchSAChart.Axis.Left.Increment = (tchSAChart.Axis.Left.Maximum - tchSAChart.Axis.Left.Minimum) / 8;
            tchSAChart.Axis.Right.Increment = (tchSAChart.Axis.Left.Maximum - tchSAChart.Axis.Left.Minimum) / 8;

            tchSAChart.Axis.Bottom.Increment = (tchSAChart.Axis.Bottom.Maximum - tchSAChart.Axis.Bottom.Minimum) / 10;

            tchSAChart.Series(tchSAChart.SeriesCount - 1).Clear();

            // Each bottom step is labelled with FreqArray[i] / 100000 to two decimals, so a value
            // of 150000000 shows as 1500. FreqArray needs an entry at every labelled index up to
            // the bottom maximum, for example 251 entries for 0..250.
            for (int i = (int)(tchSAChart.Axis.Bottom.Minimum); i <= (int)(tchSAChart.Axis.Bottom.Maximum); i = i + (int)(tchSAChart.Axis.Bottom.Increment))
            {          
                tchSAChart.Series(tchSAChart.SeriesCount - 1).AddNullXY(i, 0, (FreqArray[i] / 100000.0).ToString("0.##"));
            }

            tchSAChart.Series(0).Clear();

            // Before calibration, series 1 gets one flat point per FreqCal entry at TopLineValue,
            // and only while it is empty, so repeated calls don't duplicate it. After calibration
            // it is cleared.
            if (IfCal == false)
            {
                if (tchSAChart.Series(1).Count == 0)
                {
                    for (int i = 0; i < FreqCal.Length; i++)
                    {
                        tchSAChart.Series(1).AddXY(i, TopLineValue, "", tchSAChart.Series(1).Color);
                    }
                }
            }
            else
            {
                tchSAChart.Series(1).Clear();
            }
        }

        /// <summary>
        /// Returns the folder under Default_Path that holds both offset files, trying the
        /// Calibration subfolder first, then the parent folder, and otherwise an empty string. Only
        /// the second path ends with a backslash.
        /// </summary>
        private string Return_TSA_CalFile_Path()
        {
            if (File.Exists(Default_Path + "\\Zenverix Tech\\TSA Spectrum Analyzer\\Calibration\\TSA2012\\amp_ofst.dat") && File.Exists(Default_Path + "\\Zenverix Tech\\TSA Spectrum Analyzer\\Calibration\\TSA2012\\freq_ofst.dat"))
            {
                return (Default_Path + "\\Zenverix Tech\\TSA Spectrum Analyzer\\Calibration\\TSA2012");
            }
            else if (File.Exists(Default_Path + "\\Zenverix Tech\\TSA Spectrum Analyzer\\amp_ofst.dat") && File.Exists(Default_Path + "\\Zenverix Tech\\TSA Spectrum Analyzer\\freq_ofst.dat"))
            {
                return (Default_Path + "\\Zenverix Tech\\TSA Spectrum Analyzer\\");
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Fills FreqArray with evenly spaced frequencies from the start value. The step is the
        /// span divided by points − 1 using integer division, so the last point can fall short of
        /// stop: 1 000 000 to 1 000 010 with 4 points gives a step of 3 and a last point of 1 000
        /// 009. At least 2 points are needed. When stop is not above start it returns false and
        /// leaves FreqArray untouched.
        /// </summary>
        private bool Create_FreqArray(int Scanning_Point_Number)
        {
            if (MeasurementPara.Stop_Freq.Num > MeasurementPara.Start_Freq.Num)
            {
                FreqArray.Clear();
                UInt32 _Step = (UInt32)((MeasurementPara.Stop_Freq.Num - MeasurementPara.Start_Freq.Num) / (Scanning_Point_Number - 1));

                for (int i = 0; i < Scanning_Point_Number; i++)
                {
                    FreqArray.Add((UInt32)(MeasurementPara.Start_Freq.Num + _Step * i));
                }
                
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the defaults first, then applies the settings file under Default_Path if it exists.
        /// Each line must hold exactly five comma-separated fields, in the order STEP, iRBW,
        /// POINTS, SWEEP_TIME, delay. Every good line overwrites all five, so the last good line
        /// wins.
        /// </summary>
        private void Read_TSA_Settings_File()
        {
            STEP = 15000;
            iRBW = 2;
            POINTS = 9;
            SWEEP_TIME = 0;
            delay = 20;

            bool _OK = true;

            if (File.Exists(Default_Path + "\\Zenverix Tech\\TSG Signal Generator\\Setting\\s.txt"))
            {
                StreamReader _SR = new StreamReader(Default_Path + "\\Zenverix Tech\\TSG Signal Generator\\Setting\\s.txt");
                do
                {
                    string _Line = _SR.ReadLine();
                    if (_Line == null)
                    {
                        _OK = false;
                    }

                    if (_OK == true)
                    {
                        char[] _Delimiter = { ',' };
                        string[] _Split = _Line.Split(_Delimiter);
                        // Once _OK turns false, whether from a null read or a wrong field count,
                        // no later line is applied. The do-while still reads once on an empty
                        // file, and the defaults then stay.
                        if (_Split.GetLength(0) != 5)
                        {
                            _OK = false;
                        }
                        else
                        {
                            STEP = Convert.ToUInt32(_Split[0]);
                            iRBW = Convert.ToByte(_Split[1]);
                            POINTS = Convert.ToUInt16(_Split[2]);
                            SWEEP_TIME = Convert.ToByte(_Split[3]);
                            delay = Convert.ToInt32(_Split[4]);
                        }
                    }
                }
                while (_SR.EndOfStream == false);
                _SR.Close();
            }
        }
    }
}
