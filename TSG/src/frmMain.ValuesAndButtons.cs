/*
 * Keeps the main form's second-level function panels in step with a parameter object, and converts
 * values between user units and the unsigned integers the parameters hold. Write_Para_To_Panel
 * picks a branch by the panel's Tag, stores parameter objects or a "-" selection marker in button
 * Tags, and then lets the tag, color and enable helpers redraw the buttons. The selection helpers
 * share one convention: the chosen button carries the string tag "-" and the color helper
 * highlights by that marker, so tags must be set before colors. Return_Min_Max_Para supplies clamp
 * limits by title. Return_Legal_UnsignedInteger_Number scales and clamps user input, and
 * Return_Legal_Double_Number turns stored integers back into display numbers by reversing the same
 * offsets.
 */
using System;
using System.Windows.Forms;
using System.Management;
using System.Threading;
using System.Diagnostics;
using System.IO.Ports;

namespace TSG
{
    public partial class frmMain : Form
    { 

        //*******************************************************************************
        /// <summary> The function is updating control for parameters </summary>
        /// <param name="para">The instance of DonglePara class</param>
        /// <param name="pnlParent">The control object is for updating parameters</param>
        private void Write_Para_To_Panel(DonglePara para, Panel pnlParent)
        {
            // Each branch matches the panel's Tag string exactly. A panel with any other tag, or a
            // null tag (Convert.ToString gives an empty string), falls through every branch and
            // nothing changes.
            if (Convert.ToString(pnlParent.Tag) == "F0") // Working_Mode
            {
                // Selection panel: the button at the position equal to Working_Mode gets the "-"
                // marker. The tag must be set before the color call, because the color helper
                // highlights by that marker.
                Set_Second_Function_Button_Tag(pnlParent, para.Working_Mode);

                Set_Second_Function_Button_Color(pnlParent, true);
            }
            else if (Convert.ToString(pnlParent.Tag) == "F1") // Frequency
            {
                // Value panel: the Tags hold the parameter objects themselves, so later edits
                // through the buttons can read them back. The array order fixes which button shows
                // which parameter.
                btnSencond_Function_Button_F1[0].Tag = para.Start_Freq;
                btnSencond_Function_Button_F1[1].Tag = para.Stop_Freq;
                btnSencond_Function_Button_F1[2].Tag = para.Step_Freq;
                btnSencond_Function_Button_F1[3].Tag = para.Scan_Points;

                for (int i = this.btnSencond_Function_Button_F1.GetLowerBound(0); i <= this.btnSencond_Function_Button_F1.GetUpperBound(0); i++)
                {
                    // An empty text from Return_Button_Text leaves the button's current caption in
                    // place instead of blanking it.
                    string strText = this.Return_Button_Text(this.btnSencond_Function_Button_F1[i].Tag);

                    if (strText != "")
                    {
                        this.btnSencond_Function_Button_F1[i].Text = strText;
                    }
                }

                // Enable state follows the working mode. Modes 0 and 3 disable the whole panel and
                // then re-enable only the start frequency button, modes 1 and 4 enable all, and
                // modes 2 and 5 disable all. Any other mode value leaves the enabled states as
                // they were.
                if (para.Working_Mode == 0 || para.Working_Mode == 3)
                {   // CW/CW sweep
                    this.Set_Second_Function_Button_Status(pnlParent, false);

                    this.btnSencond_Function_Button_F1[0].Enabled = true;  // Start freq
                }
                else if (para.Working_Mode == 1 || para.Working_Mode == 4)
                {   // Pulse/Pulse sweep
                    this.Set_Second_Function_Button_Status(pnlParent, true);
                }
                else if (para.Working_Mode == 2 || para.Working_Mode == 5)
                {   // Hop/ Hop sweep
                    this.Set_Second_Function_Button_Status(pnlParent, false);
                }
            }
            else if (Convert.ToString(pnlParent.Tag) == "F2")
            {
                // Clearing the highlight first means that outside the hop modes the panel ends up
                // disabled with no button shown as chosen, even if an earlier call marked one.
                this.Set_Second_Function_Button_Color(pnlParent, false);

                if (para.Working_Mode == 2 || para.Working_Mode == 5) // Hop 
                {
                    this.Set_Second_Function_Button_Status(pnlParent, true);
                    // Hopping_Mode picks the marked button. The color pass runs only after the tag
                    // is set, so the new marker is the one highlighted.
                    this.Set_Second_Function_Button_Tag(pnlParent, para.Hopping_Mode);

                    this.Set_Second_Function_Button_Color(pnlParent, true);
                }
                else
                {
                    this.Set_Second_Function_Button_Status(pnlParent, false);
                }
            }
            else if (Convert.ToString(pnlParent.Tag) == "F3")
            {
                // Slot 2 holds a Switch object, and the enable logic below casts it, so that slot
                // must keep a Switch for this branch to work.
                btnSencond_Function_Button_F3[0].Tag = para.Pulse_Period;
                btnSencond_Function_Button_F3[1].Tag = para.Pulse_Width;
                btnSencond_Function_Button_F3[2].Tag = para.Multiple_Pulse_Switch;
                btnSencond_Function_Button_F3[3].Tag = para.Pulse_Delay;
                btnSencond_Function_Button_F3[4].Tag = para.Pulse_Number;

                for (int i = this.btnSencond_Function_Button_F3.GetLowerBound(0); i <= this.btnSencond_Function_Button_F3.GetUpperBound(0); i++)
                {
                    string strText = this.Return_Button_Text(this.btnSencond_Function_Button_F3[i].Tag);
                    if(strText != "")
                    {
                        this.btnSencond_Function_Button_F3[i].Text = strText;
                    }
                }

                // In CW mode (0) every timing button is disabled. In all other modes the panel is
                // enabled, but the delay and pulse-count buttons follow the multiple-pulse switch;
                // for example, a switch whose Status is false leaves buttons 3 and 4 disabled.
                if (para.Working_Mode == 0) // CW
                {
                    this.Set_Second_Function_Button_Status(pnlParent, false);
                }
                else                        // The other modes
                {
                    this.Set_Second_Function_Button_Status(pnlParent, true);
                    btnSencond_Function_Button_F3[3].Enabled = ((Switch)btnSencond_Function_Button_F3[2].Tag).Status;
                    btnSencond_Function_Button_F3[4].Enabled = ((Switch)btnSencond_Function_Button_F3[2].Tag).Status;
                }
            }
            else if (Convert.ToString(pnlParent.Tag) == "F4")
            {
                // Unlike the other value panels, the last two tags come from ATTDongleArray rather
                // than from para, so this panel mixes state from two sources.
                btnSencond_Function_Button_F4[0].Tag = para.Amplitude;
                btnSencond_Function_Button_F4[1].Tag = para.Fix_Att_30dB_Switch;
                btnSencond_Function_Button_F4[2].Tag = ATTDongleArray.Var_Att_90dB_Switch;
                btnSencond_Function_Button_F4[3].Tag = ATTDongleArray.Var_Att_90dB_Value;

                for (int i = this.btnSencond_Function_Button_F4.GetLowerBound(0); i <= this.btnSencond_Function_Button_F4.GetUpperBound(0); i++)
                {
                    string strText = this.Return_Button_Text(this.btnSencond_Function_Button_F4[i].Tag);
                    if (strText != "")
                    {
                        this.btnSencond_Function_Button_F4[i].Text = strText;
                    }
                }

                // The 90 dB switch button is usable only when cboATT_SN holds at least one item.
                if (this.cboATT_SN.Items.Count != 0)
                {
                    btnSencond_Function_Button_F4[2].Enabled = true;
                }
                else
                {
                    btnSencond_Function_Button_F4[2].Enabled = false;
                }

                // Button 3 follows the Status of the Switch stored at button 2, so a switch turned
                // off disables the value button even when cboATT_SN has items.
                btnSencond_Function_Button_F4[3].Enabled = ((Switch)btnSencond_Function_Button_F4[2].Tag).Status;
            }
            else if (Convert.ToString(pnlParent.Tag) == "F5")
            {
                // IQ_Mode picks the marked button here. The F6 to F9 branches read the same field
                // to decide whether their panels are usable.
                this.Set_Second_Function_Button_Tag(pnlParent, para.IQ_Mode);

                this.Set_Second_Function_Button_Color(pnlParent, true);
            }
            else if (Convert.ToString(pnlParent.Tag) == "F6")
            {
                // Only IQ_Mode 1 enables the panel and marks the button at Analog_Mode. Otherwise
                // the panel is disabled and left with no highlight, because the colors were reset
                // just above.
                this.Set_Second_Function_Button_Color(pnlParent, false);

                if (para.IQ_Mode == 1) // IQ Mode
                {
                    this.Set_Second_Function_Button_Status(pnlParent, true);
                    this.Set_Second_Function_Button_Tag(pnlParent, para.Analog_Mode);

                    this.Set_Second_Function_Button_Color(pnlParent, true);
                }
                else
                {
                    this.Set_Second_Function_Button_Status(pnlParent, false);
                }

                // The last button always shows IQ_Step_Count, whatever the mode. This runs after
                // the selection tag is set, so if the selection index landed on the last position,
                // its "-" marker is replaced by the value object.
                this.btnSencond_Function_Button_F6[this.btnSencond_Function_Button_F6.GetUpperBound(0)].Tag = para.IQ_Step_Count;
                this.btnSencond_Function_Button_F6[this.btnSencond_Function_Button_F6.GetUpperBound(0)].Text = this.Return_Button_Text(this.btnSencond_Function_Button_F6[this.btnSencond_Function_Button_F6.GetUpperBound(0)].Tag);
            }
            else if (Convert.ToString(pnlParent.Tag) == "F7")
            {
                this.Set_Second_Function_Button_Color(pnlParent, false);

                // Same pattern as F6, with Digital_Mode choosing the marked button and the last
                // button again showing IQ_Step_Count.
                if (para.IQ_Mode == 1) // IQ Mode
                {
                    this.Set_Second_Function_Button_Status(pnlParent, true);
                    this.Set_Second_Function_Button_Tag(pnlParent, para.Digital_Mode);

                    this.Set_Second_Function_Button_Color(pnlParent, true);
                }
                else
                {
                    this.Set_Second_Function_Button_Status(pnlParent, false);
                }

                this.btnSencond_Function_Button_F7[this.btnSencond_Function_Button_F7.GetUpperBound(0)].Tag = para.IQ_Step_Count;
                this.btnSencond_Function_Button_F7[this.btnSencond_Function_Button_F7.GetUpperBound(0)].Text = this.Return_Button_Text(this.btnSencond_Function_Button_F7[this.btnSencond_Function_Button_F7.GetUpperBound(0)].Tag);
            }
            else if (Convert.ToString(pnlParent.Tag) == "F8")
            {
                this.Set_Second_Function_Button_Color(pnlParent, false);

                // Same pattern as F6, with Phase_Mode choosing the marked button.
                if (para.IQ_Mode == 1) // IQ Mode
                {
                    this.Set_Second_Function_Button_Status(pnlParent, true);
                    this.Set_Second_Function_Button_Tag(pnlParent, para.Phase_Mode);

                    this.Set_Second_Function_Button_Color(pnlParent, true);
                }
                else
                {
                    this.Set_Second_Function_Button_Status(pnlParent, false);
                }

                this.btnSencond_Function_Button_F8[this.btnSencond_Function_Button_F8.GetUpperBound(0)].Tag = para.IQ_Step_Count;
                this.btnSencond_Function_Button_F8[this.btnSencond_Function_Button_F8.GetUpperBound(0)].Text = this.Return_Button_Text(this.btnSencond_Function_Button_F8[this.btnSencond_Function_Button_F8.GetUpperBound(0)].Tag);
            }
            else if (Convert.ToString(pnlParent.Tag) == "F9")
            {
                this.Set_Second_Function_Button_Color(pnlParent, false);

                // Same pattern as F6, with LF_Output choosing the marked button.
                if (para.IQ_Mode == 1) // IQ Mode
                {
                    this.Set_Second_Function_Button_Status(pnlParent, true);
                    this.Set_Second_Function_Button_Tag(pnlParent, para.LF_Output);

                    this.Set_Second_Function_Button_Color(pnlParent, true);
                }
                else
                {
                    this.Set_Second_Function_Button_Status(pnlParent, false);
                }

                this.btnSencond_Function_Button_F9[this.btnSencond_Function_Button_F9.GetUpperBound(0)].Tag = para.IQ_Step_Count;
                this.btnSencond_Function_Button_F9[this.btnSencond_Function_Button_F9.GetUpperBound(0)].Text = this.Return_Button_Text(this.btnSencond_Function_Button_F9[this.btnSencond_Function_Button_F9.GetUpperBound(0)].Tag);
            }
            else if (Convert.ToString(pnlParent.Tag) == "F10")
            {
                // Clock_Mode picks the marked button. This branch has no enable logic, so the
                // buttons keep whatever Enabled state they had.
                this.Set_Second_Function_Button_Tag(pnlParent, para.Clock_Mode);

                this.Set_Second_Function_Button_Color(pnlParent, true);
            }
            else if (Convert.ToString(pnlParent.Tag) == "F11")
            {
                // Only button 0 comes from para. The rest come from MeasurementPara and the form's
                // own measurement fields, so this panel reflects form state as much as the passed
                // parameters.
                btnSencond_Function_Button_F11[0].Tag = para.Syn_Mode;
                btnSencond_Function_Button_F11[1].Tag = MeasurementPara.Mode;
                btnSencond_Function_Button_F11[2].Tag = MeasurementPara.Loss;
                btnSencond_Function_Button_F11[3].Tag = MeasurementPara.Start_Freq;
                btnSencond_Function_Button_F11[4].Tag = MeasurementPara.Stop_Freq;
                btnSencond_Function_Button_F11[5].Tag = MeasurementPara.Amplitude;
                btnSencond_Function_Button_F11[6].Tag = MeasureSwitch;
                btnSencond_Function_Button_F11[7].Tag = CalCount;
                btnSencond_Function_Button_F11[8].Tag = ReferenceLineSwitch;

                for (int i = this.btnSencond_Function_Button_F11.GetLowerBound(0); i <= this.btnSencond_Function_Button_F11.GetUpperBound(0); i++)
                {
                    // Button 1 gets a fixed caption from its Mode tag instead of
                    // Return_Button_Text: 0 shows S11, 1 S21 with loss, and 2 S21 with gain. Any
                    // other value leaves the caption unchanged.
                    if (i != 1)
                    {
                        string strText = this.Return_Button_Text(this.btnSencond_Function_Button_F11[i].Tag);
                        if (strText != "")
                        {
                            this.btnSencond_Function_Button_F11[i].Text = strText;
                        }
                    }
                    else
                    {
                        int mode = Convert.ToInt32(btnSencond_Function_Button_F11[1].Tag);
                        if (mode == 0)
                        {
                            btnSencond_Function_Button_F11[i].Text = "Mode" + Environment.NewLine + "S11";
                        }
                        else if (mode == 1)
                        {
                            btnSencond_Function_Button_F11[i].Text = "Mode" + Environment.NewLine + "S21 with loss";
                        }
                        else if (mode == 2)
                        {
                            btnSencond_Function_Button_F11[i].Text = "Mode" + Environment.NewLine + "S21 with gain";
                        }
                    }
                }
            }
            else if (Convert.ToString(pnlParent.Tag) == "S1")
            {
                btnSencond_Function_Button_S1[0].Tag = para.AMP_Cal;
                btnSencond_Function_Button_S1[1].Tag = para.IQ_Amplitude_Shift;
                btnSencond_Function_Button_S1[2].Tag = para.IQ_Phase_Shift;

                // Unlike the other value panels, these captions are overwritten even when
                // Return_Button_Text gives an empty string.
                btnSencond_Function_Button_S1[0].Text = this.Return_Button_Text(this.btnSencond_Function_Button_S1[0].Tag);
                btnSencond_Function_Button_S1[1].Text = this.Return_Button_Text(this.btnSencond_Function_Button_S1[1].Tag);
                btnSencond_Function_Button_S1[2].Text = this.Return_Button_Text(this.btnSencond_Function_Button_S1[2].Tag);
            }
        }

