/*
 * Sizes and places the main form's controls by computing each one's bounds from the current size
 * of the panel that holds it. The center-panel method places the logo, the title and pnlMain, then
 * calls the main-panel layout. That layout splits pnlMain into three panels and runs each one's
 * own layout, and the function-area layout goes on to lay out its detail panels and the
 * block-diagram picture. Several steps read sizes set earlier in this chain, such as cboTSG_SN's
 * height (set by the USB status layout) and rbtFunction[0]'s width, so the calls must keep their
 * order. The hopping-grid and second-function layouts also store results in form fields such as
 * RowHeight, ColumnsGroup, Min_Hopping_Columns_Width and Sencond_Function_Panel_Max_Button_Count.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TSG
{
    public partial class frmMain : System.Windows.Forms.Form
    {        
		#region Methods
        /// <summary>
        /// Lays out headline labels and content controls in two columns of headline-content pairs
        /// over three rows. All coordinates come from pnlLink[0]'s size, and labels 6 to 11 repeat
        /// the coordinates of labels 0 to 5. Controls_Height is the height given to every control,
        /// and both minimum widths grow by the same amount when the panel has room to spare.
        /// </summary>
        private void Set_USB_Status_Panel_Controls_Size_And_Location(int Controls_Height, int HeadlineControlsMinWidth,
            int ContentControlsMinWidth)
        {
            int Spacing_Offset = 0;
            // Width beyond what five gaps of btnFunction[0].Left need goes into the controls
            // rather than the gaps. Example: panel width 1000, minimum widths 100 and 150, Left
            // 20: (1000 - 500) / 5 = 100 exceeds 20, so the offset is (1000 - 100 - 500) / 4 = 100
            // and the widths become 200 and 250. HorizontalSpace below then works out to (1000 -
            // 900) / 5 = 20, equal to Left. In a narrower panel the offset stays 0 and the gaps
            // shrink instead.
            if ((this.pnlLink[0].Width - 2 * (HeadlineControlsMinWidth + ContentControlsMinWidth)) / 5 > this.btnFunction[0].Left)
            {
                Spacing_Offset = (this.pnlLink[0].Width - 5 * this.btnFunction[0].Left - 2 * (HeadlineControlsMinWidth + ContentControlsMinWidth)) / 4;
            }

            int HeadlineControlsWidth = HeadlineControlsMinWidth + Spacing_Offset;
            int ContentControlsWidth = ContentControlsMinWidth + Spacing_Offset;
            
            // All label, device and status controls share one height so that each row lines up.
            // The four serial-number combo boxes take the content width, like the device and
            // status labels.
            for (int i = this.lblLink_Label.GetLowerBound(0); i <= this.lblLink_Label.GetUpperBound(0); i++)
            {
                this.lblLink_Label[i].Size = new Size(HeadlineControlsWidth, Controls_Height);
            }

            for (int i = this.lblDevice.GetLowerBound(0); i <= this.lblDevice.GetUpperBound(0); i++)
            {
                this.lblDevice[i].Size = new Size(ContentControlsWidth, Controls_Height);
            }

            for (int i = this.lblLink_Status.GetLowerBound(0); i <= this.lblLink_Status.GetUpperBound(0); i++)
            {
                this.lblLink_Status[i].Size = new Size(ContentControlsWidth, Controls_Height);
            }

            this.cboTSG_SN.Size = new Size(ContentControlsWidth, Controls_Height);
            this.cboTPM_SN.Size = new Size(ContentControlsWidth, Controls_Height);
            this.cboTSA_SN.Size = new Size(ContentControlsWidth, Controls_Height);
            this.cboATT_SN.Size = new Size(ContentControlsWidth, Controls_Height);

            // Five equal gaps across a row: the left edge, inside each of the two pairs, between
            // the pairs, and the right edge.
            int HorizontalSpace = (this.pnlLink[0].Size.Width - (HeadlineControlsWidth + ContentControlsWidth) * 2) / 5; //個行為一組 間距1個，全行空2個
            // Three rows leave four equal gaps: top, two between rows, and bottom. Example: height
            // 100 and control height 20 give (100 - 60) / 4 = 10.
            int VerticalSpace = (this.pnlLink[0].Size.Height - Controls_Height * 3) / 4;

            // Each row's Y is one gap plus the bottom of the row above, giving VerticalSpace, 2 *
            // VerticalSpace + height, and 3 * VerticalSpace + 2 * height.
            this.lblLink_Label[0].Location = new Point(HorizontalSpace, VerticalSpace); //Row 1
            this.lblLink_Label[1].Location = new Point(HorizontalSpace, VerticalSpace + this.lblLink_Label[0].Location.Y + this.lblLink_Label[0].Size.Height); 
            this.lblLink_Label[2].Location = new Point(HorizontalSpace, VerticalSpace + this.lblLink_Label[1].Location.Y + this.lblLink_Label[1].Size.Height);
            // The second column starts after one headline-content pair and three gaps: the left
            // edge, inside the pair, and between the pairs.
            this.lblLink_Label[3].Location = new Point(ContentControlsWidth + HeadlineControlsWidth + HorizontalSpace * 3, VerticalSpace);
            this.lblLink_Label[4].Location = new Point(this.lblLink_Label[3].Location.X, VerticalSpace + this.lblLink_Label[3].Location.Y + this.lblLink_Label[3].Size.Height);
            this.lblLink_Label[5].Location = new Point(this.lblLink_Label[3].Location.X, VerticalSpace + this.lblLink_Label[4].Location.Y + this.lblLink_Label[4].Size.Height);
            // Labels 6 to 11 take exactly the positions of labels 0 to 5.
            this.lblLink_Label[6].Location = new Point(HorizontalSpace, VerticalSpace);
            this.lblLink_Label[7].Location = new Point(HorizontalSpace, VerticalSpace + this.lblLink_Label[6].Location.Y + this.lblLink_Label[6].Size.Height);
            this.lblLink_Label[8].Location = new Point(HorizontalSpace, VerticalSpace + this.lblLink_Label[7].Location.Y + this.lblLink_Label[7].Size.Height);
            this.lblLink_Label[9].Location = new Point(ContentControlsWidth + HeadlineControlsWidth + HorizontalSpace * 3, VerticalSpace);
            this.lblLink_Label[10].Location = new Point(this.lblLink_Label[9].Location.X, VerticalSpace + this.lblLink_Label[9].Location.Y + this.lblLink_Label[9].Size.Height);
            this.lblLink_Label[11].Location = new Point(this.lblLink_Label[10].Location.X, VerticalSpace + this.lblLink_Label[10].Location.Y + this.lblLink_Label[10].Size.Height);

            // Device labels sit one gap to the right of the first-row label of each three-label
            // group, at index i * 3, and share its Y. lblDevice[i] therefore needs a label at i *
            // 3 among the twelve.
            for (int i = this.lblDevice.GetLowerBound(0); i <= this.lblDevice.GetUpperBound(0); i++)
            {
                this.lblDevice[i].Location = new Point(this.lblLink_Label[i * 3].Location.X + this.lblLink_Label[i * 3].Size.Width + HorizontalSpace, this.lblLink_Label[i * 3].Location.Y);
            }

            // The combo boxes sit beside the second-row labels 1, 4, 7 and 10, one per group.
            this.cboTSG_SN.Location = new Point(this.lblLink_Label[1].Location.X + this.lblLink_Label[1].Size.Width + HorizontalSpace, this.lblLink_Label[1].Location.Y);
            this.cboTPM_SN.Location = new Point(this.lblLink_Label[4].Location.X + this.lblLink_Label[4].Size.Width + HorizontalSpace, this.lblLink_Label[4].Location.Y);
            this.cboTSA_SN.Location = new Point(this.lblLink_Label[7].Location.X + this.lblLink_Label[7].Size.Width + HorizontalSpace, this.lblLink_Label[7].Location.Y);
            this.cboATT_SN.Location = new Point(this.lblLink_Label[10].Location.X + this.lblLink_Label[10].Size.Width + HorizontalSpace, this.lblLink_Label[10].Location.Y);

            // Status labels sit beside the third-row labels, at index 2 + i * 3, which gives 2, 5,
            // 8 and 11.
            for (int i = this.lblLink_Status.GetLowerBound(0); i <= this.lblLink_Status.GetUpperBound(0); i++)
            {
                this.lblLink_Status[i].Location = new Point(this.lblLink_Label[2 + i * 3].Location.X + this.lblLink_Label[2 + i * 3].Size.Width + HorizontalSpace, this.lblLink_Label[2 + i * 3].Location.Y);
            }
        }

		/// <summary>
		/// Sizes the logo and sizes the title label to its widest text. It places both above
		/// pnlMain, sizes pnlMain to fill the rest of pnlCenter, then lays out pnlMain's contents.
		/// </summary>
		private void Set_Center_Panel_Controls_Size_And_Location(int Controls_Horizontal_Spacing, int Controls_Vertical_Spacing)
		{
			int MaxText_Width = 0;

			// The logo width is the window width / 7.68, and its height is that width divided by
			// the Tag, a boxed double. Example: width 1920 gives 250, and Tag 2 gives a height of
			// 125.
			this.picLogo.Size = new Size((int)(this.Size.Width / 7.68), (int)((int)(this.Size.Width / 7.68) / (double)this.picLogo.Tag));
			// Each title string is put into the label in turn so that PreferredWidth can be read
			// for it. The widest one sets the label size, so every title fits without a resize.
			// MainTitleText needs at least one entry, because index 0 is read back afterward.
			for (int i = MainTitleText.GetLowerBound(0); i < MainTitleText.GetLength(0); i++)
			{
				this.lblMain_Title.Text = MainTitleText[i];
				MaxText_Width = Math.Max(MaxText_Width, this.lblMain_Title.PreferredWidth);
			}
			this.lblMain_Title.Size = new Size(MaxText_Width, lblMain_Title.PreferredHeight); //自動用最大可視字串設定Lable長寬
			this.lblMain_Title.Text = MainTitleText[0]; //改回首字

			// The leftover width is split into thirds. The title's X, set below, is twice the logo X
			// plus the logo width, so the gaps left of the logo, between logo and title, and right
			// of the title come out equal.
			this.picLogo.Location = new Point((this.pnlCenter.Size.Width - this.picLogo.Size.Width - this.lblMain_Title.Size.Width) / 3, Controls_Vertical_Spacing);
			// pnlMain starts below the logo, with one vertical spacing above the logo and one
			// between the logo and the panel.
			this.pnlMain.Location = new Point(Controls_Horizontal_Spacing, Controls_Vertical_Spacing * 2 + picLogo.Size.Height);
			// pnlMain fills the rest of pnlCenter with one horizontal spacing at the left, right
			// and bottom; the bottom margin also uses the horizontal spacing.
			this.pnlMain.Size = new Size(this.pnlCenter.Size.Width - Controls_Horizontal_Spacing * 2, this.pnlCenter.Size.Height - this.pnlMain.Location.Y - Controls_Horizontal_Spacing);
			// The title is centered vertically in the band above pnlMain, which is why pnlMain
			// must be placed before this line.
			this.lblMain_Title.Location = new Point(this.picLogo.Location.X * 2 + this.picLogo.Size.Width, (this.pnlMain.Location.Y - this.lblMain_Title.Size.Height) / 2);

			// Controls_Horizontal_Spacing is passed for both spacing arguments, so pnlMain's
			// contents use one margin in both directions.
			this.Set_Main_Panel_Controls_Size_And_Location(Controls_Horizontal_Spacing, Controls_Horizontal_Spacing);
		}

        /// <summary>
        /// Splits pnlMain into pnlMode_Info at the top left, pnlFunction_Area below it, and
        /// pnlSencond_Function as a column on the right, then runs each panel's layout. The order
        /// matters. The function-area layout reads lblMode_Info_Label[0]'s position, which the
        /// mode-info layout sets. The second-function layout reads rbtFunction[0]'s size, which the
        /// function-area layout sets.
        /// </summary>
        private void Set_Main_Panel_Controls_Size_And_Location(int Controls_Horizontal_Spacing, int Controls_Vertical_Spacing)
		{
			// The inner width is cut into seven units. pnlMode_Info takes six, and
			// pnlSencond_Function takes the rest, including any remainder. Example: width 1414 and
			// spacing 10 give a unit of 1394 / 7 = 199, so the panels are 1194 and 200 wide.
			int Panel_Unit_Width = (this.pnlMain.Size.Width - Controls_Horizontal_Spacing * 2) / 7;
			// The height fits three rows of cboTSG_SN's height plus four gaps of btnFunction[0]'s
			// top. This makes the mode-info layout's vertical gap equal to that top.
			this.pnlMode_Info.Size = new Size(Panel_Unit_Width * (6), this.cboTSG_SN.Size.Height * 3 + btnFunction[0].Location.Y * 4);
			this.pnlSencond_Function.Size = new Size(this.pnlMain.Size.Width - Controls_Horizontal_Spacing * 2 - this.pnlMode_Info.Size.Width,
														this.pnlMain.Size.Height - Controls_Vertical_Spacing * 2);
			// pnlFunction_Area matches pnlMode_Info's width and takes the remaining height below
			// it.
			this.pnlFunction_Area.Size = new Size(this.pnlMode_Info.Size.Width, this.pnlMain.Size.Height - Controls_Vertical_Spacing * 2 - this.pnlMode_Info.Size.Height);

			this.pnlMode_Info.Location = new Point(Controls_Horizontal_Spacing, Controls_Vertical_Spacing);
			// The panels sit edge to edge with no gap between them.
			this.pnlSencond_Function.Location = new Point(this.pnlMode_Info.Location.X + this.pnlMode_Info.Size.Width, this.pnlMode_Info.Location.Y);			
			this.pnlFunction_Area.Location = new Point(this.pnlMode_Info.Location.X, this.pnlMode_Info.Location.Y + this.pnlMode_Info.Size.Height);

			// The headline width is the widest measured text among the mode-info labels.
			int HeadlineControlsWidth = 0;
			for (int i = lblMode_Info_Label.GetLowerBound(0); i < lblMode_Info_Label.GetLength(0); i++)
			{
				HeadlineControlsWidth = Math.Max(HeadlineControlsWidth, Get_Lable_Width(lblMode_Info_Label[i].Font, lblMode_Info_Label[i].Text));
			}
			// The content width is measured from a sample frequency string, so every content label
			// is as wide as that string needs.
			int ContentControlsWidth = Get_Lable_Width(lblStart_Freq.Font, "1200.032 MHz");
			this.Set_Mode_Info_Panel_Controls_Size_And_Location(HeadlineControlsWidth, ContentControlsWidth);

			this.Set_Function_Area_Panel_Controls_Size_And_Location();
			this.Set_Sencond_Function_Panel_Controls_Size_And_Location();
		}

		/// <summary>
		/// Lays out three columns of headline-content pairs over three rows in pnlMode_Info. Every
		/// height comes from cboTSG_SN, so that combo box must already be sized.
		/// </summary>
		private void Set_Mode_Info_Panel_Controls_Size_And_Location(int Headline_Label_Width, int Content_Label_Width)
		{
			// Seven equal gaps: the left edge, inside each of the three pairs, the two column
			// boundaries, and the right edge. Example: width 1194, headline 100 and content 150
			// give (1194 - 750) / 7 = 63.
			int HorizontalSpace = (this.pnlMode_Info.Size.Width - (Headline_Label_Width + Content_Label_Width) * 3) / 7;

			for (int i = this.lblMode_Info_Label.GetLowerBound(0); i <= this.lblMode_Info_Label.GetUpperBound(0); i++)
			{
				this.lblMode_Info_Label[i].Size = new Size(Headline_Label_Width, this.cboTSG_SN.Size.Height);
			}
			this.lblStart_Freq.Size = new Size(Content_Label_Width, this.cboTSG_SN.Size.Height);
			this.lblStop_Freq.Size = new Size(Content_Label_Width, this.cboTSG_SN.Size.Height);
			this.lblStep_Freq.Size = new Size(Content_Label_Width, this.cboTSG_SN.Size.Height);
			this.lblAmplitude.Size = new Size(Content_Label_Width, this.cboTSG_SN.Size.Height);
			this.lblRepeat_Time.Size = new Size(Content_Label_Width, this.cboTSG_SN.Size.Height);
			this.lblDuration_Time.Size = new Size(Content_Label_Width, this.cboTSG_SN.Size.Height);
			this.lblIQTime.Size = new Size(Content_Label_Width, this.cboTSG_SN.Size.Height);

			// Three rows leave four gaps. Because the main-panel layout sets this panel's height,
			// this gap comes out equal to btnFunction[0]'s top.
			int VerticalSpace = (this.pnlMode_Info.Size.Height - this.lblStart_Freq.Size.Height * 3) / 4;

			this.lblMode_Info_Label[0].Location = new Point(HorizontalSpace, VerticalSpace); //Row 1
			// Column n starts after 2n + 1 gaps and n pairs, so each column begins one gap after
			// the previous content label ends.
			this.lblMode_Info_Label[1].Location = new Point(HorizontalSpace * 3 + (Headline_Label_Width + Content_Label_Width), this.lblMode_Info_Label[0].Location.Y);
			this.lblMode_Info_Label[2].Location = new Point(HorizontalSpace * 5 + (Headline_Label_Width + Content_Label_Width) * 2, this.lblMode_Info_Label[0].Location.Y);
			this.lblMode_Info_Label[3].Location = new Point(this.lblMode_Info_Label[0].Location.X, VerticalSpace + this.lblMode_Info_Label[0].Location.Y + this.lblMode_Info_Label[0].Size.Height); //Row 2
			this.lblMode_Info_Label[4].Location = new Point(this.lblMode_Info_Label[1].Location.X, this.lblMode_Info_Label[3].Location.Y);
			this.lblMode_Info_Label[5].Location = new Point(this.lblMode_Info_Label[2].Location.X, this.lblMode_Info_Label[4].Location.Y);
			// Row 3 only has labels 6 and 7. lblMode follows label 6 and spans two columns (sized
			// below), and lblIQTime takes the third column.
			this.lblMode_Info_Label[6].Location = new Point(this.lblMode_Info_Label[0].Location.X, VerticalSpace + this.lblMode_Info_Label[3].Location.Y + this.lblMode_Info_Label[3].Size.Height); //Row 3
			this.lblMode_Info_Label[7].Location = new Point(this.lblMode_Info_Label[2].Location.X, this.lblMode_Info_Label[6].Location.Y);

			this.lblStart_Freq.Location = new Point(this.lblMode_Info_Label[0].Location.X + this.lblMode_Info_Label[0].Size.Width + HorizontalSpace, this.lblMode_Info_Label[0].Location.Y);
			this.lblStop_Freq.Location = new Point(this.lblMode_Info_Label[1].Location.X + this.lblMode_Info_Label[1].Size.Width + HorizontalSpace, this.lblMode_Info_Label[1].Location.Y);
			this.lblStep_Freq.Location = new Point(this.lblMode_Info_Label[2].Location.X + this.lblMode_Info_Label[2].Size.Width + HorizontalSpace, this.lblMode_Info_Label[2].Location.Y);
			this.lblAmplitude.Location = new Point(this.lblMode_Info_Label[3].Location.X + this.lblMode_Info_Label[3].Size.Width + HorizontalSpace, this.lblMode_Info_Label[3].Location.Y);
			this.lblRepeat_Time.Location = new Point(this.lblMode_Info_Label[4].Location.X + this.lblMode_Info_Label[4].Size.Width + HorizontalSpace, this.lblMode_Info_Label[4].Location.Y);
			this.lblDuration_Time.Location = new Point(this.lblMode_Info_Label[5].Location.X + this.lblMode_Info_Label[5].Size.Width + HorizontalSpace, this.lblMode_Info_Label[5].Location.Y);
			this.lblMode.Location = new Point(this.lblMode_Info_Label[6].Location.X + this.lblMode_Info_Label[6].Size.Width + HorizontalSpace, this.lblMode_Info_Label[6].Location.Y);
			this.lblIQTime.Location = new Point(this.lblDuration_Time.Location.X, this.lblMode.Location.Y);

			// The width runs from lblAmplitude's X, which equals lblMode's own X because both
			// follow a first-column label, to lblRepeat_Time's right edge.
			this.lblMode.Size = new Size(this.lblRepeat_Time.Location.X + this.lblRepeat_Time.Size.Width - this.lblAmplitude.Location.X, this.cboTSG_SN.Size.Height);
		}

		/// <summary>
		/// Places the rbtFunction buttons in a row across the top of pnlFunction_Area and stacks
		/// the detail panels under it, then lays out the detail panels' contents. Exactly six
		/// buttons are positioned, and detail panel i is placed under button i, so there can be no
		/// more detail panels than buttons.
		/// </summary>
		private void Set_Function_Area_Panel_Controls_Size_And_Location()
		{
			for (int i = this.rbtFunction.GetLowerBound(0); i <= this.rbtFunction.GetUpperBound(0); i++)
			{
				// Each button gets an equal, truncated share of the width, and its height is that
				// width times para[6]. Example: width 1197 and six buttons give 199 each.
				this.rbtFunction[i].Size = new Size(this.pnlFunction_Area.Size.Width / (this.rbtFunction.GetUpperBound(0) + 1), (int)(this.pnlFunction_Area.Size.Width / (this.rbtFunction.GetUpperBound(0) + 1) * para[6]));				
			}

			// The detail panels fill the area below the button row.
			for (int i = this.pnlFunction_Area_Details.GetLowerBound(0); i <= this.pnlFunction_Area_Details.GetUpperBound(0); i++)
			{
				this.pnlFunction_Area_Details[i].Size = new Size(this.pnlFunction_Area.Size.Width, this.pnlFunction_Area.Size.Height - this.rbtFunction[0].Size.Height);
			}

			// The truncation remainder is split in half to center the row: 1197 - 6 * 199 = 3, so
			// the row starts at X 1.
			int HorizontalSpace = (pnlFunction_Area.Size.Width - (this.rbtFunction[0].Size.Width) * (this.rbtFunction.GetUpperBound(0) + 1)) / 2;
			this.rbtFunction[0].Location = new Point(HorizontalSpace, 0);
			this.rbtFunction[1].Location = new Point(this.rbtFunction[0].Location.X + this.rbtFunction[0].Size.Width, 0);
			this.rbtFunction[2].Location = new Point(this.rbtFunction[1].Location.X + this.rbtFunction[1].Size.Width, 0);
			this.rbtFunction[3].Location = new Point(this.rbtFunction[2].Location.X + this.rbtFunction[2].Size.Width, 0);
			this.rbtFunction[4].Location = new Point(this.rbtFunction[3].Location.X + this.rbtFunction[3].Size.Width, 0);
			this.rbtFunction[5].Location = new Point(this.rbtFunction[4].Location.X + this.rbtFunction[4].Size.Width, 0);

			for (int i = this.pnlFunction_Area_Details.GetLowerBound(0); i <= this.pnlFunction_Area_Details.GetUpperBound(0); i++)
			{
				// Every button has Y 0 and the same height, so all the detail panels land at the
				// same spot directly under the row.
				this.pnlFunction_Area_Details[i].Location = new Point(0, this.rbtFunction[i].Location.Y + this.rbtFunction[i].Size.Height);
			}

			// The first mode-info label's position is reused as the left and top margins inside
			// the detail panels.
			this.Set_Function_Area_Details_Panel_Controls_Size_And_Location(lblMode_Info_Label[0].Location.X, lblMode_Info_Label[0].Location.Y);
		}

		/// <summary>
		/// Lays out the controls in detail panels 0 to 5: the block diagram (0), the hopping grid
		/// (1), the IQ raw data chart (2), the pattern charts (3), the constellation chart (4) and
		/// the SA chart (5).
		/// </summary>
		private void Set_Function_Area_Details_Panel_Controls_Size_And_Location(int Controls_Left, int Controls_Top)
		{
			this.cboPatternGroup.Size = new Size(this.cboTSG_SN.Width, 0); //Height會隨字型大小調換，需要再Run過一次Display後再加上Top的Size
			this.cboPatternGroup.Location = new Point(0, 0);
			// The check box is right-aligned in panel 3 and centered vertically on the
			// pattern-group combo box.
			this.chkPatternDataStairs.Location = new Point(this.pnlFunction_Area_Details[3].Size.Width - this.chkPatternDataStairs.Width,
														this.cboPatternGroup.Location.Y + (this.cboPatternGroup.Height - this.chkPatternDataStairs.Height) / 2);

			// The pattern charts fill the rest of panel 3 in Column_Count columns and
			// tchPattern.Length / Column_Count rows. The positions below are written for exactly
			// four charts in two rows. Example: a 600 by 400 panel with a 24-high combo box gives
			// charts 300 by 188.
			int Column_Count = 2;
			int Pattern_Width = this.pnlFunction_Area_Details[3].Size.Width / Column_Count;

			int Pattern_Height = (this.pnlFunction_Area_Details[3].Size.Height - this.cboPatternGroup.Height) / (this.tchPattern.Length / Column_Count);
			for (int i = this.tchPattern.GetLowerBound(0); i < this.tchPattern.GetLength(0); i++)
			{
				this.tchPattern[i].Size = new Size(Pattern_Width, Pattern_Height);
			}
			this.tchPattern[0].Location = new Point(0, this.cboPatternGroup.Height + this.cboPatternGroup.Top);
			this.tchPattern[1].Location = new Point(this.tchPattern[0].Location.X + this.tchPattern[0].Width, this.tchPattern[0].Location.Y);
			this.tchPattern[2].Location = new Point(this.tchPattern[0].Location.X, this.tchPattern[0].Location.Y + this.tchPattern[0].Height);
			this.tchPattern[3].Location = new Point(this.tchPattern[0].Location.X + this.tchPattern[0].Width, this.tchPattern[0].Location.Y + this.tchPattern[0].Height);

			this.cboConstellationMode.Size = new Size(this.cboTSG_SN.Width, 0); //Height會隨字型大小調換，需要再Run過一次Display後再加上Top的Size
			// The constellation-mode combo box sits at panel 4's top right. The chart below it
			// fills the panel's width, so its centered X works out to 0.
			this.cboConstellationMode.Location = new Point(this.pnlFunction_Area_Details[4].Size.Width - this.cboConstellationMode.Size.Width, 0);

			this.tchConstellation.Size = new Size(this.pnlFunction_Area_Details[4].Size.Width, this.pnlFunction_Area_Details[4].Size.Height - this.cboConstellationMode.Size.Height);
			this.tchConstellation.Location = new Point((this.pnlFunction_Area_Details[4].Size.Width - this.tchConstellation.Size.Width) / 2, this.cboConstellationMode.Height + this.cboConstellationMode.Top);
			this.tchConstellation.Panel.MarginRight = this.ConstellationChartMarginOffset / 2; //Chart X軸置中
			this.tchConstellation.Panel.MarginLeft = this.tchConstellation.Panel.MarginRight;

			// The IQ raw data check box reuses the pattern check box's position. Its chart starts
			// as far below the check box as the check box sits below the panel top, then fills the
			// rest of the panel.
			this.chkIQRawDataStairs.Location = this.chkPatternDataStairs.Location;
			this.tchIQRawData.Location = new Point(0, this.chkIQRawDataStairs.Location.Y * 2 + this.chkIQRawDataStairs.Height);
			this.tchIQRawData.Size = new Size(this.pnlFunction_Area_Details[2].Size.Width, this.pnlFunction_Area_Details[2].Size.Height - this.tchIQRawData.Location.Y);
            
			// The SA chart fills panel 5 entirely.
			this.tchSAChart.Size = new Size(this.pnlFunction_Area_Details[5].Size.Width, this.pnlFunction_Area_Details[5].Size.Height);
			this.tchSAChart.Location = new Point(0, 0);

			// Each file-name label spans the top of its parent at the combo box height. It is sent
			// to the back so that other controls in its parent stay in front of it.
			for (int i = this.lblFileName.GetLowerBound(0); i <= this.lblFileName.GetUpperBound(0); i++)
			{
				this.lblFileName[i].Location = new Point(0, 0);
				this.lblFileName[i].Size = new Size(this.lblFileName[i].Parent.Width, this.cboPatternGroup.Height);
				this.lblFileName[i].SendToBack();
			}

            // A top padding of half the label's height pushes its text down inside the label.
            this.lblHopping_Count.Padding = new Padding(0, this.lblHopping_Count.Size.Height / 2, 0, 0);
            // This is a first placement. The label is moved again below once the grid is sized.
            this.lblHopping_Count.Location = new Point(this.pnlFunction_Area_Details[1].Size.Width - this.lblHopping_Count.Size.Width - Controls_Left,
                                                        this.pnlFunction_Area_Details[1].Size.Height - this.lblHopping_Count.Size.Height - Controls_Top);

            // The header and row heights come from preferred sizes. RowHeight is read from the
            // first row, so the grid must already have at least one row here.
            this.dgvHopping.ColumnHeadersHeight = this.dgvHopping.Columns[0].HeaderCell.PreferredSize.Height;
			this.RowHeight = this.dgvHopping.Rows[0].Cells[0].PreferredSize.Height;
			int Hopping_Table_Width = 0;
			for (int i = 0; i < this.Min_Hopping_Columns_Width.GetLength(0); i++)
			{
				// Each column's minimum width is the larger of its header's and its first-row
				// cell's preferred widths, so the array can't be longer than the column count.
				// Auto-sizing is switched off so that these widths hold.
				this.Min_Hopping_Columns_Width[i] = Math.Max(this.dgvHopping.Columns[i].HeaderCell.PreferredSize.Width, this.dgvHopping.Rows[0].Cells[i].PreferredSize.Width);
				Hopping_Table_Width += this.Min_Hopping_Columns_Width[i];
				this.dgvHopping.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			}
			// ColumnsGroup is how many copies of the full column set fit side by side next to the
			// scroll bar. The width must hold at least one copy, because later code divides by it.
			this.ColumnsGroup = (this.pnlFunction_Area_Details[1].Size.Width - Controls_Left * 2 - SystemInformation.VerticalScrollBarWidth) / Hopping_Table_Width;

			// Offset is the width left after the column groups, the scroll bar and
			// DataGridViewWidthOffset. When it is positive it is shared evenly across every column
			// of every group. Example: usable width 1000 after both margins, scroll bar 17, offset
			// field 3, group width 300 and four columns give ColumnsGroup 3 and Offset 80.
			// Plus_Width is then 80 / 3 / 4 = 6, so a group becomes 324 wide and the grid 992.
			int Offset = this.pnlFunction_Area_Details[1].Size.Width - Controls_Left * 2 - (this.ColumnsGroup * Hopping_Table_Width + SystemInformation.VerticalScrollBarWidth + this.DataGridViewWidthOffset);

			if (Offset > 0)
			{
				int Plus_Width = Offset / this.ColumnsGroup / this.Min_Hopping_Columns_Width.GetLength(0);
				Hopping_Table_Width = 0;
				for (int i = 0; i < this.Min_Hopping_Columns_Width.GetLength(0); i++)
				{
					this.Min_Hopping_Columns_Width[i] = this.Min_Hopping_Columns_Width[i] + Plus_Width;
					Hopping_Table_Width += this.Min_Hopping_Columns_Width[i];
				}
			}

			// The height holds the header, as many whole rows as fit between the file-name label
			// and the count label, and DataGridViewHeightOffset; the integer division drops any
			// partial row. Example: panel 500, header 25, top margin 10, count label 20, file name
			// 15 and row 22 give 430 / 22 = 19 rows, so the height is 25 + 418 plus the offset.
			this.dgvHopping.Size = new Size(
											this.ColumnsGroup * Hopping_Table_Width + SystemInformation.VerticalScrollBarWidth + this.DataGridViewWidthOffset,
											this.dgvHopping.Columns[0].HeaderCell.PreferredSize.Height +
											this.RowHeight * ((this.pnlFunction_Area_Details[1].Size.Height -
																this.dgvHopping.Columns[0].HeaderCell.PreferredSize.Height -
																Controls_Top - this.lblHopping_Count.Size.Height - this.lblFileName[0].PreferredHeight) / this.RowHeight) +
											this.DataGridViewHeightOffset);

            // The grid is centered across the panel and centered vertically in the space between
            // the file-name label and the count label.
            this.dgvHopping.Location = new Point((this.pnlFunction_Area_Details[1].Size.Width - this.dgvHopping.Size.Width) / 2,
                                                    (this.pnlFunction_Area_Details[1].Size.Height - this.lblHopping_Count.Size.Height - this.dgvHopping.Size.Height - this.lblFileName[0].PreferredHeight)
                                                    / 2 + this.lblFileName[0].PreferredHeight);
            // The count label moves to sit directly under the grid, with its right edge on the
            // grid's right edge.
            this.lblHopping_Count.Location = new Point(this.dgvHopping.Location.X + this.dgvHopping.Size.Width - this.lblHopping_Count.Size.Width,
                                                        this.dgvHopping.Location.Y + this.dgvHopping.Size.Height);

            // Resizing and auto-sizing are switched off after sizing, so the computed header
            // height, row height and column widths stay in place.
            this.dgvHopping.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvHopping.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dgvHopping.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
			this.dgvHopping.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
			this.Set_Hopping_DataGridView_Format(0);

			this.Locate_BlockDiagram_Picture();
		}

		/// <summary>
		/// Fills detail panel 0 with the block-diagram picture; because the sizes match, the
		/// centering formula gives X 0 and Y 0. The picture is hidden while it is resized and moved
		/// and shown again afterward.
		/// </summary>
		private void Locate_BlockDiagram_Picture()
		{
			this.picBlockDiagram.Visible = false; //Set Invisible 讓父視窗叫出子物件
			this.picBlockDiagram.Size = new Size(this.pnlFunction_Area_Details[0].Width, this.pnlFunction_Area_Details[0].Height);
			this.picBlockDiagram.Location = new Point((this.pnlFunction_Area_Details[0].Width - this.picBlockDiagram.Width) / 2,
																(this.pnlFunction_Area_Details[0].Height - this.picBlockDiagram.Height) / 2);
			this.picBlockDiagram.Visible = true;
		}

		/// <summary>
		/// Fits as many buttons down pnlSencond_Function as it can while each stays at least
		/// rbtFunction[0]'s width times para[7] tall. The space of one button, plus the division
		/// remainder, is kept for the title and the two scroll buttons.
		/// </summary>
		private void Set_Sencond_Function_Panel_Controls_Size_And_Location()
		{
			// Starts with button heights of half a function button's width, then drops one button
			// at a time and spreads the height over fewer buttons until each reaches the minimum.
			// Example: panel 600, width 200 and para[7] 0.6 start with 6 buttons of 100; since 100
			// < 120 this becomes 5 buttons of 120, and the loop stops.
			int Max_Button_Count = this.pnlSencond_Function.Size.Height / (this.rbtFunction[0].Size.Width / 2);
			int Each_Button_Height = this.rbtFunction[0].Size.Width / 2;
			
			while (Each_Button_Height < this.rbtFunction[0].Size.Width * para[7])
			{
				Max_Button_Count--;
				Each_Button_Height = this.pnlSencond_Function.Size.Height / Max_Button_Count;
			}

			// One slot is taken from the count for the title and scroll buttons. In the example
			// the residual is 600 - 4 * 120 = 120, and 4 is stored as the maximum button count.
			int ResidualSpace = this.pnlSencond_Function.Size.Height - (Max_Button_Count - 1) * Each_Button_Height;
			this.Sencond_Function_Panel_Max_Button_Count = Max_Button_Count - 1;
			// The title takes para[8] of the residual height, and the two scroll buttons split the
			// rest. With para[8] at 0.5 the title is 60 tall and each scroll button 30.
			this.lblSencond_Function_Title.Size = new Size(0, (int)(ResidualSpace * para[8]));

			for (int i = this.btnSencond_Function_Scroll.GetLowerBound(0); i <= this.btnSencond_Function_Scroll.GetUpperBound(0); i++)
			{
				this.btnSencond_Function_Scroll[i].Size = new Size(this.pnlSencond_Function.Size.Width, (ResidualSpace - this.lblSencond_Function_Title.Size.Height) / 2);
			}

			// The first scroll button sits under the title and the second at the bottom of the
			// panel. All the button panels are stacked at the same place in the space between
			// them.
			this.btnSencond_Function_Scroll[0].Location = new Point(this.lblSencond_Function_Title.Location.X, this.lblSencond_Function_Title.Location.Y + this.lblSencond_Function_Title.Size.Height);
			this.btnSencond_Function_Scroll[1].Location = new Point(this.lblSencond_Function_Title.Location.X, this.pnlSencond_Function.Size.Height - this.btnSencond_Function_Scroll[1].Size.Height);

			for (int i = this.pnlFunction_Button.GetLowerBound(0); i <= this.pnlFunction_Button.GetUpperBound(0); i++)
			{
				this.pnlFunction_Button[i].Location = new Point(this.lblSencond_Function_Title.Location.X, this.btnSencond_Function_Scroll[0].Location.Y + this.btnSencond_Function_Scroll[0].Size.Height);
				this.pnlFunction_Button[i].Size = new Size(this.lblSencond_Function_Title.Size.Width, this.btnSencond_Function_Scroll[1].Location.Y - this.btnSencond_Function_Scroll[0].Location.Y - this.btnSencond_Function_Scroll[0].Size.Height);
			}

			// The system button panels reuse the first function button panel's bounds, so they
			// overlap it exactly.
			for (int i = this.pnlSystem_Button.GetLowerBound(0); i <= this.pnlSystem_Button.GetUpperBound(0); i++)
			{
				this.pnlSystem_Button[i].Location = this.pnlFunction_Button[0].Location;
				this.pnlSystem_Button[i].Size = this.pnlFunction_Button[0].Size;
			}

			// The computed button height is passed on to the button-panel layout.
			this.Set_Sencond_Function_Button_Panel_Controls_Size_And_Location(Each_Button_Height);
		}
		#endregion
	}
}
