/*
 * Builds the main form's runtime controls for the link, system, center and function areas. Each
 * control gets its style, caption and event handlers, then is added to its container panel.
 * Control arrays are filled by looping over their bounds, and index arithmetic decides which of
 * two sibling panels receives each element. Center_Panel_Initialize starts a chain:
 * Main_Panel_Initialize adds three sub-panels to pnlMain and fills each one after adding it.
 * Function_Area_Panel_Initialize creates the detail panels before
 * Function_Area_Details_Panel_Initialize fills them, so the call order matters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Management;                                   // For System.Management.ManagementObjectSearcher
using System.Drawing;
using AxTeeChart;

namespace TSG
{
    public partial class frmMain
    {
        #region 相比 VSG/frmMain.cs 有差異 的物件

        /// <summary>
        /// Fills the two link panels with three label arrays and four serial-number combo boxes.
        /// Each array is split in half by index, so the first half lands in pnlLink[0] and the
        /// second half in pnlLink[1].
        /// </summary>
        private void Link_Panel_Initialize()
        {
            // Holds the three header captions, which repeat across the label array through i % 3.
            // Slot 0 is reused below as the placeholder text.
            string[] strLinkLabel = new string[3];
            strLinkLabel[0] = "Device";
            strLinkLabel[1] = "S/N";
            strLinkLabel[2] = "USB";
            
            // With six labels, the texts come out Device, S/N, USB, Device, S/N, USB. Each panel
            // then gets one full set of headers.
            for (int i = lblLink_Label.GetLowerBound(0); i <= lblLink_Label.GetUpperBound(0); ++i)
            {
                this.lblLink_Label[i] = new System.Windows.Forms.Label();

                this.lblLink_Label[i].AutoSize = false;
                this.lblLink_Label[i].BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.lblLink_Label[i].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.lblLink_Label[i].Margin = new System.Windows.Forms.Padding(0);
                this.lblLink_Label[i].Enabled = true;
                this.lblLink_Label[i].Visible = true;
                // Every label in the array gets the same Name, so the array index, not the name,
                // identifies a label.
                this.lblLink_Label[i].Name = "lblLink_Label";
                this.lblLink_Label[i].Text = strLinkLabel[i % 3];
                // The divisor is half the array length. With six labels, i / 3 sends indices 0–2
                // to pnlLink[0] and indices 3–5 to pnlLink[1].
                this.pnlLink[i / (this.lblLink_Label.GetLength(0) / 2)].Controls.Add(this.lblLink_Label[i]);
            }


            // Slot 0 now holds the dash shown before any device is known. The loops below read
            // only this slot.
            strLinkLabel[0] = "-";
            for (int i = lblDevice.GetLowerBound(0); i <= lblDevice.GetUpperBound(0); ++i)
            {
                this.lblDevice[i] = new System.Windows.Forms.Label();

                this.lblDevice[i].AutoSize = false;
                this.lblDevice[i].BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.lblDevice[i].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.lblDevice[i].Margin = new System.Windows.Forms.Padding(0);
                this.lblDevice[i].Enabled = true;
                this.lblDevice[i].Visible = true;
                this.lblDevice[i].Name = "lblDevice";
                this.lblDevice[i].Text = strLinkLabel[0];
                // Uses the same half-split as the header labels: the first half of the device
                // labels goes to pnlLink[0] and the rest to pnlLink[1].
                this.pnlLink[i / (this.lblDevice.GetLength(0) / 2)].Controls.Add(this.lblDevice[i]);
            }

            strLinkLabel[0] = "-";
            // The status labels start with the same dash and follow the same split between the two
            // link panels.
            for (int i = lblLink_Status.GetLowerBound(0); i <= lblLink_Status.GetUpperBound(0); ++i)
            {
                this.lblLink_Status[i] = new System.Windows.Forms.Label();

                this.lblLink_Status[i].AutoSize = false;
                this.lblLink_Status[i].BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.lblLink_Status[i].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.lblLink_Status[i].Margin = new System.Windows.Forms.Padding(0);
                this.lblLink_Status[i].Enabled = true;
                this.lblLink_Status[i].Visible = true;
                this.lblLink_Status[i].Name = "lblLink_Status";
                this.lblLink_Status[i].Text = strLinkLabel[0];
                this.pnlLink[i / (this.lblLink_Status.GetLength(0) / 2)].Controls.Add(this.lblLink_Status[i]);
            }

            // The four serial-number combo boxes are DropDownList, so the user can only pick
            // existing items. Two are placed in pnlLink[0] and two in pnlLink[1].
            this.cboTSG_SN.AutoSize = false;
            this.cboTSG_SN.Margin = new System.Windows.Forms.Padding(0);
            this.cboTSG_SN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTSG_SN.Enabled = true;
            this.cboTSG_SN.Visible = true;
            this.cboTSG_SN.Name = "cboTSG_SN";
            this.cboTSG_SN.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cboTSG_SN.SelectedIndexChanged += new System.EventHandler(this.cboTSG_SN_SelectedIndexChanged);
            this.pnlLink[0].Controls.Add(this.cboTSG_SN);

            this.cboTPM_SN.AutoSize = false;
            this.cboTPM_SN.Margin = new System.Windows.Forms.Padding(0);
            this.cboTPM_SN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTPM_SN.Enabled = true;
            this.cboTPM_SN.Visible = true;
            this.cboTPM_SN.Name = "cboTPM_SN";
            this.cboTPM_SN.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            // Unlike the other three combo boxes, this one gets no SelectedIndexChanged handler in
            // this method.
            this.pnlLink[0].Controls.Add(this.cboTPM_SN);

            this.cboTSA_SN.AutoSize = false;
            this.cboTSA_SN.Margin = new System.Windows.Forms.Padding(0);
            this.cboTSA_SN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTSA_SN.Enabled = true;
            this.cboTSA_SN.Visible = true;
            this.cboTSA_SN.Name = "cboTSA_SN";
            this.cboTSA_SN.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cboTSA_SN.SelectedIndexChanged += new System.EventHandler(this.cboTSA_SN_SelectedIndexChanged);
            this.pnlLink[1].Controls.Add(this.cboTSA_SN);

            this.cboATT_SN.AutoSize = false;
            this.cboATT_SN.Margin = new System.Windows.Forms.Padding(0);
            this.cboATT_SN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboATT_SN.Enabled = true;
            this.cboATT_SN.Visible = true;
            this.cboATT_SN.Name = "cboATT_SN";
            this.cboATT_SN.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cboATT_SN.SelectedIndexChanged += new System.EventHandler(this.cboATT_SN_SelectedIndexChanged);
            this.pnlLink[1].Controls.Add(this.cboATT_SN);
        }

        /// <summary>
        /// Creates the system buttons from btnSystem. All buttons except the last go into
        /// pnlSystem[0], and the last goes alone into pnlSystem[1].
        /// </summary>
        private void System_Panel_Initialize()
        {
            // The caption array is sized to btnSystem. Eight captions are written into slots 0–7,
            // so btnSystem needs at least eight elements or these assignments throw
            // IndexOutOfRangeException.
            string[] strSysBtn = new string[btnSystem.GetUpperBound(0) + 1];
            strSysBtn[0] = "Local";
            strSysBtn[1] = "System";
            strSysBtn[2] = "Load Save";
            strSysBtn[3] = "Preset";
            strSysBtn[4] = "Off Line";
            strSysBtn[5] = "Hard Copy";
            strSysBtn[6] = "Flash OFF";
            strSysBtn[7] = "RF OFF";
            // Stops one short of the upper bound. With eight buttons, indices 0–6 (Local through
            // Flash OFF) go into the first system panel.
            for (int i = btnSystem.GetLowerBound(0); i <= btnSystem.GetUpperBound(0) - 1; ++i)
            {
                this.btnSystem[i] = new System.Windows.Forms.Button();

                this.btnSystem[i].AutoSize = false;
                this.btnSystem[i].Name = "btnSystem";
                this.btnSystem[i].Text = strSysBtn[i];
                // All buttons share btnSystem_Click. The index stored in Tag is what lets that
                // handler tell the buttons apart.
                this.btnSystem[i].Tag = i;
                this.btnSystem[i].Margin = new System.Windows.Forms.Padding(0);
                this.btnSystem[i].Enabled = true;
                this.btnSystem[i].Visible = true;
                this.btnSystem[i].Click += new System.EventHandler(this.btnSystem_Click);
                this.pnlSystem[0].Controls.Add(this.btnSystem[i]);
            }

            // This loop starts and ends at the upper bound, so it runs exactly once. With eight
            // buttons, index 7 ("RF OFF") is placed by itself in pnlSystem[1].
            for (int i = btnSystem.GetUpperBound(0); i <= btnSystem.GetUpperBound(0); ++i)
            {
                this.btnSystem[i] = new System.Windows.Forms.Button();

                this.btnSystem[i].AutoSize = false;
                this.btnSystem[i].Name = "btnSystem";
                this.btnSystem[i].Text = strSysBtn[i];
                this.btnSystem[i].Tag = i;
                this.btnSystem[i].Margin = new System.Windows.Forms.Padding(0);
                this.btnSystem[i].Enabled = true;
                this.btnSystem[i].Visible = true;
                this.btnSystem[i].Click += new System.EventHandler(this.btnSystem_Click);
                this.pnlSystem[1].Controls.Add(this.btnSystem[i]);
            }
        }

        /// <summary>
        /// Adds the main panel, title label and logo to pnlCenter. It then fills pnlMain through
        /// Main_Panel_Initialize.
        /// </summary>
        private void Center_Panel_Initialize()
        {
            this.pnlMain.AutoSize = false;
            this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlMain.Visible = true;
            this.pnlMain.Enabled = true;
            this.pnlCenter.Controls.Add(this.pnlMain);

            this.lblMain_Title.AutoSize = false;
            this.lblMain_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMain_Title.Margin = new System.Windows.Forms.Padding(0);
            this.lblMain_Title.Enabled = true;
            this.lblMain_Title.Visible = true;
            this.lblMain_Title.Name = "lblMain_Title";
            // The title starts with the first entry of MainTitleText.
            this.lblMain_Title.Text = MainTitleText[0];
            this.pnlCenter.Controls.Add(this.lblMain_Title);

            this.picLogo.Visible = true;
            this.picLogo.Enabled = true;
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picLogo.Name = "picLogo";
            this.picLogo.Image = TSG.Properties.Resources.Logo;
            this.pnlCenter.Controls.Add(this.picLogo);
            this.picLogo.Refresh();
            // The image is shown first in AutoSize mode so the box takes the bitmap's own size,
            // and the aspect ratio can be read from it before the mode is switched to
            // StretchImage. A 300x100 logo stores 3.0.
            this.picLogo.Tag = (double)this.picLogo.Size.Width / this.picLogo.Size.Height;
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;

            // Runs last, after pnlMain is already in pnlCenter, so the sub-panels it adds land
            // inside the center area.
            Main_Panel_Initialize();
        }

        /// <summary>
        /// Adds the mode-info, second-function and function-area panels to pnlMain in that order.
        /// Each panel is added to pnlMain before its own initializer fills it.
        /// </summary>
        private void Main_Panel_Initialize()
        {
            this.pnlMode_Info.AutoSize = false;
            this.pnlMode_Info.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pnlMode_Info.Visible = true;
            this.pnlMode_Info.Enabled = true;
            this.pnlMain.Controls.Add(this.pnlMode_Info);
            // Runs right after pnlMode_Info is added, so its contents go into a panel already in
            // the form's hierarchy.
            Mode_Infomation_Panel_Initialize();

            this.pnlSencond_Function.AutoSize = false;
            this.pnlSencond_Function.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pnlSencond_Function.Visible = true;
            this.pnlSencond_Function.Enabled = true;
            this.pnlMain.Controls.Add(this.pnlSencond_Function);
            Sencond_Function_Panel_Initialize();

            this.pnlFunction_Area.AutoSize = false;
            this.pnlFunction_Area.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pnlFunction_Area.Visible = true;
            this.pnlFunction_Area.Enabled = true;
            this.pnlMain.Controls.Add(this.pnlFunction_Area);
            Function_Area_Panel_Initialize();
        }

        /// <summary>
        /// Creates the detail panels first, then the function selector buttons. Only then are the
        /// detail panels filled.
        /// </summary>
        private void Function_Area_Panel_Initialize()
        {
            // Every detail panel starts hidden. The captions below line up with them by index: 0
            // holds the block diagram, 1 the hopping grid, 2 to 4 the I/Q charts, and 5 the
            // S11/S21 chart.
            for (int i = this.pnlFunction_Area_Details.GetLowerBound(0); i <= this.pnlFunction_Area_Details.GetUpperBound(0); i++)
            {
                this.pnlFunction_Area_Details[i] = new System.Windows.Forms.Panel();

                this.pnlFunction_Area_Details[i].AutoSize = false;
                this.pnlFunction_Area_Details[i].BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.pnlFunction_Area_Details[i].Visible = false;
                this.pnlFunction_Area_Details[i].Enabled = true;
                this.pnlFunction_Area.Controls.Add(this.pnlFunction_Area_Details[i]);
            }

            // Six two-line captions fill slots 0–5, so rbtFunction needs at least six elements.
            string[] strFunction = new string[rbtFunction.GetUpperBound(0)+1];
            strFunction[0] = "Main Block" + Environment.NewLine + "Diagram";
            strFunction[1] = "Freq Hopping" + Environment.NewLine + "Setting";
            strFunction[2] = "I＆Q Streaming" + Environment.NewLine + "Raw Data";
            strFunction[3] = "I＆Q Pattern" + Environment.NewLine + "Image";
            strFunction[4] = "I＆Q Constellation" + Environment.NewLine + "Diagram";
            strFunction[5] = "S11, S21" + Environment.NewLine + "Measurement";

            for (int i = rbtFunction.GetLowerBound(0); i <= rbtFunction.GetUpperBound(0); i++)
            {
                this.rbtFunction[i] = new System.Windows.Forms.RadioButton();

                this.rbtFunction[i].AutoSize = false;
                this.rbtFunction[i].Name = "rbtFunction";
                this.rbtFunction[i].Text = strFunction[i];
                // The index in Tag matches the detail panel of the same index that holds this
                // function's contents.
                this.rbtFunction[i].Tag = i;
                // Button appearance makes each radio button look like a toggle button. Because all
                // of them share pnlFunction_Area as parent, checking one unchecks the others.
                this.rbtFunction[i].Appearance = System.Windows.Forms.Appearance.Button;
                this.rbtFunction[i].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.rbtFunction[i].FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                this.rbtFunction[i].Margin = new System.Windows.Forms.Padding(0);
                this.rbtFunction[i].Enabled = true;
                this.rbtFunction[i].Visible = true;
                // The handler is attached to Click, not CheckedChanged. It therefore runs on each
                // user click, even when the clicked button is already checked.
                this.rbtFunction[i].Click += new System.EventHandler(this.rbtFunction_CheckedChanged);
                this.pnlFunction_Area.Controls.Add(this.rbtFunction[i]);
            }

            // Must come after the loop that creates pnlFunction_Area_Details. The method it calls
            // indexes those panels and adds controls to them.
            Function_Area_Details_Panel_Initialize();
        }

        /// <summary>
        /// Fills each detail panel with its function's controls: block diagram image, hopping grid
        /// and count, step check boxes, group and mode combo boxes, and TeeChart charts.
        /// </summary>
        private void Function_Area_Details_Panel_Initialize()
        {


            #region Func0_Block Diagram

            // File-name labels start empty and have no border.
            for (int i = this.lblFileName.GetLowerBound(0); i <= this.lblFileName.GetUpperBound(0); i++)
            {
                this.lblFileName[i] = new System.Windows.Forms.Label();

                this.lblFileName[i].AutoSize = false;
                this.lblFileName[i].BorderStyle = System.Windows.Forms.BorderStyle.None;
                this.lblFileName[i].TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                this.lblFileName[i].Margin = new System.Windows.Forms.Padding(0);
                this.lblFileName[i].Enabled = true;
                this.lblFileName[i].Visible = true;
                this.lblFileName[i].Name = "lblFileName";
                this.lblFileName[i].Text = "";
                // The +1 offset skips the block-diagram panel. lblFileName[0] goes to panel 1,
                // lblFileName[1] to panel 2, and so on, so this needs one more detail panel than
                // there are file-name labels.
                this.pnlFunction_Area_Details[i + 1].Controls.Add(this.lblFileName[i]);
            }

            this.picBlockDiagram.Visible = true;
            this.picBlockDiagram.Enabled = true;
            this.picBlockDiagram.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBlockDiagram.Name = "picBlockDiagram";
            // The image is fetched from the resource manager by string name and cast to Image,
            // rather than through a typed resource property.
            this.picBlockDiagram.Image = (System.Drawing.Image)TSG.Properties.Resources.ResourceManager.GetObject("VSG6G1_BlockDiagram");
            this.pnlFunction_Area_Details[0].Controls.Add(this.picBlockDiagram);
            this.picBlockDiagram.Refresh();

            #endregion



            #region Func3_I/Q Pattern Image

            // Auto-sized two-state check box labeled "Step", placed on the pattern-image panel
            // with the pattern charts.
            this.chkPatternDataStairs.AutoSize = true;
            this.chkPatternDataStairs.Margin = new System.Windows.Forms.Padding(0);
            this.chkPatternDataStairs.Padding = new System.Windows.Forms.Padding(0);
            this.chkPatternDataStairs.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.chkPatternDataStairs.ThreeState = false;
            this.chkPatternDataStairs.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.chkPatternDataStairs.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkPatternDataStairs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkPatternDataStairs.Visible = true;
            this.chkPatternDataStairs.Name = "chkPatternDataStairs";
            this.chkPatternDataStairs.Text = "Step";
            // Reacts to Click. That event also fires when the user toggles the box with the
            // keyboard.
            this.chkPatternDataStairs.Click += new System.EventHandler(this.chkPatternDataStairs_Click);
            this.pnlFunction_Area_Details[3].Controls.Add(this.chkPatternDataStairs);

            #endregion



            #region Func2_I/Q Streaming Raw Data

            // Same "Step" check box setup, this time for the I/Q raw-data panel (index 2).
            this.chkIQRawDataStairs.AutoSize = true;
            this.chkIQRawDataStairs.Margin = new System.Windows.Forms.Padding(0);
            this.chkIQRawDataStairs.Padding = new System.Windows.Forms.Padding(0);
            this.chkIQRawDataStairs.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.chkIQRawDataStairs.ThreeState = false;
            this.chkIQRawDataStairs.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.chkIQRawDataStairs.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkIQRawDataStairs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chkIQRawDataStairs.Visible = true;
            this.chkIQRawDataStairs.Name = "chkIQRawDataStairs";
            this.chkIQRawDataStairs.Text = "Step";
            // Has its own handler, separate from the pattern panel's check box, so each panel's
            // step setting is handled on its own.
            this.chkIQRawDataStairs.Click += new System.EventHandler(this.chkIQRawDataStairs_Click);
            this.pnlFunction_Area_Details[2].Controls.Add(this.chkIQRawDataStairs);

            //Constellation
            this.cboConstellationMode.AutoSize = false;
            this.cboConstellationMode.Margin = new System.Windows.Forms.Padding(0);
            this.cboConstellationMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboConstellationMode.Enabled = true;
            this.cboConstellationMode.Visible = true;
            this.cboConstellationMode.Name = "cboConstellationMode";
            this.cboConstellationMode.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cboConstellationMode.SelectedIndexChanged += new System.EventHandler(this.cboConstellationMode_SelectedIndexChanged);
            // The constellation mode selector shares detail panel 4 with tchConstellation, added
            // further down.
            this.pnlFunction_Area_Details[4].Controls.Add(this.cboConstellationMode);

            #endregion



            #region Func3_I/Q Pattern Image

            // The pattern group selector goes on panel 3, next to chkPatternDataStairs and the
            // tchPattern charts.
            this.cboPatternGroup.AutoSize = false;
            this.cboPatternGroup.Margin = new System.Windows.Forms.Padding(0);
            this.cboPatternGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPatternGroup.Enabled = true;
            this.cboPatternGroup.Visible = true;
            this.cboPatternGroup.Name = "cboPatternGroup";
            this.cboPatternGroup.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.cboPatternGroup.SelectedIndexChanged += new System.EventHandler(this.cboPatternGroup_SelectedIndexChanged);
            this.pnlFunction_Area_Details[3].Controls.Add(this.cboPatternGroup);

            #endregion



            #region Func1_Hopping List

            // A read-only grid with no row headers and no user resizing or row adding. Rows come
            // only from code.
            this.dgvHopping.AutoSize = false;
            // Grid-wide Fill mode only applies to columns whose own AutoSizeMode is NotSet. Each
            // column below sets AllCells, so columns are sized to their content instead.
            this.dgvHopping.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvHopping.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvHopping.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.dgvHopping.EnableHeadersVisualStyles = false;
            this.dgvHopping.Margin = new System.Windows.Forms.Padding(0);
            this.dgvHopping.ReadOnly = true;
            this.dgvHopping.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvHopping.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgvHopping.RowHeadersVisible = false;
            this.dgvHopping.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgvHopping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvHopping.ColumnHeadersVisible = true;
            this.dgvHopping.AllowUserToResizeColumns = false;
            this.dgvHopping.AllowUserToResizeRows = false;
            // With no new-row placeholder, the grid starts with zero rows. The first Rows.Add()
            // below therefore creates row index 0.
            this.dgvHopping.AllowUserToAddRows = false;
            this.dgvHopping.Name = "dgvHopping";
            this.pnlFunction_Area_Details[1].Controls.Add(this.dgvHopping);

            //建立dgvHopping column
            string[] strColumn = new string[3];
            strColumn[0] = "Seq.";
            strColumn[1] = "Value";
            strColumn[2] = "Unit";

            // Adds the Seq., Value and Unit columns with empty names, so they are reached by index
            // only. Sorting is disabled so row order stays as added.
            for (int i = 0; i < strColumn.GetLength(0); i++)
            {
                dgvHopping.Columns.Add("", strColumn[i]);
                // 2 is the smallest minimum width a DataGridView column accepts.
                dgvHopping.Columns[i].MinimumWidth = 2;
                dgvHopping.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                dgvHopping.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            }

            //Hopping 內容
            dgvHopping.Rows.Add();
            // Seeds the single initial row: sequence "1000", value "6150000.00" and unit "MHz".
            dgvHopping.Rows[0].Cells[0].Value = "1000";
            dgvHopping.Rows[0].Cells[1].Value = "6150000.00";
            dgvHopping.Rows[0].Cells[2].Value = "MHz";

            //頻率計數
            this.lblHopping_Count.AutoSize = true;
            this.lblHopping_Count.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblHopping_Count.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblHopping_Count.Margin = new System.Windows.Forms.Padding(0);
            this.lblHopping_Count.Padding = new System.Windows.Forms.Padding(0);
            this.lblHopping_Count.Enabled = true;
            this.lblHopping_Count.Visible = true;
            this.lblHopping_Count.Name = "lblHopping_Count";
            // The caption prefix is kept in Tag, so a new count can be appended to it without
            // repeating the literal.
            this.lblHopping_Count.Tag = "Hopping number:";
            // Tag is an object, so the + concatenates strings: "Hopping number:" + "1024" gives
            // "Hopping number:1024", with no space.
            this.lblHopping_Count.Text = this.lblHopping_Count.Tag + "1024";
            this.pnlFunction_Area_Details[1].Controls.Add(this.lblHopping_Count);

            #endregion


            #region TeeChart

            // The raw-data chart is set up by the shared wave initializer before it is placed on
            // panel 2. Its legend is then turned on.
            TeeChart_Wave_Initialize(tchIQRawData);
            pnlFunction_Area_Details[2].Controls.Add(tchIQRawData);
            tchIQRawData.Legend.Visible = true;

            // Starts at the lower bound and stops before the length, which covers every element of
            // a zero-based array. Each pattern chart is newly created, initialized, added to panel
            // 3 and given a visible legend.
            for (int i = tchPattern.GetLowerBound(0); i < tchPattern.GetLength(0); i++)
            {
                tchPattern[i] = new AxTeeChart.AxTChart();
                TeeChart_Wave_Initialize(tchPattern[i]);
                pnlFunction_Area_Details[3].Controls.Add(tchPattern[i]);
                tchPattern[i].Legend.Visible = true;
            }

            TeeChart_Wave_Initialize(tchConstellation);
            // The constellation chart first gets the common wave setup, then its own series setup.
            Constellation_Chart_Series_Initialize(tchConstellation);
            pnlFunction_Area_Details[4].Controls.Add(tchConstellation);
            // Mark text for the constellation chart's series points is produced by
            // tchConstellation_OnGetSeriesMark.
            tchConstellation.OnGetSeriesMark += new AxTeeChart.ITChartEvents_OnGetSeriesMarkEventHandler(tchConstellation_OnGetSeriesMark);

            //頻譜
            SA_Chart_Initialize(tchSAChart);
            // The spectrum chart, set up by SA_Chart_Initialize, fills panel 5, the S11/S21
            // measurement page.
            pnlFunction_Area_Details[5].Controls.Add(tchSAChart);

            #endregion

        }

        /// <summary>
        /// Builds the second-function panel: a hidden input box and unit label, a title docked at
        /// the top, and two scroll buttons. It then creates two arrays of hidden button panels and
        /// has each array filled by its own initializer.
        /// </summary>
        private void Sencond_Function_Panel_Initialize()
        {
            this.txtInput.Multiline = false;
            this.txtInput.ReadOnly = false;
            this.txtInput.Enabled = true;
            // The input box and its unit label both start hidden.
            this.txtInput.Visible = false;
            this.txtInput.TextAlign = HorizontalAlignment.Center;
            this.txtInput.Margin = new System.Windows.Forms.Padding(0);
            this.txtInput.Text = "";
            this.txtInput.Name = "txtInput";
            this.txtInput.Tag = 255;
            // Typed characters go through txtInput_KeyPress, and key presses such as navigation
            // keys go through txtInput_KeyDown.
            this.txtInput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtInput_KeyPress);
            this.txtInput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInput_KeyDown);
            this.pnlSencond_Function.Controls.Add(this.txtInput);

            this.lblUnit.AutoSize = true;
            this.lblUnit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblUnit.Margin = new System.Windows.Forms.Padding(0);
            this.lblUnit.Enabled = true;
            this.lblUnit.Visible = false;
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Text = "";
            this.pnlSencond_Function.Controls.Add(this.lblUnit);

            this.lblSencond_Function_Title.AutoSize = false;
            this.lblSencond_Function_Title.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblSencond_Function_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // Docking at the top makes the title span the panel's width above the other children.
            this.lblSencond_Function_Title.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSencond_Function_Title.Margin = new System.Windows.Forms.Padding(0);
            this.lblSencond_Function_Title.Enabled = true;
            this.lblSencond_Function_Title.Visible = true;
            this.lblSencond_Function_Title.Name = "lblSencond_Function_Title";
            this.lblSencond_Function_Title.Text = "-";
            this.pnlSencond_Function.Controls.Add(this.lblSencond_Function_Title);

            // The array is sized to the scroll-button array, but only slots 0 and 1 (▲ and ▼) are
            // filled.
            string[] strScroll = new string[btnSencond_Function_Scroll.GetUpperBound(0) + 1];
            strScroll[0] = "▲";
            strScroll[1] = "▼";
            for (int i = btnSencond_Function_Scroll.GetLowerBound(0); i <= btnSencond_Function_Scroll.GetUpperBound(0); i++)
            {
                this.btnSencond_Function_Scroll[i] = new System.Windows.Forms.Button();

                this.btnSencond_Function_Scroll[i].AutoSize = false;
                this.btnSencond_Function_Scroll[i].Name = "btnSencond_Function_Scroll";
                this.btnSencond_Function_Scroll[i].Text = strScroll[i];
                this.btnSencond_Function_Scroll[i].Margin = new System.Windows.Forms.Padding(0);
                // Both scroll buttons start disabled and share btnSencond_Function_Scroll_Click.
                // They carry no Tag.
                this.btnSencond_Function_Scroll[i].Enabled = false;
                this.btnSencond_Function_Scroll[i].Visible = true;
                this.btnSencond_Function_Scroll[i].Click += new System.EventHandler(this.btnSencond_Function_Scroll_Click);
                this.pnlSencond_Function.Controls.Add(this.btnSencond_Function_Scroll[i]);
            }

            // Function button panels are tagged "F0", "F1" and so on by index, and all start
            // hidden.
            for (int i = pnlFunction_Button.GetLowerBound(0); i <= pnlFunction_Button.GetUpperBound(0); i++)
            {
                pnlFunction_Button[i] = new System.Windows.Forms.Panel();

                pnlFunction_Button[i].AutoSize = false;
                pnlFunction_Button[i].BorderStyle = System.Windows.Forms.BorderStyle.None;
                pnlFunction_Button[i].Tag = "F" + i;
                pnlFunction_Button[i].Visible = false;
                pnlFunction_Button[i].Enabled = true;
                this.pnlSencond_Function.Controls.Add(pnlFunction_Button[i]);
            }

            // Runs after the loop above, so every pnlFunction_Button element already exists and
            // sits in pnlSencond_Function.
            Sencond_Function_Button_Panel_Of_Function_Button_Initialize();

            // System button panels follow the same pattern, tagged "S0", "S1" and so on, all
            // hidden.
            for (int i = pnlSystem_Button.GetLowerBound(0); i <= pnlSystem_Button.GetUpperBound(0); i++)
            {
                pnlSystem_Button[i] = new System.Windows.Forms.Panel();

                pnlSystem_Button[i].AutoSize = false;
                pnlSystem_Button[i].BorderStyle = System.Windows.Forms.BorderStyle.None;
                pnlSystem_Button[i].Tag = "S" + i;
                pnlSystem_Button[i].Visible = false;
                pnlSystem_Button[i].Enabled = true;
                this.pnlSencond_Function.Controls.Add(pnlSystem_Button[i]);
            }

            // Called once the pnlSystem_Button panels exist, so that their contents can be filled.
            Sencond_Function_Button_Panel_Of_System_Button_Initialize();
        }
        #endregion 相比 VSG/frmMain.cs 有差異 的物件
    }
}
