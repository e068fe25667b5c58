/*
 * Lays out the main form's controls from measured text sizes and the ratios in para, and puts
 * controls back to their default state. Set_Controls_Size_And_Location measures label and button
 * text with temporary probe controls and derives gaps from the form size. It then sizes and places
 * the system, centre, function, input and link panels in three columns and calls each panel's own
 * layout helper in a fixed order. Controls_Default disables the form and clears its displays.
 * Smaller helpers check numeric strings, move IQ pattern data from a temporary pattern into the
 * final one, and build button captions from Value or Switch tags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace TSG
{
    // C# Class Begin
    public partial class frmMain : Form
    {
        #region GUI_CONTROL
            /// <summary>
            /// Gives every button in the sixteen second-function arrays (F0 to F11 and S1 to S4)
            /// the width of pnlSencond_Function and the given height, and stacks each array from Y
            /// = 0 downwards. Each Y is element 0's height times the index, and element 0 is sized
            /// on the loop's first pass, so the step equals Button_Height. For example, a height of
            /// 40 puts the buttons at 0, 40, 80 and so on. Every array restarts at 0, so each array
            /// is a separate stack.
            /// </summary>
            private void Set_Sencond_Function_Button_Panel_Controls_Size_And_Location(int Button_Height)
            {
                for (int Index = btnSencond_Function_Button_F0.GetLowerBound(0); Index <= btnSencond_Function_Button_F0.GetUpperBound(0); Index++)
                {
                    btnSencond_Function_Button_F0[Index].Size = new Size(this.pnlSencond_Function.Size.Width, Button_Height);
                    btnSencond_Function_Button_F0[Index].Location = new Point(0, btnSencond_Function_Button_F0[0].Size.Height * Index);
                }
                for (int Index = btnSencond_Function_Button_F1.GetLowerBound(0); Index <= btnSencond_Function_Button_F1.GetUpperBound(0); Index++)
                {
                    btnSencond_Function_Button_F1[Index].Size = new Size(this.pnlSencond_Function.Size.Width, Button_Height);
                    btnSencond_Function_Button_F1[Index].Location = new Point(0, btnSencond_Function_Button_F1[0].Size.Height * Index);
                }
                for (int Index = btnSencond_Function_Button_F2.GetLowerBound(0); Index <= btnSencond_Function_Button_F2.GetUpperBound(0); Index++)
                {
                    btnSencond_Function_Button_F2[Index].Size = new Size(this.pnlSencond_Function.Size.Width, Button_Height);
                    btnSencond_Function_Button_F2[Index].Location = new Point(0, btnSencond_Function_Button_F2[0].Size.Height * Index);
                }
                for (int Index = btnSencond_Function_Button_F3.GetLowerBound(0); Index <= btnSencond_Function_Button_F3.GetUpperBound(0); Index++)
                {
                    btnSencond_Function_Button_F3[Index].Size = new Size(this.pnlSencond_Function.Size.Width, Button_Height);
                    btnSencond_Function_Button_F3[Index].Location = new Point(0, btnSencond_Function_Button_F3[0].Size.Height * Index);
                }
                for (int Index = btnSencond_Function_Button_F4.GetLowerBound(0); Index <= btnSencond_Function_Button_F4.GetUpperBound(0); Index++)
                {
                    btnSencond_Function_Button_F4[Index].Size = new Size(this.pnlSencond_Function.Size.Width, Button_Height);
                    btnSencond_Function_Button_F4[Index].Location = new Point(0, btnSencond_Function_Button_F4[0].Size.Height * Index);
                }
                for (int Index = btnSencond_Function_Button_F5.GetLowerBound(0); Index <= btnSencond_Function_Button_F5.GetUpperBound(0); Index++)
                {
                    btnSencond_Function_Button_F5[Index].Size = new Size(this.pnlSencond_Function.Size.Width, Button_Height);
                    btnSencond_Function_Button_F5[Index].Location = new Point(0, btnSencond_Function_Button_F5[0].Size.Height * Index);
                }
                for (int Index = btnSencond_Function_Button_F6.GetLowerBound(0); Index <= btnSencond_Function_Button_F6.GetUpperBound(0); Index++)
                {
                    btnSencond_Function_Button_F6[Index].Size = new Size(this.pnlSencond_Function.Size.Width, Button_Height);
                    btnSencond_Function_Button_F6[Index].Location = new Point(0, btnSencond_Function_Button_F6[0].Size.Height * Index);
                }
                for (int Index = btnSencond_Function_Button_F7.GetLowerBound(0); Index <= btnSencond_Function_Button_F7.GetUpperBound(0); Index++)
                {
                    btnSencond_Function_Button_F7[Index].Size = new Size(this.pnlSencond_Function.Size.Width, Button_Height);
                    btnSencond_Function_Button_F7[Index].Location = new Point(0, btnSencond_Function_Button_F7[0].Size.Height * Index);
                }
                for (int Index = btnSencond_Function_Button_F8.GetLowerBound(0); Index <= btnSencond_Function_Button_F8.GetUpperBound(0); Index++)
                {
                    btnSencond_Function_Button_F8[Index].Size = new Size(this.pnlSencond_Function.Size.Width, Button_Height);
                    btnSencond_Function_Button_F8[Index].Location = new Point(0, btnSencond_Function_Button_F8[0].Size.Height * Index);
                }
                for (int Index = btnSencond_Function_Button_F9.GetLowerBound(0); Index <= btnSencond_Function_Button_F9.GetUpperBound(0); Index++)
                {
                    btnSencond_Function_Button_F9[Index].Size = new Size(this.pnlSencond_Function.Size.Width, Button_Height);
                    btnSencond_Function_Button_F9[Index].Location = new Point(0, btnSencond_Function_Button_F9[0].Size.Height * Index);
                }
                for (int Index = btnSencond_Function_Button_F10.GetLowerBound(0); Index <= btnSencond_Function_Button_F10.GetUpperBound(0); Index++)
                {
                    btnSencond_Function_Button_F10[Index].Size = new Size(this.pnlSencond_Function.Size.Width, Button_Height);
                    btnSencond_Function_Button_F10[Index].Location = new Point(0, btnSencond_Function_Button_F10[0].Size.Height * Index);
                }
                for (int Index = btnSencond_Function_Button_F11.GetLowerBound(0); Index <= btnSencond_Function_Button_F11.GetUpperBound(0); Index++)
                {
                    btnSencond_Function_Button_F11[Index].Size = new Size(this.pnlSencond_Function.Size.Width, Button_Height);
                    btnSencond_Function_Button_F11[Index].Location = new Point(0, btnSencond_Function_Button_F11[0].Size.Height * Index);
                }
                for (int Index = btnSencond_Function_Button_S1.GetLowerBound(0); Index <= btnSencond_Function_Button_S1.GetUpperBound(0); Index++)
                {
                    btnSencond_Function_Button_S1[Index].Size = new Size(this.pnlSencond_Function.Size.Width, Button_Height);
                    btnSencond_Function_Button_S1[Index].Location = new Point(0, btnSencond_Function_Button_S1[0].Size.Height * Index);
                }
                for (int Index = btnSencond_Function_Button_S2.GetLowerBound(0); Index <= btnSencond_Function_Button_S2.GetUpperBound(0); Index++)
                {
                    btnSencond_Function_Button_S2[Index].Size = new Size(this.pnlSencond_Function.Size.Width, Button_Height);
                    btnSencond_Function_Button_S2[Index].Location = new Point(0, btnSencond_Function_Button_S2[0].Size.Height * Index);
                }
                for (int Index = btnSencond_Function_Button_S3.GetLowerBound(0); Index <= btnSencond_Function_Button_S3.GetUpperBound(0); Index++)
                {
                    btnSencond_Function_Button_S3[Index].Size = new Size(this.pnlSencond_Function.Size.Width, Button_Height);
                    btnSencond_Function_Button_S3[Index].Location = new Point(0, btnSencond_Function_Button_S3[0].Size.Height * Index);
                }
                for (int Index = btnSencond_Function_Button_S4.GetLowerBound(0); Index <= btnSencond_Function_Button_S4.GetUpperBound(0); Index++)
                {
                    btnSencond_Function_Button_S4[Index].Size = new Size(this.pnlSencond_Function.Size.Width, Button_Height);
                    btnSencond_Function_Button_S4[Index].Location = new Point(0, btnSencond_Function_Button_S4[0].Size.Height * Index);
                }
            }

            /// <summary>
            /// Returns the position, in the order the panel's Controls collection enumerates, of
            /// the first button whose top is exactly Y = 0. If no button sits at 0 it returns 0,
            /// the same as when the first control is at the top. The foreach casts every child to
            /// Button, so a child of any other type throws InvalidCastException.
            /// </summary>
            private int Return_Sencond_Function_Button_Header_Index(System.Windows.Forms.Panel ParentControl)
            {
                int Index = 0;
                foreach (Button btn in ParentControl.Controls)
                {
                    if (btn.Location.Y == 0)
                    {
                        return Index;
                    }
                    Index++;
                }
                return 0;
            }

            /// <summary>
            /// Restacks the panel's buttons so that the control at position FirstIndex in the
            /// Controls order lands at Y = 0. Controls before it get negative Y and controls after
            /// it follow below. Each button's own height is the step, so the stack is even only if
            /// all heights match. For example, with FirstIndex 2 and height 50 the controls go to
            /// -100, -50, 0, 50 and so on. Return_Sencond_Function_Button_Header_Index gives back
            /// the index this method used.
            /// </summary>
            private void Relocate_Sencond_Function_Panel_Controls_Location(System.Windows.Forms.Panel ParentControl, int FirstIndex)
            {
                int ControlIndex = 0;
                foreach (Button btn in ParentControl.Controls)
                {
                    btn.Location = new System.Drawing.Point(0, btn.Height * (ControlIndex - FirstIndex));
                    ControlIndex++;
                }
            }

            private void Set_Input_TextBox_Location_And_Size(System.Windows.Forms.Button btnSender)
            {
                lblUnit.Refresh();

                // para[10] is the share of the button width kept for the text box and its unit
                // label, and the rest is split equally into two side margins. For example, a width
                // of 200 and para[10] = 0.8 give (200 - 160) / 2 = 20 per side.
                int Horizontal_Margin = (btnSender.Size.Width - (int)(btnSender.Size.Width * para[10])) / 2;
                // The unit label's width comes out of the text box width, so the box and the unit
                // together fill the kept share. The height given here is 0.
                txtInput.Size = new Size(btnSender.Size.Width - 2 * Horizontal_Margin - lblUnit.Size.Width, 0);
                // The position is the button's offset plus its parent's offset, so it is expressed
                // in the coordinate space of the parent's own container. The top of the text box
                // sits at the button's vertical midpoint.
                txtInput.Location = new Point(btnSender.Parent.Location.X + btnSender.Location.X + Horizontal_Margin, btnSender.Parent.Location.Y + btnSender.Location.Y + btnSender.Size.Height / 2);
                // The unit label sits directly to the right of the text box, on the same top line.
                lblUnit.Location = new Point(txtInput.Location.X + txtInput.Size.Width, txtInput.Location.Y);
            }

            /// <summary>
            /// Sizes the message panel to the label's preferred size plus the given margin on every
            /// side, and then centres the panel in the form's client area. For example, margins of
            /// 13, a 200×40 label and a 1000×800 client area give a 226×66 panel at (387, 367).
            /// Centring uses the new size, so the Size must be set before the Location.
            /// </summary>
            private void Set_Message_Panel_Size_And_Location(int intLeft, int intTop)
            {
                pnlMessage.Size = new Size(intLeft * 2 + lblMessage.PreferredWidth, intTop * 2 + lblMessage.PreferredHeight);
                lblMessage.Location = new Point(intLeft, intTop);
                pnlMessage.Location = new Point((this.ClientRectangle.Size.Width - pnlMessage.Size.Width) / 2, (this.ClientRectangle.Size.Height - pnlMessage.Size.Height) / 2);
            }

            private void Set_Controls_Size_And_Location()
            {
                #region SYSTEM_CONTROLS
                    #region INTEGER_DECLARATION_AND_DEFINITION
                            // Max_Link_Width is the widest link caption, measured in each label's
                            // own font. It sets the width of the label column in both link pairs.
                            int Max_Link_Width = 0;
                            for (int Index = lblLink_Label.GetLowerBound(0); Index < lblLink_Label.Length; Index++)
                            {
                                Max_Link_Width = Math.Max(Max_Link_Width, Get_Lable_Width(lblLink_Label[Index].Font, lblLink_Label[Index].Text));
                            }
                            // Right_Width is the width of the text "Disconnected" in the
                            // serial-number combo's font. This measured value is the width given
                            // to the status column of each link pair.
                            int Right_Width = Get_Lable_Width(cboTSG_SN.Font, "Disconnected");
                            // One link row is as tall as the combo's preferred height.
                            int Link_Row_Height = cboTSG_SN.PreferredSize.Height;

                            // Vertical_Gap is scaled from the form height and Horizontal_Gap from the
                            // form width. They are used as the base vertical and horizontal spacings below.
                            int Vertical_Gap = (int)(this.Size.Height * para[1]);
                            int Horizontal_Gap = (int)(this.Size.Width * para[0]);
                            // The link area holds two label-plus-status pairs side by side with
                            // five gaps of Horizontal_Gap.
                            int Link_Area_Width = (Max_Link_Width + Right_Width) * 2 + Horizontal_Gap * 5;

                            int Function_Button_Horizontal_Spacing = Horizontal_Gap;
                            int Function_Button_Vertical_Spacing = Vertical_Gap;
                            // The captions of all function buttons are copied out so that the
                            // widest and tallest one decides one shared button size.
                            string[] btnFunction_Content = new string[this.btnFunction.GetUpperBound(0) + 1];
                            for (int Index = btnFunction_Content.GetLowerBound(0); Index <= btnFunction_Content.GetUpperBound(0); Index++)
                            {
                                btnFunction_Content[Index] = btnFunction[Index].Text;
                            }
                            // Every caption is measured in the font of btnFunction[6], so all
                            // function buttons are treated as using that font.
                            Size Function_Button_Size = Get_Button_Size(this.btnFunction[6].Font, btnFunction_Content);
                            int Function_Button_Width = Function_Button_Size.Width;
                            // para[2] acts as a width-to-height ratio. The height is width /
                            // para[2], but never less than the height the text needs.
                            int Function_Button_Height = Math.Max((int)(Function_Button_Width / para[2]), Function_Button_Size.Height);
                            int Function_Panel_Vertical_Spacing = Function_Button_Vertical_Spacing;

                            // The function button panel holds four buttons in a row, with one
                            // spacing at each outer edge.
                            int Function_Button_Panel_Width = Function_Button_Horizontal_Spacing * 2 + Function_Button_Width * 4;
                            // Right_Column_Width is the wider of the four-button row and the two
                            // link pairs. The function, input and link panels all share this
                            // width.
                            int Right_Column_Width = Math.Max(Function_Button_Panel_Width, Link_Area_Width);
                            // Whatever width the right column has beyond the four buttons and
                            // their two edge spacings is split into three gaps between the
                            // buttons. For example, a column of 500, edges of 10 and buttons of
                            // 100 give (500 - 20 - 400) / 3 = 26.
                            int Function_Button_Panel_Horizontal_Spacing = (Right_Column_Width - Function_Button_Horizontal_Spacing * 2 - (Function_Button_Width * 4)) / 3;

                            string[] btnKey_Content = new string[this.btnKey.GetUpperBound(0) + 1];
                            for (int Index = btnKey_Content.GetLowerBound(0); Index <= btnKey_Content.GetUpperBound(0); Index++)
                            {
                                btnKey_Content[Index] = btnKey[Index].Text;
                            }
                            // The keypad captions are all measured in the font of btnKey[14].
                            Size Key_Button_Size = Get_Button_Size(this.btnKey[14].Font, btnKey_Content);
                            int Key_Button_Width = Key_Button_Size.Width;
                            int Key_Button_Height = Key_Button_Size.Height;

                            string[] btnEnter_Content = new string[this.btnEnter.GetUpperBound(0) + 1];
                            for (int Index = btnEnter_Content.GetLowerBound(0); Index <= btnEnter_Content.GetUpperBound(0); Index++)
                            {
                                btnEnter_Content[Index] = btnEnter[Index].Text;
                            }
                            Size Enter_Button_Size = Get_Button_Size(this.btnEnter[0].Font, btnEnter_Content);
                            // Enter_Button_Size_W starts as a square side: the larger of the Enter
                            // button's text width and height, and never smaller than a key's
                            // height.
                            int Enter_Button_Size_W = Math.Max(Math.Max(Enter_Button_Size.Width, Enter_Button_Size.Height), Key_Button_Height);

                            // para[3] is used directly as a pixel count for the gap between keys.
                            // The same value is also used as the vertical key gap.
                            int Horizontal_Spacing = (int)para[3];
                            // Enter_Button_Size_W is passed in the slot named Key_Button_Width,
                            // and the key width in the slot named BackSpace_Button_Width. It comes
                            // back either unchanged or widened so that four of them with three
                            // gaps span at least three keys with two gaps.
                            Enter_Button_Size_W = Get_Key_Button_Width(Enter_Button_Size_W, Key_Button_Width, Horizontal_Spacing);
                            // Backspace uses the Enter width. The gap formula below counts five
                            // keypad rows of this size.
                            int BackSpace_Button_Width = Enter_Button_Size_W;
                            int Key_Vertical_Spacing = Horizontal_Spacing;

                            int Input_Panel_Horizontal_Spacing = Horizontal_Gap;
                            int Input_Panel_Vertical_Spacing = Vertical_Gap;
                            // The centre panel's vertical spacing is the function-button spacing
                            // scaled by para[5]. It is computed before Vertical_Gap is recomputed,
                            // so it uses the form-height-based value.
                            int Center_Panel_Vertical_Spacing = (int)(Function_Button_Vertical_Spacing * para[5]);

                            // Vertical_Gap is recomputed here as the gap for the right-hand
                            // column: the client height, minus six link rows, three
                            // function-button rows and a five-row keypad with four gaps, split
                            // into 14 gaps and rounded up by one. Example: height 800, row 30
                            // (180), function row 60 (180), keypad 5×50+4×5 = 270, so 170 / 14 =
                            // 12, and Vertical_Gap becomes 13.
                            Vertical_Gap = (this.ClientRectangle.Height - (Link_Row_Height * 6) - Function_Button_Height * 3 - (BackSpace_Button_Width * 5 + Key_Vertical_Spacing * 4)) / 14;
                            Vertical_Gap = Vertical_Gap + 1;
                            
                            // From here on, the function-button and function-panel spacings use
                            // the recomputed Vertical_Gap, not the scaled one.
                            Function_Button_Vertical_Spacing = Vertical_Gap; Function_Panel_Vertical_Spacing = Vertical_Gap;
                            
                            // The input panel's gap takes Vertical_Gap plus half of whatever the 14 gaps
                            // leave over, so the keypad stays roughly centred. With the numbers
                            // above, 170 − 14×13 = −12, halved to −6, so the gap is 13 − 6 = 7.
                            // Because of the +1, the leftover can be negative and shrink this gap
                            // below Vertical_Gap.
                            Input_Panel_Vertical_Spacing = Vertical_Gap + (this.ClientRectangle.Height - (Link_Row_Height * 6) - Function_Button_Height * 3 - (BackSpace_Button_Width * 5 + Key_Vertical_Spacing * 4) - 14 * Vertical_Gap) / 2;

                            // The reference spacing is the function panel spacing scaled by
                            // para[4]. The helper widens it so that whole buttons divide the
                            // client height evenly.
                            int System_Panel_Vertical_Spacing = Get_System_Pannel_Vertical_Spacing(Function_Button_Height, (int)(Function_Panel_Vertical_Spacing * para[4]));

                            // para[9] gives a share of the client height. The bottom system panel
                            // is allowed as many evenly spaced buttons as fit within that height,
                            // and panel 0 takes the rest.
                            int System_Panel_0_Height = Get_System_Panel_0_Height(Function_Button_Height, System_Panel_Vertical_Spacing, (int)(this.ClientRectangle.Size.Height * para[9]));
                    #endregion

                    #region PANEL_SIZE
                            // The system column is one function button wide with a horizontal gap
                            // on each side.
                            pnlSystem[0].Size = new System.Drawing.Size(Horizontal_Gap * 2 + Function_Button_Width, System_Panel_0_Height);
                            // pnlSystem[1] takes whatever height panel 0 leaves, so the two system
                            // panels together fill the client height.
                            pnlSystem[1].Size = new System.Drawing.Size(pnlSystem[0].Size.Width, this.ClientRectangle.Size.Height - pnlSystem[0].Size.Height);

                            // Each link panel holds three rows with four gaps. Both panels
                            // together give the six link rows counted in the Vertical_Gap formula.
                            pnlLink[0].Size = new Size(Right_Column_Width, (Link_Row_Height * 3) + (Vertical_Gap * 4));
                            pnlLink[1].Size = pnlLink[0].Size;

                            // The function panel holds three button rows: two edge gaps plus two
                            // spacings between rows.
                            pnlFunction.Size = new System.Drawing.Size(pnlLink[0].Size.Width, Vertical_Gap * 2 + Function_Panel_Vertical_Spacing * 2 + Function_Button_Height * 3);
                            // The input panel takes the height that the two link panels and the
                            // function panel leave in the right column. This is where the keypad
                            // goes.
                            pnlInput.Size = new System.Drawing.Size(pnlFunction.Size.Width, this.ClientRectangle.Height - pnlLink[0].Size.Height - pnlLink[1].Size.Height - pnlFunction.Size.Height);

                            // The centre panel takes all the width between the system column and
                            // the right column, and the full client height.
                            pnlCenter.Size = new System.Drawing.Size(this.ClientRectangle.Size.Width - pnlSystem[0].Size.Width - pnlFunction.Size.Width, this.ClientRectangle.Size.Height);
                    #endregion

                    #region PANEL_LOCATION
                            // The columns go left to right: system, centre, right. The right
                            // column runs top to bottom: function, input, link 0, link 1. Each
                            // Location is built from a panel placed just before it, so the order
                            // of these lines matters.
                            pnlSystem[0].Location = new Point(0, 0);
                            pnlSystem[1].Location = new Point(pnlSystem[0].Location.X, pnlSystem[0].Location.Y + pnlSystem[0].Size.Height);
                            pnlCenter.Location = new Point(pnlSystem[0].Location.X + pnlSystem[0].Size.Width, pnlSystem[0].Location.Y);
                            pnlFunction.Location = new Point(pnlCenter.Location.X + pnlCenter.Size.Width, pnlCenter.Location.Y);
                            pnlInput.Location = new Point(pnlFunction.Location.X, pnlFunction.Location.Y + pnlFunction.Size.Height);
                            pnlLink[0].Location = new Point(pnlFunction.Location.X, pnlInput.Location.Y + pnlInput.Size.Height);
                            pnlLink[1].Location = new Point(pnlFunction.Location.X, pnlLink[0].Location.Y + pnlLink[0].Height);
                    #endregion
                    
                    #region SetControls_Size_And_Location
                            // Order matters here. Set_SN_Panel_Size_And_Location reads
                            // btnFunction[0]'s width and lblLink_Label[0]'s position, so it must
                            // run after the function and link layouts.
                            // Password_Panel_Size_And_Location copies sizes from txtNewSN and
                            // btnSendSN, so it must run after the SN panel.
                            Set_System_Button_Panel_Controls_Size_And_Location(Function_Button_Width, Function_Button_Height, System_Panel_Vertical_Spacing);
                            Set_Function_Button_Panel_Controls_Size_And_Location(Function_Button_Panel_Horizontal_Spacing, Function_Panel_Vertical_Spacing, Function_Button_Horizontal_Spacing, Vertical_Gap);
                            Set_Input_Panel_Controls_Size_And_Location(Enter_Button_Size_W, BackSpace_Button_Width, Horizontal_Spacing, Key_Vertical_Spacing, Input_Panel_Horizontal_Spacing, Input_Panel_Vertical_Spacing);
                            Set_USB_Status_Panel_Controls_Size_And_Location(Link_Row_Height, Max_Link_Width, Right_Width);
                            Set_Center_Panel_Controls_Size_And_Location(Function_Button_Horizontal_Spacing, Center_Panel_Vertical_Spacing);
                            // Horizontal_Gap and Vertical_Gap go in as the message margins, and
                            // Vertical_Gap here is the recomputed gap, not the original scaled value.
                            Set_Message_Panel_Size_And_Location(Horizontal_Gap, Vertical_Gap);
                            Set_SN_Panel_Size_And_Location();
                            Password_Panel_Size_And_Location();
                            Locate_Knob();
                    #endregion
                #endregion
            }

            /// <summary>
            /// Measures text by creating a throwaway Label with a single-line border in the given
            /// font and reading its PreferredSize width. The width includes the border. The label
            /// is disposed before the result is returned.
            /// </summary>
            private int Get_Lable_Width(Font Ref_Font, string Ref_Text)
            {
                Label lblProbe = new Label();

                lblProbe.Size = new System.Drawing.Size(0, 0);
                lblProbe.BorderStyle = BorderStyle.FixedSingle;
                lblProbe.Font = Ref_Font;
                lblProbe.Text = Ref_Text;
                lblProbe.Refresh();
                int Result = lblProbe.PreferredSize.Width;

                lblProbe.Dispose();

                return Result;
            }

            /// <summary>
            /// Finds the evenly spread spacing for the largest number of buttons that fit the
            /// client height with gaps of at least Ref_Vertical_Spacing. It counts down from the
            /// most buttons that fit and takes the first count whose gap, (H - n·h) / (n + 1),
            /// reaches the reference. For example, H 800, h 60 and reference 20 give gaps of 1, 6,
            /// 11 and 18 for 13 to 10 buttons, and 26 for 9, so it returns 26. Button_Height must
            /// be positive.
            /// </summary>
            private int Get_System_Pannel_Vertical_Spacing(int Button_Height, int Ref_Vertical_Spacing)
            {
                int Button_Cells = 0;
                int Vertical_Spacing = 0;

                for (int Index = this.ClientRectangle.Size.Height / Button_Height; Index > 0; Index--)
                {
                    Vertical_Spacing = (this.ClientRectangle.Size.Height - Index * Button_Height) / (Index + 1);
                    if ((Vertical_Spacing - Ref_Vertical_Spacing) >= 0)
                    {
                        Button_Cells = Index; break;
                    }
                }

                // If no count reaches the reference, Button_Cells stays 0 and the result is the
                // whole client height.
                Vertical_Spacing = (this.ClientRectangle.Size.Height - Button_Cells * Button_Height) / (Button_Cells + 1);
                return Vertical_Spacing;
            }

            /// <summary>
            /// Returns the height left for system panel 0 after reserving a stack of buttons and
            /// spacings for panel 1. That stack has the largest count whose height stays within
            /// Down_Ref_Height. For example, h 60, spacing 26 and a reference of 200 give 112 for
            /// one button, 198 for two and 284 for three. That reserves two buttons, so the result
            /// is 800 - 120 - 78 = 602 on an 800-high client. If the loop ends without passing the
            /// reference, Button_Cells stays 0 and only one spacing is subtracted.
            /// </summary>
            private int Get_System_Panel_0_Height(int Button_Height, int Vertical_Spacing, int Down_Ref_Height)
            {
                int Button_Cells = 0;
                int Height;

                for (int Index = 1; Index < this.ClientRectangle.Size.Height / Button_Height; Index++)
                {
                    Height = Button_Height * Index + Vertical_Spacing * (Index + 1);
                    if (Height > Down_Ref_Height)
                    {
                        Button_Cells = Index - 1;
                        break;
                    }
                }
                Height = this.ClientRectangle.Size.Height - (Button_Cells * Button_Height) - (Vertical_Spacing * (Button_Cells + 1));

                return Height;
            }

            /// <summary>
            /// Returns the largest width and the largest height, taken separately, that an
            /// auto-sizing button needs for any of the texts in the given font. An empty array
            /// returns 0×0.
            /// </summary>
            private Size Get_Button_Size(Font Ref_Font, string[] Ref_Text)
            {
                Button tempBtn = new Button();
                Size tempSize = new Size(0, 0);

                tempBtn.AutoSize = true;
                tempBtn.Font = Ref_Font;
                // The probe button is added to the form's Controls while it is measured, and it is
                // disposed at the end.
                this.Controls.Add(tempBtn);

                for (int Button_index = Ref_Text.GetLowerBound(0); Button_index <= Ref_Text.GetUpperBound(0); Button_index++)
                {
                    tempBtn.Text = Ref_Text[Button_index];
                    // The size is reset to 1×1 before each text, so each reading reflects that
                    // text alone and not the largest size measured so far.
                    tempBtn.Size = new Size(1, 1);
                    tempBtn.Refresh();
                    tempSize = new Size(Math.Max(tempBtn.Size.Width, tempSize.Width), Math.Max(tempBtn.Size.Height, tempSize.Height));
                }
                tempBtn.Dispose();
                return tempSize;
            }

            /// <summary>
            /// If four buttons of the first width with three gaps are narrower than three of the
            /// second width with two gaps, the result is the smallest width, plus one, that roughly
            /// evens this out: (3·second - gap) / 4 + 1. For example, 40 and 60 with a gap of 5
            /// give 175 &lt; 190, so the result is 175 / 4 + 1 = 44, and four of them span 191.
            /// Otherwise the first width comes back unchanged.
            /// </summary>
            private int Get_Key_Button_Width(int Key_Button_Width, int BackSpace_Button_Width, int Ref_Horizontal_Spacing)
            {
                if (((Key_Button_Width * 4) + (3 * Ref_Horizontal_Spacing)) < ((BackSpace_Button_Width * 3) + (2 * Ref_Horizontal_Spacing)))
                {
                    return (BackSpace_Button_Width * 3 + 2 * Ref_Horizontal_Spacing - 3 * Ref_Horizontal_Spacing) / 4 + 1;
                }
                else
                {
                    return Key_Button_Width;
                }
            }
            
            private void Set_SN_Panel_Size_And_Location()
            {
                int intName_Label_Width = 0;

                // All SN caption labels get the width of the widest caption, so the input fields
                // after them line up in one column.
                for (int index = lblSNDesc.GetLowerBound(0); index < lblSNDesc.GetLength(0); index++)
                {
                    intName_Label_Width = Math.Max(intName_Label_Width, Get_Lable_Width(lblSNDesc[index].Font, lblSNDesc[index].Text));
                }

                for (int index = lblSNDesc.GetLowerBound(0); index < lblSNDesc.GetLength(0); index++)
                {
                    lblSNDesc[index].Size = new Size(intName_Label_Width, Math.Max(cboDevice.PreferredHeight, txtNewSN.PreferredHeight));
                }

                // This fixed text is put in the box before its PreferredSize is read, and it stays
                // as the box's content. The combo copies the resulting size.
                txtNewSN.Text = "CN62800001123";
                txtNewSN.Size = new Size(txtNewSN.PreferredSize.Width, lblSNDesc[0].Height);
                cboDevice.Size = txtNewSN.Size;

                for (int index = btnSendSN.GetLowerBound(0); index < btnSendSN.GetLength(0); index++)
                {
                    // The SN buttons are as wide as a function button and 30% as tall as that
                    // width. This relies on the function panel layout having already run.
                    btnSendSN[index].Size = new System.Drawing.Size(this.btnFunction[0].Size.Width, (int)(this.btnFunction[0].Size.Width * 0.3));
                }

                // The first link label's top and left offsets are reused as the margin around and
                // between the rows of this panel.
                int tempTop = lblLink_Label[0].Top;
                int tempLeft = lblLink_Label[0].Left;

                lblSNDesc[0].Location = new System.Drawing.Point(tempLeft, tempTop);
                cboDevice.Location = new System.Drawing.Point(lblSNDesc[0].Location.X + lblSNDesc[0].Width + tempLeft, lblSNDesc[0].Location.Y);

                lblSNDesc[1].Location = new System.Drawing.Point(lblSNDesc[0].Location.X, lblSNDesc[0].Location.Y + lblSNDesc[0].Height + tempTop);
                txtNewSN.Location = new System.Drawing.Point(lblSNDesc[1].Location.X + lblSNDesc[1].Width + tempLeft, lblSNDesc[1].Location.Y);

                // The panel width (combo right edge plus one margin) minus the two buttons is
                // split into three equal gaps: left, middle and right. For example, a right edge
                // of 300, a margin of 10 and buttons 90 wide give (310 - 180) / 3 = 43, so the
                // buttons go at X = 43 and 176.
                int Button_Spacing = (cboDevice.Location.X + cboDevice.Width + lblSNDesc[0].Location.X - (btnSendSN[0].Width * 2)) / 3;
                btnSendSN[0].Location = new System.Drawing.Point(Button_Spacing, txtNewSN.Location.Y + txtNewSN.Height + tempTop);
                btnSendSN[1].Location = new System.Drawing.Point(btnSendSN[0].Location.X + btnSendSN[0].Width + Button_Spacing, btnSendSN[0].Location.Y);

                this.pnlSetSN.Size = new System.Drawing.Size(cboDevice.Location.X + cboDevice.Width + lblSNDesc[0].Location.X, btnSendSN[0].Location.Y + btnSendSN[0].Height + tempTop);
                // Centres the SN panel over pnlFunction_Area_Details[0]. The offsets of pnlCenter,
                // pnlMain and pnlFunction_Area are added to get the detail panel's position in the
                // coordinate space where pnlCenter's Left and Top are measured.
                this.pnlSetSN.Location = new Point(this.pnlCenter.Left + this.pnlMain.Left + this.pnlFunction_Area.Left + (this.pnlFunction_Area_Details[0].Width - this.pnlSetSN.Width) / 2, this.pnlCenter.Top + this.pnlMain.Top + this.pnlFunction_Area.Top + this.pnlFunction_Area_Details[0].Top + (this.pnlFunction_Area_Details[0].Height - this.pnlSetSN.Height) / 2);
            }

            /// <summary>
            /// Builds the password panel the same way as the SN panel, with one caption row and two
            /// buttons. It copies the text box size from txtNewSN and the button size from
            /// btnSendSN[0], so Set_SN_Panel_Size_And_Location must have run first.
            /// </summary>
            private void Password_Panel_Size_And_Location()
            {
                this.lblPasswordDesc.Size = new Size(Get_Lable_Width(lblPasswordDesc.Font, lblPasswordDesc.Text), cboDevice.PreferredHeight);

                this.txtPassword.Size = txtNewSN.Size;

                for (int index = this.btnPassword.GetLowerBound(0); index < this.btnPassword.GetLength(0); index++)
                {
                    this.btnPassword[index].Size = this.btnSendSN[0].Size;
                }

                int tempTop = lblLink_Label[0].Top;
                int tempLeft = lblLink_Label[0].Left;

                this.lblPasswordDesc.Location = new System.Drawing.Point(tempLeft, tempTop);
                this.txtPassword.Location = new System.Drawing.Point(lblPasswordDesc.Location.X + lblPasswordDesc.Width + tempLeft, lblPasswordDesc.Location.Y);

                // This splits the width into three equal gaps around the two buttons, using the
                // same formula as the SN panel.
                int Button_Spacing = (this.txtPassword.Location.X + this.txtPassword.Width + this.lblPasswordDesc.Location.X - (this.btnPassword[0].Width * 2)) / 3;
                this.btnPassword[0].Location = new Point(Button_Spacing, txtPassword.Location.Y + txtPassword.Height + tempTop);
                this.btnPassword[1].Location = new Point(btnPassword[0].Location.X + btnPassword[0].Width + Button_Spacing, btnPassword[0].Location.Y);

                this.pnlPassword.Size = new Size(this.txtPassword.Location.X + this.txtPassword.Width + this.lblPasswordDesc.Location.X, this.btnPassword[0].Location.Y + this.btnPassword[0].Height + tempTop);
                this.pnlPassword.Location = new Point(this.pnlCenter.Left + this.pnlMain.Left + this.pnlFunction_Area.Left + (this.pnlFunction_Area_Details[0].Width - this.pnlPassword.Width) / 2, this.pnlCenter.Top + this.pnlMain.Top + this.pnlFunction_Area.Top + this.pnlFunction_Area_Details[0].Top + (this.pnlFunction_Area_Details[0].Height - this.pnlPassword.Height) / 2);
            }

            /// <summary>
            /// Enables or disables the function, input, function-area and both link panels
            /// together. Disabling also hides the second-function panels and sets their title to
            /// "-". Enabling changes only the Enabled flags and shows nothing again.
            /// </summary>
            private void Set_Form_Status(bool Status)
            {
                if (Status == false)
                {
                    Hide_All_Sencond_Function_Button_Panel();
                    lblSencond_Function_Title.Text = "-";
                }
                this.pnlFunction.Enabled = Status;
                this.pnlInput.Enabled = Status;
                this.pnlFunction_Area.Enabled = Status;
                this.pnlLink[0].Enabled = Status;
                this.pnlLink[1].Enabled = Status;
            }

            private void Mode_Infomation_Panel_Default()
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

            private void Function_Area_Details_Panel_Default()
            {
                // The Tag is used as the caption prefix, with a count of 0 appended. A null Tag
                // leaves just "0".
                this.lblHopping_Count.Text = this.lblHopping_Count.Tag + "0";
                pnlFunction_Area_Details[0].Visible = true;
            }

            private void Link_Panel_Default()
            {
                // Each device name and link status label goes back to "-".
                for (int Index = lblDevice.GetLowerBound(0); Index < lblDevice.GetLength(0); Index++)
                {
                    lblDevice[Index].Text = "-";
                }
                for (int Index = lblLink_Status.GetLowerBound(0); Index < lblLink_Status.GetLength(0); Index++)
                {
                    lblLink_Status[Index].Text = "-";
                }
            }

            /// <summary>
            /// Clears the Tag of every S1 button to an empty string. Return_Button_Text returns ""
            /// for these buttons until a Value or Switch is stored again. Only the first three
            /// buttons then get a title from Value_Para_Title, a line break and a zero starting
            /// value.
            /// </summary>
            private void Cal_Button_Initialize()
            {
                for (int index = btnSencond_Function_Button_S1.GetLowerBound(0); index <= btnSencond_Function_Button_S1.GetUpperBound(0); index++)
                {
                    btnSencond_Function_Button_S1[index].Tag = "";
                }
                btnSencond_Function_Button_S1[0].Text = Value_Para_Title[(int)ValueIndex.AMP_Cal] + Environment.NewLine + "0 dB";
                btnSencond_Function_Button_S1[1].Text = Value_Para_Title[(int)ValueIndex.IQ_Amp] + Environment.NewLine + "0";
                btnSencond_Function_Button_S1[2].Text = Value_Para_Title[(int)ValueIndex.IQ_Phase] + Environment.NewLine + "0 ";
            }

            /// <summary>
            /// Set_Form_Status(false) runs first, so the controls are disabled and the
            /// second-function panels hidden before the displays are reset.
            /// </summary>
            private void Controls_Default()
            {
                Set_Form_Status(false);
                
                Mode_Infomation_Panel_Default();
                Function_Area_Details_Panel_Default();
                Cal_Button_Initialize();
                Password_Panel_Default();
            }

            private void Password_Panel_Default()
            {
                pnlSetSN.Visible = false;
                pnlPassword.Visible = false;
            }
        #endregion

        #region Judge_Number

            /// <summary>
            /// Accepts a string only if four checks all pass. It must use only digits, '.' and '-';
            /// it must not have two dots or two minus signs with only digits between them; and it
            /// must match the real or integer pattern. Examples: "-12.5" and "7" pass, "12." fails
            /// because the real pattern needs a digit at the end, and "1-2" fails. An empty string
            /// fails the final pattern.
            /// </summary>
            bool IsNumber(string strNumber)
            {
                Regex objNotNumberPattern = new Regex("[^0-9.-]");
                Regex objTwoDotPattern = new Regex("[0-9]*[.][0-9]*[.][0-9]*");
                Regex objTwoMinusPattern = new Regex("[0-9]*[-][0-9]*[-][0-9]*");
                String strValidRealPattern = "^([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]+$";
                String strValidIntegerPattern = "^([-]|[0-9])[0-9]*$";
                Regex objNumberPattern = new Regex("(" + strValidRealPattern + ")|(" + strValidIntegerPattern + ")");

                return !objNotNumberPattern.IsMatch(strNumber) &&
                !objTwoDotPattern.IsMatch(strNumber) &&
                !objTwoMinusPattern.IsMatch(strNumber) &&
                objNumberPattern.IsMatch(strNumber);
            }
            
            /// <summary>
            /// Accepts "0", or any run of digits with at least one non-zero digit. So "007" passes,
            /// while "00", "" and signed values fail.
            /// </summary>
            private bool IsUnsign(string strValue)
            {
                if (strValue == "0")
                    return true;
                return Regex.IsMatch(strValue, @"^[0-9]*[1-9][0-9]*$");
            }

            /// <summary>
            /// Accepts an optional leading minus followed by at least one digit, so "-0" passes and
            /// "+5" and "" fail.
            /// </summary>
            private bool IsInteger(string value)
            {
                return Regex.IsMatch(value, @"^-?\d+$");
            }

        #endregion

        #region DEFINE_FUNCTION

            #region Pattern_Command
                #region IQ_Pattern
                    /// <summary>
                    /// Replaces the contents of _Array with the items of _Temp_Array, in order, and
                    /// then empties _Temp_Array. Both lists keep their identity; only their
                    /// contents change.
                    /// </summary>
                    private void Make_Final_Array(System.Collections.Generic.List<uint> _Array, System.Collections.Generic.List<uint> _Temp_Array)
                    {
                        _Array.Clear();
                        for (int index = 0; index < _Temp_Array.Count; index++)
                        {
                            _Array.Add(_Temp_Array[index]);
                        }
                        _Temp_Array.Clear();
                    }

                    /// <summary>
                    /// Copies the scalar fields from the temporary pattern into the final one, then
                    /// moves the IQ samples across. The temporary pattern's PatternIQ is empty
                    /// afterwards.
                    /// </summary>
                    private void Make_Final_Pattern(IQPattern _Pattern, IQPattern _Temp_Pattern)
                    {
                        _Pattern.DataStream = _Temp_Pattern.DataStream;
                        _Pattern.P = _Temp_Pattern.P;
                        _Pattern.S = _Temp_Pattern.S;
                        _Pattern.C = _Temp_Pattern.C;
                        _Pattern.R = _Temp_Pattern.R;
                        _Pattern.PatternLength = _Temp_Pattern.PatternLength;
                        Make_Final_Array(_Pattern.PatternIQ, _Temp_Pattern.PatternIQ);
                    }

                    /// <summary>
                    /// Resets the Pattern field's text, counters and length to empty or zero.
                    /// PatternIQ is cleared in place, so anything holding that list sees it empty.
                    /// </summary>
                    private void Pattern_Initialize()
                    {
                        Pattern.DataStream = "";
                        Pattern.S = 0;
                        Pattern.P = 0;
                        Pattern.C = 0;
                        Pattern.PatternLength = 0;
                        Pattern.PatternIQ.Clear();
                    }
                #endregion
            #endregion
            
            /// <summary>
            /// Tries out the layout with an Arial font of the given size. It returns true only if
            /// three mode-info pairs (caption plus a frequency like "1200.032 MHz") still fit
            /// across the centre panel with at least 1 pixel between them. The link caption widths
            /// are measured in each label's own font, and the other texts in the trial font.
            /// </summary>
            private bool If_Suitable_Font(int Font_Size)
            {
                Font Ref_Font = new Font("Arial", Font_Size);
                int Max_Link_Width = 0;
                for (int Index = lblLink_Label.GetLowerBound(0); Index < lblLink_Label.Length; Index++)
                {
                    Max_Link_Width = Math.Max(Max_Link_Width, Get_Lable_Width(lblLink_Label[Index].Font, lblLink_Label[Index].Text));
                }
                int Right_Width = Get_Lable_Width(Ref_Font, "Disconnected");
                int Horizontal_Gap = (int)(this.Size.Width * para[0]);
                int Link_Area_Width = (Max_Link_Width + Right_Width) * 2 + Horizontal_Gap * 5;

                int Function_Button_Horizontal_Spacing = Horizontal_Gap;
                string[] btnFunction_Content = new string[this.btnFunction.GetUpperBound(0) + 1];
                for (int Index = btnFunction_Content.GetLowerBound(0); Index <= btnFunction_Content.GetUpperBound(0); Index++)
                {
                    btnFunction_Content[Index] = btnFunction[Index].Text;
                }
                int Function_Button_Width = Get_Button_Size(Ref_Font, btnFunction_Content).Width;

                int Function_Button_Panel_Width = Function_Button_Horizontal_Spacing * 2 + Function_Button_Width * 4;
                int Right_Column_Width = Math.Max(Function_Button_Panel_Width, Link_Area_Width);

                // The centre width mirrors Set_Controls_Size_And_Location: client width minus the
                // right column and minus the system column (one button plus two gaps).
                int Center_Panel_Width = this.ClientRectangle.Size.Width - Right_Column_Width - (Function_Button_Width + Horizontal_Gap * 2);

                int Max_Mode_Info_Width = 0;
                for (int Index = lblMode_Info_Label.GetLowerBound(0); Index < lblMode_Info_Label.GetLength(0); Index++)
                {
                    Max_Mode_Info_Width = Math.Max(Max_Mode_Info_Width, Get_Lable_Width(Ref_Font, lblMode_Info_Label[Index].Text));
                }

                int MaxFreq_Width = Get_Lable_Width(Ref_Font, "1200.032 MHz");
                // The trial font is disposed only after its last use in a measurement.
                Ref_Font.Dispose();

                // The width left for the centre panel is split into seven parts around four edge
                // gaps of Horizontal_Gap.
                int Horizontal_Spacing = (Center_Panel_Width - (Horizontal_Gap * 4)) / 7;

                // Six of the seven parts must hold three caption-plus-value pairs, and what
                // remains is split into seven gaps. For example, a centre of 700 with gaps of 10
                // gives parts of 94, so 564 across six parts. With 80 + 90 per pair, (564 - 510) /
                // 7 = 7, which is at least 1, so the font fits.
                int ModeInfo_Spacing = (Horizontal_Spacing * 6 - (Max_Mode_Info_Width + MaxFreq_Width) * 3) / 7;

                if (ModeInfo_Spacing >= 1)
                    return true;
                else
                    return false;
            }

            /// <summary>
            /// Builds a two-line button caption from the button's tag: the title, then either the
            /// value from Return_Legal_Double_Number with its unit, or ON/OFF for a Switch. Any
            /// other tag, including null, gives "".
            /// </summary>
            private string Return_Button_Text(object objTag)
            {
                if (objTag is Value)
                {
                    double Display_Value = Return_Legal_Double_Number(((Value)objTag).Title, ((Value)objTag).Num, ((Value)objTag).Unit);
                    return ((Value)objTag).Title + System.Environment.NewLine + Display_Value + " " + ((Value)objTag).Unit;

                }
                else if (objTag is Switch)
                {
                    return ((Switch)objTag).Title + System.Environment.NewLine + Switch_Name(((Switch)objTag).Status);
                }
                else
                    return "";
            }

            /// <summary>
            /// Fills the input box with the same number Return_Button_Text would show for this
            /// Value, and puts its unit in the label beside the box.
            /// </summary>
            private void Return_InputBox_Value(Value vPara)
            {
                txtInput.Text = Convert.ToString(Return_Legal_Double_Number(vPara.Title, vPara.Num, vPara.Unit));
                lblUnit.Text = vPara.Unit;
            }

            /// <summary>
            /// Maps false to "OFF" and true to "ON" for Switch captions.
            /// </summary>
            private string Switch_Name(bool blSwitch_Status)
            {
                if (blSwitch_Status == false)
                    return "OFF";
                else
                    return "ON";
            }
        #endregion
    }
// C# Class End
}