        /// <summary> The function is setting color for function buttons </summary>
        /// <param name="ParentControl">The control is including button array</param>
        /// <param name="highlight"> true: on mode, false: off mode</param>
        private void Set_Second_Function_Button_Color(Control ParentControl, Boolean highlight)
        {
            // Only Button children are touched. With highlight false, every button is painted
            // unselected regardless of its marker, which is how the branches above clear a panel
            // before deciding whether to mark one.
            foreach (Control con in ParentControl.Controls)
            {
                if (con is Button)
                {
                    if (highlight == false)
                    {   // Set button color to off mode
                        con.BackColor = clrUnselected;
                    }
                    else 
                    {
                        // Set button color to on mode or off mode depend on tag
                        if (Convert.ToString(con.Tag) == "-")
                        {
                            con.BackColor = this.clrSelected;
                        }
                        else
                        {
                            con.BackColor = this.clrUnselected;
                        }
                    }

                }
            }
        }

        /// <summary> The function is updataing button Tag </summary>
        /// <param name="ParentControl">The control is including button array</param>
        /// <param name="index">This index is for button in panel</param>
        private void Set_Second_Function_Button_Tag(Control ParentControl, byte index)
        {
            // The counter advances for every child control, not only buttons, so index is a
            // position among all children; Get_Button_Index, by contrast, counts only buttons.
            // Passing 0xFF, as Reset_All_IQ_Panel does, matches no position in a panel of fewer
            // than 256 children, so every marker is cleared.
            int i = 0;
            foreach (Control con in ParentControl.Controls)
            {
                if (con is Button)
                {
                    if (i == index)
                    {
                        con.Tag = "-";
                    }
                    else
                    {
                        // Only string tags are cleared, so buttons whose Tag holds a value or
                        // switch object keep it. For example, with index 2 the third child gets
                        // "-" and any earlier "-" marker elsewhere becomes an empty string.
                        if (con.Tag is String)
                            con.Tag = "";
                    }
                }
                i++;
            }
        }

