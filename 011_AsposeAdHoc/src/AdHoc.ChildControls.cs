/*
 * Builds the server-side control tree for a three-step field picker that is laid out inside one
 * HTML table. CreateChildControls creates three stacked panels that share one cell: field
 * selection, filter rules and sort order. It then adds an SQL text row and a navigation row with
 * Cancel, Back and Next buttons. Every control is stored in a class field and has its Click or
 * SelectedIndexChanged handler attached here, so the handlers elsewhere in the class can switch
 * panels and edit the lists. Positions come from the generic SetBaseAttr and SetHW helpers.
 * Horizontal offsets and widths grow by a stored extra width.
 */
namespace Aspose.AdHoc
{
	#region	Using

	using System;
	using System.Data;
	using System.Data.Common;
	using System.Data.OleDb;
	using System.Drawing;
	using System.Resources;
	using System.Text;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;

	#endregion

	public partial class AdHoc:WebControl, INamingContainer

	{

		#region	Private Function: CreateChildControls

		/// <summary>
		/// Rebuilds the whole tree from scratch each time it runs. It reassigns every control field
		/// to a fresh instance with a fixed ID, and adds the controls in a fixed order. ASP.NET
		/// matches restored view state and posted values to controls by that ID and position.
		/// Changing an ID or the order of the Add calls can therefore lose list contents or
		/// selections across postbacks. Event delegates are not persisted, so the handlers must be
		/// attached again on every request, as this method does.
		/// </summary>
		protected override void CreateChildControls()
		{

			//----Initialize
			this.Controls.Clear();

			// The extra width is read from view state under the control's ID plus "_Addition".
			// Convert.ToInt32 on a missing entry returns 0, which gives the base layout. With a
			// value of 100, for example, each list below is 268 wide, the button column starts at
			// 275, and each panel is 628 wide.
			iAdditionWidth = Convert.ToInt32(this.ViewState[this.ID + "_Addition"]);

			oBeta1 = new Label();

			// These assignments discard any earlier instances, so nothing set on the old controls
			// survives a second call except what view state puts back.
			oCmd1 = new Button();
			oCmd2 = new Button();
			oCmd3 = new Button();
			oCmd4 = new Button();
			oCmd5 = new Button();
			oCmd6 = new Button();
			oCmd7 = new Button();
			oCmd8 = new Button();

			oLicenseCmd = new Button();

			oCmd9 = new Button();
			oCmd10 = new Button();
			oCmd11 = new Button();
			oCmdIsNotNull = new Button();
			oCmdIsNull = new Button();
			oCmd12 = new Button();
			oCmd13 = new Button();
			oCmd14 = new Button();
			oCmd15 = new Button();
			oCmd16 = new Button();
			oCmd17 = new Button();
			oCmd18 = new Button();
			oCmd19 = new Button();
			oCmd20 = new Button();
			oCmd21 = new Button();
			oCmd22 = new Button();
			oCmd23 = new Button();
			oCmd24 = new Button();
			oCmd25 = new Button();
			oCmd26 = new Button();
			oCmd27 = new Button();
			oCmd28 = new Button();
			oCmd29 = new Button();
			oCmd30 = new Button();
			oCmd31 = new Button();

			oCncl = new Button();
			oCnt1 = new Label();
			oDDL1 = new DropDownList();
			oLbl1 = new Label();
			oLbl2 = new Label();
			oLbl3 = new Label();
			oLbl4 = new Label();
			oLbl5 = new Label();
			oLbl6 = new Label();
			oLbl7 = new Label();
			oLst1 = new ListBox();
			oLst2 = new ListBox();
			oLst3 = new ListBox();
			oLst4 = new ListBox();
			oLst5 = new ListBox();
			oLst6 = new ListBox();
			oNav1 = new Button();
			oNav2 = new Button();
			oNavLable1 = new Label();
			oOpt1 = new RadioButtonList();
			oOptOrAnd = new RadioButtonList();
			oPnl1 = new Panel();
			oPnl2 = new Panel();
			oPnl3 = new Panel();
			oSQL1 = new TextBox();
			oTbl = new HtmlTable();
			oTblC1 = new HtmlTableCell();
			oTblC2 = new HtmlTableCell();
			oTblC3 = new HtmlTableCell();
			oTblC4 = new HtmlTableCell();
			oTblR1 = new HtmlTableRow();
			oTblR2 = new HtmlTableRow();
			oTblR3 = new HtmlTableRow();
			oTxt1 = new TextBox();
			oTxt2 = new TextBox();

			SetBaseAttr(ref oLbl1, 0, 0, 1010); oLbl1.ID = "lblAHs1"; oLbl1.Text = "Available Fields";
			// The double-click script finds the button by this.ClientID + "_" + its own ID. Renaming
			// cmdAHs1, or changing how the client ID is prefixed, silently breaks the double-click
			// shortcut. This holds for every list with an onDblClick attribute.
			SetBaseAttr(ref oLst1, 16, 0, 1020); SetHW(ref oLst1, 304, 168 + iAdditionWidth); oLst1.ID = "lstAHs1"; oLst1.Rows = 7; oLst1.Attributes.Add("onDblClick", "document.getElementById('" + this.ClientID + "_cmdAHs1').click();");
			// The button column sits 7 units right of the left list's edge (168 + extra width), so
			// the list and the buttons never touch.
			SetBaseAttr(ref oCmd1, 16, 175 + iAdditionWidth, 1030); SetHW(ref oCmd1, 24, 168); oCmd1.ID = "cmdAHs1"; oCmd1.Text = "Add Field";
			SetBaseAttr(ref oCmd2, 42, 175 + iAdditionWidth, 1040); SetHW(ref oCmd2, 24, 168); oCmd2.ID = "cmdAHs2"; oCmd2.Text = "Add All Fields >>";
			SetBaseAttr(ref oCmd3, 68, 175 + iAdditionWidth, 1050); SetHW(ref oCmd3, 24, 168); oCmd3.ID = "cmdAHs3"; oCmd3.Text = "< Remove Field";
			SetBaseAttr(ref oCmd4, 94, 175 + iAdditionWidth, 1060); SetHW(ref oCmd4, 24, 168); oCmd4.ID = "cmdAHs4"; oCmd4.Text = "<< Remove All Fields";
			SetBaseAttr(ref oCmd5, 136, 175 + iAdditionWidth, 1070); SetHW(ref oCmd5, 24, 168); oCmd5.ID = "cmdAHs5"; oCmd5.Text = "Move Field Up";
			SetBaseAttr(ref oCmd6, 162, 175 + iAdditionWidth, 1080); SetHW(ref oCmd6, 24, 168); oCmd6.ID = "cmdAHs6"; oCmd6.Text = "Move Field Top";
			SetBaseAttr(ref oCmd7, 188, 175 + iAdditionWidth, 1090); SetHW(ref oCmd7, 24, 168); oCmd7.ID = "cmdAHs7"; oCmd7.Text = "Move Field Down";
			SetHW(ref oCmd8, 24, 168); SetBaseAttr(ref oCmd8, 214, 175 + iAdditionWidth, 1100); oCmd8.ID = "cmdAHs8"; oCmd8.Text = "Move Field Bottom";
			// This button is positioned at the same spot and z-index as cmdAHs8 and starts hidden,
			// so only one of the two is expected to be visible at a time.
			SetHW(ref oLicenseCmd, 24, 168); SetBaseAttr(ref oLicenseCmd, 214, 175 + iAdditionWidth, 1100); oLicenseCmd.ID = "cmdLicense"; oLicenseCmd.Text = "Aspose Evalution Demo"; oLicenseCmd.ForeColor = Color.Red; oLicenseCmd.Visible = false;
			SetBaseAttr(ref oLbl2, 0, 352 + iAdditionWidth, 1110); oLbl2.ID = "lblAHs2"; oLbl2.Text = "Selected Fields:";
			// Double-clicking the selected list triggers cmdAHs3, the remove button, while the
			// available list triggers the add button.
			SetBaseAttr(ref oLst2, 16, 352 + iAdditionWidth, 1120); SetHW(ref oLst2, 304, 168 + iAdditionWidth); oLst2.ID = "lstAHs2"; oLst2.Rows = 7; oLst2.Attributes.Add("onDblClick", "document.getElementById('" + this.ClientID + "_cmdAHs3').click();");

			// Each field-selection button has its own handler. Only these eight and the hidden
			// button above belong to the first panel.
			oCmd1.Click		+= new EventHandler(cmdSel1_Click);
			oCmd2.Click		+= new EventHandler(cmdSel2_Click);
			oCmd3.Click		+= new EventHandler(cmdSel3_Click);
			oCmd4.Click		+= new EventHandler(cmdSel4_Click);
			oCmd5.Click		+= new EventHandler(cmdSel5_Click);
			oCmd6.Click		+= new EventHandler(cmdSel6_Click);
			oCmd7.Click		+= new EventHandler(cmdSel7_Click);
			oCmd8.Click		+= new EventHandler(cmdSel8_Click);
			oLicenseCmd.Click+= new EventHandler(cmdLicense_Click);

			// The first panel is the only one of the three that starts visible, so a new control
			// opens on field selection. The other two panels occupy the same cell and coordinates,
			// and are shown by switching Visible.
			SetBaseAttr(ref oPnl1, 0, 0, 900); SetHW(ref oPnl1, 354, 528 + iAdditionWidth); oPnl1.ID = "pnlAH1"; oPnl1.Attributes["runat"] = "server"; oPnl1.Controls.Add(oLbl1); oPnl1.Controls.Add(oLst1); oPnl1.Controls.Add(oCmd1); oPnl1.Controls.Add(oCmd2); oPnl1.Controls.Add(oCmd3); oPnl1.Controls.Add(oCmd4); oPnl1.Controls.Add(oCmd5); oPnl1.Controls.Add(oCmd6); oPnl1.Controls.Add(oCmd7); oPnl1.Controls.Add(oCmd8); oPnl1.Controls.Add(oLicenseCmd); oPnl1.Controls.Add(oLbl2); oPnl1.Controls.Add(oLst2); oPnl1.Visible = true;

			SetBaseAttr(ref oLbl3, 0, 0, 1130); oLbl3.ID = "lblAHw1"	; oLbl3.Text= "Available Fields:";
			// AutoPostBack makes a field selection here post back at once to
			// lstWhr1_SelectedIndexChanged, which is wired below.
			SetBaseAttr(ref oLst3, 16, 0, 1140); SetHW(ref oLst3, 196, 168 + iAdditionWidth); oLst3.ID = "lstAHw1"; oLst3.Rows = 7; oLst3.AutoPostBack = true;
			// All twelve comparison buttons start disabled and are left for the postback handlers
			// to enable.
			SetBaseAttr(ref oCmd9, 16, 176 + iAdditionWidth, 1150); SetHW(ref oCmd9, 24, 168); oCmd9.ID = "cmdAHwequal";		oCmd9.Text = "Is equal to..."; oCmd9.Enabled = false;
			SetBaseAttr(ref oCmd10, 16, 352 + iAdditionWidth, 1160); SetHW(ref oCmd10, 24, 168); oCmd10.ID = "cmdAHwnotequal";	oCmd10.Text = "Is not equal to..."; oCmd10.Enabled = false;
			SetBaseAttr(ref oCmd11, 42, 176 + iAdditionWidth, 1170); SetHW(ref oCmd11, 24, 168); oCmd11.ID = "cmdAHwlike";		oCmd11.Text = "Is like..."; oCmd11.Enabled = false;
			SetBaseAttr(ref oCmd12, 42, 352 + iAdditionWidth, 1180); SetHW(ref oCmd12, 24, 168); oCmd12.ID = "cmdAHwnotlike";	oCmd12.Text = "Is not like..."; oCmd12.Enabled = false;
			SetBaseAttr(ref oCmdIsNull, 68, 176 + iAdditionWidth, 1190); SetHW(ref oCmdIsNull, 24, 168); oCmdIsNull.ID = "cmdAHwnull";			oCmdIsNull.Text = "Is null..."; oCmdIsNull.Enabled = false;
			SetBaseAttr(ref oCmdIsNotNull, 68, 352 + iAdditionWidth, 1200); SetHW(ref oCmdIsNotNull, 24, 168); oCmdIsNotNull.ID = "cmdAHwnotnull";	oCmdIsNotNull.Text = "Is not null..."; oCmdIsNotNull.Enabled = false;
			SetBaseAttr(ref oCmd13, 94, 176 + iAdditionWidth, 1210); SetHW(ref oCmd13, 24, 168); oCmd13.ID = "cmdAHwless";		oCmd13.Text = "Is less than..."; oCmd13.Enabled = false;
			SetBaseAttr(ref oCmd14, 94, 352 + iAdditionWidth, 1220); SetHW(ref oCmd14, 24, 168); oCmd14.ID = "cmdAHwlessequal";	oCmd14.Text = "Is less than or equal to..."; oCmd14.Enabled = false;
			SetBaseAttr(ref oCmd15, 120, 176 + iAdditionWidth, 1210); SetHW(ref oCmd15, 24, 168); oCmd15.ID = "cmdAHwgreater";	oCmd15.Text = "Is greater than..."; oCmd15.Enabled = false;
			SetBaseAttr(ref oCmd16, 120, 352 + iAdditionWidth, 1220); SetHW(ref oCmd16, 24, 168); oCmd16.ID = "cmdAHwgreaterequal";	oCmd16.Text = "Is greater than or equal to..."; oCmd16.Enabled = false;
			SetBaseAttr(ref oCmd17, 146, 176 + iAdditionWidth, 1210); SetHW(ref oCmd17, 24, 168); oCmd17.ID = "cmdAHwbetween";		oCmd17.Text = "Is in between..."; oCmd17.Enabled = false;
			SetBaseAttr(ref oCmd18, 146, 352 + iAdditionWidth, 1220); SetHW(ref oCmd18, 24, 168); oCmd18.ID = "cmdAHwnotbetween";	oCmd18.Text = "Is not in between..."; oCmd18.Enabled = false;
			// When the AND/OR choice is shown, the value-or-field choice moves left from 264 to
			// 170 to leave room for it at 360.
			if (bShowRuleOperators) { SetBaseAttr(ref oOpt1, 170, 170 + iAdditionWidth, 1230); } else { SetBaseAttr(ref oOpt1, 170, 264 + iAdditionWidth, 1230); }
							// SelectedIndex is set to -1 and then to 0 after both items exist, so
							// "The Value(s)" (value "0") ends up selected. The list starts
							// disabled and posts back on change.
							oOpt1.ID = "optAHw1"; oOpt1.RepeatDirection = RepeatDirection.Horizontal; oOpt1.Items.Add(new ListItem("The Value(s)","0")); oOpt1.SelectedIndex = -1; oOpt1.Items.Add(new ListItem("Another Field", "1")); oOpt1.SelectedIndex = 0; oOpt1.Font.Name = "Tahoma"; oOpt1.Style["FONT"] = "Tahoma"; oOpt1.Font.Size = (FontUnit)(new FontUnit("11px")); oOpt1.Style["FONT-SIZE"] = "11px"; oOpt1.AutoPostBack = true; oOpt1.Enabled = false;
			// Visibility follows the same flag that moved optAHw1 above. AND (value "0") is
			// preselected.
			SetBaseAttr(ref oOptOrAnd, 170, 360 + iAdditionWidth, 1330); 
							oOptOrAnd.ID = "optAHw2"; oOptOrAnd.RepeatDirection = RepeatDirection.Horizontal; oOptOrAnd.Items.Add(new ListItem("AND Rule","0")); oOptOrAnd.Items.Add(new ListItem("OR Rule","1")); oOptOrAnd.SelectedIndex = 0; oOptOrAnd.AutoPostBack = true; oOptOrAnd.Font.Name = "Tahoma"; oOptOrAnd.Style["FONT"] = "Tahoma"; oOptOrAnd.Font.Size = (FontUnit)(new FontUnit("11px")); oOptOrAnd.Style["FONT-SIZE"] = "11px"; oOptOrAnd.Enabled = true; oOptOrAnd.Visible = bShowRuleOperators;
			// The two text boxes and the "AND" label between them share one row and all start
			// hidden, so a handler has to reveal whichever value inputs a rule needs.
			SetBaseAttr(ref oTxt1, 202, 176 + iAdditionWidth, 1240); SetHW(ref oTxt1, 0, 152); oTxt1.ID = "txtAHw1"; oTxt1.Visible = false;
			SetBaseAttr(ref oLbl4, 202, 336 + iAdditionWidth, 1250); SetHW(ref oLbl4, 16, 0); oLbl4.ID = "lblAHw2"; oLbl4.Text = "AND"; oLbl4.Visible = false;
			SetBaseAttr(ref oTxt2, 202, 368 + iAdditionWidth, 1260); SetHW(ref oTxt2, 0, 152); oTxt2.ID = "txtAHw2"; oTxt2.Visible = false;
			// The drop-down starts at the same left offset as txtAHw1 in the same row. This lets
			// it take that spot when shown instead of the text boxes.
			SetBaseAttr(ref oDDL1, 202, 176 + iAdditionWidth, 1270); SetHW(ref oDDL1, 0, 344); oDDL1.ID = "ddlAHw1"; oDDL1.Visible = false;
			SetBaseAttr(ref oLbl5, 226, 0, 1280); SetHW(ref oLbl5, 20, 520 + iAdditionWidth); oLbl5.ID = "lblAHw4"; oLbl5.Text = "&nbsp;Filter where ..."; oLbl5.BorderColor = Color.DarkGray; oLbl5.BorderWidth=new Unit("1px"); oLbl5.BorderStyle=BorderStyle.Inset; oLbl5.Style["BORDER-WIDTH"]="1px"; oLbl5.Style["BORDER-STYLE"]="inset";
			SetBaseAttr(ref oLst4, 254, 0, 1290); SetHW(ref oLst4, 104, 384 + iAdditionWidth); oLst4.ID = "lstAHw2"; oLst4.Rows = 7; oLst4.Style["overflow"] = "scroll";
			SetBaseAttr(ref oCmd19, 254, 392 + iAdditionWidth, 1300); SetHW(ref oCmd19, 24, 128); oCmd19.ID = "cmdAHw11"; oCmd19.Text = "Add Rule";
			SetBaseAttr(ref oCmd20, 280, 392 + iAdditionWidth, 1310); SetHW(ref oCmd20, 24, 128); oCmd20.ID = "cmdAHw12"; oCmd20.Text = "Clear / Restart";
			SetBaseAttr(ref oCmd21, 306, 392 + iAdditionWidth, 1320); SetHW(ref oCmd21, 24, 128); oCmd21.ID = "cmdAHw13"; oCmd21.Text = "Delete Rule";
			// The match counter starts at "0 Matches" and is shown only when bShowCnt is true.
			SetBaseAttr(ref oCnt1, 332, 392 + iAdditionWidth, 1325); SetHW(ref oCnt1, 18, 128); oCnt1.ID = "lblAHw5"; oCnt1.Text = "0 Matches&nbsp;"; oCnt1.BorderColor = Color.DarkGray; oCnt1.BorderWidth=new Unit("1px"); oCnt1.BorderStyle=BorderStyle.Inset; oCnt1.Style["BORDER-WIDTH"]="1px"; oCnt1.Style["BORDER-STYLE"]="inset"; oCnt1.Style["text-align"]="right"; oCnt1.Visible = bShowCnt;

			// The twelve comparison buttons all share cmdWhr1_Click, so any per-operator logic
			// must tell them apart through the sender.
			oCmd9.Click		+= new EventHandler(cmdWhr1_Click);
			oCmdIsNotNull.Click	+= new EventHandler(cmdWhr1_Click);
			oCmdIsNull.Click	+= new EventHandler(cmdWhr1_Click);
			oCmd10.Click	+= new EventHandler(cmdWhr1_Click);
			oCmd11.Click	+= new EventHandler(cmdWhr1_Click);
			oCmd12.Click	+= new EventHandler(cmdWhr1_Click);
			oCmd13.Click	+= new EventHandler(cmdWhr1_Click);
			oCmd14.Click	+= new EventHandler(cmdWhr1_Click);
			oCmd15.Click	+= new EventHandler(cmdWhr1_Click);
			oCmd16.Click	+= new EventHandler(cmdWhr1_Click);
			oCmd17.Click	+= new EventHandler(cmdWhr1_Click);
			oCmd18.Click	+= new EventHandler(cmdWhr1_Click);
			oCmd19.Click	+= new EventHandler(cmdWhr2_Click);
			oCmd20.Click	+= new EventHandler(cmdWhr3_Click);
			oCmd21.Click	+= new EventHandler(cmdWhr4_Click);
			// Only the field list and the value-or-field choice get change handlers here. The
			// AND/OR list has AutoPostBack but no handler attached in this method.
			oLst3.SelectedIndexChanged	+= new EventHandler(lstWhr1_SelectedIndexChanged);
			oOpt1.SelectedIndexChanged	+= new EventHandler(optWhr1_SelectedIndexChanged);

			// Font family and size are set on the filter panel both as Font properties and as
			// inline style entries.
			SetBaseAttr(ref oPnl2, 0, 0, 910); SetHW(ref oPnl2, 354, 528 + iAdditionWidth); oPnl2.ID = "pnlAH2"; oPnl2.Font.Name = "Tahoma"; oPnl2.Style["FONT"] = "Tahoma"; oPnl2.Font.Size = (FontUnit)(new FontUnit("11px")); oPnl2.Style["FONT-SIZE"] = "11px";
			oPnl2.Attributes["runat"] = "server"; oPnl2.Controls.Add(oLbl3); oPnl2.Controls.Add(oLst3); oPnl2.Controls.Add(oCmd9); oPnl2.Controls.Add(oCmd10); oPnl2.Controls.Add(oCmd11); oPnl2.Controls.Add(oCmd12); oPnl2.Controls.Add(oCmdIsNull); oPnl2.Controls.Add(oCmdIsNotNull); oPnl2.Controls.Add(oCmd13); oPnl2.Controls.Add(oCmd14); oPnl2.Controls.Add(oCmd15); oPnl2.Controls.Add(oCmd16); oPnl2.Controls.Add(oCmd17); oPnl2.Controls.Add(oCmd18); oPnl2.Controls.Add(oOpt1); oPnl2.Controls.Add(oOptOrAnd); oPnl2.Controls.Add(oTxt1); oPnl2.Controls.Add(oLbl4); oPnl2.Controls.Add(oTxt2); oPnl2.Controls.Add(oDDL1); oPnl2.Controls.Add(oLbl5); oPnl2.Controls.Add(oLst4); oPnl2.Controls.Add(oCmd19); oPnl2.Controls.Add(oCmd20); oPnl2.Controls.Add(oCmd21); oPnl2.Controls.Add(oCnt1); oPnl2.Visible = false;

			SetBaseAttr(ref oLbl6, 0, 0, 1330); oLbl6.ID = "lblAHsr1"; oLbl6.Text = "Available Fields:";
			// The double-click maps for the sort lists follow the selection lists: the available
			// list triggers cmdAHsr1 (add) and the selected list triggers cmdAHsr3 (remove).
			SetBaseAttr(ref oLst5, 16, 0, 1340); SetHW(ref oLst5, 304, 168 + iAdditionWidth); oLst5.ID = "lstAHsr1"; oLst5.Rows = 7; oLst5.Attributes.Add("onDblClick", "document.getElementById('" + this.ClientID + "_cmdAHsr1').click();");
			SetBaseAttr(ref oCmd22, 16, 175 + iAdditionWidth, 1350); SetHW(ref oCmd22, 24, 168); oCmd22.ID = "cmdAHsr1"; oCmd22.Text = "Add Field >";
			SetBaseAttr(ref oCmd23, 42, 175 + iAdditionWidth, 1360); SetHW(ref oCmd23, 24, 168); oCmd23.ID = "cmdAHsr2"; oCmd23.Text = "Add All Fields >>";
			SetBaseAttr(ref oCmd24, 68, 175 + iAdditionWidth, 1370); SetHW(ref oCmd24, 24, 168); oCmd24.ID = "cmdAHsr3"; oCmd24.Text = "< Remove Field";
			SetBaseAttr(ref oCmd25, 94, 175 + iAdditionWidth, 1380); SetHW(ref oCmd25, 24, 168); oCmd25.ID = "cmdAHsr4"; oCmd25.Text = "<< Remove All Fields";
			SetBaseAttr(ref oCmd26, 136, 175 + iAdditionWidth, 1390); SetHW(ref oCmd26, 24, 168); oCmd26.ID = "cmdAHsr5"; oCmd26.Text = "Move Field Up";
			SetBaseAttr(ref oCmd27, 162, 175 + iAdditionWidth, 1400); SetHW(ref oCmd27, 24, 168); oCmd27.ID = "cmdAHsr6"; oCmd27.Text = "Move Field Top";
			SetBaseAttr(ref oCmd28, 188, 175 + iAdditionWidth, 1410); SetHW(ref oCmd28, 24, 168); oCmd28.ID = "cmdAHsr7"; oCmd28.Text = "Move Field Down";
			SetBaseAttr(ref oCmd29, 214, 175 + iAdditionWidth, 1420); SetHW(ref oCmd29, 24, 168); oCmd29.ID = "cmdAHsr8"; oCmd29.Text = "Move Field Bottom";
			// Ascending and Descending sit below the move buttons with a 16-unit larger gap (256
			// after 214 + 24 + 2 = 240). Both share z-index 1425.
			SetBaseAttr(ref oCmd30, 256, 175 + iAdditionWidth, 1425); SetHW(ref oCmd30, 24, 168); oCmd30.ID = "cmdAHsr9"; oCmd30.Text = "Ascending";
			SetBaseAttr(ref oCmd31, 282, 175 + iAdditionWidth, 1425); SetHW(ref oCmd31, 24, 168); oCmd31.ID = "cmdAHsr10"; oCmd31.Text = "Descending";
			SetBaseAttr(ref oLbl7, 0, 352 + iAdditionWidth, 1430); oLbl7.ID = "lblAHsr2"; oLbl7.Text = "Selected Fields:";
			SetBaseAttr(ref oLst6, 16, 352 + iAdditionWidth, 1430); SetHW(ref oLst6, 304, 168 + iAdditionWidth); oLst6.ID = "lstAHsr2"; oLst6.Rows = 7; oLst6.Attributes.Add("onDblClick", "document.getElementById('" + this.ClientID + "_cmdAHsr3').click();");

			// The ten sort buttons map one-to-one onto cmdSrt1_Click through cmdSrt10_Click, in
			// the same order as their IDs.
			oCmd22.Click	+= new EventHandler(cmdSrt1_Click);
			oCmd23.Click	+= new EventHandler(cmdSrt2_Click);
			oCmd24.Click	+= new EventHandler(cmdSrt3_Click);
			oCmd25.Click	+= new EventHandler(cmdSrt4_Click);
			oCmd26.Click	+= new EventHandler(cmdSrt5_Click);
			oCmd27.Click	+= new EventHandler(cmdSrt6_Click);
			oCmd28.Click	+= new EventHandler(cmdSrt7_Click);
			oCmd29.Click	+= new EventHandler(cmdSrt8_Click);
			oCmd30.Click	+= new EventHandler(cmdSrt9_Click);
			oCmd31.Click	+= new EventHandler(cmdSrt10_Click);

			// The sort panel starts hidden like the filter panel. Only the first panel's
			// visibility decides what is seen on first render.
			SetBaseAttr(ref oPnl3, 0, 0, 920); SetHW(ref oPnl3, 354, 528 + iAdditionWidth); oPnl3.ID = "pnlAH3"; oPnl3.Attributes["runat"] = "server"; oPnl3.Controls.Add(oLbl6); oPnl3.Controls.Add(oLst5); oPnl3.Controls.Add(oCmd22); oPnl3.Controls.Add(oCmd23); oPnl3.Controls.Add(oCmd24); oPnl3.Controls.Add(oCmd25); oPnl3.Controls.Add(oCmd26); oPnl3.Controls.Add(oCmd27); oPnl3.Controls.Add(oCmd28); oPnl3.Controls.Add(oCmd29); oPnl3.Controls.Add(oCmd30); oPnl3.Controls.Add(oCmd31); oPnl3.Controls.Add(oLbl7); oPnl3.Controls.Add(oLst6); oPnl3.Visible = false;

			// ColSpan 2 lets the panel cell span both cells of the navigation row below. Its width
			// of 530 plus the extra width leaves 2 units beyond each panel's 528.
			oTblC1.ColSpan=2; oTblC1.Height = "354px"; oTblC1.Width = (530 + iAdditionWidth).ToString() + "px"; oTblC1.Controls.Add(oPnl1); oTblC1.Controls.Add(oPnl2); oTblC1.Controls.Add(oPnl3); oTblC1.Visible = true;
			oTblR1.Cells.Add(oTblC1); oTblR1.Visible = true;

			// The SQL text box is recreated empty here. Any statement it shows after a postback
			// comes from restored state or from later handler code.
			SetHW(ref oSQL1, 48, 515 + iAdditionWidth); oSQL1.ID = "txtSQL1"; oSQL1.Text = ""; oSQL1.Font.Name = "Tahoma"; oSQL1.Style["FONT"] = "Tahoma"; oSQL1.Font.Size = (FontUnit)(new FontUnit("11px")); oSQL1.Style["FONT-SIZE"] = "11px"; oSQL1.TextMode = TextBoxMode.MultiLine; oSQL1.Visible = true;
			oLiteral = new LiteralControl("<span style=\"font-family:Tahoma;font-size:11px;\">Current SQL Statement:</span><br>");
			oTblC2.ColSpan=2; oTblC2.Height = "50px"; oTblC2.Width  = (530 + iAdditionWidth).ToString() + "px"; oTblC2.Controls.Add(oLiteral); oTblC2.Controls.Add(oSQL1); oTblC2.Visible = true;
			// The whole SQL row, including its caption literal, is rendered only when bShowSQL is
			// true.
			oTblR2.Cells.Add(oTblC2); oTblR2.Visible = bShowSQL;

			oNavLable1.ID = "lblNav1"; oNavLable1.Text = "Select Fields:"; oNavLable1.Font.Name = "Tahoma"; oNavLable1.Style["FONT"] = "Tahoma"; oNavLable1.Font.Size = (FontUnit)(new FontUnit("11px")); oNavLable1.Style["FONT-SIZE"] = "11px"; oNavLable1.Font.Bold = true; oNavLable1.Visible = true;
			// The markup label starts hidden and carries its own colours in the HTML, in addition
			// to ForeColor.
			oBeta1.ID = "lblBeta1"; oBeta1.Text = @"<span style=""font-size: 25px; font-weight: 700""><font color=""#FF0000"">BETA</font><font color=""#FFFF00"">BETA</font></span>"; oBeta1.Font.Name = "Tahoma"; oBeta1.Style["FONT"] = "Tahoma"; oBeta1.Font.Size = (FontUnit)(new FontUnit("25px")); oBeta1.Style["FONT-SIZE"] = "25px"; oBeta1.Font.Bold = true; oBeta1.ForeColor = Color.Red; oBeta1.Visible = false;
			oTblC3.Align="left"; oTblC3.Width = "300px"; oTblC3.Controls.Add(oNavLable1); oTblC3.Controls.Add(oBeta1); oTblC3.Visible = true;

			// The onClick script returns the result of confirm, so choosing Cancel in the dialog
			// stops the submit and cmdCncl_Click never runs. The resource text is inserted as-is
			// into a single-quoted script string.
			SetHW(ref oCncl, 24, 70); oCncl.ID = "cmdCncl"; oCncl.Text = "Cancel"; oCncl.Font.Name = "Tahoma"; oCncl.Style["FONT"] = "Tahoma"; oCncl.Font.Size = (FontUnit)(new FontUnit("11px")); oCncl.Style["FONT-SIZE"] = "11px"; oCncl.Visible = bShowCancel; oCncl.Enabled = true; oCncl.Attributes.Add("onClick", string.Format("return confirm('{0}');", AssemblyResourceManager.GetString("ConfirmCancelMessage", CultureInfo)));
			// Back and Next both start disabled, so the navigation handlers or later code must
			// enable them before a user can move between panels.
			SetHW(ref oNav1, 24, 70); oNav1.ID = "cmdNav1"; oNav1.Text = "Back"; oNav1.Font.Name = "Tahoma"; oNav1.Style["FONT"] = "Tahoma"; oNav1.Font.Size = (FontUnit)(new FontUnit("11px")); oNav1.Style["FONT-SIZE"] = "11px"; oNav1.Visible = true; oNav1.Enabled = false;
			SetHW(ref oNav2, 24, 70); oNav2.ID = "cmdNav2"; oNav2.Text = "Next"; oNav2.Font.Name = "Tahoma"; oNav2.Style["FONT"] = "Tahoma"; oNav2.Font.Size = (FontUnit)(new FontUnit("11px")); oNav2.Style["FONT-SIZE"] = "11px"; oNav2.Visible = true; oNav2.Enabled = false;

			oCncl.Click	+= new EventHandler(cmdCncl_Click);
			oNav1.Click	+= new EventHandler(cmdNav1_Click);
			oNav2.Click	+= new EventHandler(cmdNav2_Click);

			// The right-hand cell grows with the extra width while the left cell stays at 300,
			// keeping the buttons right-aligned as the table widens.
			oTblC4.Align="right"; oTblC4.Width = (210 + iAdditionWidth).ToString() + "px"; oTblC4.Controls.Add(oCncl); oTblC4.Controls.Add(oNav1); oTblC4.Controls.Add(oNav2); oTblC4.Visible = true;
			oTblR3.Cells.Add(oTblC3); oTblR3.Cells.Add(oTblC4); oTblR3.Visible = true;

			// Rows are added in display order: panels, SQL, navigation.
			oTbl.Rows.Add(oTblR1); oTbl.Rows.Add(oTblR2); oTbl.Rows.Add(oTblR3); oTbl.Visible=true;
			// The table is the only direct child, and it is always added after the earlier
			// Controls.Clear. Without that Clear, a second call would add a duplicate table with
			// the same IDs.
			this.Controls.Add(oTbl);

		}

