/*
 * Handles clicks on the main form's second-level function buttons. Each handler reads the clicked
 * button's Tag to choose what to do: a Value opens the shared inline input box, a Switch flips a
 * toggle, and other buttons build a command and send it to the generator selected in cboTSG_SN.
 * Outgoing data passes through the shared TX_Buffer. Make_Command (or hand-built bytes) fills it,
 * then Processing_Config_Command or Processing_Array_Command sends it, and multi-packet uploads
 * loop over sub-IDs while Show_Upload_Message reports progress. After a successful IQ, pattern or
 * hopping upload, Processing_Packet runs and the charts, path fields and mode panel are refreshed.
 * Load_Setting_File replays a folder of saved setting files in a fixed order and stops at the
 * first failed step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Management;

using TeeChart;

namespace TSG
{
    public partial class frmMain
    {
        #region Event Function
        #region Function Button

        /// <summary>
        /// The sender's Tag picks one of three paths. A Value opens the editor. A Switch is
        /// toggled, and the first switch title also gates buttons 3 and 4. Anything else, including
        /// a null Tag, is sent as a configuration option.
        /// </summary>
        private void btnSencond_Function_Button_F3_Click(object sender, EventArgs e)
        {
            bool bFlag;

            // A pending edit is committed first by clicking the Enter button that matches the unit
            // now shown. A number typed for another button is therefore applied before this click
            // is handled.
            if (txtInput.Visible)
            {
                Button btnEnter = Get_Enter_Button(lblUnit.Text);
                btnEnter.PerformClick();
            }

            // Value-tagged buttons edit their number in the single shared txtInput. txtInput.Tag
            // records the Name of the button being edited.
            if (((Button)sender).Tag != null && ((Button)sender).Tag.GetType() == typeof(Value))
            {
                // The box is reloaded and moved only when a different button is clicked. A repeat
                // click on the same button skips this and just refocuses.
                if (Convert.ToString(txtInput.Tag) != ((Button)sender).Name)
                {
                    txtInput.Tag = ((Button)sender).Name;
                    Return_InputBox_Value((Value)((Button)sender).Tag);
                    Set_Input_TextBox_Location_And_Size((Button)sender);
                    lblUnit.Visible = true;
                    txtInput.Visible = true;
                }

                txtInput.Focus();
                // Puts the caret after the last character with nothing selected, so typing
                // appends.
                txtInput.Select(txtInput.Text.Length, 0);
            }
            else
            {
                // Any button that is not Value-tagged closes the input box before acting.
                Exit_Input_TextBox();

                if (((Button)sender).Tag != null && ((Button)sender).Tag.GetType() == typeof(Switch))
                {
                    ((Switch)((Button)sender).Tag).Status = !((Switch)((Button)sender).Tag).Status;

                    ((Button)sender).Text = Return_Button_Text(((Button)sender).Tag);

                    // Buttons 3 and 4 of this group are enabled only while the switch titled
                    // Switch_Para_Title[0] is on.
                    if (((Switch)((Button)sender).Tag).Title == Switch_Para_Title[0])
                    {
                        btnSencond_Function_Button_F3[3].Enabled = ((Switch)((Button)sender).Tag).Status;
                        btnSencond_Function_Button_F3[4].Enabled = ((Switch)((Button)sender).Tag).Status;
                    }
                }
                else
                {
                    // Return_Option_Byte maps the sender to an option number, which becomes the
                    // sub-ID of a Set_Configuration_To_Dongle command. Convert.ToByte throws
                    // OverflowException for a number outside 0 to 255.
                    byte Option = Convert.ToByte(Return_Option_Byte(sender));

                    Make_Command(ref TX_Buffer, Convert.ToByte(ID.Set_Configuration_To_Dongle), Return_SubID(Option));

                    // Every single-command send in this file passes -1 to Show_Upload_Message in
                    // place of a percentage. The looping uploads pass 0 to 100.
                    bFlag = Processing_Config_Command(cboTSG_SN.SelectedIndex, TX_Buffer, false);
                    Show_Upload_Message(-1, bFlag);
                }
            }
        }

        /// <summary>
        /// Handles Value and Switch buttons the same way as the F3 handler. Here a Switch only
        /// updates local state and no command is sent. A button with neither tag just closes the
        /// input box.
        /// </summary>
        private void btnSencond_Function_Button_F4_Click(object sender, EventArgs e)
        {
            if (txtInput.Visible)
            {
                Button btnEnter = Get_Enter_Button(lblUnit.Text);
                btnEnter.PerformClick();
            }

            if (((Button)sender).Tag != null && ((Button)sender).Tag.GetType() == typeof(Value))
            {
                if (Convert.ToString(txtInput.Tag) != ((Button)sender).Name)
                {
                    txtInput.Tag = ((Button)sender).Name;
                    Return_InputBox_Value((Value)((Button)sender).Tag);
                    Set_Input_TextBox_Location_And_Size((Button)sender);
                    lblUnit.Visible = true;
                    txtInput.Visible = true;
                }

                txtInput.Focus();
                txtInput.Select(txtInput.Text.Length, 0);
            }
            else
            {
                Exit_Input_TextBox();

                if (((Button)sender).Tag != null && ((Button)sender).Tag.GetType() == typeof(Switch))
                {
                    ((Switch)((Button)sender).Tag).Status = !((Switch)((Button)sender).Tag).Status;

                    ((Button)sender).Text = Return_Button_Text(((Button)sender).Tag);

                    // The Switch_Para_Title[1] toggle is copied into the selected generator's
                    // Fix_Att_30dB_Switch, then the amplitude label is recomputed from that
                    // generator.
                    if (((Switch)((Button)sender).Tag).Title == Switch_Para_Title[1])
                    {
                        DongleArray[cboTSG_SN.SelectedIndex].Fix_Att_30dB_Switch.Status = ((Switch)((Button)sender).Tag).Status;

                        Update_Amp_Value_Label(cboTSG_SN.SelectedIndex);
                    }
                    else if (((Switch)((Button)sender).Tag).Title == Switch_Para_Title[2])
                    {
                        // The Switch_Para_Title[2] toggle is copied into the one ATTDongleArray
                        // object, not a per-generator entry. It also gates button 3 of this group.
                        ATTDongleArray.Var_Att_90dB_Switch.Status = ((Switch)((Button)sender).Tag).Status;

                        btnSencond_Function_Button_F4[3].Enabled = ((Switch)((Button)sender).Tag).Status;
                    }
                }
            }
        }

        /// <summary>
        /// Marks the clicked button as the selected one in its parent panel, colours it, then sends
        /// its option as a configuration command. The button's Name is parsed as a byte, so Names
        /// must be numeric text from 0 to 255 or Convert.ToByte throws. Unlike the other handlers,
        /// this one does not commit or close the input box.
        /// </summary>
        private void btnSencond_Function_Button_F5_Click(object sender, EventArgs e)
        {
            Set_Second_Function_Button_Tag(((Button)sender).Parent, Convert.ToByte(((Button)sender).Name));
            Set_Second_Function_Button_Color(((Button)sender).Parent, true);

            byte Option = Convert.ToByte(Return_Option_Byte(sender));

            Make_Command(ref TX_Buffer, Convert.ToByte(ID.Set_Configuration_To_Dongle), Return_SubID(Option));

            bool bFlag = Processing_Config_Command(cboTSG_SN.SelectedIndex, TX_Buffer, false);
            Show_Upload_Message(-1, bFlag);
        }

        #endregion

        #region IQ Mode Panel

        /// <summary>
        /// Shared first step for the F6 to F9 handlers. A Value button opens the editor. Any other
        /// button clears the IQ panels and then highlights itself. The callers go on to Open_File
        /// whichever branch ran here.
        /// </summary>
        private void IQ_Mode_Panel_Button_Click(object sender)
        {
            if (txtInput.Visible)
            {
                Button btnEnter = Get_Enter_Button(lblUnit.Text);
                btnEnter.PerformClick();
            }

            if (((Button)sender).Tag != null && ((Button)sender).Tag.GetType() == typeof(Value))
            {
                if (Convert.ToString(txtInput.Tag) != ((Button)sender).Name)
                {
                    txtInput.Tag = ((Button)sender).Name;
                    Return_InputBox_Value((Value)((Button)sender).Tag);
                    Set_Input_TextBox_Location_And_Size((Button)sender);
                    lblUnit.Visible = true;
                    txtInput.Visible = true;
                }

                txtInput.Focus();
                txtInput.Select(txtInput.Text.Length, 0);
            }
            else
            {
                Exit_Input_TextBox();

                // Reset_All_IQ_Panel runs before the tag and colour are set. The new highlight is
                // therefore the only one left.
                Reset_All_IQ_Panel();

                Set_Second_Function_Button_Tag(((Button)sender).Parent, Convert.ToByte(((Button)sender).Name));
                Set_Second_Function_Button_Color(((Button)sender).Parent, true);
            }
        }

        /// <summary>
        /// Analog modulation upload. Open_File sets FilePath by ref, and an empty string means no
        /// file was chosen, so nothing further happens.
        /// </summary>
        private void btnSencond_Function_Button_F6_Click(object sender, EventArgs e)
        {
            IQ_Mode_Panel_Button_Click(sender);

            string FilePath = "";
            Open_File(sender, Analog_Mod_Path, Analog_Mod_Demo_File_Path, ref FilePath);

            if (FilePath != "")
            {
                // The button's text is passed as the label for the read. On success IQ_TX holds
                // the data that the loop below sends packet by packet.
                bool bFlag = Read_Analog_IQ_File(((Button)sender).Text, FilePath, ref IQ_TX);

                if (bFlag)
                {
                    bool bUpload_Flag = false;

                    // Return_Max_Sequence gives the packet count for IQ_TX. If it is 0, the loop
                    // is skipped, bUpload_Flag stays false, and nothing after the loop runs.
                    ushort wMax_Sequence = Return_Max_Sequence(IQ_TX);

                    for (ushort wSubID = 0; wSubID < wMax_Sequence; wSubID++)
                    {
                        Make_Command(ref TX_Buffer, Convert.ToByte(ID.Set_IQ_To_Dongle), Return_SubID(wSubID));

                        bUpload_Flag = Processing_Array_Command(cboTSG_SN.SelectedIndex, TX_Buffer);

                        // On failure, progress shows only the packets that finished before this
                        // one. With 5 packets, a failure at wSubID 2 shows 2/5*100 = 40%, and the
                        // loop stops.
                        if (bUpload_Flag == false)
                        {
                            Show_Upload_Message(Convert.ToDouble(wSubID) / Convert.ToDouble(wMax_Sequence) * 100, bUpload_Flag);
                            break;
                        }
                        else
                        {
                            // On success, the count includes this packet. With 5 packets, a
                            // success at wSubID 1 shows (1+1)/5*100 = 40%, and the last packet
                            // shows 100%.
                            Show_Upload_Message(Convert.ToDouble(wSubID + 1) / Convert.ToDouble(wMax_Sequence) * 100, bUpload_Flag);
                        }
                    }
                    if (bUpload_Flag)
                    {
                        // Runs only after every packet succeeded. It receives TX_Buffer as the
                        // last packet left it.
                        Processing_Packet(cboTSG_SN.SelectedIndex, TX_Buffer);

                        // Analog data has no pattern, so the pattern is reset. The raw-data path
                        // is recorded and the pattern path is cleared. The F7 and F8 handlers do
                        // the reverse.
                        Pattern_Initialize();

                        Set_All_Chart(FilePath);

                        IQPattern_Path = "";
                        IQRawData_Path = FilePath;

                        Update_Mode_Infomation_Panel(cboTSG_SN.SelectedIndex);
                        // Clicks rbtFunction[2] so the main function selection follows the upload.
                        rbtFunction[2].PerformClick();
                    }
                }
            }
        }

        /// <summary>
        /// Digital modulation upload. It follows the F6 flow, but the file is read by
        /// Read_Digital_IQ_File, which fills both Pattern_TX and IQ_TX.
        /// </summary>
        private void btnSencond_Function_Button_F7_Click(object sender, EventArgs e)
        {
            IQ_Mode_Panel_Button_Click(sender);

            string FilePath = "";
            Open_File(sender, Digital_Mod_Path, Digital_Mod_Demo_File_Path, ref FilePath);
            if (FilePath != "")
            {
                // The false argument differs from the F8 handler's true. The selected generator's
                // IQ_Amplitude_Shift and IQ_Phase_Shift numbers are narrowed to sbyte and short by
                // explicit casts.
                bool bFlag = Read_Digital_IQ_File(((Button)sender).Text, FilePath, false, ref Pattern_TX, ref IQ_TX, (sbyte)DongleArray[cboTSG_SN.SelectedIndex].IQ_Amplitude_Shift.Num, (short)DongleArray[cboTSG_SN.SelectedIndex].IQ_Phase_Shift.Num);

                if (bFlag)
                {
                    bool bUpload_Flag = false;

                    ushort wMax_Sequence = Return_Max_Sequence(IQ_TX);

                    for (ushort wSubID = 0; wSubID < wMax_Sequence; wSubID++)
                    {
                        Make_Command(ref TX_Buffer, Convert.ToByte(ID.Set_IQ_To_Dongle), Return_SubID(wSubID));

                        bUpload_Flag = Processing_Array_Command(cboTSG_SN.SelectedIndex, TX_Buffer);
                        if (bUpload_Flag == false)
                        {
                            Show_Upload_Message(Convert.ToDouble(wSubID) / Convert.ToDouble(wMax_Sequence) * 100, bUpload_Flag);
                            break;
                        }
                        else
                        {
                            Show_Upload_Message(Convert.ToDouble(wSubID + 1) / Convert.ToDouble(wMax_Sequence) * 100, bUpload_Flag);
                        }
                    }

                    if (bUpload_Flag)
                    {
                        Processing_Packet(cboTSG_SN.SelectedIndex, TX_Buffer);

                        // Make_Final_Pattern builds Pattern from Pattern_TX before the charts are
                        // drawn from the file.
                        Make_Final_Pattern(Pattern, Pattern_TX);

                        Set_All_Chart(FilePath);

                        // A pattern upload records the file as IQPattern_Path and clears
                        // IQRawData_Path.
                        IQPattern_Path = FilePath;
                        IQRawData_Path = "";

                        Update_Mode_Infomation_Panel(cboTSG_SN.SelectedIndex);
                        rbtFunction[2].PerformClick();
                    }
                }
            }
        }

        /// <summary>
        /// Phase modulation upload. It is identical to the F7 handler except for the Phase_Mod file
        /// paths and the true flag passed to Read_Digital_IQ_File.
        /// </summary>
        private void btnSencond_Function_Button_F8_Click(object sender, EventArgs e)
        {
            IQ_Mode_Panel_Button_Click(sender);

            string FilePath = "";
            Open_File(sender, Phase_Mod_Path, Phase_Mod_Demo_File_Path, ref FilePath);
            if (FilePath != "")
            {
                bool bFlag = Read_Digital_IQ_File(((Button)sender).Text, FilePath, true, ref Pattern_TX, ref IQ_TX, (sbyte)DongleArray[cboTSG_SN.SelectedIndex].IQ_Amplitude_Shift.Num, (short)DongleArray[cboTSG_SN.SelectedIndex].IQ_Phase_Shift.Num);
                if (bFlag)
                {
                    bool bUpload_Flag = false;

                    ushort wMax_Sequence = Return_Max_Sequence(IQ_TX);

                    for (ushort wSubID = 0; wSubID < wMax_Sequence; wSubID++)
                    {
                        Make_Command(ref TX_Buffer, Convert.ToByte(ID.Set_IQ_To_Dongle), Return_SubID(wSubID));

                        bUpload_Flag = Processing_Array_Command(cboTSG_SN.SelectedIndex, TX_Buffer);
                        if (bUpload_Flag == false)
                        {
                            Show_Upload_Message(Convert.ToDouble(wSubID) / Convert.ToDouble(wMax_Sequence) * 100, bUpload_Flag);
                            break;
                        }
                        else
                        {
                            Show_Upload_Message(Convert.ToDouble(wSubID + 1) / Convert.ToDouble(wMax_Sequence) * 100, bUpload_Flag);
                        }
                    }

                    if (bUpload_Flag)
                    {
                        Processing_Packet(cboTSG_SN.SelectedIndex, TX_Buffer);

                        Make_Final_Pattern(Pattern, Pattern_TX);

                        Set_All_Chart(FilePath);

                        IQPattern_Path = FilePath;
                        IQRawData_Path = "";

                        Update_Mode_Infomation_Panel(cboTSG_SN.SelectedIndex);
                        rbtFunction[2].PerformClick();
                    }
                }
            }
        }

        /// <summary>
        /// LF output upload. It follows the F6 analog flow, using the LF_Output paths and ending
        /// with the raw-data path recorded.
        /// </summary>
        private void btnSencond_Function_Button_F9_Click(object sender, EventArgs e)
        {
            IQ_Mode_Panel_Button_Click(sender);

            string FilePath = "";
            Open_File(sender, LF_Output_Path, LF_Output_Demo_File_Path, ref FilePath);

            if (FilePath != "")
            {
                bool bFlag = Read_Analog_IQ_File(((Button)sender).Text, FilePath, ref IQ_TX);

                if (bFlag)
                {
                    bool bUpload_Flag = false;
                    ushort wMax_Sequence = Return_Max_Sequence(IQ_TX);

                    for (ushort wSubID = 0; wSubID < wMax_Sequence; wSubID++)
                    {
                        Make_Command(ref TX_Buffer, Convert.ToByte(ID.Set_IQ_To_Dongle), Return_SubID(wSubID));

                        bUpload_Flag = Processing_Array_Command(cboTSG_SN.SelectedIndex, TX_Buffer);
                        if (bUpload_Flag == false)
                        {
                            Show_Upload_Message(Convert.ToDouble(wSubID) / Convert.ToDouble(wMax_Sequence) * 100, bUpload_Flag);
                            break;
                        }
                        else
                        {
                            Show_Upload_Message(Convert.ToDouble(wSubID + 1) / Convert.ToDouble(wMax_Sequence) * 100, bUpload_Flag);
                        }
                    }
                    if (bUpload_Flag)
                    {
                        Processing_Packet(cboTSG_SN.SelectedIndex, TX_Buffer);

                        Pattern_Initialize();

                        Set_All_Chart(FilePath);

                        IQPattern_Path = "";
                        IQRawData_Path = FilePath;

                        Update_Mode_Infomation_Panel(cboTSG_SN.SelectedIndex);
                        rbtFunction[2].PerformClick();
                    }
                }
            }
        }

        #endregion

        #region Calibration

        /// <summary>
        /// Calibration panel option button. It has the same select, colour and send steps as the F5
        /// handler.
        /// </summary>
        private void btnSencond_Function_Button_F10_Click(object sender, EventArgs e)
        {
            Set_Second_Function_Button_Tag(((Button)sender).Parent, Convert.ToByte(((Button)sender).Name));
            Set_Second_Function_Button_Color(((Button)sender).Parent, true);

            byte Option = Convert.ToByte(Return_Option_Byte(sender));

            Make_Command(ref TX_Buffer, Convert.ToByte(ID.Set_Configuration_To_Dongle), Return_SubID(Option));

            bool bFlag = Processing_Config_Command(cboTSG_SN.SelectedIndex, TX_Buffer, false);
            Show_Upload_Message(-1, bFlag);
        }

        #endregion

        #region Measurement

        /// <summary>
        /// Measurement panel buttons. A Switch tag is handled by title (4, 5 or 6 behaviours), a
        /// Byte tag cycles the measurement mode, and a Value tag opens the editor. The input box is
        /// not closed for Switch or Byte buttons.
        /// </summary>
        private void btnSencond_Function_Button_F11_Click(object sender, EventArgs e)
        {
            bool bFlag;

            if (txtInput.Visible)
            {
                Button btnEnter = Get_Enter_Button(lblUnit.Text);
                btnEnter.PerformClick();
            }

            if (((Button)sender).Tag != null && ((Button)sender).Tag.GetType() == typeof(Switch))
            {
                // The Switch_Para_Title[3] toggle is sent to the generator as a configuration
                // option right after it flips.
                if (((Switch)((Button)sender).Tag).Title == Switch_Para_Title[3])
                {
                    ((Switch)((Button)sender).Tag).Status = !((Switch)((Button)sender).Tag).Status;
                    ((Button)sender).Text = Return_Button_Text(((Button)sender).Tag);

                    byte Option = Convert.ToByte(Return_Option_Byte(sender));

                    Make_Command(ref TX_Buffer, Convert.ToByte(ID.Set_Configuration_To_Dongle), Return_SubID(Option));

                    bFlag = Processing_Config_Command(cboTSG_SN.SelectedIndex, TX_Buffer, false);
                    Show_Upload_Message(-1, bFlag);
                }
                else if (((Switch)((Button)sender).Tag).Title == Switch_Para_Title[4])
                {
                    // The measurement start/stop toggle works only when at least one TSA is
                    // listed. With an empty list the click does nothing and the switch keeps its
                    // state.
                    if (cboTSA_SN.Items.Count != 0)
                    {
                        ((Switch)((Button)sender).Tag).Status = !((Switch)((Button)sender).Tag).Status;

                        ((Button)sender).Text = Return_Button_Text(((Button)sender).Tag);

                        // Clicks rbtFunction[5] before the start or stop work below.
                        rbtFunction[5].PerformClick();

                        // The start path runs when MeasureSwitch is on and the stop path runs
                        // otherwise.
                        if (MeasureSwitch.Status)
                        {
                            // If the selected generator's System_Switch is off, the last button in
                            // btnSystem is clicked before measurement begins.
                            if (!DongleArray[cboTSG_SN.SelectedIndex].System_Switch.Status)
                            {
                                btnSystem[btnSystem.GetUpperBound(0)].PerformClick();
                            }

                            // The mode information labels show "-" while measuring, because the
                            // generator settings are not shown during a measurement.
                            lblStart_Freq.Text = "-";
                            lblStop_Freq.Text = "-";
                            lblStep_Freq.Text = "-";
                            lblAmplitude.Text = "-";
                            lblRepeat_Time.Text = "-";
                            lblDuration_Time.Text = "-";

                            // The last entry is the second text line, whether a new line is CR LF
                            // or LF.
                            string[] Mode_Text_Lines = btnSencond_Function_Button_F0[0].Text.Split(Environment.NewLine.ToCharArray());
                            // If the F0[0] text has only one line, the first and last entries are
                            // the same line, so it appears twice in lblMode.
                            lblMode.Text = Mode_Text_Lines[0] + " " + Mode_Text_Lines[Mode_Text_Lines.Length - 1];
                            lblIQTime.Text = "-";

                            // These controls are locked while measuring. The stop branch
                            // re-enables exactly this set, so any control added to one list must
                            // be added to the other.
                            btnSencond_Function_Button_F11[0].Enabled = false;

                            pnlFunction.Enabled = false;
                            pnlLink[0].Enabled = false;
                            pnlLink[1].Enabled = false;
                            pnlSystem[1].Enabled = false;

                            // Measurement_Init is called only after the UI is locked.
                            Measurement_Init();
                        }
                        else
                        {
                            // After Measuremen_Abort, the configuration is queried with sub-ID
                            // 0x7FFF and the true flag. The query's result is not checked.
                            Measuremen_Abort();

                            Make_Command(ref TX_Buffer, Convert.ToByte(ID.Query_Configuration_To_Dongle), 0x7FFF);

                            Processing_Config_Command(cboTSG_SN.SelectedIndex, TX_Buffer, true);

                            pnlFunction.Enabled = true;
                            pnlLink[0].Enabled = true;
                            pnlLink[1].Enabled = true;
                            pnlSystem[1].Enabled = true;
                            btnSencond_Function_Button_F11[0].Enabled = true;
                        }
                    }
                }
                else if (((Switch)((Button)sender).Tag).Title == Switch_Para_Title[5])
                {
                    ((Switch)((Button)sender).Tag).Status = !((Switch)((Button)sender).Tag).Status;

                    ((Button)sender).Text = Return_Button_Text(((Button)sender).Tag);

                    // The visibility of tchSAChart series 1 follows ReferenceLineSwitch.Status.
                    tchSAChart.Series(1).Active = ReferenceLineSwitch.Status;
                }
            }
            else if (((Button)sender).Tag != null && ((Button)sender).Tag.GetType() == typeof(Byte))
            {
                // A Byte tag cycles MeasurementPara.Mode through 0, 1, 2 and back to 0. The panel
                // is then redrawn from the selected generator.
                MeasurementPara.Mode++;
                if (MeasurementPara.Mode > 2)
                {
                    MeasurementPara.Mode = 0;
                }

                Write_Para_To_Panel(DongleArray[cboTSG_SN.SelectedIndex], (Panel)btnSencond_Function_Button_F11[0].Parent);

                // Mode 2 shows message code -5 with a false flag. Other modes hide pnlMessage.
                if (MeasurementPara.Mode == 2)
                {
                    Show_Upload_Message(-5, false);
                }
                else
                {
                    pnlMessage.Visible = false;
                }
            }
            else if (((Button)sender).Tag != null && ((Button)sender).Tag.GetType() == typeof(Value))
            {
                // Same inline-edit steps as the other handlers. The reload is skipped when
                // txtInput.Tag already names this button.
                if (Convert.ToString(txtInput.Tag) != ((Button)sender).Name)
                {
                    txtInput.Tag = ((Button)sender).Name;
                    Return_InputBox_Value((Value)((Button)sender).Tag);
                    Set_Input_TextBox_Location_And_Size((Button)sender);
                    lblUnit.Visible = true;
                    txtInput.Visible = true;
                }

                txtInput.Focus();
                txtInput.Select(txtInput.Text.Length, 0);
            }
        }

        #endregion

        #region System

        private void btnSencond_Function_Button_S0_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// System panel buttons other than Value buttons are told apart by their Text, matched
        /// against entries 3, 4 and 5 of btnSencond_Function_Button_S1. If two of them share a
        /// text, the first match wins.
        /// </summary>
        private void btnSencond_Function_Button_S1_Click(object sender, EventArgs e)
        {
            if (txtInput.Visible)
            {
                Button btnEnter = Get_Enter_Button(lblUnit.Text);
                btnEnter.PerformClick();
            }

            if (((Button)sender).Tag != null && ((Button)sender).Tag.GetType() == typeof(Value))
            {
                if (Convert.ToString(txtInput.Tag) != ((Button)sender).Name)
                {
                    txtInput.Tag = ((Button)sender).Name;
                    Return_InputBox_Value((Value)((Button)sender).Tag);
                    Set_Input_TextBox_Location_And_Size((Button)sender);
                    lblUnit.Visible = true;
                    txtInput.Visible = true;
                }

                txtInput.Focus();
                txtInput.Select(txtInput.Text.Length, 0);
            }
            else
            {
                Exit_Input_TextBox();

                if (((Button)sender).Text == btnSencond_Function_Button_S1[3].Text)
                {
                    // Calibration upload needs a selected generator, because the dialog folder and
                    // the target both come from cboTSG_SN.
                    if (cboTSG_SN.SelectedIndex != -1)
                    {
                        // The dialog opens in the calibration folder under Default_Path named
                        // after the selected serial text, and lists only .dat files.
                        OpenFileDialog openFileDialog = OpenFileDialog_Initial(Default_Path + "\\Zenverix Tech\\TSG Signal Generator\\Calibration\\" + cboTSG_SN.Text, "Data File|*.dat");

                        if (openFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            // Read_Cal_File fills Cal_File_Array. If it stays empty, nothing is
                            // sent.
                            Read_Cal_File(openFileDialog.FileName, ref Cal_File_Array);

                            if (Cal_File_Array.Count != 0)
                            {
                                bool bUpload_Flag = false;

                                // Calibration is always sent as exactly 3 packets. The raw sub-IDs
                                // 0, 1 and 2 are passed without Return_SubID. Progress reads
                                // 33.3%, 66.7% and 100%.
                                ushort Maximum_Sequence = 3;

                                for (ushort wSubID = 0; wSubID < Maximum_Sequence; wSubID++)
                                {
                                    Make_Command(ref TX_Buffer, Convert.ToByte(ID.Set_Calibration_To_Dongle), wSubID);

                                    bUpload_Flag = Processing_Array_Command(cboTSG_SN.SelectedIndex, TX_Buffer);

                                    if (bUpload_Flag == false)
                                    {
                                        Show_Upload_Message(Convert.ToDouble(wSubID) / Convert.ToDouble(Maximum_Sequence) * 100, bUpload_Flag);
                                        break;
                                    }
                                    else
                                    {
                                        Show_Upload_Message(Convert.ToDouble(wSubID + 1) / Convert.ToDouble(Maximum_Sequence) * 100, bUpload_Flag);
                                    }
                                }

                                if (bUpload_Flag)
                                {
                                    // Processing_Packet runs only when all three calibration
                                    // packets succeeded.
                                    Processing_Packet(cboTSG_SN.SelectedIndex, TX_Buffer);
                                }
                            }
                        }
                    }
                }
                else if (((Button)sender).Text == btnSencond_Function_Button_S1[4].Text)
                {
                    // The password panel opens if any one of a generator, an attenuator or a TPM
                    // is selected. The password field is cleared each time it opens.
                    if (cboTSG_SN.SelectedIndex != -1 || cboATT_SN.SelectedIndex != -1 || cboTPM_SN.SelectedIndex != -1)
                    {
                        pnlPassword.Visible = true;
                        pnlPassword.BringToFront();
                        txtPassword.Text = "";
                    }
                }
                else if (((Button)sender).Text == btnSencond_Function_Button_S1[5].Text)
                {
                    Show_Version_Infomation();
                }
            }
        }

        /// <summary>
        /// Saves or loads a whole settings folder for the selected generator. Get_Button_Index maps
        /// the button's text within its parent to 0 for save and 1 for load.
        /// </summary>
        private void btnSencond_Function_Button_S2_Click(object sender, EventArgs e)
        {
            if (cboTSG_SN.SelectedIndex != -1)
            {
                byte Button_Index = Get_Button_Index(((Button)sender).Parent, ((Button)sender).Text);
                string FolderPath;

                if (Button_Index == 0)
                {
                    // Return_Selected_Folder gives "" when no folder is picked, and then nothing
                    // is saved.
                    FolderPath = Return_Selected_Folder("Save");

                    if (FolderPath != "")
                    {
                        // Files are saved under the selected generator's serial text.
                        Save_Setting_File(FolderPath, cboTSG_SN.Text);

                        MessageBox.Show("Files have been save!!!", "Exclamation", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                else if (Button_Index == 1)
                {
                    FolderPath = Return_Selected_Folder("Load");
                    if (FolderPath != "")
                    {
                        Load_Setting_File(FolderPath);
                    }
                }
            }
        }

        /// <summary>
        /// A Tag of 6 toggles LastSetting and writes it to the settings config file. Any other Tag
        /// indexes Setting_PresetPath, which is joined to Default_Path and loaded. Convert.ToInt32
        /// turns a null Tag into 0, so an untagged button loads preset 0.
        /// </summary>
        private void btnSencond_Function_Button_S3_Click(object sender, EventArgs e)
        {
            if (Convert.ToInt32(((Button)sender).Tag) == 6)
            {
                LastSetting = !LastSetting;

                ((Button)sender).Text = Invert_Switch_Button_Text(((Button)sender).Text);

                Write_Setting_Config_File();
            }
            else
            {
                if (cboTSG_SN.SelectedIndex != -1)
                {
                    string FolderPath = Default_Path + Setting_PresetPath[Convert.ToInt32(((Button)sender).Tag)];

                    Load_Setting_File(FolderPath);
                }
            }
        }

        /// <summary>
        /// Only the button tagged 0 acts. It reads a group of setting files from a chosen folder
        /// and uploads them in three chained stages: the config array, then IQ data, then the
        /// optional hopping table. Every packet sets bit 15 of its sub-ID. A failed packet ends its
        /// stage, and each later stage runs only when the one before succeeded.
        /// </summary>
        private void btnSencond_Function_Button_S4_Click(object sender, EventArgs e)
        {
            if (Convert.ToInt32(((Button)sender).Tag) == 0)
            {
                if (cboTSG_SN.SelectedIndex != -1)
                {
                    string FolderPath = Return_Selected_Folder("Load");
                    if (FolderPath != "")
                    {
                        bool bFlag = Read_Setting_Group_Files(FolderPath);

                        if (bFlag)
                        {
                            bool bUpload_Flag = false;

                            ushort wMaximum_Sequence;
                            ushort wSubID;
                            ushort nCRC;

                            // Each packet carries 38 bytes of ModeArray (sizeof(byte) is 1).
                            // Integer division drops a partial tail: 100 bytes give 2 packets and
                            // the last 24 bytes are not sent.
                            wMaximum_Sequence = Convert.ToUInt16(ModeArray.Count / sizeof(byte) / 38);
                            wSubID = 0;
                            for (; wSubID < wMaximum_Sequence; wSubID++)
                            {
                                // This frame is built by hand rather than with Make_Command, and
                                // byte 0 of TX_Buffer is not written here.
                                TX_Buffer[1] = 16;
                                TX_Buffer[2] = Convert.ToByte(ID.Set_Config_Array);

                                // The sub-ID is stored little-endian with bit 15 set. For wSubID 2
                                // the value is 0x8002, stored as 0x02 then 0x80.
                                TX_Buffer[3] = Convert.ToByte(((wSubID | 0x8000)) & 0xFF);
                                TX_Buffer[4] = Convert.ToByte(((wSubID | 0x8000) >> 8) & 0xFF);

                                // The first packet's length is 40 because it carries 2 extra
                                // header bytes before its 38 data bytes. Later packets are 38.
                                byte Buffer_Length = 38;
                                if (wSubID == 0)
                                {
                                    Buffer_Length = 40;
                                }

                                TX_Buffer[5] = Buffer_Length;

                                int Array_Index = 6;
                                if (wSubID == 0)
                                {
                                    // The first packet starts with the total packet count and a
                                    // zero byte, so its data begins at index 8 instead of 6.
                                    // Convert.ToByte throws OverflowException if there are more
                                    // than 255 packets.
                                    TX_Buffer[6] = Convert.ToByte(ModeArray.Count / sizeof(byte) / 38);
                                    TX_Buffer[7] = 0;

                                    Array_Index = 8;
                                }
                                for (int i = 0; i < 38; i++)
                                {
                                    // Packet wSubID takes ModeArray bytes from wSubID*38 up to
                                    // wSubID*38+37.
                                    TX_Buffer[i + Array_Index] = ModeArray[i + wSubID * 38];
                                }
                                nCRC = CRC16(TX_Buffer, 2, Buffer_Length + 4, POLY);

                                nCRC = 43690;

                                // The trailer follows the data: two CRC bytes low first, then DLE
                                // and ETX. For the 40-byte first packet they sit at indexes 46,
                                // 47, 48 and 49.
                                TX_Buffer[6 + Buffer_Length] = Convert.ToByte((nCRC) & 0xFF);
                                TX_Buffer[7 + Buffer_Length] = Convert.ToByte((((nCRC) >> 8) & 0xFF));

                                TX_Buffer[8 + Buffer_Length] = Convert.ToByte(ID.Data_Link_Escape);
                                TX_Buffer[9 + Buffer_Length] = Convert.ToByte(ID.End_Of_Text);

                                bUpload_Flag = Processing_Array_Command(cboTSG_SN.SelectedIndex, TX_Buffer);
                                if (bUpload_Flag == false)
                                {
                                    Show_Upload_Message(Convert.ToDouble(wSubID) / Convert.ToDouble(wMaximum_Sequence) * 100, bUpload_Flag);
                                    break;
                                }
                                else
                                {
                                    Show_Upload_Message(Convert.ToDouble(wSubID + 1) / Convert.ToDouble(wMaximum_Sequence) * 100, bUpload_Flag);
                                }
                            }
                            if (bUpload_Flag)
                            {
                                // The IQ stage sends whatever IQ_TX holds at this point. It uses
                                // Make_Command with bit 15 set on the sub-ID instead of
                                // Return_SubID.
                                wMaximum_Sequence = Return_Max_Sequence(IQ_TX);
                                wSubID = 0;
                                for (; wSubID < wMaximum_Sequence; wSubID++)
                                {
                                    Make_Command(ref TX_Buffer, Convert.ToByte(ID.Set_IQ_To_Dongle), Convert.ToUInt16((wSubID) | 0x8000));

                                    bUpload_Flag = Processing_Array_Command(cboTSG_SN.SelectedIndex, TX_Buffer);
                                    if (bUpload_Flag == false)
                                    {
                                        Show_Upload_Message(Convert.ToDouble(wSubID) / Convert.ToDouble(wMaximum_Sequence) * 100, bUpload_Flag);
                                        break;
                                    }
                                    else
                                    {
                                        Show_Upload_Message(Convert.ToDouble(wSubID + 1) / Convert.ToDouble(wMaximum_Sequence) * 100, bUpload_Flag);
                                    }

                                }
                            }
                            // The hopping stage runs only if hopping.txt exists in the chosen
                            // folder. Without it, the upload ends after the IQ stage with no
                            // message about hopping.
                            if (bUpload_Flag)
                            {
                                string FilePath = FolderPath + "\\hopping.txt";

                                if (File.Exists(FilePath))
                                {
                                    bUpload_Flag = Read_Hopping_File(((Button)sender).Text, FilePath, ref Hopping_TX);

                                    if (bUpload_Flag)
                                    {
                                        wMaximum_Sequence = Return_Max_Sequence(Hopping_TX);
                                        wSubID = 0;
                                        for (; wSubID < wMaximum_Sequence; wSubID++)
                                        {
                                            Make_Command(ref TX_Buffer, Convert.ToByte(ID.Set_Hopping_To_Dongle), Convert.ToUInt16((wSubID) | 0x8000));

                                            bUpload_Flag = Processing_Array_Command(cboTSG_SN.SelectedIndex, TX_Buffer);
                                            if (bUpload_Flag == false)
                                            {
                                                Show_Upload_Message(Convert.ToDouble(wSubID) / Convert.ToDouble(wMaximum_Sequence) * 100, bUpload_Flag);
                                                break;
                                            }
                                            else
                                            {
                                                Show_Upload_Message(Convert.ToDouble(wSubID + 1) / Convert.ToDouble(wMaximum_Sequence) * 100, bUpload_Flag);
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Applies a folder of setting files to the selected generator, so callers must have a
        /// valid cboTSG_SN index. The system-parameter file (suffix 4) is handled first. Suffixes 0
        /// to 3 are then handled in order as mode, hopping, pattern and raw data, and any other
        /// index finds no branch. A failure in any upload step returns at once and skips the
        /// remaining files.
        /// </summary>
        private void Load_Setting_File(string FolderPath)
        {
            string FilePath;

            #region System Para

            // If_Config_File_Exist gives "" when no file with that suffix exists, and that stage
            // is skipped.
            FilePath = If_Config_File_Exist(FolderPath, ConfigFileSuffixName[4]);
            if (FilePath != "")
            {
                Read_SystemPara_File(FilePath, DongleArray[cboTSG_SN.SelectedIndex]);
                // The parameters are read into the selected generator's entry. The file is then
                // copied, overwriting any earlier copy, as system_para.txt in that generator's
                // calibration folder.
                File.Copy(FilePath, Default_Path + "\\Zenverix Tech\\TSG Signal Generator\\Calibration\\" + cboTSG_SN.Text + "\\system_para.txt", true);
            }

            #endregion

            #region Mode
            // GetLowerBound(0) is 0 for a C# array, so this visits every suffix, including index
            // 4, which no branch handles.
            for (int i = ConfigFileSuffixName.GetLowerBound(0); i < ConfigFileSuffixName.Length; i++)
            {
                FilePath = If_Config_File_Exist(FolderPath, ConfigFileSuffixName[i]);

                if (FilePath != "")
                {
                    if (i == 0)
                    {
                        List<byte> Mode_Data = new List<byte>();
                        bool bFlag;

                        // The mode data goes out in one Set_Configuration_To_Dongle packet with
                        // sub-ID 0x7FFF. Only if that succeeds is the configuration queried back,
                        // with the true flag.
                        bFlag = Read_Mode_File(FilePath, ref Mode_Data);
                        if (bFlag)
                        {
                            Make_Command(ref TX_Buffer, Convert.ToByte(ID.Set_Configuration_To_Dongle), Return_SubID(0x7FFF), Mode_Data);
                            bFlag = Processing_Array_Command(cboTSG_SN.SelectedIndex, TX_Buffer);

                            Show_Upload_Message(-1, bFlag);

                            if (bFlag)
                            {
                                Make_Command(ref TX_Buffer, Convert.ToByte(ID.Query_Configuration_To_Dongle), 0x7FFF);

                                bFlag = Processing_Config_Command(cboTSG_SN.SelectedIndex, TX_Buffer, true);

                                Show_Upload_Message(-1, bFlag);
                            }
                        }
                        // A failure in the mode read, upload or query stops the load before the
                        // hopping, pattern and raw-data files.
                        if (!bFlag)
                            return;
                    }
                    else
                    {
                        if (i == 1)
                        {
                            // The hopping table is sent packet by packet with the same progress
                            // rules as the IQ uploads. Set_Hopping_Table is called from the file
                            // only after Processing_Packet.
                            bool bFlag = Read_Hopping_File("Hopping File", FilePath, ref Hopping_TX);

                            if (bFlag)
                            {
                                bFlag = false;

                                ushort wMax_Sequence = Return_Max_Sequence(Hopping_TX);
                                for (ushort wSubID = 0; wSubID < wMax_Sequence; wSubID++)
                                {
                                    Make_Command(ref TX_Buffer, Convert.ToByte(ID.Set_Hopping_To_Dongle), Return_SubID(wSubID));
                                    bFlag = Processing_Array_Command(cboTSG_SN.SelectedIndex, TX_Buffer);
                                    if (bFlag == false)
                                    {
                                        Show_Upload_Message(Convert.ToDouble(wSubID) / Convert.ToDouble(wMax_Sequence) * 100, bFlag);
                                        break;
                                    }
                                    else
                                    {
                                        Show_Upload_Message(Convert.ToDouble(wSubID + 1) / Convert.ToDouble(wMax_Sequence) * 100, bFlag);
                                    }
                                }
                                if (bFlag)
                                {
                                    Processing_Packet(cboTSG_SN.SelectedIndex, TX_Buffer);

                                    Set_Hopping_Table(FilePath);
                                }
                            }
                            // The method also returns here if the read succeeded but the table
                            // needed zero packets, because bFlag is then still false.
                            if (!bFlag)
                                return;
                        }
                        else if (i == 2)
                        {
                            // The pattern file is read with the same amplitude and phase shift
                            // casts as the digital modulation button.
                            bool bFlag = Read_Digital_IQ_File("Pattern File", FilePath, false, ref Pattern_TX, ref IQ_TX, (sbyte)DongleArray[cboTSG_SN.SelectedIndex].IQ_Amplitude_Shift.Num, (short)DongleArray[cboTSG_SN.SelectedIndex].IQ_Phase_Shift.Num);

                            if (bFlag)
                            {
                                bFlag = false;

                                ushort wMax_Sequence = Return_Max_Sequence(IQ_TX);
                                for (ushort wSubID = 0; wSubID < wMax_Sequence; wSubID++)
                                {
                                    Make_Command(ref TX_Buffer, Convert.ToByte(ID.Set_IQ_To_Dongle), Return_SubID(wSubID));

                                    bFlag = Processing_Array_Command(cboTSG_SN.SelectedIndex, TX_Buffer);
                                    if (bFlag == false)
                                    {
                                        Show_Upload_Message(Convert.ToDouble(wSubID) / Convert.ToDouble(wMax_Sequence) * 100, bFlag);
                                        break;
                                    }
                                    else
                                    {
                                        Show_Upload_Message(Convert.ToDouble(wSubID + 1) / Convert.ToDouble(wMax_Sequence) * 100, bFlag);
                                    }
                                }
                                if (bFlag)
                                {
                                    Processing_Packet(cboTSG_SN.SelectedIndex, TX_Buffer);

                                    Make_Final_Pattern(Pattern, Pattern_TX);

                                    Set_All_Chart(FilePath);

                                    IQPattern_Path = FilePath;
                                    IQRawData_Path = "";

                                    Update_Mode_Infomation_Panel(cboTSG_SN.SelectedIndex);
                                }
                                // Once a pattern file has been read, the method returns whether or
                                // not the upload worked. A raw-data file in the same folder is
                                // therefore used only when no pattern file exists.
                                return;
                            }
                            if (!bFlag)
                                return;
                        }
                        else if (i == 3)
                        {
                            // The raw-data file is uploaded the analog way, and the pattern is
                            // reset after it.
                            bool bFlag = Read_Analog_IQ_File("Raw Data File", FilePath, ref IQ_TX);

                            if (bFlag)
                            {
                                bFlag = false;

                                ushort wMax_Sequence = Return_Max_Sequence(IQ_TX);
                                for (ushort wSubID = 0; wSubID < wMax_Sequence; wSubID++)
                                {
                                    Make_Command(ref TX_Buffer, Convert.ToByte(ID.Set_IQ_To_Dongle), Return_SubID(wSubID));

                                    bFlag = Processing_Array_Command(cboTSG_SN.SelectedIndex, TX_Buffer);
                                    if (bFlag == false)
                                    {
                                        Show_Upload_Message(Convert.ToDouble(wSubID) / Convert.ToDouble(wMax_Sequence) * 100, bFlag);
                                        break;
                                    }
                                    else
                                    {
                                        Show_Upload_Message(Convert.ToDouble(wSubID + 1) / Convert.ToDouble(wMax_Sequence) * 100, bFlag);
                                    }
                                }
                                if (bFlag)
                                {
                                    Processing_Packet(cboTSG_SN.SelectedIndex, TX_Buffer);

                                    Pattern_Initialize();

                                    Set_All_Chart(FilePath);

                                    IQPattern_Path = "";
                                    IQRawData_Path = FilePath;

                                    Update_Mode_Infomation_Panel(cboTSG_SN.SelectedIndex);
                                }
                            }
                            // When the raw-data step fails, the method returns early; suffix 4 is
                            // the only later index and it has no branch.
                            if (!bFlag)
                                return;
                        }
                    }
                }
            }

            #endregion
        }
    }
}
