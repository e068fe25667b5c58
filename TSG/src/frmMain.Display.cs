/*
 * Handles the display side of the main form: choosing display units, showing messages, laying out
 * the hopping table, drawing IQ, pattern and constellation charts, and switching the second-level
 * button panels. Raw 32-bit IQ words are split by Split_IQ into 16-bit I (upper half) and Q (lower
 * half) values, and the chart methods then fit their axes to those values on an 8-count grid
 * between 0 and 4096. The hopping table is built in two passes that must run in order:
 * Set_Hopping_DataGridView_Format creates the columns and rows, then
 * Set_Hopping_DataGridView_Value fills them from Hopping_Freq. Message display shares the
 * pnlMessage/lblMessage pair and the tmrShow timer, which each message routine first disables and
 * then re-enables at a final state. Click handlers use a button's Tag as a panel index and its
 * Text to select an action.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections.Generic; 
using System.IO;
using System.Linq;
using System.Management;
using AxTeeChart;

namespace TSG
{
    public partial class frmMain : Form
    {
        #region Return Value Infomation
        /// <summary>
        /// Picks a display unit for a value from its parameter title. Frequency-type titles get one
        /// of three Freq_Unit entries by size: at or above Step_Max_Value the first, at or above
        /// 100000 the second, otherwise the third. Time-type titles switch at 1000000 and 1000.
        /// Amplitude, attenuation and AMP_Cal titles each map to a fixed unit, and any other title
        /// returns an empty string.
        /// </summary>
        private string Return_Best_Unit(string _Title, uint _Num)
        {
            if ((_Title == Value_Para_Title[(int)ValueIndex.Start_Freq]) || (_Title == Value_Para_Title[(int)ValueIndex.Stop_Freq]) || (_Title == Value_Para_Title[(int)ValueIndex.Freq_Scan_Step]) || (_Title == Value_Para_Title[(int)ValueIndex.Freq_Cal])) // Freq Value
            {
                if (_Num >= Step_Max_Value)
                {
                    return Freq_Unit[0];
                }
                else if (_Num >= 100000)
                {
                    return Freq_Unit[1];
                }
                else
                {
                    return Freq_Unit[2];
                }
            }
            else if ((_Title == Value_Para_Title[(int)ValueIndex.Pulse_Period]) || (_Title == Value_Para_Title[(int)ValueIndex.Pulse_Width]) || (_Title == Value_Para_Title[(int)ValueIndex.Delay_Time]))     // Time Value
            {
                if (_Num >= 1000000)
                {
                    return Time_Unit[0];
                }
                else if (_Num >= 1000)
                {
                    return Time_Unit[1];
                }
                else
                {
                    return Time_Unit[2];
                }
            }
            else if (_Title == Value_Para_Title[(int)ValueIndex.Amplitude])  // Amp Value
            {
                return Amp_Unit[0];
            }
            else if (_Title == Value_Para_Title[(int)ValueIndex.ATT_90dB_Val])  // dB Value
            {
                return dB_Unit[0];
            }
            else if (_Title == Value_Para_Title[(int)ValueIndex.AMP_Cal])  // Att Value
            {
                return dB_Unit[0];
            }

            return "";
        }

        /// <summary>
        /// Returns an amplitude offset from the device serial and centre frequency, decided by the
        /// three characters at positions 2 to 4 of the serial. For example, a serial with "618"
        /// there and CenterFreq 600000000 gives 20, and the same serial at 400000000 gives 0. An
        /// empty serial, the codes "418" and "518", and any unlisted code all return 0.
        /// </summary>
        private int Return_TSA_Amp_Offset(string SN ,uint CenterFreq)
        {
            if (SN == "")
            {
                return 0;
            }
            else
            {
                // Substring(2, 3) throws ArgumentOutOfRangeException if a non-empty serial is
                // shorter than five characters.
                if (SN.Substring(2, 3) == "418" || (SN.Substring(2, 3) == "518"))
                {
                    return 0;
                }
                else if ((SN.Substring(2, 3) == "618") || (SN.Substring(2, 3) == "818"))
                {
                    if(CenterFreq >= 500000000)
                    {
                        return 20;
                    }
                    else
                    {
                        return 0;
                    }                    
                }
            }

            return 0;

        }
        #endregion

        #region Custom Function
        /// <summary>
        /// Builds the text as prefix + File_Name + suffix for the chosen message type. For a type
        /// with no branch, both array slots stay null and concatenate as empty text, so the box
        /// shows only File_Name with an empty caption and no icon.
        /// </summary>
        private void Show_MessageBox(string File_Name, MessageBoxType _MessageBoxType)
        {
            const int Sub_Title_Count = 2;

            string[] Temp_Title = new string[Sub_Title_Count];

            string DialogBox_Caption = "";

            MessageBoxButtons DialogBox_Buttons = MessageBoxButtons.OK;

            MessageBoxIcon DialogBox_Icon = MessageBoxIcon.None;

            if (_MessageBoxType == MessageBoxType.FileDoNotExist)
            {
                Temp_Title[0] = " ";
                Temp_Title[1] = " don't exist !!!";
                DialogBox_Caption = "Warning";
                DialogBox_Buttons = MessageBoxButtons.OK;
                DialogBox_Icon = MessageBoxIcon.Error;                
            }
            else if (_MessageBoxType == MessageBoxType.FileFormatError)
            {
                Temp_Title[0] = "";
                Temp_Title[1] = " 's format has error !!!";
                DialogBox_Caption = "Warning";
                DialogBox_Buttons = MessageBoxButtons.OK;
                DialogBox_Icon = MessageBoxIcon.Error;
            }
            else if (_MessageBoxType == MessageBoxType.ImageHasBeenSaved)
            {
                Temp_Title[0] = " Screen capture ";
                Temp_Title[1] = "has been compeleted !!!";
                DialogBox_Caption = "Information";
                DialogBox_Buttons = MessageBoxButtons.OK;
                DialogBox_Icon = MessageBoxIcon.Information;
            }

            // For ImageHasBeenSaved the caller passes an empty file name, so the prefix and suffix
            // together form the whole sentence.
            MessageBox.Show(Temp_Title[0] + File_Name + Temp_Title[1], DialogBox_Caption, DialogBox_Buttons, DialogBox_Icon);
        }

        /// <summary>
        /// Shows upload progress or status in the message panel. A percent from 0 to 100 is printed
        /// with two decimals. The negative codes -1 to -5 choose a fixed label, and -5 drops the
        /// success or fail word so only its prompt is shown. Any other negative code leaves the
        /// label text empty and only the status word is shown.
        /// </summary>
        private void Show_Upload_Message(double percent, bool status)
        {
            // The timer is switched off first so it stays off while an upload is still in
            // progress.
            tmrShow.Enabled = false;

            string state = "";

            if (status)
            {
                state = "uploaded";
            }
            else
            {
                state = "fail";
            }

            string msg = "";

            if (percent <= 100 && percent >= 0)
            {
                msg = percent.ToString("0.00") + "% ";
            }
            else if (percent == -1)
            {
                msg = "TSG Command ";
            }
            else if (percent == -2)
            {
                msg = "TSA Command ";
            }
            else if (percent == -3)
            {
                msg = "TSA Cal File ";
            }
            else if (percent == -4)
            {
                msg = "Freq set ";
            }
            else if (percent == -5)
            {
                msg = "Please connect -30dB Att!";
                state = "";
            }

            lblMessage.Text = msg + state;
            lblMessage.Refresh();

            // The panel is resized to fit the new text. The whole form is refreshed only when the
            // size changed, which redraws the area a shrinking panel uncovers.
            Size formerSize = pnlMessage.Size;
            Set_Message_Panel_Size_And_Location(lblMessage.Left, lblMessage.Top);
            Size newSize = pnlMessage.Size;

            pnlMessage.Visible = true;
            pnlMessage.BringToFront();
            pnlMessage.Refresh();

            if (newSize != formerSize)
            {
                this.Refresh();
            }

            // The timer comes back on only for a final state: 100 or more, any negative code, or a
            // failure. A successful 42.5 leaves it off and the message stays until the next call.
            if (percent == 100 || percent>100 || percent < 0 || (!status))
            {
                tmrShow.Enabled = true;
            }

        }        

        /// <summary>
        /// Shows the executing assembly's version in the message panel, using the same timer off/on
        /// sequence as the upload message.
        /// </summary>
        private void Show_Version_Infomation()
        {
            tmrShow.Enabled = false;

            lblMessage.Text = "Version Number: " + Assembly.GetExecutingAssembly().GetName().Version;
            lblMessage.Refresh();
            Set_Message_Panel_Size_And_Location(lblMessage.Left, lblMessage.Top);
            pnlMessage.Visible = true;
            pnlMessage.BringToFront();

            tmrShow.Enabled = true;
        }

        /// <summary>
        /// Lays the hopping table out as ColumnsGroup side-by-side groups of Seq/Value/Unit
        /// columns. The row count is the ceiling of HoppingCount / ColumnsGroup: with 10 entries
        /// and 4 groups, 10 / 4 = 2 with remainder 2, giving 3 rows.
        /// </summary>
        private void Set_Hopping_DataGridView_Format(int HoppingCount)
        {
            int GridView_Width = 0;
            int RowCount = 0;
            int NewVerticalScrollBarWidth = 0;

            // Width of one Seq/Value/Unit group, which is later multiplied by the number of
            // groups.
            for (int i = 0; i < Min_Hopping_Columns_Width.GetLength(0); i++)
            {
                GridView_Width += Min_Hopping_Columns_Width[i];
            }

            RowCount = HoppingCount / ColumnsGroup;

            if ((HoppingCount % ColumnsGroup) != 0)
            {
                RowCount = RowCount + 1;
            }

            int GridView_Height = dgvHopping.ColumnHeadersHeight;

            for (int i = 0; i < RowCount; i++)
            {
                GridView_Height += RowHeight;
            }

            // When the rows plus header are taller than the grid's current height, the vertical
            // scrollbar's width is added so the scrollbar does not cover the last column.
            if (GridView_Height > dgvHopping.Size.Height)
            {
                NewVerticalScrollBarWidth = SystemInformation.VerticalScrollBarWidth;
            }

            string[] Title = { "Seq.", "Value", "Unit" };

            //clear the columns
            dgvHopping.Columns.Clear();

            // Creates 3 × ColumnsGroup columns whose titles and widths cycle through the
            // three-element arrays. This relies on Min_Hopping_Columns_Width having exactly three
            // entries to match Title.
            for (int i = 0; i < (Min_Hopping_Columns_Width.GetLength(0) * ColumnsGroup); i++)
            {
                dgvHopping.Columns.Add("", Title[i % 3]);
                dgvHopping.Columns[i].Width = Min_Hopping_Columns_Width[i % 3];
                dgvHopping.Columns[i].HeaderCell.Style.BackColor = Color.LightGray;
                dgvHopping.Columns[i].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgvHopping.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            for (int i = 0; i < RowCount; i++)
            {
                // Rows are added empty here. Set_Hopping_DataGridView_Value later writes into them
                // by index, so it needs this row count in place first.
                dgvHopping.Rows.Add();
                dgvHopping.Rows[i].Height = RowHeight;
                Set_Hopping_DataGridView_Rows_Color(i);
            }

            // The grid is centred in the second function-area panel, and the count label is
            // right-aligned to the grid's right edge. The label is refreshed before its Width is
            // read so the alignment uses the width of the new text.
            dgvHopping.Width = GridView_Width * ColumnsGroup + NewVerticalScrollBarWidth + DataGridViewWidthOffset;
            dgvHopping.Left = (pnlFunction_Area_Details[1].Size.Width - dgvHopping.Width) / 2;
            lblHopping_Count.Text = Convert.ToString(lblHopping_Count.Tag) + HoppingCount;
            lblHopping_Count.Refresh();
            lblHopping_Count.Left = (dgvHopping.Left + dgvHopping.Width) - lblHopping_Count.Width;
        }

        /// <summary>
        /// Fills the table laid out by Set_Hopping_DataGridView_Format, reading the group count
        /// back from the column count. Entry i goes to row i / BlockCount, and its group starts at
        /// cell (i % BlockCount) * 3. With 4 groups, entry 5 lands in row 1, cells 3 to 5, with
        /// sequence number 6.
        /// </summary>
        private void Set_Hopping_DataGridView_Value()
        {
            int BlockCount = dgvHopping.ColumnCount / Min_Hopping_Columns_Width.GetLength(0);

            for (int i = 0; i < Hopping_Freq.Count; i++)
            {
                dgvHopping.Rows[i / BlockCount].Cells[(i % BlockCount) * 3 + 0].Value = i + 1;
                dgvHopping.Rows[i / BlockCount].Cells[(i % BlockCount) * 3 + 0].Style.Alignment = DataGridViewContentAlignment.MiddleRight;

                // Each hop is classed as a Start_Freq value so it gets the frequency unit rules.
                // The unit is chosen first because the displayed number is then scaled to that
                // unit.
                string Temp_Unit = Return_Best_Unit(Value_Para_Title[(int)ValueIndex.Start_Freq], Hopping_Freq[i]);

                dgvHopping.Rows[i / BlockCount].Cells[(i % BlockCount) * 3 + 2].Value = Temp_Unit;
                dgvHopping.Rows[i / BlockCount].Cells[(i % BlockCount) * 3 + 2].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                dgvHopping.Rows[i / BlockCount].Cells[(i % BlockCount) * 3 + 1].Value = Return_Legal_Double_Number("", Hopping_Freq[i], Temp_Unit);
                dgvHopping.Rows[i / BlockCount].Cells[(i % BlockCount) * 3 + 1].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            }
        }

        /// <summary>
        /// Gives every Seq column (each column index that is a multiple of the group width) the
        /// header's grey background in the given row, setting the sequence cells apart from the
        /// value cells.
        /// </summary>
        private void Set_Hopping_DataGridView_Rows_Color(int RowsIndex)
        {
            for (int i = 0; i < dgvHopping.ColumnCount; i++)
            {
                if (i % Min_Hopping_Columns_Width.GetLength(0) == 0)
                {
                    dgvHopping.Rows[RowsIndex].Cells[i].Style.BackColor = dgvHopping.Columns[0].HeaderCell.Style.BackColor;
                }
            }
        }

        /// <summary>
        /// Rebuilds the hopping table from Hopping_Freq, which must already hold the loaded hops.
        /// It then records the file path and shows its file name in the first file-name label.
        /// </summary>
        private void Set_Hopping_Table(String FilePathString)
        {
            Set_Hopping_DataGridView_Format(Hopping_Freq.Count);
            Set_Hopping_DataGridView_Value();

            HoppingFile_Path = FilePathString;
            lblFileName[0].Text = Return_FileName(HoppingFile_Path);
        }

        private void Split_IQ(List<uint> _IQ, ref List<short> _I, ref List<short> _Q)
        {
            _I.Clear();
            _Q.Clear();

            for (int i = 0; i < _IQ.Count; i++)
            {
                _I.Add(Convert.ToInt16((_IQ[i] >> 16) & 0x0000ffff));
                _Q.Add(Convert.ToInt16(_IQ[i] & 0x0000ffff));
            }
        }

        private void Set_IQ_Chart(List<uint> _IQ, bool _Stairs, AxTChart tChart , int AxisX_MaxValue)
        {
            UInt16 Temp_Max_Value = 4096;
            UInt16 Temp_Min_Value = 0;
            List<short> Temp_I = new List<short>();
            List<short> Temp_Q = new List<short>();

            if (_IQ.Count != 0)
            {
                Split_IQ(_IQ, ref Temp_I, ref Temp_Q);
                Temp_Max_Value = Convert.ToUInt16(Math.Max(Temp_I.Max(), Temp_Q.Max()));
                Temp_Min_Value = Convert.ToUInt16(Math.Min(Temp_I.Min(), Temp_Q.Min()));
            }

            UInt16 Value_Head = 0;
            UInt16 Value_Tail = 0;
            bool Tail_Found = false;

            // Head takes the last multiple of 8 not above the minimum; Tail takes the first
            // multiple of 8 at or above the maximum, latched by Tail_Found so later steps cannot
            // move it.
            for(UInt16 i = 0 ; i <= 4096 ;i+=8)
            {                
                if(Temp_Min_Value >= i )
                {
                    Value_Head = i;                    
                }

                if(Tail_Found == false)
                {
                    if(Temp_Max_Value <= i )
                    {
                        Value_Tail = i;
                        Tail_Found = true;
                    }
                }                
            }

            // Widens the range by one grid step on each side when it stays inside 0 to 4096. For
            // example, min 100 and max 2000 give a head of 96 and a tail of 2000, which become 88
            // and 2008. The subtraction is done in int, so a head of 0 stays 0.
            if((Value_Head - 8) >= 0 )
            {
                Value_Head = Convert.ToUInt16(Value_Head - 8);
            }
            if((Value_Tail + 8) <= 4096)
            {
                Value_Tail = Convert.ToUInt16(Value_Tail + 8);
            }

            tChart.RemoveAllSeries();

            string[] Analog_Line_Text = { "I", "Q" };

            // One series is made per AnalogLineColor entry. The fill loop below writes to series 0
            // and 1 and the titles come from a two-element array, so the colour array is expected
            // to have two entries.
            for (int i = 0; i < AnalogLineColor.Length; i++)
            {
                tChart.AddSeries(TeeChart.ESeriesClass.scLine);
                tChart.Series(i).asLine.LinePen.Visible = true;
                tChart.Series(i).asLine.LinePen.Width = 2;
                tChart.Series(i).asLine.ClickableLine = false;

                // A single sample cannot draw a line, so point markers are turned on only in that
                // case.
                if (_IQ.Count == 1)
                {
                    tChart.Series(i).asLine.Pointer.Visible = true;
                }
                else
                {
                    tChart.Series(i).asLine.Pointer.Visible = false;
                }

                tChart.Series(i).asLine.Stairs = _Stairs;
                tChart.Series(i).Color = AnalogLineColor[i];
                tChart.Series(i).Active = true;
                tChart.Series(i).HorizontalAxis = TeeChart.EHorizontalAxis.aBottomAxis;
                tChart.Series(i).Title = Analog_Line_Text[i];
            }

            tChart.Axis.Left.SetMinMax(Value_Head, Value_Tail);
            // The left axis gets eight tick intervals. For 88 to 2008 that is a step of 240.
            tChart.Axis.Left.Increment = (tChart.Axis.Left.Maximum - tChart.Axis.Left.Minimum) / 8;

            for (int i = 0; i < _IQ.Count; i++)
            {
                tChart.Series(0).AddXY(i, Temp_I[i], "", tChart.Series(0).Color);
                tChart.Series(1).AddXY(i, Temp_Q[i], "", tChart.Series(1).Color);
            }

            // The bottom axis is fixed by the caller rather than by the sample count, so a longer
            // list runs past the visible range.
            tChart.Axis.Bottom.SetMinMax(0, AxisX_MaxValue);

            tChart.Axis.Bottom.Increment = tChart.Axis.Bottom.Maximum / 8;
            tChart.Footer.Text.Clear();
            tChart.Footer.Text.Add("Amount:" + _IQ.Count);
        }

        /// <summary>
        /// Plots each sample as a point (I, Q) in the chart's existing series 0; this method clears
        /// that series but does not create it. Each axis starts at 0 and ends one grid step beyond
        /// the first multiple of 8 below that channel's maximum, plus one more step when that stays
        /// within 4096.
        /// </summary>
        private void Set_Constellation_Chart(List<uint> _IQ, AxTChart tChart, bool IfMark)
        {
            short Temp_Max_I_Value = 4096;
            short Temp_Max_Q_Value = 4096;
            List<short> Temp_I = new List<short>();
            List<short> Temp_Q = new List<short>();
            int I_Axis_Max=0, Q_Axis_Max=0;
            bool I_Axis_Max_Found = false, Q_Axis_Max_Found = false;

            if (_IQ.Count != 0)
            {
                Split_IQ(_IQ, ref Temp_I, ref Temp_Q);
                Temp_Max_I_Value = Temp_I.Max();
                Temp_Max_Q_Value = Temp_Q.Max();
            }

            // Scans down from 4096 in steps of 8 and stops at the first grid line strictly below
            // the maximum. A maximum of 1000 stops at 992, giving 1000 and then 1008. A maximum of
            // 1001 stops at 1000, giving 1008 and then 1016. A maximum of 0 or less never matches,
            // which leaves 0 and then 8.
            for (short i = 4096; i >= 0; i -= 8)
            {
                if (I_Axis_Max_Found == false)
                {
                    if (Temp_Max_I_Value > i)
                    {
                        I_Axis_Max = i + 8;                        
                        I_Axis_Max_Found = true;
                    }
                }

                if (Q_Axis_Max_Found == false)
                {
                    if (Temp_Max_Q_Value > i)
                    {
                        Q_Axis_Max = i + 8;
                        Q_Axis_Max_Found = true;
                    }
                }
            }

            if((I_Axis_Max + 8) <= 4096)
            {
                I_Axis_Max = I_Axis_Max + 8;
            }

            if((Q_Axis_Max + 8) <= 4096)
            {
                Q_Axis_Max = Q_Axis_Max + 8;
            }
            

            tChart.Axis.Left.SetMinMax(0, Q_Axis_Max);
            tChart.Axis.Left.Increment = (tChart.Axis.Left.Maximum - tChart.Axis.Left.Minimum) / 8;

            tChart.Axis.Bottom.SetMinMax(0, I_Axis_Max);            
            tChart.Axis.Bottom.Increment = (tChart.Axis.Bottom.Maximum - tChart.Axis.Bottom.Minimum) / 8;

            tChart.Series(0).Clear();

            for (int i = 0; i < _IQ.Count; i++)
            {
                tChart.Series(0).AddXY(Temp_I[i], Temp_Q[i], "", tChart.Series(0).Color);
            }

            // Applies the mark setting to every series on the chart, not only the one filled here.
            for (int i = 0; i < tChart.SeriesCount; i++)
            {
                tChart.Series(i).Marks.Visible = IfMark;
            }

            tChart.Footer.Text.Clear();
            tChart.Footer.Text.Add("Amount:" + _IQ.Count);
        }

        private void tchConstellation_OnGetSeriesMark(object sender, ITChartEvents_OnGetSeriesMarkEvent e)
        {
            bool Symbol_Matched = false;

            for (int i = 0; i < Pattern.PatternIQ.Count; i = i + Pattern.PatternLength)
            {
                if ((Pattern.PatternIQ[i] & 0x0000ffff) == ((AxTChart)sender).Series(0).YValues.get_Value(e.valueIndex) &&
                    (((Pattern.PatternIQ[i] >> 16) & 0x0000ffff) == ((AxTChart)sender).Series(0).XValues.get_Value(e.valueIndex)))
                {
                    e.markText = Return_Binary_String_Length(Convert.ToString((i / Pattern.PatternLength), 2), Pattern.P);
                    Symbol_Matched = true;
                    break;
                }
            }

            if (Symbol_Matched == false)
            {
                e.markText = "";
            }
        }

        /// <summary>
        /// Refreshes all IQ views after a file load. It draws the raw IQ chart, resets the
        /// constellation mode list to raw data, and rebuilds the pattern group list.
        /// </summary>
        private void Set_All_Chart(String IQPathString)
        {
            Set_IQ_Chart(IQ, chkIQRawDataStairs.Checked, tchIQRawData, IQ_AxisX_MaxValue);

            cboConstellationMode.Items.Clear();
            cboConstellationMode.Items.Add("Raw data");
            cboConstellationMode.Items.Add("Pattern data");

            cboConstellationMode.SelectedIndex = 0;

            cboPatternGroup.Items.Clear();

            if (Pattern.PatternIQ.Count != 0)
            {
                // The group count is the number of symbols divided by the number of pattern
                // charts, with at least one group. For example, 64 words with PatternLength 16 and
                // 4 charts give 1 group. The SelectedIndex assignment after the loop may draw the
                // charts through its change handler.
                for (int i = 0; i < Math.Max(1, (Pattern.PatternIQ.Count / Pattern.PatternLength / tchPattern.GetLength(0))); i++)
                {
                    cboPatternGroup.Items.Add("Group " + i);
                }
                cboPatternGroup.SelectedIndex = 0;
            }
            else
            {
                // With no pattern loaded, each pattern chart is drawn empty on a 16-sample axis
                // and its header text is removed.
                for (int i = tchPattern.GetLowerBound(0); i < tchPattern.GetLength(0); i++)
                {
                    Set_IQ_Chart(Pattern.PatternIQ, chkPatternDataStairs.Checked, tchPattern[i], 16);
                    tchPattern[i].Header.Text.Clear();
                }
            }

            // Label 0 holds the hopping file name set by Set_Hopping_Table, so only labels 1 and
            // up get the IQ file name.
            for (int i = lblFileName.GetLowerBound(0) + 1; i <= lblFileName.GetUpperBound(0); i++)
            {
                lblFileName[i].Text = Return_FileName(IQPathString);
            }
        }

        /// <summary>
        /// Changes only the stair style of the existing series, so the data stays on the chart
        /// without being redrawn.
        /// </summary>
        private void chkIQRawDataStairs_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < tchIQRawData.SeriesCount; i++)
            {
                tchIQRawData.Series(i).asLine.Stairs = ((CheckBox)sender).Checked;
            }
        }

        private void chkPatternDataStairs_Click(object sender, EventArgs e)
        {
            for (int i = tchPattern.GetLowerBound(0); i < tchPattern.GetLength(0); i++)
            {
                for (int j = 0; j < tchPattern[i].SeriesCount; j++)
                {
                    tchPattern[i].Series(j).asLine.Stairs = ((CheckBox)sender).Checked;
                }
            }
        }

        /// <summary>
        /// Displayed amplitude is the dongle's amplitude plus the offset held in the Value on the
        /// first S1 button's Tag. It is then lowered by 30 while the switch on F4 button 1 is on.
        /// The dongle's amplitude unit is appended to the sum.
        /// </summary>
        private void Update_Amp_Value_Label(int _DongleIndex)
        {
            Double _Temp_Amp = Return_Legal_Double_Number(DongleArray[_DongleIndex].Amplitude.Title, DongleArray[_DongleIndex].Amplitude.Num, DongleArray[_DongleIndex].Amplitude.Unit);

            _Temp_Amp = _Temp_Amp + Return_Legal_Double_Number(((Value)(btnSencond_Function_Button_S1[0].Tag)).Title, ((Value)(btnSencond_Function_Button_S1[0].Tag)).Num, ((Value)(btnSencond_Function_Button_S1[0].Tag)).Unit);

            if (((Switch)btnSencond_Function_Button_F4[1].Tag).Status == true)
            {
                _Temp_Amp = _Temp_Amp - 30;
            }

            lblAmplitude.Text = Convert.ToString(_Temp_Amp) + DongleArray[_DongleIndex].Amplitude.Unit;
        }

        /// <summary>
        /// Scales a value down by 1000 steps and picks the matching frequency unit. For example,
        /// 2500000 becomes 2.5 with Freq_Unit[1], and 999 stays 999 with "Hz". Both arguments are
        /// changed in place.
        /// </summary>
        private void Return_Best_IQ_Step_Time_Unit(ref double _IQFreq, ref String _IQFreqUnit)
        {            
            if (_IQFreq >= 1000000000)
            {
                _IQFreq = _IQFreq / 1000000000;
                _IQFreqUnit = Freq_Unit[0];
            }
            else if (_IQFreq >= 1000000)
            {
                _IQFreq = _IQFreq / 1000000;
                _IQFreqUnit = Freq_Unit[1];
            }
            else if (_IQFreq >= 1000)
            {
                _IQFreq = _IQFreq / 1000;
                _IQFreqUnit = Freq_Unit[2];
            }
            else
            {
                _IQFreqUnit = "Hz";
            }
        }

        /// <summary>
        /// Fills the mode information panel for one dongle, and an index of -1 shows a dash
        /// everywhere. Modes 2 and 5 show no frequencies, and modes 0 and 3 show no step. A
        /// duration appears only for modes above 2. The amplitude line is delegated to
        /// Update_Amp_Value_Label.
        /// </summary>
        private void Update_Mode_Infomation_Panel(int _DongleIndex)
        {
            if (_DongleIndex == -1)
            {
                lblStart_Freq.Text = "-";
                lblStop_Freq.Text = "-";
                lblStep_Freq.Text = "-";
                lblAmplitude.Text = "-";
                lblRepeat_Time.Text = "-";
                lblDuration_Time.Text = "-";
                lblMode.Text = "-";
                lblIQTime.Text = "-";
            }
            else
            {
                if ((DongleArray[_DongleIndex].Working_Mode == 2) || (DongleArray[_DongleIndex].Working_Mode == 5))
                {
                    lblStart_Freq.Text = "-";
                    lblStop_Freq.Text = "-";
                    lblStep_Freq.Text = "-";
                }
                else
                {
                    lblStart_Freq.Text = Convert.ToString(Return_Legal_Double_Number(DongleArray[_DongleIndex].Start_Freq.Title, DongleArray[_DongleIndex].Start_Freq.Num, DongleArray[_DongleIndex].Start_Freq.Unit)) + DongleArray[_DongleIndex].Start_Freq.Unit;
                    lblStop_Freq.Text = Convert.ToString(Return_Legal_Double_Number(DongleArray[_DongleIndex].Stop_Freq.Title, DongleArray[_DongleIndex].Stop_Freq.Num, DongleArray[_DongleIndex].Stop_Freq.Unit)) + DongleArray[_DongleIndex].Stop_Freq.Unit;
                    if ((DongleArray[_DongleIndex].Working_Mode == 0) || (DongleArray[_DongleIndex].Working_Mode == 3))
                    {
                        lblStep_Freq.Text = "-";
                    }
                    else
                    {
                        lblStep_Freq.Text = Convert.ToString(Return_Legal_Double_Number(DongleArray[_DongleIndex].Step_Freq.Title, DongleArray[_DongleIndex].Step_Freq.Num, DongleArray[_DongleIndex].Step_Freq.Unit)) + DongleArray[_DongleIndex].Step_Freq.Unit;
                    }
                }

                lblRepeat_Time.Text = Convert.ToString(Return_Legal_Double_Number(DongleArray[_DongleIndex].Pulse_Period.Title, DongleArray[_DongleIndex].Pulse_Period.Num, DongleArray[_DongleIndex].Pulse_Period.Unit)) + DongleArray[_DongleIndex].Pulse_Period.Unit;

                if (DongleArray[_DongleIndex].Working_Mode > 2)
                {
                    lblDuration_Time.Text = Convert.ToString(Return_Legal_Double_Number(DongleArray[_DongleIndex].Pulse_Width.Title, DongleArray[_DongleIndex].Pulse_Width.Num, DongleArray[_DongleIndex].Pulse_Width.Unit)) + DongleArray[_DongleIndex].Pulse_Width.Unit;
                }
                else
                {
                    lblDuration_Time.Text = "-";
                }

                Update_Amp_Value_Label(_DongleIndex);

                // Per-step time is IQ_Step_Count × 1000 / 72. It is multiplied by the raw sample
                // count, or by the pattern length (also by R when S is 4), and then inverted into
                // a rate. For example, a step count of 72 with 100 raw samples gives 1000 × 100 =
                // 100000, and 1e9 / 100000 = 10000, shown as 10.00 with Freq_Unit[2]. With neither
                // file path set, only the per-step value is used.
                double Temp_IQ_Step_Time = Convert.ToDouble(DongleArray[_DongleIndex].IQ_Step_Count.Num) * 1000 / 72;

                if (IQRawData_Path != "")
                {//純IQ字串                      
                    Temp_IQ_Step_Time = Temp_IQ_Step_Time * IQ.Count;
                }
                else if (IQPattern_Path != "")
                {//pattern型態
                    Temp_IQ_Step_Time = Temp_IQ_Step_Time * Pattern.PatternLength;
                    if (Pattern.S == 4)
                    {
                        Temp_IQ_Step_Time = Temp_IQ_Step_Time * Pattern.R;
                    }
                }

                Temp_IQ_Step_Time = 1000000000 / Temp_IQ_Step_Time;
                string Temp_IQ_Unit="";
                Return_Best_IQ_Step_Time_Unit(ref Temp_IQ_Step_Time, ref Temp_IQ_Unit);
                lblIQTime.Text = Temp_IQ_Step_Time.ToString("0.00") + Temp_IQ_Unit;

                // The mode label is built from the first and last lines of the mode button text,
                // which splits into three parts where a new line is CR LF and into two where it
                // is LF.
                string[] Temp_Function_Text = btnSencond_Function_Button_F0[DongleArray[_DongleIndex].Working_Mode].Text.Split(Environment.NewLine.ToCharArray());

                lblMode.Text = Temp_Function_Text[0] + " " + Temp_Function_Text[Temp_Function_Text.Length - 1];
            }
        }

        /// <summary>
        /// Empties and hides the input box and its unit label. Panel switches call it so a value
        /// still being typed is dropped rather than carried into another panel.
        /// </summary>
        private void Exit_Input_TextBox()
        {
            txtInput.Text = "";
            txtInput.Tag = 255;
            lblUnit.Text = "";
            lblUnit.Visible = false;
            txtInput.Visible = false;
        }

        private void Hide_All_Sencond_Function_Button_Panel()
        {
            for (int i = pnlFunction_Button.GetLowerBound(0); i <= pnlFunction_Button.GetUpperBound(0); i++)
            {
                pnlFunction_Button[i].Visible = false;
            }

            for (int i = pnlSystem_Button.GetLowerBound(0); i <= pnlSystem_Button.GetUpperBound(0); i++)
            {
                pnlSystem_Button[i].Visible = false;
            }
        }

        /// <summary>
        /// Counts only buttons that are direct children of the panel; buttons inside nested
        /// containers are not included.
        /// </summary>
        private int Return_Second_Function_Panel_Button_Count(Panel ParentPanel)
        {
            int Temp_Count = 0;
            foreach (Control c in ParentPanel.Controls)
            {
                if (c is Button)
                {
                    Temp_Count++;
                }
            }
            return Temp_Count;
        }

        /// <summary>
        /// The clicked button's Tag is the index of the second-level panel to show. The scroll
        /// buttons are enabled only when that panel has more buttons than the panel can show at
        /// once.
        /// </summary>
        private void btnFunction_Click(object sender, EventArgs e)
        {
            Hide_All_Sencond_Function_Button_Panel();
            pnlFunction_Button[Convert.ToInt16(((Button)sender).Tag)].Visible = true;

            lblSencond_Function_Title.Text = ((Button)sender).Text;

            Exit_Input_TextBox();

            if (Return_Second_Function_Panel_Button_Count(pnlFunction_Button[Convert.ToInt16(((Button)sender).Tag)]) > Sencond_Function_Panel_Max_Button_Count)
            {
                btnSencond_Function_Scroll[0].Enabled = true;
                btnSencond_Function_Scroll[1].Enabled = true;
            }
            else
            {
                btnSencond_Function_Scroll[0].Enabled = false;
                btnSencond_Function_Scroll[1].Enabled = false;
            }

        }

        /// <summary>
        /// A Tag within the bounds of pnlSystem_Button opens that system panel. Any higher Tag
        /// makes the button an action chosen by its Text. Opening panels, RF and Flash only act
        /// while pnlSystem[1] is enabled.
        /// </summary>
        private void btnSystem_Click(object sender, EventArgs e)
        {
            bool Temp_IfTSG = pnlSystem[1].Enabled;
            
            if (Convert.ToInt16(((Button)sender).Tag) <= pnlSystem_Button.GetUpperBound(0))
            {
                if (Temp_IfTSG)
                {
                    Hide_All_Sencond_Function_Button_Panel();
                    pnlSystem_Button[Convert.ToInt16(((Button)sender).Tag)].Visible = true;
                    lblSencond_Function_Title.Text = ((Button)sender).Text;
                }                
            }
            else
            {
                if (((Button)sender).Text == "Hard Copy") // Hard Copy
                {
                    Random Temp_Random = new Random();
                    // The file name is the local time formatted yyyyMMddhhmmss, where hh is the
                    // 12-hour clock, followed by a random number from 1000 to 9999.
                    string Temp_FileName = DateTime.Now.ToString("yyyyMMddhhmmss") + "_" + Temp_Random.Next(1000, 10000);
                    string Temp_FullPath = Default_Path + "\\Zenverix Tech\\TSG Signal Generator\\Hardcopy\\" + Temp_FileName +".jpg";
                    ScreenCapture.ScreenCapture Temp_ScreenCapture = new ScreenCapture.ScreenCapture();                    
                    Temp_ScreenCapture.CaptureWindowToFile(pnlCenter.Handle, Temp_FullPath, new System.Drawing.Imaging.ImageFormat(Guid.Empty));
                    Show_MessageBox("", MessageBoxType.ImageHasBeenSaved);                    
                }
                else if (((Button)sender).Text.Substring(0, 2) == "RF") // RF On
                {
                    if (Temp_IfTSG)
                    {
                        if (cboTSG_SN.SelectedIndex != -1)
                        {
                            ((Button)sender).Text = Invert_Switch_Button_Text(((Button)sender).Text);                            

                            // The button text is inverted before the option byte is computed from
                            // the same button. The config command goes only to the dongle selected
                            // in cboTSG_SN, and its result is shown with the -1 "TSG Command"
                            // label.
                            byte Option = Convert.ToByte(Return_Option_Byte(sender));
                            Make_Command(ref TX_Buffer, Convert.ToByte(ID.Set_Configuration_To_Dongle), Return_SubID(Option));                            
                            bool Status = Processing_Config_Command(cboTSG_SN.SelectedIndex, TX_Buffer, false);
                            Show_Upload_Message(-1, Status);   
                        }
                    }
                }
                else if (((Button)sender).Text.Substring(0, 5) == "Flash") // Flash Save
                {
                   // Flash only toggles the button's text here; no command is sent.
                   if (Temp_IfTSG)
                    {
                        ((Button)sender).Text = Invert_Switch_Button_Text(((Button)sender).Text);
                   }
                }
            }

            Exit_Input_TextBox();
        }

        private Value Modify_Value_Num(string _Title, string _Num, string _Unit)
        {
            Value _Temp_Value = new Value();
            _Temp_Value.Unit = _Unit;
            _Temp_Value.Title = _Title;
            _Temp_Value.Num = Return_Legal_UnsignedInteger_Number(_Title, Convert.ToDouble(_Num), _Unit);
            return _Temp_Value;
        }

        /// <summary>
        /// The clicked key button's Name must parse as a byte key code. Focus goes to the first
        /// visible field, in the order input, password, new serial, so the simulated key press
        /// lands there. With none visible, nothing happens.
        /// </summary>
        private void btnKey_Click(object sender, EventArgs e)
        {            
            if (txtInput.Visible == true)
            {
                txtInput.Focus();
                API.Other.keybd_event(Convert.ToByte(((Button)sender).Name), 0, 0, 0);
            }
            else if (txtPassword.Visible == true)
            {
                txtPassword.Focus();
                API.Other.keybd_event(Convert.ToByte(((Button)sender).Name), 0, 0, 0);
            }
            else if (txtNewSN.Visible == true)
            {
                txtNewSN.Focus();
                API.Other.keybd_event(Convert.ToByte(((Button)sender).Name), 0, 0, 0);
            }

        }

        /// <summary>
        /// True only when F1 button 0 is enabled and every other F1 button is disabled; any other
        /// combination returns false.
        /// </summary>
        private bool If_Single_Frequency()
        {
            bool Temp_Single = true;
            for (int i = btnSencond_Function_Button_F1.GetLowerBound(0); i <= btnSencond_Function_Button_F1.GetUpperBound(0); i++)
            {
                if (btnSencond_Function_Button_F1[i].Enabled == true)
                {
                    if (i != 0)
                    {
                        Temp_Single = false;
                    }
                }
                else
                {
                    if (i == 0)
                    {
                        Temp_Single = false;
                    }
                }                
            }

            return Temp_Single;
        }

        private bool If_Need_Modify_Input_Text(TextBox Input_TextBox, double Compare_Value)
        {
            bool Temp_Need_Modify = false;

            if ((Input_TextBox.Text != Convert.ToString(Compare_Value)) && (Convert.ToDouble(Input_TextBox.Text) != Compare_Value))
            {
                Temp_Need_Modify = true;
            }

            return Temp_Need_Modify;
        }

        #endregion
    }
}
