/*
 * Applies the main form's fonts, colours, a table of fixed numeric parameters, and the sizes and
 * positions of the controls in its panels and control arrays. Set_Controls_Font derives six Arial
 * fonts from one base size and hands each one to a group of controls; Set_Controls_Color sets
 * fixed colours. The layout methods give every control in a group the same size and then place
 * each control relative to one placed just before it, so the order of statements inside them
 * matters. Locate_Knob reads positions that Set_Input_Panel_Controls_Size_And_Location writes, so
 * it has to run after that method.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;

namespace TSG
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Builds six Arial fonts whose sizes climb one point at a time from Font_Size minus 3 and
        /// hands each to a group of controls. Each Font object is shared by every control in its
        /// group, not copied, so disposing it through one control would affect them all. Fonts[2]
        /// is built but never assigned to anything.
        /// </summary>
        private void Set_Controls_Font(float Font_Size)
        {
            // Index i sets both size and style: with Font_Size 12 the sizes are 9, 10, 11, 12, 13
            // and 14. Only indexes 0 and 5 are bold.
            System.Drawing.Font[] Fonts = new System.Drawing.Font[6];
            System.Drawing.FontStyle[] Font_Styles = new System.Drawing.FontStyle[6];
            Font_Styles[0] = System.Drawing.FontStyle.Bold;
            Font_Styles[1] = System.Drawing.FontStyle.Regular;
            Font_Styles[2] = System.Drawing.FontStyle.Regular;
            Font_Styles[3] = System.Drawing.FontStyle.Regular;
            Font_Styles[4] = System.Drawing.FontStyle.Regular;
            Font_Styles[5] = System.Drawing.FontStyle.Bold;

            for (int i = Fonts.GetLowerBound(0); i <= Fonts.GetUpperBound(0); i++)
            {
                // Font_Size must be greater than 3, or Fonts[0] gets a size of zero or less and
                // the Font constructor throws ArgumentException.
                Fonts[i] = new System.Drawing.Font("Arial", Font_Size - 3 + i, Font_Styles[i]);
            }
            System.Drawing.Font Temp_Font = Fonts[0];
            // Every btnEnter except the last gets the smallest font, which is bold. The loop at
            // the Fonts[3] step then overwrites index 4 and up, so in the end only indexes 0 to 3
            // keep this font.
            for (int i = btnEnter.GetLowerBound(0); i <= btnEnter.GetUpperBound(0) - 1; i++)
            { btnEnter[i].Font = Temp_Font; }
            // Fonts[1] (Font_Size - 2) goes to the scroll buttons and to every second-function
            // button array.
            Temp_Font = Fonts[1];
            for (int i = btnSencond_Function_Scroll.GetLowerBound(0); i <= btnSencond_Function_Scroll.GetUpperBound(0); i++)
            { btnSencond_Function_Scroll[i].Font = Temp_Font; }
            for (int i = btnSencond_Function_Button_F0.GetLowerBound(0); i <= btnSencond_Function_Button_F0.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F0[i].Font = Temp_Font; }
            for (int i = btnSencond_Function_Button_F1.GetLowerBound(0); i <= btnSencond_Function_Button_F1.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F1[i].Font = Temp_Font; }
            for (int i = btnSencond_Function_Button_F2.GetLowerBound(0); i <= btnSencond_Function_Button_F2.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F2[i].Font = Temp_Font; }
            for (int i = btnSencond_Function_Button_F3.GetLowerBound(0); i <= btnSencond_Function_Button_F3.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F3[i].Font = Temp_Font; }
            for (int i = btnSencond_Function_Button_F4.GetLowerBound(0); i <= btnSencond_Function_Button_F4.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F4[i].Font = Temp_Font; }
            for (int i = btnSencond_Function_Button_F5.GetLowerBound(0); i <= btnSencond_Function_Button_F5.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F5[i].Font = Temp_Font; }
            for (int i = btnSencond_Function_Button_F6.GetLowerBound(0); i <= btnSencond_Function_Button_F6.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F6[i].Font = Temp_Font; }
            for (int i = btnSencond_Function_Button_F7.GetLowerBound(0); i <= btnSencond_Function_Button_F7.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F7[i].Font = Temp_Font; }
            for (int i = btnSencond_Function_Button_F8.GetLowerBound(0); i <= btnSencond_Function_Button_F8.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F8[i].Font = Temp_Font; }
            for (int i = btnSencond_Function_Button_F9.GetLowerBound(0); i <= btnSencond_Function_Button_F9.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F9[i].Font = Temp_Font; }
            for (int i = btnSencond_Function_Button_F10.GetLowerBound(0); i <= btnSencond_Function_Button_F10.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F10[i].Font = Temp_Font; }
            for (int i = btnSencond_Function_Button_F11.GetLowerBound(0); i <= btnSencond_Function_Button_F11.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F11[i].Font = Temp_Font; }
            for (int i = btnSencond_Function_Button_S1.GetLowerBound(0); i <= btnSencond_Function_Button_S1.GetUpperBound(0); i++)
            { btnSencond_Function_Button_S1[i].Font = Temp_Font; }
            for (int i = btnSencond_Function_Button_S2.GetLowerBound(0); i <= btnSencond_Function_Button_S2.GetUpperBound(0); i++)
            { btnSencond_Function_Button_S2[i].Font = Temp_Font; }
            for (int i = btnSencond_Function_Button_S3.GetLowerBound(0); i <= btnSencond_Function_Button_S3.GetUpperBound(0); i++)
            { btnSencond_Function_Button_S3[i].Font = Temp_Font; }
            for (int i = btnSencond_Function_Button_S4.GetLowerBound(0); i <= btnSencond_Function_Button_S4.GetUpperBound(0); i++)
            { btnSencond_Function_Button_S4[i].Font = Temp_Font; }
            // The chart takes an integer size, so fractional sizes are cut down, not rounded:
            // Font_Size 12.5 gives Fonts[1] size 10.5, and 10 is passed.
            Set_TeeChart_Font(Temp_Font.Name, (int)Temp_Font.Size);

            // Fonts[3] is exactly Font_Size, and most labels, inputs, combo boxes and buttons use
            // it.
            Temp_Font = Fonts[3];
            // This loop starts at a fixed index 4, not at the lower bound, and runs after the loop
            // above. That order is what leaves btnEnter[4] and later with the regular base font.
            for (int i = 4; i <= btnEnter.GetUpperBound(0); i++)
            { btnEnter[i].Font = Temp_Font; }
            // btnKey from index 16 to the end takes the base font here. Indexes 0 to 15 get the
            // larger Fonts[4] further down, so the array needs at least 16 entries.
            for (int i = 16; i <= btnKey.GetUpperBound(0); i++)
            { btnKey[i].Font = Temp_Font; }
            for (int i = btnFunction.GetLowerBound(0); i <= btnFunction.GetUpperBound(0); i++)
            { btnFunction[i].Font = Temp_Font; }
            for (int i = lblLink_Label.GetLowerBound(0); i <= lblLink_Label.GetUpperBound(0); i++)
            { lblLink_Label[i].Font = Temp_Font; }
            for (int i = lblDevice.GetLowerBound(0); i <= lblDevice.GetUpperBound(0); i++)
            { lblDevice[i].Font = Temp_Font; }
            for (int i = lblLink_Status.GetLowerBound(0); i <= lblLink_Status.GetUpperBound(0); i++)
            { lblLink_Status[i].Font = Temp_Font; }
            cboTSG_SN.Font = Temp_Font;
            cboTPM_SN.Font = Temp_Font;
            cboTSA_SN.Font = Temp_Font;
            cboATT_SN.Font = Temp_Font;
            cboPatternGroup.Font = Temp_Font;
            cboConstellationMode.Font = Temp_Font;
            chkIQRawDataStairs.Font = Temp_Font;
            chkPatternDataStairs.Font = Temp_Font;
            lblMessage.Font = Temp_Font;
            for (int i = btnSystem.GetLowerBound(0); i <= btnSystem.GetUpperBound(0); i++)
            { btnSystem[i].Font = Temp_Font; }
            for (int i = lblMode_Info_Label.GetLowerBound(0); i <= lblMode_Info_Label.GetUpperBound(0); i++)
            { lblMode_Info_Label[i].Font = Temp_Font; }
            lblStart_Freq.Font = Temp_Font;
            lblStop_Freq.Font = Temp_Font;
            lblStep_Freq.Font = Temp_Font;
            lblAmplitude.Font = Temp_Font;
            lblRepeat_Time.Font = Temp_Font;
            lblDuration_Time.Font = Temp_Font;
            lblMode.Font = Temp_Font;
            lblIQTime.Font = Temp_Font;
            for (int i = rbtFunction.GetLowerBound(0); i <= rbtFunction.GetUpperBound(0); i++)
            { rbtFunction[i].Font = Temp_Font; }
            txtInput.Font = Temp_Font;
            lblUnit.Font = Temp_Font;
            lblHopping_Count.Font = Temp_Font;
            dgvHopping.Font = Temp_Font;
            for (int i = lblFileName.GetLowerBound(0); i <= lblFileName.GetUpperBound(0); i++)
            { lblFileName[i].Font = Temp_Font; }
            txtNewSN.Font = Temp_Font;
            cboDevice.Font = Temp_Font;
            for (int i = lblSNDesc.GetLowerBound(0); i <= lblSNDesc.GetUpperBound(0); i++)
            { lblSNDesc[i].Font = Temp_Font; }
            for (int i = btnSendSN.GetLowerBound(0); i <= btnSendSN.GetUpperBound(0); i++)
            { btnSendSN[i].Font = Temp_Font; }
            txtPassword.Font = Temp_Font;
            lblPasswordDesc.Font = Temp_Font;
            for (int i = btnPassword.GetLowerBound(0); i <= btnPassword.GetUpperBound(0); i++)
            { btnPassword[i].Font = Temp_Font; }

            // Fonts[4] (Font_Size + 1) goes to the second-function title and to btnKey 0 to 15.
            // Those indexes are fixed, so btnKey must have at least 16 entries.
            Temp_Font = Fonts[4];
            lblSencond_Function_Title.Font = Temp_Font;
            for (int i = 0; i <= 15; i++)
            { btnKey[i].Font = Temp_Font; }

            // Fonts[5], the largest and bold, is used only for the main title.
            Temp_Font = Fonts[5];
            lblMain_Title.Font = Temp_Font;
        }

        /// <summary>
        /// Sets fixed background and foreground colours on the form, its panels and its control
        /// arrays. The second-function buttons and the input box take the colour held in the
        /// clrUnselected field. The fixed indexes used here require pnlLink to have at least 2
        /// entries, rbtFunction at least 6, and pnlFunction_Area_Details at least 1.
        /// </summary>
        private void Set_Controls_Color()
        {
            this.BackColor = System.Drawing.Color.LightGray;
            pnlFunction.BackColor = System.Drawing.Color.LightGray;
            pnlInput.BackColor = System.Drawing.Color.DimGray;
            // pnlLink and pnlSystem are each coloured by fixed indexes 0 and 1, one light and one
            // dark.
            pnlLink[0].BackColor = System.Drawing.Color.LightGray;
            pnlLink[1].BackColor = System.Drawing.Color.DimGray;
            pnlSystem[0].BackColor = System.Drawing.Color.DimGray;
            pnlSystem[1].BackColor = System.Drawing.Color.LightGray;
            pnlCenter.BackColor = System.Drawing.Color.LightSteelBlue;
            pnlMessage.BackColor = System.Drawing.Color.DimGray;
            pnlMode_Info.BackColor = System.Drawing.Color.Black;
            pnlFunction_Area.BackColor = System.Drawing.Color.LightGray;
            pnlSencond_Function.BackColor = System.Drawing.Color.Gray;
            for (int i = btnSendSN.GetLowerBound(0); i <= btnSendSN.GetUpperBound(0); i++)
            { btnSendSN[i].BackColor = System.Drawing.Color.WhiteSmoke; }
            for (int i = btnPassword.GetLowerBound(0); i <= btnPassword.GetUpperBound(0); i++)
            { btnPassword[i].BackColor = System.Drawing.Color.WhiteSmoke; }
            for (int i = lblSNDesc.GetLowerBound(0); i <= lblSNDesc.GetUpperBound(0); i++)
            { lblSNDesc[i].BackColor = System.Drawing.Color.DarkGray; }
            lblPasswordDesc.BackColor = System.Drawing.Color.DarkGray;

            for (int i = btnFunction.GetLowerBound(0); i <= btnFunction.GetUpperBound(0); i++)
            { btnFunction[i].BackColor = System.Drawing.Color.WhiteSmoke; }

            // btnKey is coloured in three steps, and the order matters. Indexes up to 13 become
            // Silver, 14 to the end become WhiteSmoke, and then the next-to-last is set back to
            // Silver. With an upper bound of 17, keys 0 to 13 and 16 end up Silver, and 14, 15 and
            // 17 end up WhiteSmoke.
            for (int i = btnKey.GetLowerBound(0); i <= 13; i++)
            { btnKey[i].BackColor = System.Drawing.Color.Silver; }
            for (int i = 14; i <= btnKey.GetUpperBound(0); i++)
            { btnKey[i].BackColor = System.Drawing.Color.WhiteSmoke; }
            // This runs after the WhiteSmoke loop, so it overrides that loop for this one key.
            btnKey[btnKey.GetUpperBound(0) - 1].BackColor = System.Drawing.Color.Silver;
            for (int i = btnEnter.GetLowerBound(0); i <= btnEnter.GetUpperBound(0); i++)
            { btnEnter[i].BackColor = System.Drawing.Color.WhiteSmoke; }
            for (int i = btnSystem.GetLowerBound(0); i <= btnSystem.GetUpperBound(0); i++)
            { btnSystem[i].BackColor = System.Drawing.Color.WhiteSmoke; }

            for (int i = lblLink_Label.GetLowerBound(0); i <= lblLink_Label.GetUpperBound(0); i++)
            { lblLink_Label[i].BackColor = System.Drawing.Color.DarkGray; }
            for (int i = lblDevice.GetLowerBound(0); i <= lblDevice.GetUpperBound(0); i++)
            { lblDevice[i].BackColor = System.Drawing.Color.WhiteSmoke; }
            for (int i = lblLink_Status.GetLowerBound(0); i <= lblLink_Status.GetUpperBound(0); i++)
            { lblLink_Status[i].BackColor = System.Drawing.Color.WhiteSmoke; }
            cboTSG_SN.BackColor = System.Drawing.Color.WhiteSmoke;
            cboTPM_SN.BackColor = System.Drawing.Color.WhiteSmoke;
            cboTSA_SN.BackColor = System.Drawing.Color.WhiteSmoke;
            cboATT_SN.BackColor = System.Drawing.Color.WhiteSmoke;

            // The check boxes get a transparent background with black text, so the panel colour
            // behind them shows through.
            chkIQRawDataStairs.BackColor = System.Drawing.Color.Transparent;
            chkIQRawDataStairs.ForeColor = System.Drawing.Color.Black;
            chkPatternDataStairs.BackColor = System.Drawing.Color.Transparent;
            chkPatternDataStairs.ForeColor = System.Drawing.Color.Black;

            // Mode info labels get white text on black, matching the black pnlMode_Info set
            // earlier.
            for (int i = lblMode_Info_Label.GetLowerBound(0); i <= lblMode_Info_Label.GetUpperBound(0); i++)
            {
                lblMode_Info_Label[i].ForeColor = System.Drawing.Color.White;
                lblMode_Info_Label[i].BackColor = System.Drawing.Color.Black;
            }

            lblStart_Freq.BackColor = System.Drawing.Color.Silver;
            lblStop_Freq.BackColor = System.Drawing.Color.Silver;
            lblStep_Freq.BackColor = System.Drawing.Color.Silver;
            lblAmplitude.BackColor = System.Drawing.Color.Silver;
            lblRepeat_Time.BackColor = System.Drawing.Color.Silver;
            lblDuration_Time.BackColor = System.Drawing.Color.Silver;
            lblMode.BackColor = System.Drawing.Color.Silver;
            lblIQTime.BackColor = System.Drawing.Color.Silver;
            // Each of the six function radio buttons gets its own colour by fixed index. Entries
            // past index 5 are left untouched.
            rbtFunction[0].BackColor = System.Drawing.Color.Yellow;
            rbtFunction[1].BackColor = System.Drawing.Color.YellowGreen;
            rbtFunction[2].BackColor = System.Drawing.Color.CornflowerBlue;
            rbtFunction[3].BackColor = System.Drawing.Color.DarkGoldenrod;
            rbtFunction[4].BackColor = System.Drawing.Color.DarkSalmon;
            rbtFunction[5].BackColor = System.Drawing.Color.MediumPurple;

            // The first detail panel is white and every later one is LightGray. The loop starts
            // one past the lower bound so that it does not overwrite the first one.
            pnlFunction_Area_Details[0].BackColor = System.Drawing.Color.White;
            for (int i = pnlFunction_Area_Details.GetLowerBound(0) + 1; i <= pnlFunction_Area_Details.GetUpperBound(0); i++)
            {
                pnlFunction_Area_Details[i].BackColor = System.Drawing.Color.LightGray;
            }

            lblSencond_Function_Title.BackColor = System.Drawing.Color.Azure;
            for (int i = btnSencond_Function_Scroll.GetLowerBound(0); i <= btnSencond_Function_Scroll.GetUpperBound(0); i++)
            { btnSencond_Function_Scroll[i].BackColor = System.Drawing.Color.WhiteSmoke; }

            for (int i = pnlSystem_Button.GetLowerBound(0); i <= pnlSystem_Button.GetUpperBound(0); i++)
            { pnlSystem_Button[i].BackColor = System.Drawing.Color.DimGray; }
            for (int i = pnlFunction_Button.GetLowerBound(0); i <= pnlFunction_Button.GetUpperBound(0); i++)
            { pnlFunction_Button[i].BackColor = System.Drawing.Color.DimGray; }

            lblMain_Title.BackColor = System.Drawing.Color.Transparent;

            // The second-function buttons all start with the colour in the clrUnselected field,
            // read when this method runs.
            for (int i = btnSencond_Function_Button_F0.GetLowerBound(0); i <= btnSencond_Function_Button_F0.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F0[i].BackColor = clrUnselected; }
            for (int i = btnSencond_Function_Button_F1.GetLowerBound(0); i <= btnSencond_Function_Button_F1.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F1[i].BackColor = clrUnselected; }
            for (int i = btnSencond_Function_Button_F2.GetLowerBound(0); i <= btnSencond_Function_Button_F2.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F2[i].BackColor = clrUnselected; }
            for (int i = btnSencond_Function_Button_F3.GetLowerBound(0); i <= btnSencond_Function_Button_F3.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F3[i].BackColor = clrUnselected; }
            for (int i = btnSencond_Function_Button_F4.GetLowerBound(0); i <= btnSencond_Function_Button_F4.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F4[i].BackColor = clrUnselected; }
            for (int i = btnSencond_Function_Button_F5.GetLowerBound(0); i <= btnSencond_Function_Button_F5.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F5[i].BackColor = clrUnselected; }
            for (int i = btnSencond_Function_Button_F6.GetLowerBound(0); i <= btnSencond_Function_Button_F6.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F6[i].BackColor = clrUnselected; }
            for (int i = btnSencond_Function_Button_F7.GetLowerBound(0); i <= btnSencond_Function_Button_F7.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F7[i].BackColor = clrUnselected; }
            for (int i = btnSencond_Function_Button_F8.GetLowerBound(0); i <= btnSencond_Function_Button_F8.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F8[i].BackColor = clrUnselected; }
            for (int i = btnSencond_Function_Button_F9.GetLowerBound(0); i <= btnSencond_Function_Button_F9.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F9[i].BackColor = clrUnselected; }
            for (int i = btnSencond_Function_Button_F10.GetLowerBound(0); i <= btnSencond_Function_Button_F10.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F10[i].BackColor = clrUnselected; }
            for (int i = btnSencond_Function_Button_F11.GetLowerBound(0); i <= btnSencond_Function_Button_F11.GetUpperBound(0); i++)
            { btnSencond_Function_Button_F11[i].BackColor = clrUnselected; }
            for (int i = btnSencond_Function_Button_S1.GetLowerBound(0); i <= btnSencond_Function_Button_S1.GetUpperBound(0); i++)
            { btnSencond_Function_Button_S1[i].BackColor = clrUnselected; }
            for (int i = btnSencond_Function_Button_S2.GetLowerBound(0); i <= btnSencond_Function_Button_S2.GetUpperBound(0); i++)
            { btnSencond_Function_Button_S2[i].BackColor = clrUnselected; }
            for (int i = btnSencond_Function_Button_S3.GetLowerBound(0); i <= btnSencond_Function_Button_S3.GetUpperBound(0); i++)
            { btnSencond_Function_Button_S3[i].BackColor = clrUnselected; }
            for (int i = btnSencond_Function_Button_S4.GetLowerBound(0); i <= btnSencond_Function_Button_S4.GetUpperBound(0); i++)
            { btnSencond_Function_Button_S4[i].BackColor = clrUnselected; }

            // The input box and its unit label share clrUnselected with the second-function
            // buttons.
            txtInput.BackColor = clrUnselected;
            lblUnit.BackColor = clrUnselected;
            // The knob's own background and foreground are transparent, so only its face and
            // indicator gradients and its tick colours are seen.
            knbControl.BackColor = System.Drawing.Color.Transparent;
            knbControl.ForeColor = System.Drawing.Color.Transparent;
            // Both the face and the indicator are two-colour gradients. The face runs black to
            // WhiteSmoke at a 30 degree angle, and the indicator runs gray to WhiteSmoke at 60
            // degrees.
            knbControl.KnobColor.KnobFaceColor.Start = System.Drawing.Color.Black;
            knbControl.KnobColor.KnobFaceColor.End = System.Drawing.Color.WhiteSmoke;
            knbControl.KnobColor.KnobFaceColor.GradientAngle = 30;
            knbControl.KnobColor.KnobIndicatorColor.Start = System.Drawing.Color.Gray;
            knbControl.KnobColor.KnobIndicatorColor.End = System.Drawing.Color.WhiteSmoke;
            knbControl.KnobColor.KnobIndicatorColor.GradientAngle = 60;
            knbControl.KnobColor.MajorTickColor = System.Drawing.Color.White;
            knbControl.KnobColor.MinorTickColor = System.Drawing.Color.WhiteSmoke;
        }

        /// <summary>
        /// Stores eleven fixed float constants in para entries 0 to 10, so para must hold at least
        /// 11 elements or an IndexOutOfRangeException is thrown. The values are written as literals
        /// and not computed here.
        /// </summary>
        private void Windows_Para()
        {
            para[0] = (float)0.006;
            para[1] = (float)0.018;
            para[2] = (float)2.16;
            para[3] = 0.0F;
            para[4] = 1.0F;
            para[5] = (float)0.5;
            para[6] = (float)0.6;
            para[7] = (float)0.6;
            para[8] = (float)0.45;
            para[9] = (float)0.25;
            para[10] = (float)0.95;
        }

        /// <summary>
        /// Gives every system button the same size, centres them horizontally, and stacks them from
        /// the top with Vertical_Spacing between them. btnSystem[7] is pinned to the bottom
        /// instead. The array needs at least 8 entries.
        /// </summary>
        private void Set_System_Button_Panel_Controls_Size_And_Location(int Button_Width, int Button_Height, int Vertical_Spacing)
        {
            for (int i = btnSystem.GetLowerBound(0); i <= btnSystem.GetUpperBound(0); i++)
            { btnSystem[i].Size = new System.Drawing.Size(Button_Width, Button_Height); }

            // The left offset is taken from pnlSystem[0] and btnSystem[0]'s width, which equals
            // every button's width after the loop above. With a panel 120 wide and buttons 100
            // wide, intLeft is 10.
            int intLeft = (pnlSystem[0].Size.Width - btnSystem[0].Size.Width) / 2;
            // The stack order is 3, 0, 4, 1, 2, 5, 6, and each button reads the position of the
            // one placed just before it. With spacing 10 and height 40, the tops are 10, 60, 110,
            // 160, 210, 260 and 310.
            btnSystem[3].Location = new System.Drawing.Point(intLeft, Vertical_Spacing);
            btnSystem[0].Location = new System.Drawing.Point(intLeft, Vertical_Spacing + btnSystem[3].Location.Y + btnSystem[3].Size.Height);
            btnSystem[4].Location = new System.Drawing.Point(intLeft, Vertical_Spacing + btnSystem[0].Location.Y + btnSystem[0].Size.Height);
            btnSystem[1].Location = new System.Drawing.Point(intLeft, Vertical_Spacing + btnSystem[4].Location.Y + btnSystem[4].Size.Height);
            btnSystem[2].Location = new System.Drawing.Point(intLeft, Vertical_Spacing + btnSystem[1].Location.Y + btnSystem[1].Size.Height);
            btnSystem[5].Location = new System.Drawing.Point(intLeft, Vertical_Spacing + btnSystem[2].Location.Y + btnSystem[2].Size.Height);
            btnSystem[6].Location = new System.Drawing.Point(intLeft, Vertical_Spacing + btnSystem[5].Location.Y + btnSystem[5].Size.Height);
            // btnSystem[7] sits Vertical_Spacing above the bottom edge of pnlSystem[1], not after
            // btnSystem[6]. It does not depend on the stack above.
            btnSystem[7].Location = new System.Drawing.Point(intLeft, pnlSystem[1].Size.Height - Vertical_Spacing - btnSystem[7].Size.Height);
        }

        /// <summary>
        /// Lays out btnFunction as a grid of 4 columns and 3 rows that fills pnlFunction inside
        /// margins intLeft and intTop. Entries 0 to 11 are placed by fixed index.
        /// </summary>
        private void Set_Function_Button_Panel_Controls_Size_And_Location(int Horizontal_Spacing, int Vertical_Spacing, int intLeft, int intTop)
        {
            // The width leaves two side margins and three gaps, then splits the rest four ways.
            // With a panel 500 wide, intLeft 10 and spacing 8, that is (500 - 20 - 24) / 4 = 114.
            // Integer division can leave up to 3 unused pixels on the right.
            int Button_Width = (pnlFunction.Size.Width - intLeft * 2 - Horizontal_Spacing * 3) / 4;
            // The height uses the same rule with three rows and two gaps. With a panel 300 high,
            // intTop 10 and spacing 8, it is (300 - 20 - 16) / 3 = 88.
            int Button_Height = (pnlFunction.Size.Height - intTop * 2 - Vertical_Spacing * 2) / 3;

            for (int i = btnFunction.GetLowerBound(0); i <= btnFunction.GetUpperBound(0); i++)
            { btnFunction[i].Size = new System.Drawing.Size(Button_Width, Button_Height); }

            // Buttons fill the grid column by column: 0, 1 and 2 make the first column, 3, 4 and 5
            // the second, and so on.
            btnFunction[0].Location = new System.Drawing.Point(intLeft, intTop);
            btnFunction[1].Location = new System.Drawing.Point(btnFunction[0].Location.X, Vertical_Spacing + btnFunction[0].Location.Y + btnFunction[0].Size.Height);
            btnFunction[2].Location = new System.Drawing.Point(btnFunction[0].Location.X, Vertical_Spacing + btnFunction[1].Location.Y + btnFunction[1].Size.Height);

            // Each button from index 3 on sits one column to the right of the button three indexes
            // earlier, on the same row. That means the first column must be placed before these
            // lines run.
            btnFunction[3].Location = new System.Drawing.Point(Horizontal_Spacing + btnFunction[0].Location.X + btnFunction[0].Size.Width, btnFunction[0].Location.Y);
            btnFunction[4].Location = new System.Drawing.Point(Horizontal_Spacing + btnFunction[1].Location.X + btnFunction[1].Size.Width, btnFunction[1].Location.Y);
            btnFunction[5].Location = new System.Drawing.Point(Horizontal_Spacing + btnFunction[2].Location.X + btnFunction[2].Size.Width, btnFunction[2].Location.Y);
            btnFunction[6].Location = new System.Drawing.Point(Horizontal_Spacing + btnFunction[3].Location.X + btnFunction[3].Size.Width, btnFunction[3].Location.Y);
            btnFunction[7].Location = new System.Drawing.Point(Horizontal_Spacing + btnFunction[4].Location.X + btnFunction[4].Size.Width, btnFunction[4].Location.Y);
            btnFunction[8].Location = new System.Drawing.Point(Horizontal_Spacing + btnFunction[5].Location.X + btnFunction[5].Size.Width, btnFunction[5].Location.Y);
            btnFunction[9].Location = new System.Drawing.Point(Horizontal_Spacing + btnFunction[6].Location.X + btnFunction[6].Size.Width, btnFunction[6].Location.Y);
            btnFunction[10].Location = new System.Drawing.Point(Horizontal_Spacing + btnFunction[7].Location.X + btnFunction[7].Size.Width, btnFunction[7].Location.Y);
            btnFunction[11].Location = new System.Drawing.Point(Horizontal_Spacing + btnFunction[8].Location.X + btnFunction[8].Size.Width, btnFunction[8].Location.Y);
        }

        /// <summary>
        /// Lays out the input keypad. Keys 7-8-9, 4-5-6, 1-2-3 and 0-10-11 form four rows with
        /// btnEnter[0] to btnEnter[3] in a fourth column. Below them comes a row of wider buttons,
        /// and keys 12 to 15 sit in a cross to the right of btnEnter[4]. Every position is taken
        /// from a control placed earlier, so the statement order must be kept.
        /// </summary>
        private void Set_Input_Panel_Controls_Size_And_Location(
           int Key_Button_Width, int Key_Button_Height, int Key_Button_Horizontal_Spacing, int Key_Button_Vertical_Spacing,
           int Key_Button_Left, int Key_Button_Top)
        {
            // Regular size goes to every btnKey except the last two and every btnEnter except the
            // last. The wider size is applied afterwards and overrides some of these.
            for (int i = btnKey.GetLowerBound(0); i <= btnKey.GetUpperBound(0) - 2; i++)
            { btnKey[i].Size = new System.Drawing.Size(Key_Button_Width, Key_Button_Height); }
            for (int i = btnEnter.GetLowerBound(0); i <= btnEnter.GetUpperBound(0) - 1; i++)
            { btnEnter[i].Size = new System.Drawing.Size(Key_Button_Width, Key_Button_Height); }

            // The wide size spreads four key widths plus one gap over three buttons. With width 60
            // and spacing 6, Double_Width is (240 + 6) / 3 = 82.
            int Double_Width = (Key_Button_Width * 4 + Key_Button_Horizontal_Spacing) / 3;
            // This loop starts at index 16 and runs to the end, so it also widens any index from
            // 16 that the regular-size loop covered.
            for (int i = btnKey.GetLowerBound(0) + 16; i <= btnKey.GetUpperBound(0); i++)
            { btnKey[i].Size = new System.Drawing.Size(Double_Width, Key_Button_Height); }
            btnEnter[btnEnter.GetUpperBound(0)].Size = new System.Drawing.Size(Double_Width, Key_Button_Height);

            // btnKey[7] anchors the grid at Key_Button_Left and Key_Button_Top. Every other key
            // and enter button is positioned from it, directly or through another control.
            btnKey[7].Location = new System.Drawing.Point(Key_Button_Left, Key_Button_Top);
            btnKey[8].Location = new System.Drawing.Point(Key_Button_Horizontal_Spacing + btnKey[7].Location.X + btnKey[7].Size.Width, btnKey[7].Location.Y);
            btnKey[9].Location = new System.Drawing.Point(Key_Button_Horizontal_Spacing + btnKey[8].Location.X + btnKey[8].Size.Width, btnKey[7].Location.Y);
            btnEnter[0].Location = new System.Drawing.Point(Key_Button_Horizontal_Spacing + btnKey[9].Location.X + btnKey[9].Size.Width, btnKey[7].Location.Y);

            // Each lower row takes its columns' X from row one and its Y from the button directly
            // above it plus the vertical spacing.
            btnKey[4].Location = new System.Drawing.Point(btnKey[7].Location.X, Key_Button_Vertical_Spacing + btnKey[7].Location.Y + btnKey[7].Size.Height);
            btnKey[5].Location = new System.Drawing.Point(btnKey[8].Location.X, Key_Button_Vertical_Spacing + btnKey[8].Location.Y + btnKey[8].Size.Height);
            btnKey[6].Location = new System.Drawing.Point(btnKey[9].Location.X, Key_Button_Vertical_Spacing + btnKey[9].Location.Y + btnKey[9].Size.Height);
            btnEnter[1].Location = new System.Drawing.Point(btnEnter[0].Location.X, Key_Button_Vertical_Spacing + btnEnter[0].Location.Y + btnEnter[0].Size.Height);

            btnKey[1].Location = new System.Drawing.Point(btnKey[7].Location.X, Key_Button_Vertical_Spacing + btnKey[4].Location.Y + btnKey[4].Size.Height);
            btnKey[2].Location = new System.Drawing.Point(btnKey[8].Location.X, Key_Button_Vertical_Spacing + btnKey[5].Location.Y + btnKey[5].Size.Height);
            btnKey[3].Location = new System.Drawing.Point(btnKey[9].Location.X, Key_Button_Vertical_Spacing + btnKey[6].Location.Y + btnKey[6].Size.Height);
            btnEnter[2].Location = new System.Drawing.Point(btnEnter[1].Location.X, Key_Button_Vertical_Spacing + btnEnter[1].Location.Y + btnEnter[1].Size.Height);

            // The fourth row holds keys 0, 10 and 11 under 1, 2 and 3, with btnEnter[3] in the
            // fourth column.
            btnKey[0].Location = new System.Drawing.Point(btnKey[7].Location.X, Key_Button_Vertical_Spacing + btnKey[1].Location.Y + btnKey[1].Size.Height);
            btnKey[10].Location = new System.Drawing.Point(btnKey[8].Location.X, Key_Button_Vertical_Spacing + btnKey[2].Location.Y + btnKey[2].Size.Height);
            btnKey[11].Location = new System.Drawing.Point(btnKey[9].Location.X, Key_Button_Vertical_Spacing + btnKey[3].Location.Y + btnKey[3].Size.Height);
            btnEnter[3].Location = new System.Drawing.Point(btnEnter[2].Location.X, Key_Button_Vertical_Spacing + btnEnter[2].Location.Y + btnEnter[2].Size.Height);

            // The bottom row starts under btnKey[0] at its left edge.
            btnKey[17].Location = new System.Drawing.Point(btnKey[0].Location.X, Key_Button_Vertical_Spacing + btnKey[0].Location.Y + btnKey[0].Size.Height);
            // btnEnter[4] is right-aligned with btnEnter[3]: its X is btnEnter[3]'s right edge
            // minus btnEnter[4]'s own width, so it relies on the size set above.
            btnEnter[4].Location = new System.Drawing.Point(btnEnter[3].Location.X + btnEnter[3].Size.Width - btnEnter[4].Size.Width, btnKey[17].Location.Y);
            // btnKey[16] is centred in the gap between btnKey[17]'s right edge and btnEnter[4]'s
            // left edge. For example, with btnKey[17] at X 10 and 82 wide, btnEnter[4] at X 300,
            // and btnKey[16] 82 wide: (300 - 10 - 82 - 82) / 2 = 63, plus 92, puts it at X 155.
            btnKey[16].Location = new System.Drawing.Point((btnEnter[4].Location.X - btnKey[17].Location.X - btnKey[17].Size.Width - btnKey[16].Size.Width) / 2 + btnKey[17].Location.X + btnKey[17].Size.Width, btnKey[17].Location.Y);
            // btnKey[15] is centred horizontally between btnEnter[4]'s right edge and the right
            // edge of pnlInput, on the bottom row.
            btnKey[15].Location = new System.Drawing.Point((pnlInput.Size.Width - btnEnter[4].Location.X - btnEnter[4].Size.Width - btnKey[15].Size.Width) / 2 + btnEnter[4].Location.X + btnEnter[4].Size.Width, btnEnter[4].Location.Y);
            // btnKey[14] sits directly above btnKey[15], on btnEnter[3]'s row. That is why
            // btnKey[15] has to be placed first.
            btnKey[14].Location = new System.Drawing.Point(btnKey[15].Location.X, btnEnter[3].Location.Y);
            // btnKey[12] and btnKey[13] sit one horizontal gap to the left and right of
            // btnKey[15], on the same row.
            btnKey[12].Location = new System.Drawing.Point(btnKey[15].Location.X - Key_Button_Horizontal_Spacing - btnKey[12].Size.Width, btnKey[15].Location.Y);
            btnKey[13].Location = new System.Drawing.Point(btnKey[15].Location.X + btnKey[15].Size.Width + Key_Button_Horizontal_Spacing, btnKey[15].Location.Y);
        }

        /// <summary>
        /// Sizes and places knbControl as a square above btnKey[14], using positions already
        /// written by Set_Input_Panel_Controls_Size_And_Location.
        /// </summary>
        private void Locate_Knob()
        {
            // Available height is the space above btnKey[14], minus btnEnter[0]'s top offset used
            // as a margin both above and below.
            int h = btnKey[14].Top - btnEnter[0].Top * 2;
            // Available width is the space right of btnEnter[0] inside pnlInput, minus the same
            // margin taken twice.
            int w = pnlInput.Width - btnEnter[0].Width - btnEnter[0].Left - btnEnter[0].Top * 2;
            // The smaller of the two gives the square's side. For example, btnEnter[0] at top 10,
            // left 250 and width 60, pnlInput 480 wide, and btnKey[14] at top 200 give h = 180 and
            // w = 150, so the side is 150.
            int Knob_Size = System.Math.Min(h, w);
            // The knob is centred horizontally on btnKey[14] and vertically in the band from 0 to
            // btnKey[14].Top. With btnKey[14] at left 380 and 60 wide, it lands at left 335 and
            // top (200 - 150) / 2 = 25.
            int Knob_Left = btnKey[14].Left + btnKey[14].Width / 2 - Knob_Size / 2;
            int Knob_Top = (btnKey[14].Top - Knob_Size) / 2;
            this.knbControl.Size = new System.Drawing.Size(Knob_Size, Knob_Size);
            this.knbControl.Location = new System.Drawing.Point(Knob_Left, Knob_Top);
        }
    }
}
