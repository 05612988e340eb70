/*
 * A partial web control class that lets callers reorder selected fields, toggle field visibility
 * and set extra width, and that fills in localized captions before rendering. Field settings live
 * as key strings in the aFlds list, read and rewritten through GetKeyVal and SetKeyVal and
 * persisted in ViewState. SetField calls change only those keys, so UpdateFieldChanges must be
 * called afterwards to rebuild the lists, and it only works once data is bound.
 */
namespace Aspose.AdHoc
{
	using System;
	using System.Data;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;


	public partial class AdHoc : System.Web.UI.WebControls.WebControl, INamingContainer
	{
		//Sets the ordinal position of a field in the selected list
		public void SetFieldOrdinal(string sFieldName, int nOrdinal)
		{
			// Loads the field list and other state before aFlds is read, so the shifts below work
			// on the current keys.
			this.LoadVars();

			int i, nOldOrd, j;
			string sKey, sCurField;
			bool bUp = false;

			// An ordinal equal to aFlds.Count still passes this check, so the upper bound is one
			// past the last index.
			if (nOrdinal <= this.aFlds.Count && nOrdinal >= 0)
			{
				sKey = this.GetKey(sFieldName, false);
				// An empty key is how GetKey reports that no field of that name exists.
				if (sKey == "")
					throw (new Exception("SetFieldOrdinal: " + AssemblyResourceManager.GetString("Field_not_found", this.CultureInfo)
						+ " ("+ sFieldName + ")."));
				nOldOrd = (int) this.GetKeyVal(sKey, KeyValType.ORD);
				// Returning here also skips the sort and the ViewState save at the end.
				if (nOldOrd == nOrdinal)
				{
					//if same then do nothing
					return ;
				}
				else if (nOrdinal > nOldOrd)
					bUp = true;
				// Shifts the other fields to close the gap. For example, with ordinals 0 to 3,
				// moving the field at 1 to 3 turns 2 and 3 into 1 and 2, while moving the field at
				// 3 to 1 turns 1 and 2 into 2 and 3.
				for (i = 0; i <= (this.aFlds.Count - 1); i++)
				{
					sKey = (string) this.aFlds[i];
					sCurField = (string) this.GetKeyVal(sKey, KeyValType.FIELD_NAME);
					j = (int) this.GetKeyVal(sKey, KeyValType.ORD);
					// Field names are compared without regard to case, so "Name" and "NAME" count
					// as the same field.
					if (sCurField.ToUpper() == sFieldName.ToUpper()) //----------< Field
						sKey = this.SetKeyVal(sKey, KeyValType.ORD, nOrdinal);
					else if (j > nOldOrd && j <= nOrdinal && bUp)
						sKey = this.SetKeyVal(sKey, KeyValType.ORD, (j - 1));
					else if (j > nOrdinal && bUp)
						sKey = this.SetKeyVal(sKey, KeyValType.ORD, j);
					else if (j >= nOrdinal && j < nOldOrd && !bUp)
						sKey = this.SetKeyVal(sKey, KeyValType.ORD, (j + 1));
					// SetKeyVal returns a new key string, so the rewritten key has to be stored
					// back into the list.
					this.aFlds[i] = sKey;
				}
			}
			else
				throw (new Exception("SetFieldOrdinal: Invalid ordinal position."));

			// Reorders the stored keys by their string value before the list is written back to
			// ViewState.
			this.aFlds.Sort();
			this.ViewState[this.ID + "_Flds"] = this.aFlds;
		}
		//Sets the visible property of a field whether it's 
		//appearing in the selected fields list or not
		public void SetFieldVisibility(string sFieldName, bool bVisible)
		{
			// The new key only replaces the stored entry through UpdateKey; the lists on screen
			// change after UpdateFieldChanges.
			string sKey = this.GetKey(sFieldName);
			sKey = this.SetKeyVal(sKey, KeyValType.VISIBLE, bVisible);
			this.UpdateKey(sFieldName, sKey);
		}
		//Once you've made your SetField calls, 
		//call this method to update the view.
		public void UpdateFieldChanges()
		{
			this.LoadVars();
			if(this.bDataBound)
			{
				// Empties the three lists first so that LoadFields rebuilds them from the changed
				// keys without leaving old entries behind.
				this.oLst2.Items.Clear();
				this.oLst4.Items.Clear();
				this.oLst6.Items.Clear();
				this.LoadFields();
			}
			else
				throw (new Exception("UpdateFieldChanges: Fields can not be updated until the data has been bound to the control."));
		}

