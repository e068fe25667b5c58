#pragma warning disable 1591

namespace TSG
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using System.Management;
    using TeeChart;
	
    public partial class frmMain : Form
    {
        #region Layout Setup

        private void SA_Chart_Initialize(AxTeeChart.AxTChart tChart)
        {
            string[] sSeriesName = {"Wave0", "Wave1", "RefWave", "AxisXLabel"};
            uint[] iSeriesColor = {0xFF0000, 0x008000, 0x008000, 0x000000};
            int i;

            this.Controls.Add(tChart);

            // Define the chart
            tChart.Aspect.View3D = false;
            tChart.Aspect.Chart3DPercent = 100;

            //General appearance and color
            tChart.Walls.Visible = true;
            tChart.Axis.DrawAxesBeforeSeries = true;

            tChart.Axis.Visible = true;

            tChart.Walls.Visible = true;
            tChart.Walls.Back.Transparent = false;
            tChart.Walls.Back.Gradient.Visible = false;

            //other options
            tChart.ClipPoints = true;

            //Left axis
            //Grid
            tChart.Axis.Left.GridPen.Visible = true;
            tChart.Axis.Left.GridPen.Style = EChartPenStyle.cpsSolid;
            tChart.Axis.Left.GridPen.Width = 1;
            tChart.Axis.Left.GridPen.Color = 0x000000;
            tChart.Axis.Left.GridPen.EndStyle = EPenEndStyle.esSquare;

            //Minor Grid
            tChart.Axis.Left.MinorGrid.Visible = true;
            tChart.Axis.Left.MinorGrid.Style = EChartPenStyle.cpsDot;
            tChart.Axis.Left.MinorGrid.EndStyle = EPenEndStyle.esSquare;
            tChart.Axis.Left.MinorGrid.Width = 1;
            tChart.Axis.Left.MinorTickCount = 4;

            //Ticks
            tChart.Axis.Left.Ticks.Visible = true;
            tChart.Axis.Left.Ticks.Style = EChartPenStyle.cpsSolid;
            tChart.Axis.Left.Ticks.EndStyle = EPenEndStyle.esSquare;
            tChart.Axis.Left.Ticks.Width = 1;
            tChart.Axis.Left.TickLength = 4;

            //Minor Ticks
            tChart.Axis.Left.MinorTicks.Visible = true;
            tChart.Axis.Left.MinorTicks.Style = EChartPenStyle.cpsSolid;
            tChart.Axis.Left.MinorTicks.EndStyle = EPenEndStyle.esSquare;
            tChart.Axis.Left.MinorTicks.Width = 1;
            tChart.Axis.Left.MinorTickLength = 2;

            //Axis Pen
            tChart.Axis.Left.AxisPen.Visible = true;
            tChart.Axis.Left.AxisPen.Style = EChartPenStyle.cpsSolid;
            tChart.Axis.Left.AxisPen.EndStyle = EPenEndStyle.esSquare;
            tChart.Axis.Left.AxisPen.Width = 1;

            //Other
            tChart.Axis.Left.Visible = true;

            tChart.Axis.Left.Automatic = false;
            tChart.Axis.Left.AutomaticMaximum = false;
            tChart.Axis.Left.AutomaticMinimum = false;
            tChart.Axis.Left.SetMinMax(-90, -10);
            tChart.Axis.Left.Increment = (tChart.Axis.Left.Maximum - tChart.Axis.Left.Minimum) / 8;

            tChart.Axis.Left.Inverted = false;

            tChart.Axis.Left.Labels.OnAxis = true;
            tChart.Axis.Left.Labels.Visible = true;
            tChart.Axis.Left.Labels.Align = EAxisLabelAlign.laDefault;
            tChart.Axis.Left.Labels.Size = 0;
            tChart.Axis.Left.Labels.Style = EAxisLabelStyle.talValue;

            tChart.Axis.Left.Title.Visible = true;
            tChart.Axis.Left.Title.Caption = "Ref[dBm]";
            tChart.Axis.Left.TitleSize = 0;
            tChart.Axis.Left.Title.Angle = 90;

            //Other axis
            //Right axis
            //Grid
            tChart.Axis.Right.GridPen.Visible = false;
            tChart.Axis.Right.GridPen.Style = EChartPenStyle.cpsSolid;
            tChart.Axis.Right.GridPen.Width = 1;
            tChart.Axis.Right.GridPen.EndStyle = EPenEndStyle.esSquare;

            //Minor Grid
            tChart.Axis.Right.MinorGrid.Visible = false;
            tChart.Axis.Right.MinorGrid.Style = EChartPenStyle.cpsDot;
            tChart.Axis.Right.MinorGrid.EndStyle = EPenEndStyle.esSquare;
            tChart.Axis.Right.MinorGrid.Width = 1;
            tChart.Axis.Right.MinorTickCount = 4;

            //Ticks
            tChart.Axis.Right.Ticks.Visible = true;
            tChart.Axis.Right.Ticks.Style = EChartPenStyle.cpsSolid;
            tChart.Axis.Right.Ticks.EndStyle = EPenEndStyle.esSquare;
            tChart.Axis.Right.Ticks.Width = 1;
            tChart.Axis.Right.TickLength = 4;

            //Minor Ticks
            tChart.Axis.Right.MinorTicks.Visible = true;
            tChart.Axis.Right.MinorTicks.Style = EChartPenStyle.cpsSolid;
            tChart.Axis.Right.MinorTicks.EndStyle = EPenEndStyle.esSquare;
            tChart.Axis.Right.MinorTicks.Width = 1;
            tChart.Axis.Right.MinorTickLength = 2;

            //Axis Pen
            tChart.Axis.Right.AxisPen.Visible = true;
            tChart.Axis.Right.AxisPen.Style = EChartPenStyle.cpsSolid;
            tChart.Axis.Right.AxisPen.EndStyle = EPenEndStyle.esSquare;
            tChart.Axis.Right.AxisPen.Width = 1;

            //Other
            tChart.Axis.Right.Visible = true;

            tChart.Axis.Right.Automatic = false;
            tChart.Axis.Right.AutomaticMaximum = false;
            tChart.Axis.Right.AutomaticMinimum = false;
            tChart.Axis.Right.SetMinMax(0, 80);
            tChart.Axis.Right.Increment = (tChart.Axis.Left.Maximum - tChart.Axis.Left.Minimum) / 8;

            tChart.Axis.Right.Inverted = false;

            tChart.Axis.Right.Labels.OnAxis = true;
            tChart.Axis.Right.Labels.Visible = true;
            tChart.Axis.Right.Labels.Align = EAxisLabelAlign.laDefault;
            tChart.Axis.Right.Labels.Size = 0;
            tChart.Axis.Right.Labels.Style = EAxisLabelStyle.talValue;

            tChart.Axis.Right.Title.Visible = true;
            tChart.Axis.Right.Title.Caption = "RL(dB)";
            tChart.Axis.Right.TitleSize = 0;
            tChart.Axis.Right.Title.Angle = 90;

            //Bottom axis
            //Grid
            tChart.Axis.Bottom.GridPen.Visible = true;
            tChart.Axis.Bottom.GridPen.Style = EChartPenStyle.cpsSolid;
            tChart.Axis.Bottom.GridPen.EndStyle = EPenEndStyle.esSquare;
            tChart.Axis.Bottom.GridPen.Width = 1;
            tChart.Axis.Bottom.GridPen.Color = 0x000000;

            //Minor Grid
            tChart.Axis.Bottom.MinorGrid.Visible = true;
            tChart.Axis.Bottom.MinorGrid.Style = EChartPenStyle.cpsDot;
            tChart.Axis.Bottom.MinorGrid.EndStyle = EPenEndStyle.esSquare;
            tChart.Axis.Bottom.MinorGrid.Width = 1;
            tChart.Axis.Bottom.MinorTickCount = 4;

            //Ticks
            tChart.Axis.Bottom.Ticks.Visible = true;
            tChart.Axis.Bottom.Ticks.Style = EChartPenStyle.cpsSolid;
            tChart.Axis.Bottom.Ticks.EndStyle = EPenEndStyle.esSquare;
            tChart.Axis.Bottom.Ticks.Width = 1;
            tChart.Axis.Bottom.TickLength = 4;

            //Minor Ticks
            tChart.Axis.Bottom.MinorTicks.Visible = true;
            tChart.Axis.Bottom.MinorTicks.Style = EChartPenStyle.cpsSolid;
            tChart.Axis.Bottom.MinorTicks.EndStyle = EPenEndStyle.esSquare;
            tChart.Axis.Bottom.MinorTicks.Width = 1;
            tChart.Axis.Bottom.MinorTickLength = 2;

            //Axis Pen
            tChart.Axis.Bottom.AxisPen.Visible = true;
            tChart.Axis.Bottom.AxisPen.Style = EChartPenStyle.cpsSolid;
            tChart.Axis.Bottom.AxisPen.EndStyle = EPenEndStyle.esSquare;
            tChart.Axis.Bottom.AxisPen.Width = 1;

            //Scale /Minimum /Maximum /Increment
            tChart.Axis.Bottom.Visible = true;
            tChart.Axis.Bottom.Automatic = false;
            tChart.Axis.Bottom.AutomaticMaximum = false;
            tChart.Axis.Bottom.AutomaticMinimum = false;
            tChart.Axis.Bottom.TickOnLabelsOnly = true;
            tChart.Axis.Bottom.Otherside = false;

            tChart.Axis.Bottom.Title.Visible = true;
            tChart.Axis.Bottom.TitleSize = 0;
            tChart.Axis.Bottom.Title.Caption = "Frequency[MHz]";
            tChart.Axis.Bottom.Labels.Angle = 0;
            tChart.Axis.Bottom.Labels.Size = 0;
            tChart.Axis.Bottom.Labels.OnAxis = true;
            tChart.Axis.Bottom.Labels.Visible = true;
            tChart.Axis.Bottom.Labels.Style = EAxisLabelStyle.talText;

            //other options
            tChart.Frame.Visible = true;
            tChart.Frame.Width = 1;
            tChart.Frame.Style = EChartPenStyle.cpsSolid;
            tChart.Frame.EndStyle = EPenEndStyle.esSquare;

            tChart.Header.Text.Clear();
            tChart.Header.AdjustFrame = true;
            tChart.Header.CustomPosition = false;
            tChart.Header.Alignment = ETitleAlignment.taLeftJustify;
            tChart.Header.Visible = true;

            tChart.SubHeader.Text.Clear();
            tChart.SubHeader.AdjustFrame = true;
            tChart.SubHeader.Alignment = ETitleAlignment.taRightJustify;
            tChart.SubHeader.CustomPosition = false;
            tChart.SubHeader.Visible = true;

            tChart.Footer.Text.Clear();
            tChart.Footer.AdjustFrame = true;
            tChart.Footer.Alignment = ETitleAlignment.taCenter;
            tChart.Footer.CustomPosition = false;
            tChart.Footer.Visible = true;

            tChart.SubFooter.Text.Clear();
            tChart.SubFooter.AdjustFrame = true;
            tChart.SubFooter.Alignment = ETitleAlignment.taCenter;
            tChart.SubFooter.CustomPosition = false;
            tChart.SubFooter.Visible = true;

            //Scroll
            tChart.Scroll.Enable = EChartScroll.pmVertical;
            tChart.Scroll.MouseButton = EMouseButton.mbRight;
            tChart.Zoom.Enable = false;

            tChart.Legend.Visible = false;

            for (i = sSeriesName.GetLowerBound(0); i < sSeriesName.GetLength(0); i++)
            {
                tChart.AddSeries(ESeriesClass.scLine);
                tChart.Series(i).asLine.LinePen.Visible = true;
                tChart.Series(i).asLine.LinePen.Width = 2;
                tChart.Series(i).asLine.ClickableLine = true;
                tChart.Series(i).asLine.Pointer.Visible = false;
                tChart.Series(i).Color = iSeriesColor[i];
                tChart.Series(i).Active = true;
                tChart.Series(i).Name = sSeriesName[i];
                tChart.Series(i).HorizontalAxis = EHorizontalAxis.aBottomAxis;
                tChart.Series(i).VerticalAxis = EVerticalAxis.aBothVertAxis;
            }

            //Init X-axis
            tChart.Axis.Bottom.SetMinMax(0, 250);
            tChart.Axis.Bottom.Increment = (tChart.Axis.Bottom.Maximum - tChart.Axis.Bottom.Minimum) / 10;

            //Series X-axis's for label
            tChart.Series(tChart.SeriesCount - 1).Clear();
            for (double j = tChart.Axis.Bottom.Minimum; j <= tChart.Axis.Bottom.Maximum; j += tChart.Axis.Bottom.Increment)
            {
                tChart.Series(tChart.SeriesCount - 1).AddNullXY(j, 0, "1000");
            }
        }

        private void Panel_Initialize()
        {
            #region ( Function Panel )

            this.pnlFunction.AutoSize = false;
            this.pnlFunction.BorderStyle = BorderStyle.None;
            this.pnlFunction.Visible = true;
            this.pnlFunction.Enabled = true;

            // Adding To Collection
            
            this.Controls.Add(this.pnlFunction);

            Function_Button_Panel_Initialize();

            #endregion

            #region ( Input Panel )

            this.pnlInput.AutoSize = false;
            this.pnlInput.BorderStyle = BorderStyle.None;
            this.pnlInput.Visible = true;
            this.pnlInput.Enabled = true;

            // Adding To Collection
            
            this.Controls.Add(this.pnlInput);

            Input_Panel_Initialize();

            #endregion

            #region ( Link Panel )

            for (int i = pnlLink.GetLowerBound(0); i < pnlLink.GetLength(0); i++)
            {
                this.pnlLink[i] = new Panel();
                this.pnlLink[i].AutoSize = false;
                this.pnlLink[i].BorderStyle = BorderStyle.None;
                this.pnlLink[i].Visible = true;
                this.pnlLink[i].Enabled = true;

                // Adding To Collection
                
                this.Controls.Add(this.pnlLink[i]);

            }

            Link_Panel_Initialize();

            #endregion

            #region ( Center Panel )

            this.pnlCenter.AutoSize = false;
            this.pnlCenter.BorderStyle = BorderStyle.None;
            this.pnlCenter.Visible = true;
            this.pnlCenter.Enabled = true;

            this.Controls.Add(this.pnlCenter);
            
            Center_Panel_Initialize();

            #endregion

            #region ( System Panel )

            for (int i = pnlSystem.GetLowerBound(0); i <= pnlSystem.GetUpperBound(0); i++)
            {
                this.pnlSystem[i] = new Panel();
                this.pnlSystem[i].AutoSize = false;
                this.pnlSystem[i].BorderStyle = BorderStyle.None;
                this.pnlSystem[i].Visible = true;
                this.pnlSystem[i].Enabled = true;

                // Adding To Collection
                
                this.Controls.Add(this.pnlSystem[i]);
            }

            System_Panel_Initialize();

            #endregion

            #region ( Message Panel )

            this.pnlMessage.AutoSize = false;
            this.pnlMessage.BorderStyle = BorderStyle.FixedSingle;
            this.pnlMessage.Visible = false;
            this.pnlMessage.Enabled = true;

            // Adding To Collection
            
            this.Controls.Add(this.pnlMessage);

            Message_Panel_Initialize();

            #endregion

            #region ( Set SN Panel )

            this.pnlSetSN.AutoSize = false;
            this.pnlSetSN.BorderStyle = BorderStyle.FixedSingle;
            this.pnlSetSN.Visible = false;
            this.pnlSetSN.Enabled = true;

            // Adding To Collection
            
            this.Controls.Add(this.pnlSetSN);

            SetSN_Panel_Initialize();

            #endregion

            #region ( PassWord Panel )

            this.pnlPassword.AutoSize = false;
            this.pnlPassword.BorderStyle = BorderStyle.FixedSingle;
            this.pnlPassword.Visible = false;
            this.pnlPassword.Enabled = true;

            // Adding To Collection

            this.Controls.Add(this.pnlPassword);

            Password_Panel_Initialize();

            #endregion
        }

        private void SetSN_Panel_Initialize()
        {
            //[* txtNewSN *]
            this.txtNewSN.Multiline = false;
            this.txtNewSN.ReadOnly = false;
            this.txtNewSN.Enabled = true;
            this.txtNewSN.Visible = true;
            this.txtNewSN.TextAlign = HorizontalAlignment.Center;
            this.txtNewSN.Margin = new Padding(0);
            this.txtNewSN.Text = "";
            this.txtNewSN.Name = "txtNewSN";

            this.pnlSetSN.Controls.Add(this.txtNewSN);

            //[* cboDevice *]
            this.cboDevice.AutoSize = false;
            this.cboDevice.Margin = new Padding(0);
            this.cboDevice.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboDevice.Enabled = true;
            this.cboDevice.Visible = true;
            this.cboDevice.Name = "cboDevice";
            this.cboDevice.FlatStyle = FlatStyle.Standard;
            this.cboDevice.SelectedIndexChanged += new System.EventHandler(this.cboDevice_SelectedIndexChanged);

            this.pnlSetSN.Controls.Add(this.cboDevice);

            //[* Description *]
            string[] lblSNDescText = new string[lblSNDesc.Length];

            lblSNDescText[0] = "Device Name";
            lblSNDescText[1] = "New S/N";

            for (int index = lblSNDesc.GetLowerBound(0); index <= lblSNDesc.GetUpperBound(0); index++)
            {
                this.lblSNDesc[index] = new Label();
                this.lblSNDesc[index].AutoSize = false;
                this.lblSNDesc[index].BorderStyle = BorderStyle.FixedSingle;
                this.lblSNDesc[index].TextAlign = ContentAlignment.MiddleCenter;
                this.lblSNDesc[index].Margin = new Padding(0);
                this.lblSNDesc[index].Enabled = true;
                this.lblSNDesc[index].Visible = true;
                this.lblSNDesc[index].Name = "lblSNDesc";
                this.lblSNDesc[index].Text = lblSNDescText[index];

                this.pnlSetSN.Controls.Add(this.lblSNDesc[index]);
            }

            //[* Send Button *]
            string[] btnSendSNText = new string[this.btnSendSN.GetUpperBound(0) + 1];

            btnSendSNText[0] = "Send SN";
            btnSendSNText[1] = "Exit";

            for (int index = this.btnSendSN.GetLowerBound(0); index <= this.btnSendSN.GetUpperBound(0); index++)
            {
                this.btnSendSN[index] = new Button();
                this.btnSendSN[index].AutoSize = false;
                this.btnSendSN[index].Name = "btnSendSN";
                this.btnSendSN[index].Text = btnSendSNText[index];
                this.btnSendSN[index].Margin = new Padding(0);
                this.btnSendSN[index].Enabled = true;
                this.btnSendSN[index].Visible = true;
                this.btnSendSN[index].Click += new EventHandler(btnSendSN_Click);
                this.pnlSetSN.Controls.Add(this.btnSendSN[index]);
            }

        }

        private void Password_Panel_Initialize()
        {
            //[* txtPassword *]
            this.txtPassword.Multiline = false;
            this.txtPassword.ReadOnly = false;
            this.txtPassword.Enabled = true;
            this.txtPassword.Visible = true;
            this.txtPassword.TextAlign = HorizontalAlignment.Center;
            this.txtPassword.Margin = new Padding(0);
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Text = "";
            this.txtPassword.Name = "txtPassword";

            this.pnlPassword.Controls.Add(this.txtPassword);

            //[* Description *]
            this.lblPasswordDesc.AutoSize = false;
            this.lblPasswordDesc.BorderStyle = BorderStyle.FixedSingle;
            this.lblPasswordDesc.TextAlign = ContentAlignment.MiddleCenter;
            this.lblPasswordDesc.Margin = new Padding(0);
            this.lblPasswordDesc.Enabled = true;
            this.lblPasswordDesc.Visible = true;
            this.lblPasswordDesc.Name = "lblPasswordDesc";
            this.lblPasswordDesc.Text = "Password";

            pnlPassword.Controls.Add(lblPasswordDesc);

            //[* Password Button *]
            string[] btnPasswordText = new string[this.btnPassword.GetUpperBound(0) + 1];

            btnPasswordText[0] = "OK";
            btnPasswordText[1] = "Exit";

            for (int i = this.btnPassword.GetLowerBound(0); i <= this.btnPassword.GetUpperBound(0); i ++)
            {
                this.btnPassword[i] = new Button();
                this.btnPassword[i].AutoSize = false;
                this.btnPassword[i].Name = "btnPassword";
                this.btnPassword[i].Text = btnPasswordText[i];
                this.btnPassword[i].Margin = new Padding(0);
                this.btnPassword[i].Enabled = true;
                this.btnPassword[i].Visible = true;
                this.btnPassword[i].Click += new EventHandler(btnPassword_Click);

                pnlPassword.Controls.Add(this.btnPassword[i]);
            }

        }

        private void Message_Panel_Initialize()
        {
            this.lblMessage.AutoSize = true;
            this.lblMessage.BorderStyle = BorderStyle.FixedSingle;
            this.lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            this.lblMessage.Margin = new Padding(0);
            this.lblMessage.Enabled = true;
            this.lblMessage.Visible = true;
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Text = "TSG Command uploaded";

            pnlMessage.Controls.Add(this.lblMessage);

        }

        private void Function_Button_Panel_Initialize()
        {
            string[] btnFunctionText = new string[this.btnFunction.GetUpperBound(0) + 1];

            btnFunctionText[0] = "Mode";
            btnFunctionText[1] = "Frequency";
            btnFunctionText[2] = "Hopping";
            btnFunctionText[3] = "Pulse Mod";
            btnFunctionText[4] = "Amplitude";
            btnFunctionText[5] = "I＆Q Sel";
            btnFunctionText[6] = "Analog Mod";
            btnFunctionText[7] = "Digital Mod";
            btnFunctionText[8] = "Phase Mod";
            btnFunctionText[9] = "LF Output";
            btnFunctionText[10] = "Clock Sel";
            btnFunctionText[11] = "S11,S21";

            for (int index = this.btnFunction.GetLowerBound(0); index <= this.btnFunction.GetUpperBound(0); index++)
            {
                this.btnFunction[index] = new Button();
                this.btnFunction[index].AutoSize = false;
                this.btnFunction[index].Name = "btnFunction";
                this.btnFunction[index].Text = btnFunctionText[index];
                this.btnFunction[index].Tag = index;
                this.btnFunction[index].Margin = new Padding(0);
                this.btnFunction[index].Enabled = true;
                this.btnFunction[index].Visible = true;
                this.btnFunction[index].Click += new EventHandler(btnFunction_Click);
                this.pnlFunction.Controls.Add(this.btnFunction[index]);
            }
        }

        private void Input_Panel_Initialize()
        {
            //[* Key Button Text *]
            string[] btnKeyText = new string[this.btnKey.GetUpperBound(0) + 1];

            btnKeyText[0] = "0";
            btnKeyText[1] = "1";
            btnKeyText[2] = "2";
            btnKeyText[3] = "3";
            btnKeyText[4] = "4";
            btnKeyText[5] = "5";
            btnKeyText[6] = "6";
            btnKeyText[7] = "7";
            btnKeyText[8] = "8";
            btnKeyText[9] = "9";
            btnKeyText[10] = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            btnKeyText[11] = CultureInfo.CurrentCulture.NumberFormat.NegativeSign;
            btnKeyText[12] = "←";
            btnKeyText[13] = "→";
            btnKeyText[14] = "↑";
            btnKeyText[15] = "↓";
            btnKeyText[16] = "Back" + Environment.NewLine + "Space";
            btnKeyText[17] = "Esc";

            //[* Key Button Name (key code) *]
            string[] btnKeyName = new string[this.btnKey.GetUpperBound(0) + 1];

            btnKeyName[0] = Convert.ToByte(Keys.D0).ToString();
            btnKeyName[1] = Convert.ToByte(Keys.D1).ToString();
            btnKeyName[2] = Convert.ToByte(Keys.D2).ToString();
            btnKeyName[3] = Convert.ToByte(Keys.D3).ToString();
            btnKeyName[4] = Convert.ToByte(Keys.D4).ToString();
            btnKeyName[5] = Convert.ToByte(Keys.D5).ToString();
            btnKeyName[6] = Convert.ToByte(Keys.D6).ToString();
            btnKeyName[7] = Convert.ToByte(Keys.D7).ToString();
            btnKeyName[8] = Convert.ToByte(Keys.D8).ToString();
            btnKeyName[9] = Convert.ToByte(Keys.D9).ToString();
            if (btnKeyText[10] == ".")
            {
                btnKeyName[10] = Convert.ToByte(Keys.OemPeriod).ToString();
            }
            else if (btnKeyText[10] == ",")
            {
                btnKeyName[10] = Convert.ToByte(Keys.Oemcomma).ToString();
            }
            btnKeyName[11] = Convert.ToByte(Keys.OemMinus).ToString();
            btnKeyName[12] = Convert.ToByte(Keys.Left).ToString();
            btnKeyName[13] = Convert.ToByte(Keys.Right).ToString();
            btnKeyName[14] = Convert.ToByte(Keys.Up).ToString();
            btnKeyName[15] = Convert.ToByte(Keys.Down).ToString();
            btnKeyName[16] = Convert.ToByte(Keys.Back).ToString();
            btnKeyName[17] = Convert.ToByte(Keys.Escape).ToString();

            for (int index = this.btnKey.GetLowerBound(0); index <= this.btnKey.GetUpperBound(0); index++)
            {
                this.btnKey[index] = new Button();
                this.btnKey[index].AutoSize = false;
                this.btnKey[index].Name = btnKeyName[index];
                this.btnKey[index].Text = btnKeyText[index];
                this.btnKey[index].Margin = new Padding(0);
                this.btnKey[index].Enabled = true;
                this.btnKey[index].Visible = true;
                this.btnKey[index].Click += new EventHandler(btnKey_Click);
                pnlInput.Controls.Add(this.btnKey[index]);
            }

            //[* Enter Button Text *]
            btnKeyText[0] = "GHz" + Environment.NewLine + "dBm" + Environment.NewLine + "s";
            btnKeyText[1] = "MHz" + Environment.NewLine + "dBmV" + Environment.NewLine + "ms";
            btnKeyText[2] = "KHz" + Environment.NewLine + "dBuV" + Environment.NewLine + "us";
            btnKeyText[3] = "Hz";
            btnKeyText[4] = "Enter";

            for (int index = this.btnEnter.GetLowerBound(0); index <= this.btnEnter.GetUpperBound(0); index++)
            {
                this.btnEnter[index] = new Button();
                this.btnEnter[index].AutoSize = false;
                this.btnEnter[index].Name = Convert.ToByte(Keys.Enter).ToString();
                this.btnEnter[index].Text = btnKeyText[index];
                this.btnEnter[index].Tag = index;
                this.btnEnter[index].Margin = new Padding(0);
                this.btnEnter[index].Enabled = true;
                this.btnEnter[index].Visible = true;
                this.btnEnter[index].Click += new EventHandler(btnEnter_Click);
                pnlInput.Controls.Add(this.btnEnter[index]);
            }

            KnobControl_Initialize();
        }

        private void KnobControl_Initialize()
        {
            this.knbControl.AllowDecimalValueSelection = false;
            this.knbControl.Dock = DockStyle.None;
            this.knbControl.Enabled = true;
            this.knbControl.FocusCuesEnabled = true;
            this.knbControl.KnobStyle = DevComponents.Instrumentation.eKnobStyle.Style1;
            this.knbControl.Margin = new Padding(0);
            this.knbControl.MajorTickAmount = 5;
            this.knbControl.MinorTickAmount = 1;
            this.knbControl.MaxValue = 20;
            this.knbControl.MinValue = 0;
            this.knbControl.MouseDown += new System.Windows.Forms.MouseEventHandler(knbControl_MouseDown);
            this.knbControl.MouseUp += new System.Windows.Forms.MouseEventHandler(knbControl_MouseUp);
            this.knbControl.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.knbControl.ShowTickLabels = false;
            this.knbControl.SelectionDecimals = 0;
            this.knbControl.StartAngle = 90;
            this.knbControl.SweepAngle = 360;
            this.knbControl.Name = "knbControl";
            this.knbControl.ValueChanged += new EventHandler<DevComponents.Instrumentation.ValueChangedEventArgs>(knbControl_ValueChanged);
            this.knbControl.Visible = true;

            this.pnlInput.Controls.Add(this.knbControl);
        }

        #endregion

    }
}

#pragma warning restore 1591