        /// <summary> The function is updating status for panel </summary>
        /// <param name="ParentControl">The control is including button array</param>
        /// <param name="status">Ture: Enable, False: Disable</param>
        private void Set_Second_Function_Button_Status(Control ParentControl, Boolean status)
        {
            // Sets Enabled on Button children only. Callers re-enable single buttons afterwards,
            // as the F1 branch does for the start frequency button, so that call must come after
            // this one.
            foreach (Control con in ParentControl.Controls)
            {
                if (con is Button)
                {
                    con.Enabled = status;
                }
            }
        }

        /// <summary> The function is getting which position in array has been chose </summary>
        /// <param name="ParentControl">The control is including button array</param>
        /// <returns>Return index of button</returns>
        /// we can know which item in this collection has been chose
        private byte Get_Second_Function_Button_Selected_Index(Control ParentControl)
        {
            // The result is the marked button's Name converted to a byte, not its position, so it
            // relies on marked buttons having numeric names. A marked button whose name IsUnsign
            // rejects is skipped and the search continues.
            foreach (Control con in ParentControl.Controls)
            {
                if (con is Button)
                {
                    if (Convert.ToString(con.Tag) == "-")
                    {
                        if (IsUnsign(con.Name))
                        {
                            return Convert.ToByte(con.Name);
                        }
                    }
                }
            }

            // 0xFF is the result when no marked button with a numeric name exists.
            return 0xFF;
        }

