/*
 * Handles the main form's numeric entry box, its Enter buttons and the device serial-number combo
 * boxes, and sends the resulting settings to the attached USB devices. A typed value goes from
 * txtInput through btnEnter_Click, which checks it, stores it as the Value in the edited button's
 * Tag and, for some buttons, sends a configuration report to the selected signal-generator or
 * attenuator handle. The combo-box handlers rebuild device lists from the dongle collections. They
 * also set the limits for the selected model, such as the frequency range and maximum amplitude,
 * that the file readers and entry checks use later. The remaining handlers move between function
 * panels and chart views, and the readers load hopping-frequency and I/Q sample files into lists
 * of packed UInt32 values.
 */
using System;
using System.IO;
using System.Management;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.Instrumentation;


namespace TSG
{
    public partial class frmMain : Form
    {
        #region private part

        #region user function

        #region button processing
        /// <summary>
        /// Applies the text in txtInput to the button being edited; sender is one of the Enter
        /// buttons, and its Tag holds the index of the unit to apply.
        /// </summary>
        private void btnEnter_Click(object sender, EventArgs e)
        {
            // Clicking an Enter button takes focus away from the input box, so focus is handed
            // back to let the user keep typing.
            txtInput.Focus();

            // Returns null when no button is being edited; the whole handler then does nothing.
            Button edited_button = Get_Sender_Button();

            if (edited_button != null)
            {
                if (edited_button.Tag is Value)
                {
                    // The unit type of the edited value decides which Enter buttons are accepted:
                    // types 0 to 2 accept only Enter buttons tagged 0 to 2, while types 3 and 4
                    // accept any Enter button.
                    Byte _unit_type = Get_Value_Unit_Type(((Value)edited_button.Tag).Unit);
                    
                    if ((_unit_type < 3 && Convert.ToInt32(((Button)sender).Tag) < 3) || _unit_type == 3 || _unit_type == 4)
                    {
                        String _unit_string = Return_Value_Uint_String(_unit_type, Convert.ToInt32(((Button)sender).Tag));

                        // An empty box is treated as zero so the parsing below always gets a
                        // number.
                        if (txtInput.Text == "")
                        {
                            txtInput.Text = "0";
                        }
                        
                            #region Get legal value and modify it if necessary
                            // Builds a new Value from the edited button's title, the typed text
                            // and the chosen unit string; the button's Tag is only replaced
                            // further down.
                            Value _input_value = Modify_Value_Num(((Value)edited_button.Tag).Title, txtInput.Text, _unit_string);
                            
                            // Return_Legal_Double_Number gives the number that is accepted for
                            // this title and unit; the box is only rewritten when
                            // If_Need_Modify_Input_Text says the shown text differs from it, and
                            // the caret then goes to the end.
                            double _value = Return_Legal_Double_Number(_input_value.Title, _input_value.Num, _input_value.Unit);

                            if (If_Need_Modify_Input_Text(txtInput, _value))
                            {
                                txtInput.Text = Convert.ToString(_value);
                                txtInput.SelectionStart = txtInput.Text.Length;
                            }
                            
                            lblUnit.Text = _unit_string;
                            #endregion

                            // Repositions and resizes the input box over the edited button,
                            // because the button text may have changed length with the new unit.
                            Set_Input_TextBox_Location_And_Size(edited_button);

                            // An IQ step time value is written to every IQ step time button at
                            // once instead of only the edited one.
                            if (((Value)edited_button.Tag).Title == Value_Para_Title[(int)ValueIndex.IQ_Step_Time])
                            {
                                Set_All_IQ_Step_Time_Button(_input_value);
                            }
                            else
                            {
                                edited_button.Tag = _input_value;
                                edited_button.Text = Return_Button_Text(edited_button.Tag);
                            }

                            #region 1.Frequency 2.Amplitude 3.IQ_Step_Count need to send command to modify
                            // Only three cases are sent to the signal generator at once: the first
                            // frequency button (Name "0") in single-frequency mode, an IQ step
                            // count button, and the first amplitude button. Every other case only
                            // updates local state.
                            if ((Return_Option_Byte(edited_button) == SubIDOption.Frequency && Convert.ToInt32(edited_button.Name) == 0 && If_Single_Frequency()) 
                                || ((Return_Option_Byte(edited_button) == SubIDOption.IQ_Step_Count) && (edited_button.Tag is Value)) 
                                || (Return_Option_Byte(edited_button) == SubIDOption.Amplitude && Convert.ToInt32(edited_button.Name) == 0))
                            {
                                Byte _option_byte = Convert.ToByte(Return_Option_Byte(edited_button));

                                // Make_Command fills the shared TX_Buffer field with a
                                // Set_Configuration_To_Dongle command for this option's sub-ID, so
                                // it has to run before Processing_Config_Command reads that
                                // buffer.
                                Make_Command(ref TX_Buffer, Convert.ToByte(ID.Set_Configuration_To_Dongle), Return_SubID(_option_byte));

                                // The report goes to the generator picked in cboTSG_SN, and the
                                // result decides which upload message is shown.
                                Boolean Is_Device_Work_Properly = Processing_Config_Command(this.cboTSG_SN.SelectedIndex, TX_Buffer, false);

                                Show_Upload_Message(-1, Is_Device_Work_Properly); 
                            }

                            else if (Return_Option_Byte(edited_button) == SubIDOption.Frequency && Convert.ToInt32(edited_button.Name) == 2)
                            {
                                ((Value)btnSencond_Function_Button_F1[3].Tag).Num = (((Value)btnSencond_Function_Button_F1[1].Tag).Num - ((Value)btnSencond_Function_Button_F1[0].Tag).Num) / ((Value)edited_button.Tag).Num + 1;
                                // Editing button 2 recomputes the count in button 3 as (button1 −
                                // button0) / button2 + 1. Num is an unsigned integer type, so the
                                // division truncates; for example 100, 1000 and step 200 give 900
                                // / 200 + 1 = 5.
                                btnSencond_Function_Button_F1[3].Text = Return_Button_Text(btnSencond_Function_Button_F1[3].Tag);

                                ((Value)btnSencond_Function_Button_F1[1].Tag).Num = ((Value)btnSencond_Function_Button_F1[0].Tag).Num + ((Value)edited_button.Tag).Num * (((Value)btnSencond_Function_Button_F1[3].Tag).Num - 1);
                                // Button 1 is then recomputed from the truncated count so that it
                                // lies a whole number of steps from button 0; in the example it
                                // becomes 100 + 200 × 4 = 900 instead of 1000.
                                btnSencond_Function_Button_F1[1].Text = Return_Button_Text(btnSencond_Function_Button_F1[1].Tag);
                            }

                            else if (Return_Option_Byte(edited_button) == SubIDOption.Frequency && Convert.ToInt32(edited_button.Name) == 3)
                            {
                                ((Value)btnSencond_Function_Button_F1[1].Tag).Num = ((Value)btnSencond_Function_Button_F1[0].Tag).Num + ((Value)btnSencond_Function_Button_F1[2].Tag).Num * (((Value)edited_button.Tag).Num - 1);
                                // Editing button 3 keeps button 0 and the step and moves button 1;
                                // for example 100, step 50 and count 10 give 100 + 50 × 9 = 550.
                                btnSencond_Function_Button_F1[1].Text = Return_Button_Text(btnSencond_Function_Button_F1[1].Tag);
                            }

                            #region Calibration Setting
                            else if (Convert.ToString(edited_button.Parent.Tag) == "S1")
                            {
                                // Copies all three calibration buttons, not only the edited one,
                                // into the entry for the selected generator. The write below then
                                // saves them into that serial number's calibration folder.
                                DongleArray[this.cboTSG_SN.SelectedIndex].AMP_Cal = (Value)btnSencond_Function_Button_S1[0].Tag;
                                DongleArray[this.cboTSG_SN.SelectedIndex].IQ_Amplitude_Shift = (Value)btnSencond_Function_Button_S1[1].Tag;
                                DongleArray[this.cboTSG_SN.SelectedIndex].IQ_Phase_Shift = (Value)btnSencond_Function_Button_S1[2].Tag;

                                // The path is built from cboTSG_SN.Text, so each serial number
                                // keeps its own system_para.txt.
                                Modify_SystemPara_File(Default_Path + @"\Zenverix Tech\TSG Signal Generator\Calibration" + @"\" + this.cboTSG_SN.Text + @"\system_para.txt", DongleArray[this.cboTSG_SN.SelectedIndex]);

                                // Refreshes the amplitude labels so that they use the new
                                // calibration values.
                                Update_Amp_Value_Label(this.cboTSG_SN.SelectedIndex);
                            }
                            #endregion
                            #region Trace
                            else if (Convert.ToString(edited_button.Parent.Tag) == "F11")
                            {
                                // Editing button 3 also redraws the text of button 5, since
                                // Return_Button_Text for button 5 is called again here without
                                // changing its Tag.
                                if (edited_button.Name == "3")
                                {
                                    btnSencond_Function_Button_F11[5].Text = Return_Button_Text(btnSencond_Function_Button_F11[5].Tag);
                                }

                                // Every trace parameter is copied again from buttons 2, 3, 4, 5
                                // and 7 after any edit on this panel, so MeasurementPara and
                                // CalCount always match the buttons.
                                MeasurementPara.Loss = (Value)btnSencond_Function_Button_F11[2].Tag;
                                MeasurementPara.Start_Freq = (Value)btnSencond_Function_Button_F11[3].Tag;
                                MeasurementPara.Stop_Freq = (Value)btnSencond_Function_Button_F11[4].Tag;
                                MeasurementPara.Amplitude = (Value)btnSencond_Function_Button_F11[5].Tag;
                                CalCount = (Value)btnSencond_Function_Button_F11[7].Tag;
                            }
                            #endregion

                            else if (Return_Option_Byte(edited_button) == SubIDOption.Amplitude && Convert.ToInt32(edited_button.Name) == 3)
                            {
                                // This local buffer hides the shared TX_Buffer field; it is 65
                                // bytes long, and element 0 is left at zero.
                                Byte[] TX_Buffer = new Byte[65];
                                UInt32 BytesWritten = 0;

                                // Sub-ID 0 is used for attenuator writes; it is stored low byte
                                // first in bytes 3 and 4.
                                UInt16 SubID = Return_SubID(0);
                                Byte ATT_1 = 0;
                                Byte ATT_2 = 0;
                                Byte ATT_3 = 0;

                                ATTDongleArray.Var_Att_90dB_Value = (Value)btnSencond_Function_Button_F4[3].Tag;
                                // Splits the total attenuation into the three per-stage bytes sent
                                // in bytes 6 to 8; see Return_ATT_Each_Value for the split rules.
                                Return_ATT_Each_Value(((Value)btnSencond_Function_Button_F4[3].Tag).Num, ref ATT_1, ref ATT_2, ref ATT_3);

                                // Bytes 1 and 2 are fixed header values, and bytes 11 and 12 close
                                // the frame with the Data_Link_Escape and End_Of_Text codes.
                                TX_Buffer[1] = Convert.ToByte(16);
                                TX_Buffer[2] = Convert.ToByte(97);
                                TX_Buffer[3] = Convert.ToByte(SubID & 0xFF);
                                TX_Buffer[4] = Convert.ToByte((SubID >> 8) & 0xFF);
                                TX_Buffer[5] = Convert.ToByte(0x03); //Write ATT Command
                                TX_Buffer[6] = ATT_1;
                                TX_Buffer[7] = ATT_2;
                                TX_Buffer[8] = ATT_3;
                                TX_Buffer[9] = Convert.ToByte(170);     //Reserved field
                                TX_Buffer[10] = Convert.ToByte(170);    //Reserved field
                                TX_Buffer[11] = Convert.ToByte(ID.Data_Link_Escape);
                                TX_Buffer[12] = Convert.ToByte(ID.End_Of_Text);

                                // Writes to the attenuator chosen in cboATT_SN, not to the signal
                                // generator.
                                Boolean Success_Sent = API.USB.WriteFile(ATTDongle[this.cboATT_SN.SelectedIndex].Device_Handle, TX_Buffer, 65, ref BytesWritten, IntPtr.Zero);

                                Byte[] RX_Buffer = new Byte[65];

                                BytesWritten = 0;

                                // The reply is read into RX_Buffer but not parsed here. Only the
                                // read result decides the upload message, and the write result is
                                // stored without being checked.
                                Boolean Success_Received = API.USB.ReadFile(ATTDongle[this.cboATT_SN.SelectedIndex].Device_Handle, RX_Buffer, 65, ref BytesWritten, IntPtr.Zero);

                                Show_Upload_Message(-1, Success_Received); 
                            }

                        }
                        #endregion
                    }
                
            }
        }

        /// <summary>
        /// Scrolls the visible second-function panel by one button; nothing happens when every
        /// button already fits on the panel.
        /// </summary>
        private void btnSencond_Function_Scroll_Click(object sender, EventArgs e)
        {
            #region 1. Relocate Second_Function Buttons on current Second_Function Panel after scrolling.
            Exit_Input_TextBox();

            // Scrolling only applies when there are more buttons than the panel can show at once.
            int All_Button_Amount = Return_Second_Function_Button_Amount();

            if (All_Button_Amount > Sencond_Function_Panel_Max_Button_Count)
            {
                Panel Current_Function_Button_Panel = Visible_Second_Function_Button_Panel();
                int Current_Header_Index = Return_Sencond_Function_Button_Header_Index(Current_Function_Button_Panel);

                // Finds which scroll button was clicked by comparing button texts, so the two
                // scroll buttons must have different texts.
                if (btnSencond_Function_Scroll[0].Text == ((Button)sender).Text)//Up  Scroll Button was clicked.
                {
                    Current_Header_Index += 1;
                }
                else if (btnSencond_Function_Scroll[1].Text == ((Button)sender).Text) //Left Scroll Button was clicked.
                {
                    Current_Header_Index -= 1;
                }

                //the header index is out of the range, set it to the max or min value.
                if (Current_Header_Index < 0)
                {
                    // Keeps the header index between 0 and total − max count; with 12 buttons and
                    // 8 slots the first shown button can only be 0 to 4.
                    Current_Header_Index = 0;
                }
                else if (Current_Header_Index > All_Button_Amount - Sencond_Function_Panel_Max_Button_Count)
                {
                    Current_Header_Index = All_Button_Amount - Sencond_Function_Panel_Max_Button_Count;
                }

                // Lays out the panel again so that it starts at the clamped header index.
                Relocate_Sencond_Function_Panel_Controls_Location(Current_Function_Button_Panel, Current_Header_Index);
            }
            #endregion
        }

        #endregion

        #region combo box processing

        /// <summary>
        /// Rebuilds the generator list from the connected devices and selects the previous serial
        /// number again if it is still present; otherwise it selects the first entry.
        /// </summary>
        private void Remake_TSG_SN_ComboBox()
        {
            //Reset cboTSG_SN. If it was selected, keep this selection and processing.
            Exit_Input_TextBox();

            // Text read before Items.Clear is the only record of the old selection.
            string Last_TSG_SN = cboTSG_SN.Text;

            int Index_of_Last_TSG_SN = 0;

            cboTSG_SN.Items.Clear();

            Boolean Last_TSG_SN_Exist = false;

            // The loop is bounded by DongleArray.Count but reads TSGDongle, so both lists are
            // indexed in parallel and TSGDongle needs at least as many entries. Each serial needs
            // at least 10 characters for Substring.
            for (int x = 0; x < DongleArray.Count; x++)
            {
                String tsg_serial_number = TSGDongle[x].Serial_Number.Substring(0, 10);

                cboTSG_SN.Items.Add(tsg_serial_number);
                
                // Makes sure every listed serial number has a calibration directory before it can
                // be selected.
                Create_Cal_Directory(tsg_serial_number);

                if (Last_TSG_SN == tsg_serial_number)
                {
                    Index_of_Last_TSG_SN = x;
                    
                    Last_TSG_SN_Exist = true;
                }
            }

            // When the previously selected generator has disappeared, the current settings are
            // saved to preset slot 6 first. cboTSG_SN_SelectedIndexChanged loads that same slot
            // when LastSetting is true.
            if (Last_TSG_SN != "" && Last_TSG_SN_Exist == false)
            {
                Save_Setting_File(Default_Path + Setting_PresetPath[6], Last_TSG_SN);
            }

            if (cboTSG_SN.Items.Count != 0)
            {
                if (Last_TSG_SN_Exist)
                {
                    // Setting PreSelectedIndex to the index being selected makes the selection
                    // handler skip reloading settings; −1 makes it reload them.
                    PreSelectedIndex = Index_of_Last_TSG_SN;
                }
                else
                {
                    PreSelectedIndex = -1;
                }

                Set_Form_Status(true);
                // Setting SelectedIndex runs cboTSG_SN_SelectedIndexChanged, so PreSelectedIndex
                // and the form status must already be set.
                cboTSG_SN.SelectedIndex = Index_of_Last_TSG_SN;
                
            }

            else
            {
                // With no generator connected, the controls return to their defaults and the
                // device labels show "-".
                Controls_Default();

                lblDevice[0].Text = "-";
                lblLink_Status[0].Text = "-";

                PreSelectedIndex = -1;
            }
        }

        /// <summary>
        /// Rebuilds the analyzer list; the earlier serial number is selected again if found,
        /// otherwise the first entry is selected.
        /// </summary>
        private void Remake_TSA_SN_ComboBox()
        {
            //Reset cboTSA_SN. If it was selected, keep this selection and processing
            Exit_Input_TextBox();

            string Last_TSA_SN = cboTSA_SN.Text;

            int index_of_last_tsa_sn = 0;

            cboTSA_SN.Items.Clear();

            for (int x = 0; x < TSADongle.Count; x++)
            {
                cboTSA_SN.Items.Add(TSADongle[x].Serial_Number.Substring(0, 10));

                if (Last_TSA_SN == TSADongle[x].Serial_Number.Substring(0, 10))
                {
                    index_of_last_tsa_sn = x;
                }
            }

            // Assigning SelectedIndex runs cboTSA_SN_SelectedIndexChanged, which fills the model
            // and link labels.
            if (cboTSA_SN.Items.Count != 0)
            {
                cboTSA_SN.SelectedIndex = index_of_last_tsa_sn;
                
            }
            else
            {
                lblDevice[2].Text = "-";
                lblLink_Status[2].Text = "-";
            }          

        }

        /// <summary>
        /// Rebuilds the attenuator list in the same way as the analyzer list.
        /// </summary>
        private void Remake_ATT_SN_ComboBox()
        {
            //Reset cboATT_SN. If it was selected, keep this selection and processing
            Exit_Input_TextBox();

            string Last_ATT_SN = cboATT_SN.Text;

            int index_of_last_att_sn = 0;

            cboATT_SN.Items.Clear();

            for (int x = 0; x < ATTDongle.Count; x++)
            {
                cboATT_SN.Items.Add(ATTDongle[x].Serial_Number.Substring(0, 10));

                if (Last_ATT_SN == ATTDongle[x].Serial_Number.Substring(0, 10))
                {
                    index_of_last_att_sn = x;
                }
            }

            // Selecting an entry runs cboATT_SN_SelectedIndexChanged, which reads the attenuator's
            // current value back from the device.
            if (cboATT_SN.Items.Count != 0)
            {
                cboATT_SN.SelectedIndex = index_of_last_att_sn;

            }
            else
            {
                lblDevice[3].Text = "-";
                lblLink_Status[3].Text = "-";
                // Without an attenuator, the switch and value buttons on panel F4 are disabled so
                // that nothing can be sent.
                btnSencond_Function_Button_F4[2].Enabled = false;
                btnSencond_Function_Button_F4[3].Enabled = false;
            }

        }

        /// <summary>
        /// Picks the model name from serial characters 2 to 4; a serial shorter than five
        /// characters throws ArgumentOutOfRangeException in Substring.
        /// </summary>
        private String Return_TSG_Model(string Serial_Number)
        {
            if (Serial_Number.Substring(2, 3) == "628") 
            {
                return TSG_Model[0]; //VSG6G1
            }
            else if (Serial_Number.Substring(2, 3) == "428") 
            {
                return TSG_Model[1]; //TSG4G1
            }
            else if (Serial_Number.Substring(2, 3) == "228")
            {
                return TSG_Model[2]; //VSG2G1
            }
            // Any other code gives "Unknown", and the selection handler then leaves the previous
            // model limits in place.
            return "Unknown";
        }

        /// <summary>
        /// Sets up the form for the selected generator: it prepares and reads its calibration file,
        /// sets the model limits, and reloads settings when a different generator was selected.
        /// </summary>
        private void cboTSG_SN_SelectedIndexChanged(object sender, EventArgs e)
        {
            #region Create calibration file.

            // Makes sure a calibration file exists before system_para.txt is read from the same
            // folder below.
            Create_Empty_Cal_File(Default_Path + @"\Zenverix Tech\TSG Signal Generator\Calibration" + @"\" + cboTSG_SN.Text);            

            #endregion

            
            // data_modification_index is compared with PreSelectedIndex to decide whether the
            // stored data must be reset for a different device.
            int SelectedIndex = ((ComboBox)sender).SelectedIndex;
            int data_modification_index = SelectedIndex;
                      
            //=== 1. Set device information and move the image of block diagram.

            Read_SystemPara_File(Default_Path + @"\Zenverix Tech\TSG Signal Generator\Calibration" + @"\" + cboTSG_SN.Text + @"\system_para.txt", DongleArray[SelectedIndex]);
            
            //Label lblDevice[0] & lblLink_Status[0]
            lblDevice[0].Text = Return_TSG_Model(TSGDongle[SelectedIndex].Serial_Number);
            // The limits set for each model below are the ones Read_Hopping_File uses to check
            // frequencies.
            lblLink_Status[0].Text = "Connected";
            
            //detect different series.
            if (lblDevice[0].Text == TSG_Model[0])
            {
                lblMain_Title.Text = MainTitleText[0]; //VSG6G1
                picBlockDiagram.Image = global::TSG.Properties.Resources.VSG6G1_BlockDiagram; //VSG6G1

                Locate_BlockDiagram_Picture();

                // Amp_Max_Value and the frequency limits depend on the model; for the first model
                // the frequency floor is set directly to 100000.
                Amp_Max_Value = 41;
                Frequency_Max_Value = Frequency_6G_Max_Value;
                Frequency_Min_Value = 100000; 
            }

            else if (lblDevice[0].Text == TSG_Model[1])  
            {
                lblMain_Title.Text = MainTitleText[1]; //TSG4G1
                picBlockDiagram.Image = global::TSG.Properties.Resources.TSG4G1_BlockDiagram; //TSG4G1

                Locate_BlockDiagram_Picture();

                Amp_Max_Value = 31;
                Frequency_Max_Value = Frequency_4G_Max_Value;
                Frequency_Min_Value = Frequency_4G_Min_Value;
            }

            else if (lblDevice[0].Text == TSG_Model[2])  
            {
                lblMain_Title.Text = MainTitleText[2]; //VSG2G1
                picBlockDiagram.Image = global::TSG.Properties.Resources.VSG2G1_BlockDiagram; //VSG2G1

                Locate_BlockDiagram_Picture();

                Amp_Max_Value = 31;
                Frequency_Max_Value = Frequency_2G_Max_Value;
                Frequency_Min_Value = 100000; 
            }

            //--- Processing Data and UI
            if (data_modification_index != PreSelectedIndex)
            {
                // Hopping table, I/Q data, pattern charts and file paths are cleared before the
                // settings file is loaded, so no data from the previous device remains.
                Hopping_Freq.Clear();
                Set_Hopping_Table("");

                IQ.Clear();
                Pattern_Initialize();
                Set_All_Chart("");
                
                IQPattern_Path = "";
                IQRawData_Path = "";

                string load_path = ""; 

                // Loads preset 0 by default, or preset slot 6 (the last saved settings) when
                // LastSetting is set.
                if (LastSetting == false)
                {
                    load_path = Default_Path + Setting_PresetPath[0];

                }
                else
                {
                    load_path = Default_Path + Setting_PresetPath[6];
                }

                Load_Setting_File(load_path);
            }

            // Recorded after the comparison so that selecting the same device again does not
            // reload its settings.
            PreSelectedIndex = data_modification_index;

            // Clicking the first function button and first radio button returns the view to its
            // starting panel.
            btnFunction[0].PerformClick();            
            rbtFunction[0].PerformClick();
        }

        /// <summary>
        /// Picks the analyzer model from serial characters 2 to 4; any other code gives "Unknown".
        /// </summary>
        private String Return_TSA_Model(string Serial_Number)
        {
            if (Serial_Number.Substring(2, 3) == "218")
            {
                return "TSA12G1"; //TSA12G1
            }
            else if (Serial_Number.Substring(2, 3) == "418")
            {
                return "TSA4G1"; //TSA4G1
            }
            else if (Serial_Number.Substring(2, 3) == "518")
            {
                return "TSA5G1"; //TSA5G1
            }
            else if (Serial_Number.Substring(2, 3) == "618")
            {
                return "TSA6G1"; //TSA6G1
            }
            else if (Serial_Number.Substring(2, 3) == "818")
            {
                return "TSA8G1"; //TSA8G1
            }
            else
            {
                return "Unknown";
            }
        }

        /// <summary>
        /// Only updates the analyzer labels; no command is sent to the device.
        /// </summary>
        private void cboTSA_SN_SelectedIndexChanged(object sender, EventArgs e)
        {
            Exit_Input_TextBox();
            
            lblDevice[2].Text = Return_TSA_Model(TSADongle[((ComboBox)sender).SelectedIndex].Serial_Number);
            lblLink_Status[2].Text = "Connected";
        }

        /// <summary>
        /// Adds the three stage bytes back into one attenuation total. The weights depend on the
        /// variant in serial characters 5 to 9, and an unknown variant gives 0. For example,
        /// variant "00001" with bytes 62, 31, 13 gives 62 + 62 + 26 = 150.
        /// </summary>
        private UInt32 Return_ATT_Total_Value(String _Serial_Number, byte att1, byte att2, byte att3)
        {
            UInt32 value = 0;

            if (_Serial_Number.Substring(5, 5) == "00003")
            {
                value = att1;
            }
            else if (_Serial_Number.Substring(5, 5) == "00002")
            {
                value = Convert.ToUInt32(att1 + att2 * 2);
            }
            else if (_Serial_Number.Substring(5, 5) == "00001")
            {
                value = Convert.ToUInt32(att1 + att2 * 2 + att3 * 2);
            }

            return value;
        }

        /// <summary>
        /// Inverse of Return_ATT_Each_Value's partner above. Stage 1 takes up to 63, and stages 2
        /// and 3 each count double and take up to 31. Values above 187 leave all three stages at 0.
        /// </summary>
        private void Return_ATT_Each_Value(UInt32 att, ref byte att1, ref byte att2, ref byte att3)
        {
            att1 = 0;
            att2 = 0;
            att3 = 0;

            // For example, 40 fits in stage 1 alone: att1 = 40.
            if (att <=63)
            {
                att1 = Convert.ToByte(att);
            }
            else if (att <= 125)
            {
                // Stage 1 takes 63 for odd values and 62 for even ones, so the remainder is always
                // even and can be halved. For example, 100 gives 62 and (100 − 62) / 2 = 19, and
                // 101 gives 63 and 19.
                if (att % 2 == 1)
                {
                    att1 = 63; // If att is odd, att1 = 63.
                }
                else
                {
                    att1 = 62; // If att is even, att1 = 62.
                }

                att2 = Convert.ToByte((att - att1) / 2);
            }
            else if (att <= 187)
            {
                if (att % 2 == 1)
                {
                    att1 = 63; // If att is odd, att1 = 63.
                }
                else
                {
                    att1 = 62; // If att is even, att1 = 62.
                }

                // Stage 2 is full at 31 (worth 62), and stage 3 takes the rest; 150 gives 62, 31
                // and (150 − 62 − 62) / 2 = 13, and 187 gives 63, 31 and 31.
                att2 = 31;
                att3 = Convert.ToByte((att - att2 * 2 - att1) / 2);
            }

        }

        /// <summary>
        /// Resets the attenuator's UI state when a device is selected, then asks the device for its
        /// current setting and shows the total it reports.
        /// </summary>
        private void cboATT_SN_SelectedIndexChanged(object sender, EventArgs e) // cboATT_SN
        {
            Exit_Input_TextBox();

            lblDevice[3].Text = "Attenuator";
            lblLink_Status[3].Text = "Connected";            
            // The switch button is only enabled when the combo box's parent is enabled.
            btnSencond_Function_Button_F4[2].Enabled = ((ComboBox)sender).Parent.Enabled;

            // The switch always starts off, so the value button below is disabled until the switch
            // is turned on.
            ATTDongleArray.Var_Att_90dB_Switch.Status = false;
            btnSencond_Function_Button_F4[2].Tag = ATTDongleArray.Var_Att_90dB_Switch;
            btnSencond_Function_Button_F4[2].Text = Return_Button_Text(ATTDongleArray.Var_Att_90dB_Switch);
            btnSencond_Function_Button_F4[3].Enabled = ((Switch)btnSencond_Function_Button_F4[2].Tag).Status;

            // The maximum depends on the variant in serial characters 5 to 9 and matches the
            // ranges handled by Return_ATT_Each_Value; an unknown variant keeps the previous
            // maximum.
            if (ATTDongle[((ComboBox)sender).SelectedIndex].Serial_Number.Substring(5, 5) == "00003")
            {
                ATT_Max_Value = 63;
            }
            else if (ATTDongle[((ComboBox)sender).SelectedIndex].Serial_Number.Substring(5, 5) == "00002")
            {
                ATT_Max_Value = 125;
            }
            else if (ATTDongle[((ComboBox)sender).SelectedIndex].Serial_Number.Substring(5, 5) == "00001")
            {
                ATT_Max_Value = 187;
            }


            Byte[] TX_Buffer = new Byte[65];
            UInt32 BytesWritten = 0;

            UInt16 subid = Return_SubID(0);

            // Uses a different fixed header byte (98) from the write frame in btnEnter_Click (97);
            // bytes 8 and 9 close the frame.
            TX_Buffer[1] = Convert.ToByte(16);
            TX_Buffer[2] = Convert.ToByte(98);
            TX_Buffer[3] = Convert.ToByte(subid & 0xFF);
            TX_Buffer[4] = Convert.ToByte((subid >> 8) & 0xFF);
            TX_Buffer[5] = Convert.ToByte(0x00); //Set ATT Value to 0
            TX_Buffer[6] = Convert.ToByte(170);     //Reserved field
            TX_Buffer[7] = Convert.ToByte(170);    //Reserved field
            TX_Buffer[8] = Convert.ToByte(ID.Data_Link_Escape);
            TX_Buffer[9] = Convert.ToByte(ID.End_Of_Text);

            Boolean Success_Sent = API.USB.WriteFile(ATTDongle[((ComboBox)sender).SelectedIndex].Device_Handle, TX_Buffer, 65, ref BytesWritten, IntPtr.Zero);

            Byte[] RX_Buffer = new Byte[65];

            BytesWritten = 0;

            // The reply is read into a new zero-filled buffer; its bytes 6 to 8 are the three
            // stage values.
            Boolean Success_Received = API.USB.ReadFile(ATTDongle[((ComboBox)sender).SelectedIndex].Device_Handle, RX_Buffer, 65, ref BytesWritten, IntPtr.Zero);
            
            
            // Adds the reported stage values into one total using the rules for this serial
            // variant, and shows it on the value button.
            ATTDongleArray.Var_Att_90dB_Value.Num = Return_ATT_Total_Value(ATTDongle[((ComboBox)sender).SelectedIndex].Serial_Number, RX_Buffer[6], RX_Buffer[7], RX_Buffer[8]);
            btnSencond_Function_Button_F4[3].Tag = ATTDongleArray.Var_Att_90dB_Value;            
            btnSencond_Function_Button_F4[3].Text = Return_Button_Text(btnSencond_Function_Button_F4[3].Tag);
            
        }

        /// <summary>
        /// Shows one group of patterns across the pattern charts; group g, chart i shows pattern
        /// number g × chart count + i.
        /// </summary>
        private void cboPatternGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<UInt32> IQ_Array = new List<UInt32>();

            for (int i = tchPattern.GetLowerBound(0); i < tchPattern.GetLength(0); i++)
            {
                IQ_Array.Clear();

                tchPattern[i].Header.Text.Clear();
                // The header is that pattern number in binary, formatted by
                // Return_Binary_String_Length using Pattern.P; with 4 charts, group 1 and chart 2,
                // the number is 6, written "110".
                tchPattern[i].Header.Text.Add(Return_Binary_String_Length(Convert.ToString(cboPatternGroup.SelectedIndex * tchPattern.Length + i, 2), Pattern.P));
                //Assignment Hopping frequency table for each chart
                for (int j = 0; j < Pattern.PatternLength; j++)
                {
                    // The samples for that chart start at g × (charts × PatternLength) + i ×
                    // PatternLength. With 4 charts, PatternLength 8, group 1 and chart 2 this is
                    // 32 + 16 = 48, so samples 48 to 55 are used. Indices past the end of
                    // PatternIQ are skipped, so the last charts can be partly filled or empty.
                    if (cboPatternGroup.SelectedIndex * (tchPattern.Length * Pattern.PatternLength) + (j + Pattern.PatternLength * i) < Pattern.PatternIQ.Count)
                    {
                        IQ_Array.Add(Pattern.PatternIQ[ cboPatternGroup.SelectedIndex * (tchPattern.Length * Pattern.PatternLength) + (j + Pattern.PatternLength * i)]);
                    }
                }

                // Draws the samples either as stairs or as a plain line, following the checkbox;
                // the last argument is passed through to Set_IQ_Chart unchanged.
                Set_IQ_Chart(IQ_Array, chkPatternDataStairs.Checked, tchPattern[i], 16);
            }
        }
        #endregion

        /// <summary>
        /// Index 0 plots the loaded I/Q samples and index 1 plots the pattern samples; the last
        /// argument tells Set_IQ_Chart's sibling which of the two it is drawing.
        /// </summary>
        private void cboConstellationMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (((ComboBox)sender).SelectedIndex == 0)
            {
                Set_Constellation_Chart(IQ, tchConstellation, false);
            }
            else if (((ComboBox)sender).SelectedIndex == 1)
            {
                Set_Constellation_Chart(Pattern.PatternIQ, tchConstellation, true);
            }

        }

        #region radio button processing
        /// <summary>
        /// Hides every detail panel and then shows the one whose index is in the radio button's
        /// Tag, so at most one panel stays visible after each event.
        /// </summary>
        private void rbtFunction_CheckedChanged(object sender, EventArgs e)
        {
            Exit_Input_TextBox();
            
            for (int i = pnlFunction_Area_Details.GetLowerBound(0); i <= pnlFunction_Area_Details.GetUpperBound(0); i++)
            {
                pnlFunction_Area_Details[i].Visible = false;
            }

            pnlFunction_Area_Details[Convert.ToInt32(((RadioButton)sender).Tag)].Visible = true;
        }

        #endregion

        /// <summary>
        /// The arrow keys act as a digit stepper. Up and Down add or subtract one unit of the digit
        /// to the left of the caret and apply the result at once. Left and Right at the edges of
        /// the number pad it with zeros instead of moving the caret out.
        /// </summary>
        private void txtInput_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                e.Handled = true;

                if (((TextBox)sender).Text == "")
                {
                    ((TextBox)sender).Text = "0";
                }

                // btnKey[10] and btnKey[11] supply the decimal point and minus characters, so the
                // positions below follow the on-screen keypad's characters.
                int currentcursorIndex = ((TextBox)sender).SelectionStart;

                int DecimalPos = ((TextBox)sender).Text.IndexOf(btnKey[10].Text);
                int MB_Pos = ((TextBox)sender).Text.IndexOf(btnKey[11].Text); // -

                // Stepping is skipped when the caret is at the very start, right after a leading
                // minus, or right after the decimal point, because there is no digit to its left.
                if (currentcursorIndex != 0 && (MB_Pos != 0 || currentcursorIndex != 1) && currentcursorIndex != DecimalPos + 1)
                {
                    int DecimalLength = 0;

                    if (DecimalPos != -1)
                    {
                        DecimalLength = ((TextBox)sender).TextLength - DecimalPos - 1;// the decimal point's length is 1
                    }

                    int cursor_step = 0;

                    if (DecimalPos == -1)
                    {
                        DecimalPos = ((TextBox)sender).TextLength;
                    }

                    // The distance from the decimal point gives the power of ten. In "12.345",
                    // caret 2 gives step 10^0 = 1; caret 4 gives 2 − 4 = −2, corrected to −1
                    // because the point itself takes one position, so the step is 0.1.
                    cursor_step = DecimalPos - currentcursorIndex;

                    if (cursor_step < 0)
                    {
                        cursor_step++;
                    }

                    Double step = Math.Pow(10, cursor_step);
                    Double new_num = 0;

                    Button edited_button = Get_Sender_Button();

                    // The attenuator value button is found by comparing texts. On that button a
                    // tenth step becomes 0.5, so the first decimal moves in half units.
                    if (edited_button.Text == btnSencond_Function_Button_F4[3].Text)
                    {
                        if (step == 0.1)
                        {
                            step = step * 5;
                        }
                    }

                    if (e.KeyCode == Keys.Up)
                    {
                        new_num = Convert.ToDouble(((TextBox)sender).Text) + step;
                    }
                    else if (e.KeyCode == Keys.Down)
                    {
                        new_num = Convert.ToDouble(((TextBox)sender).Text) - step;
                    }

                    int MB_Length = 0;
                    int D_Length = 0;

                    if (((TextBox)sender).Text.IndexOf(btnKey[11].Text) >= 0 ) // - is -1,which means there is not -
                    {
                        MB_Length = 1;
                    }

                    if (((TextBox)sender).Text.IndexOf(btnKey[10].Text) >= 0) // -1 means there is not .
                    {
                        D_Length = 1;
                    }

                    // Counts the integer digits so that the format string keeps the same width.
                    // "12.345" has 6 − 3 − 0 − 1 = 2, so the format is "00.000", and 12.345 + 0.1
                    // is written as "12.445" with no digits lost.
                    int intlength = ((TextBox)sender).TextLength - DecimalLength - MB_Length - D_Length;

                    String old_num_format = "";

                    for (int i = 0; i < intlength; i++)
                    {
                        old_num_format = old_num_format + "0";
                    }
                    old_num_format = old_num_format + btnKey[10].Text;
                    for (int i = 0; i < DecimalLength; i++)
                    {
                        old_num_format = old_num_format + "0";
                    }

                    ((TextBox)sender).Text = new_num.ToString(old_num_format);
                    // The caret is placed again relative to the new decimal point, because the
                    // integer part can grow (99 becoming 100) and move every position.
                    DecimalPos = ((TextBox)sender).Text.IndexOf(btnKey[10].Text);

                    if (DecimalPos == -1)
                    {
                        DecimalPos = ((TextBox)sender).TextLength;
                    }

                    currentcursorIndex = DecimalPos - cursor_step;

                    if (cursor_step < 0)
                    {
                        currentcursorIndex++;
                    }

                    if (currentcursorIndex < 0)
                    {
                        currentcursorIndex = 0;
                    }

                    ((TextBox)sender).SelectionStart = currentcursorIndex;

                    // Clicks the Enter button for the current unit so that the stepped value is
                    // checked and applied right away.
                    Get_Enter_Button(lblUnit.Text).PerformClick();
                }
            } // end of Up and Down key handling