		//Updates a field key in the array
		private void UpdateKey(string sField, string sKey)
		{
			// Does nothing if the field list is null or no field matches.
			this.LoadVars();
			if (this.aFlds != null)
			{
				int i;
				string sCurField;

				for (i = 0; i <= (this.aFlds.Count - 1); i++)
				{
					sCurField = (string) this.GetKeyVal((string) this.aFlds[i], KeyValType.FIELD_NAME);
                    // Matches names without regard to case or surrounding spaces, and the break
                    // means only the first match is replaced.
                    if (sCurField.ToUpper().Trim() == sField.ToUpper().Trim())
					{
						this.aFlds[i] = sKey;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Stores the extra width to add to the control. A negative value is clamped to 0, so
		/// SetXExpand(-5) stores 0.
		/// </summary>
		public void SetXExpand(int iAddWidth)
		{
			if (iAddWidth <0)
				iAdditionWidth = 0;
			else
				iAdditionWidth = iAddWidth;

			// Kept in ViewState under the control ID plus "_Addition" so the width survives
			// postbacks.
			this.ViewState[this.ID + "_Addition"] = this.iAdditionWidth;

			// If the child controls already exist, they are rebuilt so the new width applies on
			// this request.
			if (this.ChildControlsCreated) CreateChildControls();
		}

		protected void OnPreRender(object sender, EventArgs e)
		{
			// Load the localized strings

			if (License.IsEval())
			{
				// In evaluation mode the license command and the notice label are shown; otherwise
				// both are hidden.
				this.oLicenseCmd.Visible = true;
				this.oBeta1.Visible = true;
			}
			else
			{
				this.oLicenseCmd.Visible = false;
				this.oBeta1.Visible = false;
			}

			// Captions come from the resource strings for the control's CultureInfo and are set on
			// every request, so a culture change shows up on the next render.
			oLbl4.Text = AssemblyResourceManager.GetString("AND", this.CultureInfo);

			oLbl1.Text = AssemblyResourceManager.GetString("Available_Fields", this.CultureInfo);
			oCmd1.Text = AssemblyResourceManager.GetString("Add_Field", this.CultureInfo);
			oCmd2.Text = AssemblyResourceManager.GetString("Add_All_Fields", this.CultureInfo);
			oCmd3.Text = AssemblyResourceManager.GetString("Remove_Field", this.CultureInfo);
			oCmd4.Text = AssemblyResourceManager.GetString("Remove_All_Fields", this.CultureInfo);
			oCmd5.Text = AssemblyResourceManager.GetString("Move_Field_Up", this.CultureInfo);
			oCmd6.Text = AssemblyResourceManager.GetString("Move_Field_Top", this.CultureInfo);
			oCmd7.Text = AssemblyResourceManager.GetString("Move_Field_Down", this.CultureInfo);
			oCmd8.Text = AssemblyResourceManager.GetString("Move_Field_Bottom", this.CultureInfo);
			oLbl2.Text = AssemblyResourceManager.GetString("Selected_Fields", this.CultureInfo);

			oLbl3.Text = AssemblyResourceManager.GetString("Available_Fields", this.CultureInfo);
			oCmd9.Text = AssemblyResourceManager.GetString("Is_equal_to", this.CultureInfo) + "...";
			oCmd10.Text = AssemblyResourceManager.GetString("Is_not_equal_to", this.CultureInfo) + "...";
			oCmd11.Text = AssemblyResourceManager.GetString("Is_like", this.CultureInfo) + "...";
			oCmd12.Text = AssemblyResourceManager.GetString("Is_not_like", this.CultureInfo) + "...";
			oCmdIsNull.Text = AssemblyResourceManager.GetString("Is_null", this.CultureInfo) + "...";
			oCmdIsNotNull.Text = AssemblyResourceManager.GetString("Is_not_null", this.CultureInfo) + "...";
			oCmd13.Text = AssemblyResourceManager.GetString("Is_less_than", this.CultureInfo) + "...";
			oCmd14.Text = AssemblyResourceManager.GetString("Is_less_than_or_equal_to", this.CultureInfo) + "...";
			oCmd15.Text = AssemblyResourceManager.GetString("Is_greater_than", this.CultureInfo) + "...";
			oCmd16.Text = AssemblyResourceManager.GetString("Is_greater_than_or_equal_to", this.CultureInfo) + "...";
			oCmd17.Text = AssemblyResourceManager.GetString("Is_in_between", this.CultureInfo) + "...";
			oCmd18.Text = AssemblyResourceManager.GetString("Is_not_in_between", this.CultureInfo) + "...";

			oOpt1.Items[0].Text = AssemblyResourceManager.GetString("The_Value(s)", this.CultureInfo);
			oOpt1.Items[1].Text = AssemblyResourceManager.GetString("Another_Field", this.CultureInfo);
			oOptOrAnd.Items[0].Text = AssemblyResourceManager.GetString("AND_Rule", this.CultureInfo);
			oOptOrAnd.Items[1].Text = AssemblyResourceManager.GetString("OR_Rule", this.CultureInfo);
			
			// The filter label is translated only while it still starts with the default English
			// text, so a label rewritten elsewhere keeps its text.
			if (this.oLbl5.Text.StartsWith("&nbsp;Filter where"))
				this.oLbl5.Text = "&nbsp;" + AssemblyResourceManager.GetString("Filter_where", this.CultureInfo) + " ...";
			this.oCmd19.Text = AssemblyResourceManager.GetString("Add_Rule", this.CultureInfo);
			this.oCmd20.Text = AssemblyResourceManager.GetString("Clear/Restart", this.CultureInfo);
			this.oCmd21.Text = AssemblyResourceManager.GetString("Delete_Rule", this.CultureInfo);

			this.oLbl6.Text = AssemblyResourceManager.GetString("Available_Fields", this.CultureInfo);
			this.oCmd22.Text = AssemblyResourceManager.GetString("Add_Field", this.CultureInfo);
			this.oCmd23.Text = AssemblyResourceManager.GetString("Add_All_Fields", this.CultureInfo);
			this.oCmd24.Text = AssemblyResourceManager.GetString("Remove_Field", this.CultureInfo);
			this.oCmd25.Text = AssemblyResourceManager.GetString("Remove_All_Fields", this.CultureInfo);
			this.oCmd26.Text = AssemblyResourceManager.GetString("Move_Field_Up", this.CultureInfo);
			this.oCmd27.Text = AssemblyResourceManager.GetString("Move_Field_Top", this.CultureInfo);
			this.oCmd28.Text = AssemblyResourceManager.GetString("Move_Field_Down", this.CultureInfo);
			this.oCmd29.Text = AssemblyResourceManager.GetString("Move_Field_Bottom", this.CultureInfo);
			this.oCmd30.Text = AssemblyResourceManager.GetString("Ascending", this.CultureInfo);
			this.oCmd31.Text = AssemblyResourceManager.GetString("Descending", this.CultureInfo);
			this.oLbl7.Text = AssemblyResourceManager.GetString("Selected_Fields", this.CultureInfo);

			this.oNavLable1.Text = AssemblyResourceManager.GetString("Select_Fields", this.CultureInfo);
			this.oLiteral.Text	= "<span style=\"font-family:Tahoma;font-size:11px;\">" 
				+ AssemblyResourceManager.GetString("Current_SQL_Statement", this.CultureInfo) + ":</span><br>";

			this.oCncl.Text = AssemblyResourceManager.GetString("Cancel", this.CultureInfo);
			// The Next/Finish button is translated only when its text still starts with the
			// English word, so the text it already carries picks which resource string is used.
			if (this.oNav2.Text.StartsWith("Next"))
				this.oNav2.Text = AssemblyResourceManager.GetString("Next", this.CultureInfo);
			else if (this.oNav2.Text.StartsWith("Finish"))
				this.oNav2.Text = AssemblyResourceManager.GetString("Finish", this.CultureInfo);
			// Back is replaced only on an exact match with the English text.
			if (this.oNav1.Text == "Back")
				this.oNav1.Text = AssemblyResourceManager.GetString("Back", this.CultureInfo);
		}
	}
}