        private SubIDOption Return_Option_Byte(object sender)
        {
            // Any button whose caption begins with "RF " counts as Working_Mode before the panel
            // is looked at. After that the parent's tag decides: F0, F5, F10 and F11 give
            // Working_Mode, F1 Frequency, F3 Timer, F4 Amplitude, and F6 to F9 IQ_Step_Count. F2,
            // tags not starting with F, and any other tag give None.
            if(((Button)sender).Text.Substring(0,3) == "RF ")
            {
                return SubIDOption.Working_Mode;
            }
            else if (Convert.ToString(((Button)sender).Parent.Tag).Substring(0, 1) == "F")
            {
                // Substring(1) compares the whole remainder, so "F1" and "F10" do not collide.
                if ((Convert.ToString(((Button)sender).Parent.Tag).Substring(1) == "0")
                    || (Convert.ToString(((Button)sender).Parent.Tag).Substring(1) == "5")
                    || (Convert.ToString(((Button)sender).Parent.Tag).Substring(1) == "10")
                    || (Convert.ToString(((Button)sender).Parent.Tag).Substring(1) == "11"))
                {
                    return SubIDOption.Working_Mode;
                }
                else if (Convert.ToString(((Button)sender).Parent.Tag).Substring(1) == "1")
                {
                    return SubIDOption.Frequency;
                }
                else if (Convert.ToString(((Button)sender).Parent.Tag).Substring(1) == "3")
                {
                    return SubIDOption.Timer;
                }
                else if (Convert.ToString(((Button)sender).Parent.Tag).Substring(1) == "4")
                {
                    return SubIDOption.Amplitude;
                }
                else if ((Convert.ToString(((Button)sender).Parent.Tag).Substring(1) == "6")
                        || (Convert.ToString(((Button)sender).Parent.Tag).Substring(1) == "7")
                        || (Convert.ToString(((Button)sender).Parent.Tag).Substring(1) == "8")
                        || (Convert.ToString(((Button)sender).Parent.Tag).Substring(1) == "9"))
                {
                    return SubIDOption.IQ_Step_Count;
                }
            }
            return SubIDOption.None;
        }

        /// <summary>
        /// Turns a two-word switch caption into a bit mask: "X OFF" gives 0 and "X ON" gives 1
        /// shifted left by _bits, so _bits 3 gives 8. A caption that does not split into exactly
        /// two words on single spaces, or whose second word is neither ON nor OFF, gives 0xFF.
        /// </summary>
        private ushort Return_Switch_Button_Byte(String _Text, int _bits)
        {
            char[] separator;
            string[] words;
            separator = new char[] { ' ' };
            words = _Text.Split(separator);
            if (words.GetLength(0) == 2)
            {
                if (words[1] == "OFF")
                    return 0;
                else if (words[1] == "ON")
                    return Convert.ToUInt16(1 << _bits);
            }
            return 0xFF;    // error
        }

        /// <summary>
        /// Flips the second word between ON and OFF and rebuilds the caption from the first two
        /// words only. A third word would be dropped, and a second word other than ON or OFF comes
        /// back unchanged. The caption needs at least one space.
        /// </summary>
        private string Invert_Switch_Button_Text(string _Text)
        {
            char[] separator;
            string[] words;
            separator = new char[] { ' ' };
            words = _Text.Split(separator);
            if (words[1] == "ON")
                words[1] = "OFF";
            else if (words[1] == "OFF")
                words[1] = "ON";

            return (words[0] + separator[0] + words[1]);
        }

        /// <summary>
        /// Like Invert_Switch_Button_Text but forces the state: false writes OFF and true writes
        /// ON, so ("RF ON", false) gives "RF OFF".
        /// </summary>
        private string Set_Switch_Button_Text(string _Text, Boolean status)
        {
            char[] separator;
            string[] words;
            separator = new char[] { ' ' };
            words = _Text.Split(separator);
            if (status == false)
                words[1] = "OFF";
            else
                words[1] = "ON";

            return (words[0] + separator[0] + words[1]);
        }

        private Button Get_Enter_Button(String Unit)
        { 
            // The three unit arrays are searched together at positions 0 to 2, so the units at the
            // same position share an Enter button: MHz, S or dBm select btnEnter[0], and so on. A
            // unit found in none of them selects btnEnter[4]; btnEnter[3] is never returned here.
            for(int _unit = 0; _unit < 3; _unit++)
            {
                if (Unit == this.Freq_Unit[_unit] || Unit == this.Time_Unit[_unit] || Unit == this.Amp_Unit[_unit])
                {
                    return this.btnEnter[_unit];
                }
            }

            return this.btnEnter[4];
        }