            else if (e.KeyCode == Keys.Left)
            {
                // Instead of moving past the first digit, Left adds a leading "0" and keeps the
                // caret at 1, so higher digits can then be stepped.
                if (((TextBox)sender).Text.IndexOf(btnKey[11].Text) < 0 && ((TextBox)sender).SelectionStart == 1)
                {
                    // Do not allow cursor to be left to "first bit"
                    e.Handled = true;
                    ((TextBox)sender).Text = "0" + ((TextBox)sender).Text;
                    ((TextBox)sender).SelectionStart = 1;
                }
                else if (((TextBox)sender).Text.IndexOf(btnKey[11].Text) >= 0 && ((TextBox)sender).SelectionStart == 2)
                {
                    // The same padding applies after a leading minus: the zero goes in after the
                    // sign and the caret stays at 2.
                    e.Handled = true;
                    ((TextBox)sender).Text = (((TextBox)sender).Text).Substring(0, 1) + "0" + (((TextBox)sender).Text).Substring(1);
                    ((TextBox)sender).SelectionStart = 2;
                }
            }

            else if (e.KeyCode == Keys.Right)
            {
                // Right at the end of the text appends a "0", which adds a new lowest digit that
                // can be stepped.
                if (((TextBox)sender).SelectionStart == ((TextBox)sender).Text.Length)
                {
                    e.Handled = true;
                    ((TextBox)sender).Text = ((TextBox)sender).Text + "0";
                    ((TextBox)sender).SelectionStart = ((TextBox)sender).Text.Length;
                }
            }



        }

