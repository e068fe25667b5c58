/*
 * Builds the form's second-level button groups, the mode-information labels and the chart fonts in
 * code. The two button initializers share one pattern: they write captions into a single local
 * text array, then create one Button per slot of a pre-sized field array, style it, wire its
 * group's Click handler and add it to the matching panel. Each group overwrites only the caption
 * slots it names, so slots it leaves alone keep text from the group before. The label initializer
 * creates the caption labels and restyles the existing value-label fields, adding both to
 * pnlMode_Info. Set_TeeChart_Font applies one font name and size to the IQ, pattern, constellation
 * and spectrum charts. The button, label and panel arrays and Demo_Name must already be allocated,
 * because every loop reads their bounds and indexes into them directly.
 */
using System;
using System.Windows.Forms;

namespace TSG
{
    public partial class frmMain : Form
    {
        #region Button Panel Of Function_Button Initialize
        // 第二層Button初始化
        private void Sencond_Function_Button_Panel_Of_Function_Button_Initialize()
        {
            // 第二層Button的字串
            string[] Sencond_Function_Button_Text = new string[btnSencond_Function_Button_F11.GetUpperBound(0) + 1];
            #region Frequency
            // The shared caption array takes its length from the F11 group (upper bound plus one).
            // Every group below therefore indexes it safely only if no group has more buttons than
            // F11. F11 writes slots 0 to 8, so that array holds at least nine entries. The
            // frequency group's first panel uses six captions, "w/o" and "with" pulse modulation.
            Sencond_Function_Button_Text[0] = "Single Freq" + Environment.NewLine + "w/o Pulse Mod";
            Sencond_Function_Button_Text[1] = "Freq Sweeping" + Environment.NewLine + "w/o Pulse Mod";
            Sencond_Function_Button_Text[2] = "Freq Hopping" + Environment.NewLine + "w/o Pulse Mod";
            Sencond_Function_Button_Text[3] = "Single Freq" + Environment.NewLine + "with Pulse Mod";
            Sencond_Function_Button_Text[4] = "Freq Sweeping" + Environment.NewLine + "with Pulse Mod";
            Sencond_Function_Button_Text[5] = "Freq Hopping" + Environment.NewLine + "with Pulse Mod";

            // The loop runs over F0's own bounds, so F0's allocated length sets how many buttons
            // appear, not the number of captions written above. Button i takes caption slot i.
            for (int i = btnSencond_Function_Button_F0.GetLowerBound(0); i <= btnSencond_Function_Button_F0.GetUpperBound(0); i++)
            {
                // Each call builds fresh Button objects. Buttons already added to the panel by an
                // earlier call are not removed here.
                this.btnSencond_Function_Button_F0[i] = new System.Windows.Forms.Button();
                btnSencond_Function_Button_F0[i].AutoSize = false;
                btnSencond_Function_Button_F0[i].FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                // Name holds only the index inside the group as text, such as "0" or "3". Buttons
                // in different groups therefore share names, and a handler can tell groups apart
                // only by which handler fired.
                btnSencond_Function_Button_F0[i].Name = Convert.ToString(i);
                btnSencond_Function_Button_F0[i].Text = Sencond_Function_Button_Text[i];
                // A zero margin means no gap is reserved around the button for a layout engine
                // that honours Margin.
                btnSencond_Function_Button_F0[i].Margin = new System.Windows.Forms.Padding(0);
                btnSencond_Function_Button_F0[i].Enabled = true;
                btnSencond_Function_Button_F0[i].Visible = true;
                // Each group has its own Click handler, so the handler identifies the group and
                // the sender's Name identifies the button within it.
                btnSencond_Function_Button_F0[i].Click += new System.EventHandler(btnSencond_Function_Button_F0_Click);
                // The group number matches the panel index, from F0 into pnlFunction_Button[0]
                // through F11 into pnlFunction_Button[11]. The panel array needs at least twelve
                // entries.
                pnlFunction_Button[0].Controls.Add(this.btnSencond_Function_Button_F0[i]);
            }

            // Only slots 0 to 4 are rewritten here. Slot 5 still holds "Freq Hopping with Pulse
            // Mod" from the F0 group. If F1 had six buttons, the sixth would show that leftover
            // caption.
            Sencond_Function_Button_Text[0] = "Start Freq" + Environment.NewLine + "1GHz";
            Sencond_Function_Button_Text[1] = "Stop Freq" + Environment.NewLine + "2GHz";
            Sencond_Function_Button_Text[2] = "Step Freq" + Environment.NewLine + "1MHz";
            Sencond_Function_Button_Text[3] = "Scan Poins" + Environment.NewLine + "1000";
            Sencond_Function_Button_Text[4] = "Send to dongle";

            // This loop is the same as F0's and differs only in the array, the Click handler and
            // the target panel. The remaining groups repeat this shape.
            for (int i = btnSencond_Function_Button_F1.GetLowerBound(0); i <= btnSencond_Function_Button_F1.GetUpperBound(0); i++)
            {
                this.btnSencond_Function_Button_F1[i] = new System.Windows.Forms.Button();
                btnSencond_Function_Button_F1[i].AutoSize = false;
                btnSencond_Function_Button_F1[i].FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnSencond_Function_Button_F1[i].Name = Convert.ToString(i);
                btnSencond_Function_Button_F1[i].Text = Sencond_Function_Button_Text[i];
                btnSencond_Function_Button_F1[i].Margin = new System.Windows.Forms.Padding(0);
                btnSencond_Function_Button_F1[i].Enabled = true;
                btnSencond_Function_Button_F1[i].Visible = true;
                btnSencond_Function_Button_F1[i].Click += new System.EventHandler(btnSencond_Function_Button_F1_Click);
                pnlFunction_Button[1].Controls.Add(this.btnSencond_Function_Button_F1[i]);
            }

            #endregion
            #region Sweep List
            // Slots 1 and 2 take their text from Demo_Name entries 0 and 1, so Demo_Name must be
            // filled before this method runs. Slots 3 to 5 keep the F1 captions "Scan Poins 1000",
            // "Send to dongle" and F0's last caption.
            Sencond_Function_Button_Text[0] = "Load File";
            Sencond_Function_Button_Text[1] = Demo_Name[0];//"Flight Mode";
            Sencond_Function_Button_Text[2] = Demo_Name[1];//"Cell Search";
            for (int i = btnSencond_Function_Button_F2.GetLowerBound(0); i <= btnSencond_Function_Button_F2.GetUpperBound(0); i++)
            {
                this.btnSencond_Function_Button_F2[i] = new System.Windows.Forms.Button();
                btnSencond_Function_Button_F2[i].AutoSize = false;
                btnSencond_Function_Button_F2[i].FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnSencond_Function_Button_F2[i].Name = Convert.ToString(i);
                btnSencond_Function_Button_F2[i].Text = Sencond_Function_Button_Text[i];
                btnSencond_Function_Button_F2[i].Margin = new System.Windows.Forms.Padding(0);
                btnSencond_Function_Button_F2[i].Enabled = true;
                btnSencond_Function_Button_F2[i].Visible = true;
                btnSencond_Function_Button_F2[i].Click += new System.EventHandler(btnSencond_Function_Button_F2_Click);
                pnlFunction_Button[2].Controls.Add(this.btnSencond_Function_Button_F2[i]);
            }
            #endregion
            #region Pulse
            // The pulse group writes six slots, 0 to 5, replacing every caption left by the
            // earlier frequency and sweep-list groups. Slot 5 is its own "Send to dongle" entry.
            Sencond_Function_Button_Text[0] = "Pulse Period" + Environment.NewLine + "2000us";
            Sencond_Function_Button_Text[1] = "Pulse Width" + Environment.NewLine + "500us";
            Sencond_Function_Button_Text[2] = "Multiple Pulse" + Environment.NewLine + "OFF";
            Sencond_Function_Button_Text[3] = "Pulse Delay" + Environment.NewLine + "100us";
            Sencond_Function_Button_Text[4] = "Pulse Number" + Environment.NewLine + "2";
            Sencond_Function_Button_Text[5] = "Send to dongle";
            for (int i = btnSencond_Function_Button_F3.GetLowerBound(0); i <= btnSencond_Function_Button_F3.GetUpperBound(0); i++)
            {
                this.btnSencond_Function_Button_F3[i] = new System.Windows.Forms.Button();
                btnSencond_Function_Button_F3[i].AutoSize = false;
                btnSencond_Function_Button_F3[i].FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnSencond_Function_Button_F3[i].Name = Convert.ToString(i);
                btnSencond_Function_Button_F3[i].Text = Sencond_Function_Button_Text[i];
                btnSencond_Function_Button_F3[i].Margin = new System.Windows.Forms.Padding(0);
                btnSencond_Function_Button_F3[i].Enabled = true;
                btnSencond_Function_Button_F3[i].Visible = true;
                btnSencond_Function_Button_F3[i].Click += new System.EventHandler(btnSencond_Function_Button_F3_Click);
                pnlFunction_Button[3].Controls.Add(this.btnSencond_Function_Button_F3[i]);
            }

            #endregion
            #region Att
            // The attenuation group rewrites slots 0 to 3 only. Slots 4 and 5 still read "Pulse
            // Number 2" and "Send to dongle" from the pulse group, and a longer F4 array would
            // show them.
            Sencond_Function_Button_Text[0] = "Output Level" + Environment.NewLine + "30dBm";
            Sencond_Function_Button_Text[1] = "Ex Fix Att 30dB" + Environment.NewLine + "OFF";
            Sencond_Function_Button_Text[2] = "Ex Var Att 90dB" + Environment.NewLine + "ON";
            Sencond_Function_Button_Text[3] = "Ex Var Att 90dB" + Environment.NewLine + "10dBm";
            for (int i = btnSencond_Function_Button_F4.GetLowerBound(0); i <= btnSencond_Function_Button_F4.GetUpperBound(0); i++)
            {
                this.btnSencond_Function_Button_F4[i] = new System.Windows.Forms.Button();
                btnSencond_Function_Button_F4[i].AutoSize = false;
                btnSencond_Function_Button_F4[i].FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnSencond_Function_Button_F4[i].Name = Convert.ToString(i);
                btnSencond_Function_Button_F4[i].Text = Sencond_Function_Button_Text[i];
                btnSencond_Function_Button_F4[i].Margin = new System.Windows.Forms.Padding(0);
                btnSencond_Function_Button_F4[i].Enabled = true;
                btnSencond_Function_Button_F4[i].Visible = true;
                btnSencond_Function_Button_F4[i].Click += new System.EventHandler(btnSencond_Function_Button_F4_Click);
                pnlFunction_Button[4].Controls.Add(this.btnSencond_Function_Button_F4[i]);
            }
            // This runs after the loop because the loop creates the button and sets Enabled to
            // true. Placed earlier, the loop would replace the button with an enabled one. Index 2
            // is the "Ex Var Att 90dB ON" button.
            btnSencond_Function_Button_F4[2].Enabled = false;

            #endregion
            #region Trigger
            // These four trigger captions replace slots 0 to 3. The "External" caption is split
            // over two lines like the others.
            Sencond_Function_Button_Text[0] = "None";
            Sencond_Function_Button_Text[1] = "Internal";
            Sencond_Function_Button_Text[2] = "External" + Environment.NewLine + "Fast";
            Sencond_Function_Button_Text[3] = "UART Port";
            for (int i = btnSencond_Function_Button_F5.GetLowerBound(0); i <= btnSencond_Function_Button_F5.GetUpperBound(0); i++)
            {
                this.btnSencond_Function_Button_F5[i] = new System.Windows.Forms.Button();
                btnSencond_Function_Button_F5[i].AutoSize = false;
                btnSencond_Function_Button_F5[i].FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnSencond_Function_Button_F5[i].Name = Convert.ToString(i);
                btnSencond_Function_Button_F5[i].Text = Sencond_Function_Button_Text[i];
                btnSencond_Function_Button_F5[i].Margin = new System.Windows.Forms.Padding(0);
                btnSencond_Function_Button_F5[i].Enabled = true;
                btnSencond_Function_Button_F5[i].Visible = true;
                btnSencond_Function_Button_F5[i].Click += new System.EventHandler(btnSencond_Function_Button_F5_Click);
                pnlFunction_Button[5].Controls.Add(this.btnSencond_Function_Button_F5[i]);
            }
            // The "UART Port" button is created, wired and added like the rest, then hidden. It
            // must follow the loop for the same reason as the disabled attenuation button.
            btnSencond_Function_Button_F5[3].Visible = false;

            #endregion
            #region ARB Wizard
            // The wizard group writes seven slots and reads Demo_Name entries 2, 3, 4, 14 and 15.
            // The highest index, 15, means Demo_Name needs at least sixteen entries.
            Sencond_Function_Button_Text[0] = "Load File";
            Sencond_Function_Button_Text[1] = Demo_Name[2];//"LTE";
            Sencond_Function_Button_Text[2] = Demo_Name[3];//"TD-LTE";
            Sencond_Function_Button_Text[3] = Demo_Name[4];//"802.11b/g/n";
            Sencond_Function_Button_Text[4] = Demo_Name[14];//"BT 2.0";
            Sencond_Function_Button_Text[5] = Demo_Name[15];//"BT 2.1";
            // Slot 6 is the first time any group writes index 6. This is why the F6 array, if it
            // has seven buttons, gets a caption of its own there.
            Sencond_Function_Button_Text[6] = "Set Step Time" + Environment.NewLine + "20us";
            for (int i = btnSencond_Function_Button_F6.GetLowerBound(0); i <= btnSencond_Function_Button_F6.GetUpperBound(0); i++)
            {
                this.btnSencond_Function_Button_F6[i] = new System.Windows.Forms.Button();
                btnSencond_Function_Button_F6[i].AutoSize = false;
                btnSencond_Function_Button_F6[i].FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnSencond_Function_Button_F6[i].Name = Convert.ToString(i);
                btnSencond_Function_Button_F6[i].Text = Sencond_Function_Button_Text[i];
                btnSencond_Function_Button_F6[i].Margin = new System.Windows.Forms.Padding(0);
                btnSencond_Function_Button_F6[i].Enabled = true;
                btnSencond_Function_Button_F6[i].Visible = true;
                btnSencond_Function_Button_F6[i].Click += new System.EventHandler(btnSencond_Function_Button_F6_Click);
                pnlFunction_Button[6].Controls.Add(this.btnSencond_Function_Button_F6[i]);
            }
            // The F7 group rewrites slots 0 to 4 with Demo_Name entries 5 to 7. Slots 5 and 6 keep
            // F6's "BT 2.1" demo name and "Set Step Time 20us".
            Sencond_Function_Button_Text[0] = "Load File";
            Sencond_Function_Button_Text[1] = Demo_Name[5];//"802.11b";
            Sencond_Function_Button_Text[2] = Demo_Name[6];//"802.11g";
            Sencond_Function_Button_Text[3] = Demo_Name[7];//"802.11n";
            Sencond_Function_Button_Text[4] = "Set Step Time" + Environment.NewLine + "20us";
            for (int i = btnSencond_Function_Button_F7.GetLowerBound(0); i <= btnSencond_Function_Button_F7.GetUpperBound(0); i++)
            {
                this.btnSencond_Function_Button_F7[i] = new System.Windows.Forms.Button();
                btnSencond_Function_Button_F7[i].AutoSize = false;
                btnSencond_Function_Button_F7[i].FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnSencond_Function_Button_F7[i].Name = Convert.ToString(i);
                btnSencond_Function_Button_F7[i].Text = Sencond_Function_Button_Text[i];
                btnSencond_Function_Button_F7[i].Margin = new System.Windows.Forms.Padding(0);
                btnSencond_Function_Button_F7[i].Enabled = true;
                btnSencond_Function_Button_F7[i].Visible = true;
                btnSencond_Function_Button_F7[i].Click += new System.EventHandler(btnSencond_Function_Button_F7_Click);
                pnlFunction_Button[7].Controls.Add(this.btnSencond_Function_Button_F7[i]);
            }

            // This is the same five-slot layout as F7, with Demo_Name entries 8 to 10. Slot 4
            // again holds the step-time caption.
            Sencond_Function_Button_Text[0] = "Load File";
            Sencond_Function_Button_Text[1] = Demo_Name[8];//"802.16e-WiMAX";
            Sencond_Function_Button_Text[2] = Demo_Name[9];//"802.16e-Preamble";
            Sencond_Function_Button_Text[3] = Demo_Name[10];//"802.16e-MAP";
            Sencond_Function_Button_Text[4] = "Set Step Time" + Environment.NewLine + "20us";
            for (int i = btnSencond_Function_Button_F8.GetLowerBound(0); i <= btnSencond_Function_Button_F8.GetUpperBound(0); i++)
            {
                this.btnSencond_Function_Button_F8[i] = new System.Windows.Forms.Button();
                btnSencond_Function_Button_F8[i].AutoSize = false;
                btnSencond_Function_Button_F8[i].FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnSencond_Function_Button_F8[i].Name = Convert.ToString(i);
                btnSencond_Function_Button_F8[i].Text = Sencond_Function_Button_Text[i];
                btnSencond_Function_Button_F8[i].Margin = new System.Windows.Forms.Padding(0);
                btnSencond_Function_Button_F8[i].Enabled = true;
                btnSencond_Function_Button_F8[i].Visible = true;
                btnSencond_Function_Button_F8[i].Click += new System.EventHandler(btnSencond_Function_Button_F8_Click);
                pnlFunction_Button[8].Controls.Add(this.btnSencond_Function_Button_F8[i]);
            }

            // This is the same five-slot layout, with Demo_Name entries 11 to 13. Together with
            // the earlier groups, Demo_Name entries 0 to 15 are all read in this method.
            Sencond_Function_Button_Text[0] = "Load File";
            Sencond_Function_Button_Text[1] = Demo_Name[11];//"802.16e-Full";
            Sencond_Function_Button_Text[2] = Demo_Name[12];//"BT 1.0";
            Sencond_Function_Button_Text[3] = Demo_Name[13];//"BT EDR";
            Sencond_Function_Button_Text[4] = "Set Step Time" + Environment.NewLine + "20us";
            for (int i = btnSencond_Function_Button_F9.GetLowerBound(0); i <= btnSencond_Function_Button_F9.GetUpperBound(0); i++)
            {
                this.btnSencond_Function_Button_F9[i] = new System.Windows.Forms.Button();
                btnSencond_Function_Button_F9[i].AutoSize = false;
                btnSencond_Function_Button_F9[i].FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnSencond_Function_Button_F9[i].Name = Convert.ToString(i);
                btnSencond_Function_Button_F9[i].Text = Sencond_Function_Button_Text[i];
                btnSencond_Function_Button_F9[i].Margin = new System.Windows.Forms.Padding(0);
                btnSencond_Function_Button_F9[i].Enabled = true;
                btnSencond_Function_Button_F9[i].Visible = true;
                btnSencond_Function_Button_F9[i].Click += new System.EventHandler(btnSencond_Function_Button_F9_Click);
                pnlFunction_Button[9].Controls.Add(this.btnSencond_Function_Button_F9[i]);
            }

            #endregion
            #region Trigger
            // This second trigger group sets only slots 0 and 1. Any further F10 buttons would
            // show the F9 captions still held in slots 2 onward.
            Sencond_Function_Button_Text[0] = "Internal";
            Sencond_Function_Button_Text[1] = "External";
            for (int i = btnSencond_Function_Button_F10.GetLowerBound(0); i <= btnSencond_Function_Button_F10.GetUpperBound(0); i++)
            {
                this.btnSencond_Function_Button_F10[i] = new System.Windows.Forms.Button();
                btnSencond_Function_Button_F10[i].AutoSize = false;
                btnSencond_Function_Button_F10[i].FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnSencond_Function_Button_F10[i].Name = Convert.ToString(i);
                btnSencond_Function_Button_F10[i].Text = Sencond_Function_Button_Text[i];
                btnSencond_Function_Button_F10[i].Margin = new System.Windows.Forms.Padding(0);
                btnSencond_Function_Button_F10[i].Enabled = true;
                btnSencond_Function_Button_F10[i].Visible = true;
                btnSencond_Function_Button_F10[i].Click += new System.EventHandler(btnSencond_Function_Button_F10_Click);
                pnlFunction_Button[10].Controls.Add(this.btnSencond_Function_Button_F10[i]);
            }

            #endregion
            #region Calibration
            // The calibration group writes nine slots, 0 to 8, the most of any group here. F11
            // must therefore have at least nine buttons for "Calibrate" in slot 8 to appear.
            Sencond_Function_Button_Text[0] = "Synchronization" + Environment.NewLine + "OFF";
            Sencond_Function_Button_Text[1] = "Measurement" + Environment.NewLine + "S11,S21 with loss";
            Sencond_Function_Button_Text[2] = "Loss Input" + Environment.NewLine + "100 dB";
            Sencond_Function_Button_Text[3] = "Center Freq" + Environment.NewLine + "1 GHz";
            Sencond_Function_Button_Text[4] = "Span" + Environment.NewLine + "1 MHz";
            Sencond_Function_Button_Text[5] = "Amplitude" + Environment.NewLine + "10 dBm";
            Sencond_Function_Button_Text[6] = "Send to dongle";
            Sencond_Function_Button_Text[7] = "Cal Count" + Environment.NewLine + "3";
            Sencond_Function_Button_Text[8] = "Calibrate";

            // F11 is also the array that sized the caption array, so this loop always stays inside
            // the caption array's bounds.
            for (int i = btnSencond_Function_Button_F11.GetLowerBound(0); i <= btnSencond_Function_Button_F11.GetUpperBound(0); i++)
            {
                this.btnSencond_Function_Button_F11[i] = new System.Windows.Forms.Button();
                btnSencond_Function_Button_F11[i].AutoSize = false;
                btnSencond_Function_Button_F11[i].FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnSencond_Function_Button_F11[i].Name = Convert.ToString(i);
                btnSencond_Function_Button_F11[i].Text = Sencond_Function_Button_Text[i];
                btnSencond_Function_Button_F11[i].Margin = new System.Windows.Forms.Padding(0);
                btnSencond_Function_Button_F11[i].Enabled = true;
                btnSencond_Function_Button_F11[i].Visible = true;
                btnSencond_Function_Button_F11[i].Click += new System.EventHandler(btnSencond_Function_Button_F11_Click);
                pnlFunction_Button[11].Controls.Add(this.btnSencond_Function_Button_F11[i]);
            }

            #endregion
        }
        #endregion
        #region Button Panel Of System_Button Initialize
        // 第二層Button初始化
        private void Sencond_Function_Button_Panel_Of_System_Button_Initialize()
        {

            // 第二層Button的字串
            string[] Sencond_Function_Button_Text = new string[btnSencond_Function_Button_S3.GetUpperBound(0) + 1];

            #region System

            // In this method the caption array is sized from the S3 group. S3 writes slot 6, so
            // the array must hold at least seven entries for the assignments below to succeed.
            Sencond_Function_Button_Text[0] = "Manual AMP Cal" + Environment.NewLine + "0 dBm";
            Sencond_Function_Button_Text[1] = "Manual I Cal" + Environment.NewLine + "0";
            Sencond_Function_Button_Text[2] = "Manual Q Cal" + Environment.NewLine + "0";
            Sencond_Function_Button_Text[3] = "Send Cal File" + Environment.NewLine + "to dongle";
            Sencond_Function_Button_Text[4] = "Change Dongle" + Environment.NewLine + "Serial Number";
            Sencond_Function_Button_Text[5] = "Version";

            // The system groups use the same create, style, wire and add loop as the function
            // groups.
            for (int i = btnSencond_Function_Button_S1.GetLowerBound(0); i <= btnSencond_Function_Button_S1.GetUpperBound(0); i++)
            {
                this.btnSencond_Function_Button_S1[i] = new System.Windows.Forms.Button();
                btnSencond_Function_Button_S1[i].AutoSize = false;
                btnSencond_Function_Button_S1[i].FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnSencond_Function_Button_S1[i].Name = Convert.ToString(i);
                btnSencond_Function_Button_S1[i].Text = Sencond_Function_Button_Text[i];
                btnSencond_Function_Button_S1[i].Margin = new System.Windows.Forms.Padding(0);
                btnSencond_Function_Button_S1[i].Enabled = true;
                btnSencond_Function_Button_S1[i].Visible = true;
                btnSencond_Function_Button_S1[i].Click += new System.EventHandler(btnSencond_Function_Button_S1_Click);
                // System groups S1 to S4 go into pnlSystem_Button entries 1 to 4. Entry 0 receives
                // nothing here.
                pnlSystem_Button[1].Controls.Add(this.btnSencond_Function_Button_S1[i]);
            }

            #endregion
            #region About

            // Only slots 0 and 1 change. Any S2 button beyond the second would show S1's leftover
            // captions, such as "Manual Q Cal 0".
            Sencond_Function_Button_Text[0] = "Save Setting";
            Sencond_Function_Button_Text[1] = "Load Setting";
            for (int i = btnSencond_Function_Button_S2.GetLowerBound(0); i <= btnSencond_Function_Button_S2.GetUpperBound(0); i++)
            {
                this.btnSencond_Function_Button_S2[i] = new System.Windows.Forms.Button();
                btnSencond_Function_Button_S2[i].AutoSize = false;
                btnSencond_Function_Button_S2[i].FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnSencond_Function_Button_S2[i].Name = Convert.ToString(i);
                btnSencond_Function_Button_S2[i].Text = Sencond_Function_Button_Text[i];
                btnSencond_Function_Button_S2[i].Margin = new System.Windows.Forms.Padding(0);
                btnSencond_Function_Button_S2[i].Enabled = true;
                btnSencond_Function_Button_S2[i].Visible = true;
                btnSencond_Function_Button_S2[i].Click += new System.EventHandler(btnSencond_Function_Button_S2_Click);
                pnlSystem_Button[2].Controls.Add(this.btnSencond_Function_Button_S2[i]);
            }
            #endregion
            #region More
            // Six preset captions fill slots 0 to 5, and slot 6 is chosen below from LastSetting.
            Sencond_Function_Button_Text[0] = "Preset1";
            Sencond_Function_Button_Text[1] = "Preset2";
            Sencond_Function_Button_Text[2] = "Preset3";
            Sencond_Function_Button_Text[3] = "Preset4";
            Sencond_Function_Button_Text[4] = "Preset5";
            Sencond_Function_Button_Text[5] = "Preset6";
            // The caption reflects LastSetting as it is when this method runs. The button text is
            // not tied to the field afterwards. For example, true gives "Last_setting" over " ON".
            if (LastSetting == true)
            {
                Sencond_Function_Button_Text[6] = "Last_setting" + Environment.NewLine + " ON";
            }
            else
            {
                Sencond_Function_Button_Text[6] = "Last_setting" + Environment.NewLine + " OFF";
            }

            for (int i = btnSencond_Function_Button_S3.GetLowerBound(0); i <= btnSencond_Function_Button_S3.GetUpperBound(0); i++)
            {
                this.btnSencond_Function_Button_S3[i] = new System.Windows.Forms.Button();
                btnSencond_Function_Button_S3[i].AutoSize = false;
                btnSencond_Function_Button_S3[i].FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnSencond_Function_Button_S3[i].Name = Convert.ToString(i);
                btnSencond_Function_Button_S3[i].Text = Sencond_Function_Button_Text[i];
                // S3 and S4 also store the index in Tag as a boxed int, unlike the function
                // groups. A handler can cast Tag back to int instead of parsing Name.
                btnSencond_Function_Button_S3[i].Tag = i;
                btnSencond_Function_Button_S3[i].Margin = new System.Windows.Forms.Padding(0);
                btnSencond_Function_Button_S3[i].Enabled = true;
                btnSencond_Function_Button_S3[i].Visible = true;
                btnSencond_Function_Button_S3[i].Click += new System.EventHandler(btnSencond_Function_Button_S3_Click);
                pnlSystem_Button[3].Controls.Add(this.btnSencond_Function_Button_S3[i]);
            }
            #endregion
            #region Toolbar   
            // Only slot 0 is written. An S4 array longer than one would pick up the preset
            // captions still in slots 1 onward.
            Sencond_Function_Button_Text[0] = "Load Files";
            for (int i = btnSencond_Function_Button_S4.GetLowerBound(0); i <= btnSencond_Function_Button_S4.GetUpperBound(0); i++)
            {
                this.btnSencond_Function_Button_S4[i] = new System.Windows.Forms.Button();
                btnSencond_Function_Button_S4[i].AutoSize = false;
                btnSencond_Function_Button_S4[i].FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                btnSencond_Function_Button_S4[i].Name = Convert.ToString(i);
                btnSencond_Function_Button_S4[i].Text = Sencond_Function_Button_Text[i];
                btnSencond_Function_Button_S4[i].Tag = i;
                btnSencond_Function_Button_S4[i].Margin = new System.Windows.Forms.Padding(0);
                btnSencond_Function_Button_S4[i].Enabled = true;
                btnSencond_Function_Button_S4[i].Visible = true;
                btnSencond_Function_Button_S4[i].Click += new System.EventHandler(btnSencond_Function_Button_S4_Click);
                pnlSystem_Button[4].Controls.Add(this.btnSencond_Function_Button_S4[i]);
            }

            #endregion
        }
        #endregion
        #region Label Panel Initialize
        // Label初始化
        private void Mode_Infomation_Panel_Initialize()
        {

            // Lable string
            string[] Lable_Text = new string[lblMode_Info_Label.GetUpperBound(0) + 1];
            // The caption array takes its length from lblMode_Info_Label. That label array needs
            // at least eight entries, or the write to slot 7 throws. Any labels beyond eight would
            // get a null caption.
            Lable_Text[0] = "Start Freq";
            Lable_Text[1] = "Stop Freq";
            Lable_Text[2] = "Step Freq";
            Lable_Text[3] = "Amplitude";
            Lable_Text[4] = "Repeat Time";
            Lable_Text[5] = "Duration Time";
            Lable_Text[6] = "Mode";
            Lable_Text[7] = "Symbol Rate";


            // The caption labels are created here with a FixedSingle border. The value labels
            // below keep their existing objects and get a Fixed3D border, which sets the two kinds
            // apart.
            for (int i = lblMode_Info_Label.GetLowerBound(0); i <= lblMode_Info_Label.GetUpperBound(0); i++)
            {
                this.lblMode_Info_Label[i] = new System.Windows.Forms.Label();
                lblMode_Info_Label[i].AutoSize = false;
                lblMode_Info_Label[i].BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                lblMode_Info_Label[i].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                lblMode_Info_Label[i].Margin = new System.Windows.Forms.Padding(0);
                lblMode_Info_Label[i].Enabled = true;
                lblMode_Info_Label[i].Visible = true;
                // Every caption label gets the same Name, so Name cannot be used to find a
                // particular caption. The array index is the only handle.
                lblMode_Info_Label[i].Name = "lblMode_Info_Label";
                lblMode_Info_Label[i].Text = Lable_Text[i];
                pnlMode_Info.Controls.Add(this.lblMode_Info_Label[i]);
            }

            // The value labels are existing fields and are not constructed here, so they must
            // exist before this method is called. They are added after the eight captions, so they
            // follow them in pnlMode_Info.Controls.
            lblStart_Freq.AutoSize = false;
            lblStart_Freq.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblStart_Freq.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblStart_Freq.Margin = new System.Windows.Forms.Padding(0);
            lblStart_Freq.Enabled = true;
            lblStart_Freq.Visible = true;
            lblStart_Freq.Name = "lblStart_Freq";
            // Only the start-frequency value gets a numeric starting text. Every other value label
            // starts as "-".
            lblStart_Freq.Text = "1200.032 MHz";
            pnlMode_Info.Controls.Add(this.lblStart_Freq);


            lblStop_Freq.AutoSize = false;
            lblStop_Freq.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblStop_Freq.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblStop_Freq.Margin = new System.Windows.Forms.Padding(0);
            lblStop_Freq.Enabled = true;
            lblStop_Freq.Visible = true;
            lblStop_Freq.Name = "lblStop_Freq";
            lblStop_Freq.Text = "-";
            pnlMode_Info.Controls.Add(this.lblStop_Freq);


            lblStep_Freq.AutoSize = false;
            lblStep_Freq.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblStep_Freq.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblStep_Freq.Margin = new System.Windows.Forms.Padding(0);
            lblStep_Freq.Enabled = true;
            lblStep_Freq.Visible = true;
            lblStep_Freq.Name = "lblStep_Freq";
            lblStep_Freq.Text = "-";
            pnlMode_Info.Controls.Add(this.lblStep_Freq);


            lblAmplitude.AutoSize = false;
            lblAmplitude.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblAmplitude.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblAmplitude.Margin = new System.Windows.Forms.Padding(0);
            lblAmplitude.Enabled = true;
            lblAmplitude.Visible = true;
            lblAmplitude.Name = "lblAmplitude";
            lblAmplitude.Text = "-";
            pnlMode_Info.Controls.Add(this.lblAmplitude);


            lblRepeat_Time.AutoSize = false;
            lblRepeat_Time.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblRepeat_Time.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblRepeat_Time.Margin = new System.Windows.Forms.Padding(0);
            lblRepeat_Time.Enabled = true;
            lblRepeat_Time.Visible = true;
            lblRepeat_Time.Name = "lblRepeat_Time";
            lblRepeat_Time.Text = "-";
            pnlMode_Info.Controls.Add(this.lblRepeat_Time);


            lblDuration_Time.AutoSize = false;
            lblDuration_Time.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblDuration_Time.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblDuration_Time.Margin = new System.Windows.Forms.Padding(0);
            lblDuration_Time.Enabled = true;
            lblDuration_Time.Visible = true;
            lblDuration_Time.Name = "lblDuration_Time";
            lblDuration_Time.Text = "-";
            pnlMode_Info.Controls.Add(this.lblDuration_Time);


            lblMode.AutoSize = false;
            lblMode.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblMode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblMode.Margin = new System.Windows.Forms.Padding(0);
            lblMode.Enabled = true;
            lblMode.Visible = true;
            lblMode.Name = "lblMode";
            lblMode.Text = "-";
            pnlMode_Info.Controls.Add(this.lblMode);


            // lblIQTime is the eighth value label, added last. That brings the value labels to the
            // same count as the eight captions.
            lblIQTime.AutoSize = false;
            lblIQTime.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblIQTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            lblIQTime.Margin = new System.Windows.Forms.Padding(0);
            lblIQTime.Enabled = true;
            lblIQTime.Visible = true;
            lblIQTime.Name = "lblIQTime";
            lblIQTime.Text = "-";
            pnlMode_Info.Controls.Add(this.lblIQTime);

        }
        #endregion