        /// <summary>
        /// Returns the position, counted among Button children only, of the first button whose Text
        /// matches exactly, or 255 when none does. Non-button children do not shift the count.
        /// </summary>
        private byte Get_Button_Index(Control ParentControl, String Button_Text)
        {
            byte index = 0;
            foreach (Control con in ParentControl.Controls)
            {
                if (con is Button)
                {
                    if (((Button)con).Text == Button_Text)
                    {
                        return index;
                    }
                    else
                    {
                        index++;
                    }
                }
            }
            return 255;
        }

        /// <summary>
        /// Walks every function panel and swaps in Para on each button whose Value tag carries the
        /// IQ step time title, then recomputes that button's caption, so every panel showing this
        /// value shows the same one.
        /// </summary>
        private void Set_All_IQ_Step_Time_Button(Value Para)
        {
            for (int i = this.pnlFunction_Button.GetLowerBound(0); i <= this.pnlFunction_Button.GetUpperBound(0); i++)
            {
                foreach (Control con in this.pnlFunction_Button[i].Controls)
                {
                    if (con is Button)
                    {
                        if (con.Tag is Value)
                        {
                            if (((Value)con.Tag).Title == this.Value_Para_Title[(int)ValueIndex.IQ_Step_Time])
                            {
                                con.Tag = Para;
                                con.Text = this.Return_Button_Text(con.Tag);
                            }
                        }
                    }
                }
            }
        }

        private void Reset_All_IQ_Panel()
        {
            // The panels at positions 6 to 9 of pnlFunction_Button lose all selection markers
            // through the 0xFF index, and then all their buttons are painted unselected.
            for (int i = 6; i <= 9; i++)
            {
                this.Set_Second_Function_Button_Tag(this.pnlFunction_Button[i], 0xFF);
                this.Set_Second_Function_Button_Color(this.pnlFunction_Button[i], false);
            }
        }