        /// <summary>
        /// Filters typed characters: only digits, Backspace, Enter, Esc and the keypad's minus and
        /// decimal characters get through. Minus switches the sign on and off, and Enter and Esc
        /// trigger their actions.
        /// </summary>
        private void txtInput_KeyPress(object sender, KeyPressEventArgs e)
        {
                                                                                            //->Backspace Enter Esc btnMB btnDecimal
            if (((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 0x08 || e.KeyChar == 0x0d || e.KeyChar == 0x1B || e.KeyChar == System.Text.Encoding.ASCII.GetBytes(btnKey[11].Text)[0] || e.KeyChar == System.Text.Encoding.ASCII.GetBytes(btnKey[10].Text)[0])) == false)
            {
                e.Handled = true; // Non-input char
            }

            // The minus key never inserts at the caret. It removes the first character when a
            // minus is present, or adds one at the front, and moves the caret to stay on the same
            // digit.
            if (e.KeyChar == System.Text.Encoding.ASCII.GetBytes(btnKey[11].Text)[0]) //-
            {
                e.Handled = true; // Origin "-" will replace new "-"
                int cursor = ((TextBox)sender).SelectionStart;
                if (((TextBox)sender).Text.IndexOf(btnKey[11].Text) >= 0)
                {
                    ((TextBox)sender).Text = ((TextBox)sender).Text.Substring(1);
                    ((TextBox)sender).SelectionStart = Math.Max(cursor - 1, 0);
                }
                else if (((TextBox)sender).Text.IndexOf(btnKey[11].Text) < 0)
                    {
                        ((TextBox)sender).Text = btnKey[11].Text + ((TextBox)sender).Text;
                        ((TextBox)sender).SelectionStart = cursor + 1;
                    }
            }

            // A second decimal point is rejected.
            if (e.KeyChar == System.Text.Encoding.ASCII.GetBytes(btnKey[10].Text)[0] && ((TextBox)sender).Text.IndexOf(btnKey[10].Text) >= 0)
            {
                e.Handled = true; // Only one '.' to use. 
            }        

            // With a minus present, a digit or point at position 0 is rejected so that nothing can
            // be typed before the sign.
            if ((e.KeyChar == System.Text.Encoding.ASCII.GetBytes(btnKey[10].Text)[0] || (e.KeyChar >= '0' && e.KeyChar <= '9')) && ((TextBox)sender).SelectionStart == 0 && ((TextBox)sender).Text.IndexOf(btnKey[11].Text) != -1)
            {
                e.Handled = true; // Do not allow input behind "-" or "-."
            }
            
            if (e.KeyChar == 0x1B)
            {
                Exit_Input_TextBox();
            }//End of esc key 

            if (e.KeyChar == 0x0D)
            {
                // Enter acts like clicking Enter button 4.
                btnEnter[4].PerformClick();
            }
        }