		#endregion

		#region	Private Function: SetBaseAttr / SetHW for typed controls

		/// <summary>
		/// C# only lets a ref argument bind to a variable of exactly the parameter's type. Without
		/// this overload, a Label or Button field could not be passed by ref to the WebControl
		/// version.
		/// </summary>
		private void SetBaseAttr<T>(ref T oCtl, long lTop, long lLeft, long lZIndex) where T : WebControl
		{
			// The control is copied into a WebControl local so it can be passed by ref to the
			// overload that takes a WebControl.
			WebControl oBase = oCtl;
			SetBaseAttr(ref oBase, lTop, lLeft, lZIndex);
			// Casting back stores whatever the callee left in the local. If the callee replaced
			// the control with a different WebControl type, this cast would throw
			// InvalidCastException.
			oCtl = (T) oBase;
		}

		/// <summary>
		/// Works like the generic SetBaseAttr above. It routes a typed field through a WebControl
		/// local so height and width can be applied by ref and the result cast back.
		/// </summary>
		private void SetHW<T>(ref T oCtl, long lHeight, long lWidth) where T : WebControl
		{
			WebControl oBase = oCtl;
			SetHW(ref oBase, lHeight, lWidth);
			oCtl = (T) oBase;
		}

		#endregion

	}

}