        /// <summary>
        /// Returns the first Panel child of pnlSencond_Function whose Visible is true, in Controls
        /// order, or null when none is visible. The helpers below use it to find the panel being
        /// edited.
        /// </summary>
        private Panel Visible_Second_Function_Button_Panel()
        {
            foreach (Control con in pnlSencond_Function.Controls)
            {
                if (con is Panel)
                {
                    if(con.Visible == true)
                    {
                        return (Panel)con;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the child at position index in enumeration order, or null when index is past the
        /// last child. The foreach casts every child to Button, so this relies on the panel holding
        /// only buttons.
        /// </summary>
        private Button Get_Index_Second_Function_Button(Control ParentControl, byte index)
        {
            int i = 0;
            foreach (Button btn in ParentControl.Controls)
            {
                if (i == index)
                {
                    return btn;
                }
                i++;
            }

            return null;

        }

        /// <summary>
        /// txtInput.Tag holds the position of the button being edited. The result is that button in
        /// the visible panel, or null when no panel is visible.
        /// </summary>
        private Button Get_Sender_Button()
        {
            Panel pnl = this.Visible_Second_Function_Button_Panel();
            Button btn = null;
            if (pnl != null)
            {
                btn = this.Get_Index_Second_Function_Button(pnl, Convert.ToByte(this.txtInput.Tag));
            }

            return btn;
        }

        /// <summary>
        /// Counts all children of the visible panel, so the count matches the positions
        /// Get_Index_Second_Function_Button accepts.
        /// </summary>
        private int Return_Second_Function_Button_Amount()
        {
            Panel pnl = this.Visible_Second_Function_Button_Panel();
            int i = 0;
            foreach (Button btn in pnl.Controls)
            {
                i++;
            }

            return i;
        }

        /// <summary>
        /// Classifies a unit string: 0 for frequency, 1 for amplitude, 2 for time, 3 for dB, 4 for
        /// the empty string, and 255 for anything else.
        /// </summary>
        private Byte Get_Value_Unit_Type(String strUnit)
        {
            if (strUnit == this.Freq_Unit[0] || strUnit == this.Freq_Unit[1] || strUnit == this.Freq_Unit[2])
            {
                return 0;   // Frequency
            }
            else if (strUnit == Amp_Unit[0] || strUnit == Amp_Unit[1] || strUnit == Amp_Unit[2])
            {
                return 1;   // Amplitude
            }
            else if (strUnit == Time_Unit[0] || strUnit == Time_Unit[1] || strUnit == Time_Unit[2])
            {
                return 2;   // Time
            }
            else if (strUnit == this.dB_Unit[0])
            {
                return 3;   // dB
            }
            else if (strUnit == "")
            {
                return 4;   // Non-unit
            }

            return 255;
        }

        private String Return_Value_Uint_String(byte Type, int Index)
        {
            // Maps a unit type back to its unit string, so type 2 with index 1 gives Time_Unit[1].
            // Index is used only for types 0 to 2; type 3 always gives dB_Unit[0], and types 4 and
            // up give the empty string.
            if (Type == 0)
            {
                return Freq_Unit[Index];
            }
            else if (Type == 1)
            {
                return Amp_Unit[Index];
            }
            else if (Type == 2)
            {
                return Time_Unit[Index];
            }
            else if (Type == 3)
            {
                return dB_Unit[0];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Sets the clamp range for a parameter title, in the stored integer units used by
        /// Return_Legal_UnsignedInteger_Number. An unknown title leaves _MIN and _MAX as passed in;
        /// that caller starts both at 0, so such input clamps to 0.
        /// </summary>
        private void Return_Min_Max_Para(String _Title, ref uint _MIN, ref uint _MAX)
        {
            if (_Title == this.Value_Para_Title[(int)ValueIndex.Start_Freq])
            {
                _MIN = this.Frequency_Min_Value;
                _MAX = this.Frequency_Max_Value;
            }
            else if (_Title == this.Value_Para_Title[(int)ValueIndex.Stop_Freq])
            {
                _MIN = this.Frequency_Min_Value;
                _MAX = this.Frequency_Max_Value;
            }
            else if (_Title == this.Value_Para_Title[(int)ValueIndex.Freq_Scan_Step])
            {
                // Frequencies are stored in 0.01 Hz steps (MHz input is multiplied by 10^8 below),
                // so a minimum of 100 is 1 Hz.
                _MIN = 100;
                _MAX = this.Step_Max_Value;
            }
            else if (_Title == this.Value_Para_Title[(int)ValueIndex.Freq_Scan_Points])
            {
                _MIN = 1;   // 1 point
                _MAX = 50000;   // 50000 points
            }
            else if (_Title == this.Value_Para_Title[(int)ValueIndex.Pulse_Period])
            {
                _MIN = this.Time_Period_Min_Value;
                _MAX = this.Time_Period_Max_Value;
            }
            
            else if (_Title == this.Value_Para_Title[(int)ValueIndex.Pulse_Width])
            {
                _MIN = this.Pulse_Width_Min_Value; // 1us
                _MAX = 5000000;   // 5s
            }
            else if (_Title == this.Value_Para_Title[(int)ValueIndex.Sync_Output_Time])
            {
                _MIN = 1;   // 1 *500us
                _MAX = 250; // 250 * 500us = 125ms
            }
            else if (_Title == this.Value_Para_Title[(int)ValueIndex.Delay_Time])
            {
                _MIN = 100; // 0.1ms
                _MAX = 5000000; // 5s
            }
            else if (_Title == this.Value_Para_Title[(int)ValueIndex.Amplitude])
            {
                _MIN = 0;
                _MAX = this.Amp_Max_Value;
            }
            else if (_Title == this.Value_Para_Title[(int)ValueIndex.ATT_90dB_Val])
            {
                _MIN = 0;
                _MAX = this.ATT_Max_Value;
            }
            else if (_Title == this.Value_Para_Title[(int)ValueIndex.IQ_Step_Time])
            {
                _MIN = this.IQ_Step_Time_Min_Value;
                _MAX = this.IQ_Step_Time_Max_Value;
            }
            else if (_Title == this.Value_Para_Title[(int)ValueIndex.Freq_Cal])
            {
                _MIN = 0;
                // Signed calibration values are clamped by magnitude. MIN is 0 and MAX is the
                // larger of the positive limit and the absolute negative limit, so limits of -20
                // and 10 give 20; the sign is put back after clamping.
                _MAX = Convert.ToUInt32(Math.Max((this.Frequency_Cal_Max_Value), Math.Abs(this.Frequency_Cal_Min_Value)));
            }
            else if (_Title == this.Value_Para_Title[(int)ValueIndex.AMP_Cal])
            {
                _MIN = 0;
                _MAX = Convert.ToUInt32(Math.Max((this.Amp_Cal_Max_Value), Math.Abs(this.Amp_Cal_Min_Value)));
            }
            else if (_Title == this.Value_Para_Title[(int)ValueIndex.IQ_Amp])
            {   // (Int8)MCU (signed char)  10 mode
                _MIN = 0;
                // The limits are cast to sbyte before their magnitudes are taken, matching the
                // sbyte decode of IQ_Amp in Return_Legal_Double_Number.
                _MAX = Convert.ToUInt32(Math.Max((sbyte)(this.Amp_Cal_Max_Value), Math.Abs((sbyte)this.Amp_Cal_Min_Value)));
            }
            else if (_Title == this.Value_Para_Title[(int)ValueIndex.IQ_Phase])
            {   // (UInt16)MCU    
                _MIN = 0;
                // 32767 is the largest Int16 value, matching the Int16 decode of IQ_Phase on the
                // way back.
                _MAX = 32767;   // Unit: 0.001
            }
            else if (_Title == this.Value_Para_Title[(int)ValueIndex.Multiple_Times])
            {   // Unit: 2ms
                _MIN = 1;
                _MAX = this.Pulse_Width_Min_Value;
            }
            // Measurement
            else if (_Title == this.MeasurementPara_Title[(int)MeasurementParaIndex.Loss])
            {
                _MIN = 0;
                _MAX = Convert.ToUInt32(Math.Max((this.Measurement_Loss_Max_Value), Math.Abs(this.Measurement_Loss_Min_Value)));
            }
            else if (_Title == this.MeasurementPara_Title[(int)MeasurementParaIndex.Start_Freq])
            {
                // In the 0.01 Hz units used for frequencies, 100000 is 1 kHz.
                _MIN = 100000;
                _MAX = Frequency_6G_Max_Value;
            }
            else if (_Title == this.MeasurementPara_Title[(int)MeasurementParaIndex.Stop_Freq])
            {
                _MIN = 100000;
                _MAX = Frequency_6G_Max_Value;
            }
            else if (_Title == this.MeasurementPara_Title[(int)MeasurementParaIndex.Amplitude])
            {
                _MIN = 0;  // 0 dBm
                // Measurement amplitude is stored as (dBm + 60 - offset) / 10, so 0 dBm with a
                // zero offset gives 6, the top of this range.
                _MAX = 6;
            }
            
        }

        /// <summary>
        /// Converts a user number in the given unit to the stored unsigned integer, then clamps it
        /// to the title's range. Frequencies become 0.01 Hz steps, times become microseconds, dB
        /// values become half-dB steps, and generator dBm values become an offset from a
        /// model-dependent reference. For example, 2.4 MHz gives 240000000 before clamping.
        /// </summary>
        private UInt32 Return_Legal_UnsignedInteger_Number(String _Title, double _Num, String _Unit)
        {
            UInt32 Min = 0, Max = 0;
            this.Return_Min_Max_Para(_Title, ref Min, ref Max);

            double data = 0;

            if(_Unit == this.Freq_Unit[0]) // MHz
            {
                data = _Num * 1000 * 1000 * 100;
            }
            else if (_Unit == this.Freq_Unit[1]) // KHz
            {
                data = _Num * 1000 * 100;
            }
            else if (_Unit == this.Freq_Unit[2]) // Hz
            {
                data = _Num * 100;
            }
            else if (_Unit == this.Amp_Unit[0]) // dBm
            {
                if (_Title == MeasurementPara_Title[(int)MeasurementParaIndex.Amplitude])
                {
                    // Measurement amplitude is not rounded here. With an offset of 0, -15 dBm
                    // gives 4.5, which the final Convert.ToUInt32 rounds to even, giving 4. The
                    // offset comes from cboTSA_SN.Text and the Value at button 3 of the F11 panel.
                    data = (_Num + 60 - Return_TSA_Amp_Offset(cboTSA_SN.Text, ((Value)btnSencond_Function_Button_F11[3].Tag).Num)) /10;
                }
                else
                {
                    // TSG_Model[0] and [2] store 10 minus the dBm value, and TSG_Model[1] stores
                    // its negation, rounded to whole numbers. So -20.4 dBm gives 30 on the first
                    // group and 20 on the second. A device label matching none of them leaves data
                    // at 0.
                    if (this.lblDevice[0].Text == TSG_Model[0] || this.lblDevice[0].Text == TSG_Model[2])
                    {
                        data = Math.Round(10.00 - _Num);
                    }
                    else if (this.lblDevice[0].Text == TSG_Model[1])
                    {
                        data = Math.Round(0.00 - _Num);
                    }
                }
                
            }
            else if (_Unit == this.Amp_Unit[1]) // mW
            {
                // mW and uW input use the same formulas with 47 or 117 as fixed offsets, added for
                // the generator and subtracted for measurement amplitude. The number itself is not
                // converted logarithmically, so 20 in mW on TSG_Model[1] gives 27.
                if (_Title == MeasurementPara_Title[(int)MeasurementParaIndex.Amplitude])
                {
                    data = (_Num + 60 - Return_TSA_Amp_Offset(cboTSA_SN.Text, ((Value)btnSencond_Function_Button_F11[3].Tag).Num) - 47) / 10;
                }
                else
                {
                    if (this.lblDevice[0].Text == TSG_Model[0] || this.lblDevice[0].Text == TSG_Model[2])
                    {
                        data = Math.Round(10.00 - _Num + 47);
                    }
                    else if (this.lblDevice[0].Text == TSG_Model[1])
                    {
                        data = Math.Round(0.00 - _Num + 47);
                    }
                }
            }
            else if (_Unit == this.Amp_Unit[2]) // uW
            {
                if (_Title == MeasurementPara_Title[(int)MeasurementParaIndex.Amplitude])
                {
                    data = (_Num + 60 - Return_TSA_Amp_Offset(cboTSA_SN.Text, ((Value)btnSencond_Function_Button_F11[3].Tag).Num) - 117) / 10;
                }
                else
                {
                    if (this.lblDevice[0].Text == TSG_Model[0] || this.lblDevice[0].Text == TSG_Model[2])
                    {
                        data = Math.Round(10.00 - _Num + 117);
                    }
                    else if (this.lblDevice[0].Text == TSG_Model[1])
                    {
                        data = Math.Round(0.00 - _Num + 117);
                    }
                }
            }
            else if (_Unit == this.Time_Unit[0]) // S
            {
                // Time input is stored in microseconds: 1.5 s gives 1500000 and 2 ms gives 2000.
                data = ((_Num) * 1000 * 1000);
            }
            else if (_Unit == this.Time_Unit[1]) // ms
            {
                data = ((_Num) * 1000);
            }
            else if (_Unit == this.Time_Unit[2]) // us
            {
                data = (_Num);
            }
            else if (_Unit == this.dB_Unit[0]) // dB
            {
                // dB values are counted in half-dB steps, so 12.5 dB gives 25. Math.Round rounds
                // ties to even, so 12.25 dB gives 24. A dB unit with any other title leaves data
                // at 0.
                if (_Title == this.Value_Para_Title[(int)ValueIndex.ATT_90dB_Val])
                {
                    data = Math.Round(_Num * 2,0);  // unit: 0.5dB
                }
                else if (_Title == this.Value_Para_Title[(int)ValueIndex.AMP_Cal])
                {
                    data = Math.Round(_Num * 2,0);  // unit: 0.5dB
                }
                else if (_Title == MeasurementPara_Title[(int)MeasurementParaIndex.Loss])
                {
                    data = Math.Round(_Num * 2, 0);  // unit: 0.5dB
                }
            }
            else
            {   // non-unit
                data = _Num;
            }

            

            // Titles that can be negative keep their sign: the magnitude is clamped, then
            // multiplied by -1 as an Int32, and the UInt32 cast keeps the two's-complement bits.
            // An AMP_Cal of -3 dB is -6 steps and returns 0xFFFFFFFA, which
            // Return_Legal_Double_Number reads back through sbyte as -3.
            if (_Title == this.Value_Para_Title[(int)ValueIndex.AMP_Cal]
                    || _Title == this.Value_Para_Title[(int)ValueIndex.IQ_Amp]
                    || _Title == this.Value_Para_Title[(int)ValueIndex.IQ_Phase]
                    || _Title == this.Value_Para_Title[(int)ValueIndex.Freq_Cal])
            {
                if (data < 0)
                    return (UInt32)(Convert.ToInt32(Math.Min(Max, Math.Max(Min, Math.Abs(data)))) * -1);
                else
                    return Convert.ToUInt32(Math.Min(Max, Math.Max(Min, data)));
            }
            else if (_Title == MeasurementPara_Title[(int)MeasurementParaIndex.Loss])
            {
                if (data < 0)
                    return (UInt32)(Convert.ToInt32(Math.Min(Max, Math.Max(Min, Math.Abs(data)))) * -1);
                else
                    return Convert.ToUInt32(Math.Min(Max, Math.Max(Min, data)));
            }
            else
            {
                // All other titles are clamped directly, so a negative value becomes MIN.
                // Convert.ToUInt32 rounds to the nearest integer with ties to even, so a clamped
                // 4.5 becomes 4.
                return Convert.ToUInt32(Math.Min(Max, Math.Max(Min, data)));
            }
        }

        /// <summary>
        /// Reverses Return_Legal_UnsignedInteger_Number for display. The stored integer is scaled
        /// back into the chosen unit, and titles that carry signed data are first cast to the
        /// matching signed type so two's-complement values read as negative.
        /// </summary>
        private double Return_Legal_Double_Number(String _Title, UInt32 _Num, String _Unit)
        {
            double data = 0;

            if (_Unit == this.Freq_Unit[0]) // MHz
            {
                if (_Title == this.Value_Para_Title[(int)ValueIndex.Freq_Cal])
                {
                    // Freq_Cal is read through Int32 so negative calibration offsets come back
                    // negative; for example, 0xFFFFFF9C in Hz gives -1.
                    data = Convert.ToDouble((Int32)(_Num)) / 100 / 1000 / 1000;
                }
                else
                {
                    data = Convert.ToDouble((_Num)) / 100 / 1000 / 1000;
                }
            }
            else if (_Unit == this.Freq_Unit[1]) // KHz
            {
                if (_Title == this.Value_Para_Title[(int)ValueIndex.Freq_Cal])
                {
                    data = Convert.ToDouble((Int32)(_Num)) / 100 / 1000;
                }
                else
                {
                    data = Convert.ToDouble((_Num)) / 100 / 1000;
                }
            }
            else if (_Unit == this.Freq_Unit[2]) // Hz
            {
                if (_Title == this.Value_Para_Title[(int)ValueIndex.Freq_Cal])
                {
                    data = Convert.ToDouble((Int32)(_Num)) / 100;
                }
                else
                {
                    data = Convert.ToDouble((_Num)) / 100;
                }
            }
            else if (_Unit == this.Amp_Unit[0]) // dBm
            {
                if (_Title == MeasurementPara_Title[(int)MeasurementParaIndex.Amplitude])
                {
                    // The measurement amplitude is scaled back up by 10. The multiplication is done
                    // in UInt32 before conversion to double.
                    data = Convert.ToDouble(_Num * 10) - 60 + Return_TSA_Amp_Offset(cboTSA_SN.Text,((Value)btnSencond_Function_Button_F11[3].Tag).Num);
                }
                else
                {
                    // Inverse of the generator dBm encoding: a stored 30 gives -20 dBm on
                    // TSG_Model[0] or [2] and -30 on TSG_Model[1]. An unmatched device label gives
                    // 0.
                    if (this.lblDevice[0].Text == TSG_Model[0] || this.lblDevice[0].Text == TSG_Model[2])
                    {
                        data = 10.00 - Convert.ToDouble(_Num);
                    }
                    else if (this.lblDevice[0].Text == TSG_Model[1])
                    {
                        data = 0.00 - Convert.ToDouble(_Num);
                    }
                }
                
            }
            else if (_Unit == this.Amp_Unit[1]) // mW
            {
                if (_Title == MeasurementPara_Title[(int)MeasurementParaIndex.Amplitude])
                {
                    // The 47 and 117 offsets are added back for mW and uW, mirroring the encode
                    // side, so a stored 27 on TSG_Model[1] gives 20.
                    data = Convert.ToDouble(_Num * 10) + 47 - 60 + Return_TSA_Amp_Offset(cboTSA_SN.Text, ((Value)btnSencond_Function_Button_F11[3].Tag).Num);
                }
                else
                {
                    if (this.lblDevice[0].Text == TSG_Model[0] || this.lblDevice[0].Text == TSG_Model[2])
                    {
                        data = 10.00 - Convert.ToDouble(_Num) + 47;
                    }
                    else if (this.lblDevice[0].Text == TSG_Model[1])
                    {
                        data = 0.00 - Convert.ToDouble(_Num) + 47;
                    }
                }
            }
            else if (_Unit == this.Amp_Unit[2]) // uW
            {
                if (_Title == MeasurementPara_Title[(int)MeasurementParaIndex.Amplitude])
                {
                    data = Convert.ToDouble(_Num * 10) + 117 - 60 + Return_TSA_Amp_Offset(cboTSA_SN.Text, ((Value)btnSencond_Function_Button_F11[3].Tag).Num);
                }
                else
                {
                    if (this.lblDevice[0].Text == TSG_Model[0] || this.lblDevice[0].Text == TSG_Model[2])
                    {
                        data = 10.00 - Convert.ToDouble(_Num) + 117;
                    }
                    else if (this.lblDevice[0].Text == TSG_Model[1])
                    {
                        data = 0.00 - Convert.ToDouble(_Num) + 117;
                    }
                }
            }
            else if (_Unit == this.Time_Unit[0]) // S
            {
                // Stored microseconds are divided back into the chosen unit, so 1500000 gives 1.5
                // in seconds.
                data = (Convert.ToDouble(_Num)) / 1000 / 1000;
            }
            else if (_Unit == this.Time_Unit[1]) // ms
            {
                data = (Convert.ToDouble(_Num)) / 1000;
            }
            else if (_Unit == this.Time_Unit[2]) // us
            {
                data = Convert.ToDouble(_Num);
            }
            else if (_Unit == this.dB_Unit[0]) // dB
            {
                // Half-dB steps are multiplied by 0.5. ATT_90dB_Val is read as UInt16, and the
                // calibration and loss values as sbyte, so only their low 8 bits count and
                // 0xFFFFFFFA gives -3.
                if (_Title == this.Value_Para_Title[(int)ValueIndex.ATT_90dB_Val])
                {
                    data = Convert.ToDouble((UInt16)_Num) * 0.5;  // unit: 0.5dB
                }
                else if (_Title == this.Value_Para_Title[(int)ValueIndex.AMP_Cal])
                {
                    data = Convert.ToDouble((sbyte)_Num) * 0.5;  // unit: 0.5dB
                }
                else if (_Title == MeasurementPara_Title[(int)MeasurementParaIndex.Loss])
                {
                    data = Convert.ToDouble((sbyte)_Num) * 0.5;  // unit: 0.5dB
                }
            }
            else
            {   // non-unit
                // Unitless signed values are narrowed before conversion, IQ_Phase through Int16
                // and IQ_Amp through sbyte, so a stored -5 comes back as -5 rather than as a large
                // positive number.
                if (_Title == this.Value_Para_Title[(int)ValueIndex.IQ_Phase])
                {
                    data = Convert.ToDouble((Int16)_Num);
                }
                else if (_Title == this.Value_Para_Title[(int)ValueIndex.IQ_Amp])
                {
                    data = Convert.ToDouble((sbyte)_Num);
                }
                else
                {
                    data = Convert.ToDouble(_Num);
                }
                    
            }

            return data;
        }
        
    }
}