        /// <summary>
        /// Builds a dialog for the given start folder and filter. RestoreDirectory sets the
        /// process's current directory back after the dialog closes, and FilterIndex 1 selects the
        /// first filter.
        /// </summary>
        private OpenFileDialog OpenFileDialog_Initial(String PathString, String FilterString)
        {
            OpenFileDialog dialog = new OpenFileDialog();

            dialog.InitialDirectory = PathString;
            dialog.Filter = FilterString;
            dialog.RestoreDirectory = true;
            dialog.FilterIndex = 1;

            return dialog;
        }

        /// <summary>
        /// Resolves which file a load or preset button refers to. File_Path comes back empty when
        /// the dialog is cancelled, the preset file is missing, or the index has no preset, so
        /// callers check for "".
        /// </summary>
        private void Open_File(Object sender, String Initial_Path, String[] Demo_File_Path_Array, ref String File_Path)
        {
            File_Path = "";
            
            // Buttons whose Tag is a Value are entry fields, not load buttons, so they are
            // ignored.
            if (((Button)sender).Tag is Value == false)
            {
                Byte index = Get_Button_Index(((Button)sender).Parent, ((Button)sender).Text);

                // Button 0 opens a text-file dialog under Default_Path + Initial_Path.
                if (index == 0) //Use load button and folder dialog
                {
                    OpenFileDialog dialog = OpenFileDialog_Initial(Default_Path + Initial_Path, "Text File|*.txt");

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        File_Path = dialog.FileName;
                    }
                }
                else if (index <= Demo_File_Path_Array.GetUpperBound(0) + 1) // Use Preset Button
                {
                    // Button n maps to preset n − 1; with three presets, buttons 1 to 3 are valid
                    // and later buttons do nothing.
                    string demo_file_path = Default_Path + Demo_File_Path_Array[index - 1];

                    if (File.Exists(demo_file_path) == false)
                    {
                        Show_MessageBox(((Button)sender).Text, MessageBoxType.FileDoNotExist);
                    }
                    else
                    {
                        File_Path = demo_file_path;
                    }
                }
            }
        }

        /// <summary>
        /// Fills Hopping with one frequency per line. Each line must be an unsigned number between
        /// Frequency_Min_Value and Frequency_Max_Value, as set for the selected model, and the file
        /// may hold at most 1024 lines. On failure it shows a format error and returns false.
        /// </summary>
        private Boolean Read_Hopping_File(String File_Name, String File_Path, ref List<UInt32> Hopping)
        {
            Boolean Is_Legal = true;

            if (File_Path != "")
            {
                // The list is cleared before reading, so entries read before the first bad line
                // stay in it when the file is rejected.
                Hopping.Clear();

                UInt16 Temp_Hopping_Counter = 0;

                StreamReader reader = new StreamReader(File_Path);
                do
                {
                    String oneline = reader.ReadLine();
                    
                    // An empty file returns null on the first read, so it is rejected.
                    if (oneline == null)
                    {
                        Is_Legal = false;
                    }

                    if (Is_Legal == true)
                    {
                        // The counter is checked before a line is added, so a 1025th line makes
                        // the file illegal.
                        if (Temp_Hopping_Counter >= 1024)
                        {
                            Is_Legal = false;
                        }
                        else 
                        {
                            if (If_Match_Unsigned_Format_String(oneline, Frequency_Min_Value, Frequency_Max_Value) == false) // string must be digital value (freq)
                            {
                                Is_Legal = false;
                            }
                        }

                        if(Is_Legal == true)
                        {
                            Hopping.Add(Convert.ToUInt32(oneline));
                            Temp_Hopping_Counter = Convert.ToUInt16(Temp_Hopping_Counter + 1);
                        }
                    }

                } while (reader.EndOfStream == false);
                
                reader.Close();
            }
            else
            {                
                // An empty path (a cancelled Open_File) also counts as a failure and shows the
                // error message.
                Is_Legal = false;
            }

            if (Is_Legal == false)
            {
                Show_MessageBox(File_Name, MessageBoxType.FileFormatError);
            }

            return Is_Legal;
        }

        /// <summary>
        /// Fills IQ with one sample per line in the form "I,Q". Both fields must be unsigned values
        /// from 0 to 4095, and the number of samples is limited to IQ_AxisX_MaxValue; failures are
        /// handled as in Read_Hopping_File.
        /// </summary>
        private Boolean Read_Analog_IQ_File(String File_Name, String File_Path, ref List<UInt32> IQ) // separate "Multi_Carrier_File"
        {
            Boolean Is_Legal = true;

            if (File_Path != "")
            {
                IQ.Clear();

                UInt16 Temp_IQ_Counter = 0;

                StreamReader reader = new StreamReader(File_Path);

                do
                {
                    String oneline = reader.ReadLine();

                    if (oneline == null) // Reach the end of file. File Error!
                    {
                        Is_Legal = false;
                    }

                    if (Is_Legal == true)
                    {
                        char[] separator = { ',' };
                        string[] Splited_Strings = oneline.Split(separator);

                        // Lines with more or fewer than one comma are rejected.
                        if (Splited_Strings.GetLength(0) != 2)
                        {
                            Is_Legal = false;
                        }
                        else 
                        {
                            // The limit is checked before adding, so the file may hold at most
                            // IQ_AxisX_MaxValue samples.
                            if (Temp_IQ_Counter >= IQ_AxisX_MaxValue)
                            {
                                Is_Legal = false;
                            }
                            else
                            {                                
                                for (int i = Splited_Strings.GetLowerBound(0); i <= Splited_Strings.GetUpperBound(0); i++)
                                {
                                    if (If_Match_Unsigned_Format_String(Splited_Strings[i], 0, 4095) == false) //I/Q value: 0 ~ 4095 (12bits)
                                    {
                                        Is_Legal = false;
                                    }
                                }
                            }
                        }

                        if(Is_Legal == true)
                        {
                            IQ.Add(Convert.ToUInt32(Splited_Strings[0]) << 16 | Convert.ToUInt32(Splited_Strings[1]));
                            Temp_IQ_Counter = Convert.ToUInt16(Temp_IQ_Counter + 1);
                        }
                    }

                } while (reader.EndOfStream == false);

                reader.Close();
            }
            else
            {                
                // An empty path is rejected and shows the format error, as in Read_Hopping_File.
                Is_Legal = false;
            }

            if (Is_Legal == false)
            {
                Show_MessageBox(File_Name, MessageBoxType.FileFormatError);
            }

            return Is_Legal;
        }
        #endregion

        #endregion
    }
}