        #region All_Controls_Initialize

        /// <summary>
        /// Runs MainForm_Initialize and then Panel_Initialize in that order, and does nothing else
        /// itself.
        /// </summary>
        private void All_Controls_Initialize()
        {
            // Main Form Control Initialize
            MainForm_Initialize();
            // Panel Initialize
            Panel_Initialize();
        }

        /// <summary>
        /// Copies one font name and size onto text elements of five chart objects. The IQ chart
        /// gets axis labels, footer and legend, and the pattern charts also get a header. The
        /// constellation chart gets enlarged axis titles, and the spectrum chart gets three axes
        /// with bold titles. Sizes are taken as given, so the caller chooses the scale.
        /// </summary>
        private void Set_TeeChart_Font(string Font_Name, int Font_Size)
        {
            //IQ raw data
            tchIQRawData.Axis.Bottom.Labels.Font.Name = Font_Name;
            // Name and size are set separately on the same Font object, so each line changes one
            // property. The IQ chart's header and axis titles are not touched here.
            tchIQRawData.Axis.Bottom.Labels.Font.Size = Font_Size;
            tchIQRawData.Axis.Left.Labels.Font.Name = Font_Name;
            tchIQRawData.Axis.Left.Labels.Font.Size = Font_Size;
            tchIQRawData.Footer.Font.Name = Font_Name;
            tchIQRawData.Footer.Font.Size = Font_Size;
            tchIQRawData.Legend.Font.Name = Font_Name;
            tchIQRawData.Legend.Font.Size = Font_Size;

            //pattern
            for (int count = tchPattern.GetLowerBound(0); count < tchPattern.GetLength(0); count++)
            {
                // The loop runs from GetLowerBound(0) while count is below GetLength(0). For a
                // zero-based array this covers every pattern chart, for example indices 0 to 3
                // when the length is 4.
                tchPattern[count].Axis.Bottom.Labels.Font.Name = Font_Name;
                tchPattern[count].Axis.Bottom.Labels.Font.Size = Font_Size;
                tchPattern[count].Axis.Left.Labels.Font.Name = Font_Name;
                tchPattern[count].Axis.Left.Labels.Font.Size = Font_Size;
                // Unlike the IQ chart, each pattern chart also gets its header font set.
                tchPattern[count].Header.Font.Name = Font_Name;
                tchPattern[count].Header.Font.Size = Font_Size;
                tchPattern[count].Footer.Font.Name = Font_Name;
                tchPattern[count].Footer.Font.Size = Font_Size;
                tchPattern[count].Legend.Font.Name = Font_Name;
                tchPattern[count].Legend.Font.Size = Font_Size;
            }
           
            #region EVM
            // Constellation axis titles are two points larger than the axis labels. Called with
            // size 9, the titles become 11 and the labels stay 9.
            tchConstellation.Axis.Bottom.Title.Font.Name = Font_Name;
            tchConstellation.Axis.Bottom.Title.Font.Size = Font_Size + 2;
            tchConstellation.Axis.Left.Title.Font.Name = Font_Name;
            tchConstellation.Axis.Left.Title.Font.Size = Font_Size + 2;
            tchConstellation.Axis.Bottom.Labels.Font.Name = Font_Name;
            tchConstellation.Axis.Bottom.Labels.Font.Size = Font_Size;
            tchConstellation.Axis.Left.Labels.Font.Name = Font_Name;
            tchConstellation.Axis.Left.Labels.Font.Size = Font_Size;
            tchConstellation.Footer.Font.Name = Font_Name;
            tchConstellation.Footer.Font.Size = Font_Size;
            #endregion

            #region SA
            // The spectrum chart is the only one here whose right axis is styled, covering both
            // its labels and its title.
            tchSAChart.Axis.Bottom.Labels.Font.Name = Font_Name;
            tchSAChart.Axis.Bottom.Labels.Font.Size = Font_Size;
            tchSAChart.Axis.Left.Labels.Font.Name = Font_Name;
            tchSAChart.Axis.Left.Labels.Font.Size = Font_Size;
            tchSAChart.Axis.Right.Labels.Font.Name = Font_Name;
            tchSAChart.Axis.Right.Labels.Font.Size = Font_Size;
            tchSAChart.Axis.Left.Title.Font.Name = Font_Name;
            // Bold is set only on the spectrum chart's axis titles. Their size equals Font_Size
            // with no increase, unlike the constellation titles.
            tchSAChart.Axis.Left.Title.Font.Bold = true;
            tchSAChart.Axis.Left.Title.Font.Size = Font_Size;
            tchSAChart.Axis.Right.Title.Font.Name = Font_Name;
            tchSAChart.Axis.Right.Title.Font.Bold = true;
            tchSAChart.Axis.Right.Title.Font.Size = Font_Size;
            tchSAChart.Axis.Bottom.Title.Font.Name = Font_Name;
            tchSAChart.Axis.Bottom.Title.Font.Bold = true;
            tchSAChart.Axis.Bottom.Title.Font.Size = Font_Size;
            #endregion

        }
        #endregion
    }
}
