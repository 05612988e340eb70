using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace Aspose.AdHoc
{
	[ToolboxBitmapAttribute(typeof(Aspose.AdHoc.AdHoc), "ToolBoxPic.bmp"), DefaultEvent("Finish")]
	public partial class AdHoc : System.Web.UI.WebControls.WebControl, INamingContainer
	{

		#region " ------------------------------ "
		#region " EVENT DECLARATIONS "
		#region " Event: Finish "
		public event FinishEventHandler Finish;
		#endregion
		#region " Event: Cancel "
		public event CanceledEventHandler Canceled;
		#endregion
		#region " Event: PageChanged "
		public event PageChangedEventHandler PageChanged;
		#endregion
		#region " Event: SelectableItemBound "
		public event SelectableItemBoundEventHandler SelectableItemBound;
		#endregion
		#region " Event: ValueRequest "
		/// <summary>
		/// Raised when we require possible value.
		/// </summary>
		public event ValueRequestEventHandler ValueRequest;
		#endregion
		#endregion

		#region " Method: New "
		/// <summary>
		/// To initialize the variables.
		/// </summary>
		public AdHoc() : base()
		{
			// Both handlers are attached in the constructor, so they are in place before the page
			// raises Load or PreRender.
			this.PreRender += new EventHandler(this.OnPreRender);
			this.Load += AdHoc_Load;

			// The cached filter strings start empty rather than null. A read before any filter is
			// built then yields an empty string.
			sFltDVWhr = "";
			sFltHRWhr = "";
			sFltOrd = "";
			sFltSel = "";
			sFltSQL = "";
			sFltWhr = "";
			// The neutral "en" culture is the default until the CultureInfo setter assigns another
			// one.
			_culture = new System.Globalization.CultureInfo("en");
			bAdvStrOpr = false;
			bDisData = false;
			bDataBound = false;
			bDynFlt = true;
			bShowCancel = false;
			bShowRuleOperators = true;
			bShowCnt = true;
			bShowOrd = true;
			bShowSel = true;
			bShowSQL = false;
			bShowWhr = true;
			bVarLoad = false;
			// The date and string delimiters both default to a single quote. The escape for the
			// string delimiter defaults to two quotes.
			cDtDlm = '\'';
			cStrDlm = '\'';
			cStrDlmEsc = "'" + "'";
			bEnbleStrDlmEsc = false;
			cFldDlm1 = '[';
			cFldDlm2 = ']';
			cWildCard = '%';
			// sFldDlm holds both field delimiter characters as one string. With the defaults this
			// is "[]".
			sFldDlm = String.Concat(cFldDlm1, cFldDlm2);
			sTblName = "Temp";
			// A threshold of zero is the default for SelectableThreshold.
			threshold = 0;
			iAdditionWidth = 0;

		}
		#endregion


		#region " Culture "

		// Culture information.
		private System.Globalization.CultureInfo _culture;

		/// <summary>
		/// Gets or sets the culture.
		/// </summary>
		public System.Globalization.CultureInfo CultureInfo
		{
			get
			{
				EnsureChildControls();
				return _culture;
			}
			set
			{
				_culture = value;
				// The culture is also kept in ViewState under a key prefixed by the control ID.
				// This keeps two instances on one page from sharing the entry.
				ViewState[this.ID + "_culture"] = value;
			}
		}
		#endregion

		#region "CurrentPage"

		/// <summary>
		/// Returns the current page of the control
		/// </summary>
		[Description("Returns the current page of the control"), Browsable(false)]
		public int CurrentPage
		{
			get
			{
				EnsureChildControls();
				// LoadVars runs before the read, so nCurPage reflects the stored state rather than
				// the constructor's default.
				LoadVars();
				return nCurPage;
			}
			set
			{
				EnsureChildControls();
				SetCurrentPage(value);
			}
		}

		#endregion

		#region " DataSource "

		/// <summary>
		/// Returns or sets the datasource of the control
		/// </summary>
		[Bindable(true), Category("Data"), Description("A DataTable that represents the database object which the AhHoc SQL statement is to be built for.")]
		public DataTable DataSource
		{
			get
			{
				EnsureChildControls();
				return dtSrc;
			}
			set
			{
				EnsureChildControls();
				dtSrc = value;
				// The source table is kept in Session, not ViewState, so it survives postbacks
				// without being sent to the browser. The key is prefixed by the control ID, so
				// each instance keeps its own table.
				Page.Session[this.ID + "_dtSrc"] = dtSrc;
			}
		}
		#endregion
	
		#region " AdvancedStringOperands "

		/// <summary>
		/// Set of advanced operands for strings.
		/// </summary>
		[Category("Behavior"), Description("Determines if the advanced operands should be available for strings.")]
		public bool AdvancedStringOperands
		{
			get
			{
				EnsureChildControls();
				return bAdvStrOpr;
			}
			set
			{
				EnsureChildControls();
				bAdvStrOpr = value;
				ViewState[this.ID + "_AdvStrOpr"] = bAdvStrOpr;
				UpdateSQLWindow();
			}
		}
		#endregion
		#region " DisconnectedData "

		/// <summary>
		/// Use disconnected data.
		/// </summary>
		[Category("Behavior"), Description("Determines if a disconnected data source will be used.")]
		public bool DisconnectedData
		{
			get
			{
				EnsureChildControls();
				return bDisData;
			}
			set
			{
				EnsureChildControls();
				bDisData = value;
				ViewState[this.ID + "_DisData"] = bDisData;
				// A disconnected source turns the match count off and hides its label. Counting
				// needs the source, and ShowWhereCount refuses to turn the count back on while
				// this flag is set.
				if (bDisData)
				{
					bShowCnt = false;
					ViewState[this.ID + "_ShowCnt"] = false;
					oCnt1.Visible = false;
				}
			}
		}
		#endregion
		#region " DynamicWhereCompiling "
		/// <summary>
		/// Use Dynamic Where Statement.
		/// </summary>
		[Category("Behavior"), Description("Determines if the where statement is dynamically compiled and used when showing available field values.")]
		public bool DynamicWhereCompiling
		{
			get
			{
				EnsureChildControls();
				return bDynFlt;
			}
			set
			{
				EnsureChildControls();
				bDynFlt = value;
				ViewState[this.ID + "_DynFlt"] = bDynFlt;
				// The rule text is rebuilt because dynamic compiling changes how the where
				// statement is used to offer field values.
				BuildWhrRule(true);
				UpdateSQLWindow();
			}
		}
		#endregion

		#region " Filtered"

		/// <summary>
		/// Sql statement based on the current Ad Hoc settings
		/// </summary>
		[Description("A SQL statement based on the current Ad-Hoc filter..."), Browsable(false)]
		public string FilteredSQL
		{
			get
			{
				EnsureChildControls();
				// Each read rebuilds the statement from the current rules. The field only caches
				// the last result.
				sFltSQL = BuildSQL();
				return sFltSQL;
			}
		}

		/// <summary>
		/// Count of records matching the filter
		/// </summary>
		[Description("A count of the records that match the current criteria..."), Browsable(false)]
		public long FilteredCount
		{
			get
			{
				EnsureChildControls();
				// The count is recomputed on every read, so repeated reads repeat the work.
				return GetWhereMatchCount();
			}
		}

		/// <summary>
		/// Return a dataview based on the settings
		/// </summary>
		[Description("A DataView based on the current Ad-Hoc filter..."), Browsable(false)]
		public DataView FilteredDataView
		{
			get
			{
				EnsureChildControls();
				// The argument selects which result LoadExportData fills: 1 for the DataView, 2
				// for the DataTable, 3 for the DataSet.
				LoadExportData(1);
				return dvFlt;
			}
		}

		/// <summary>
		/// Return a datatable based on the settings
		/// </summary>
		[Description("A DataTable based on the current Ad-Hoc filter..."), Browsable(false)]
		public DataTable FilteredDataTable
		{
			get
			{
				EnsureChildControls();
				LoadExportData(2);
				return dtFlt;
			}
		}

		/// <summary>
		/// Return the dataset based on the settings
		/// </summary>
		[Description("A DataSet based on the current Ad-Hoc filter..."), Browsable(false)]
		public DataSet FilteredDataSet
		{
			get
			{
				EnsureChildControls();
				LoadExportData(3);
				return dsFlt;
			}
		}

		/// <summary>
		/// RowFilter statement based on the current settings
		/// </summary>
		[Description("The DataView RowFilter statement based on the current Ad-Hoc filter..."), Browsable(false)]
		public string FilteredDataViewRowFilterStatement
		{
			get
			{
				EnsureChildControls();
				LoadVars();
				// The first flag requests DataView RowFilter syntax instead of SQL. The second
				// flag, set in the human-readable variant, requests descriptive text instead.
				sFltDVWhr = CvtWhrRulesToWhrStr(true, false);
				return sFltDVWhr;
			}
		}

		/// <summary>
		/// Human readable where statement based on the current settings
		/// </summary>
		[Description("The Human Readable statement based on the current Ad-Hoc filter..."), Browsable(false)]
		public string FilteredHumanReadableWhereStatement
		{
			get
			{
				EnsureChildControls();
				LoadVars();
				sFltHRWhr = CvtWhrRulesToWhrStr(false, true);
				return sFltHRWhr;
			}
		}

		/// <summary>
		/// Where statement based on the current settings
		/// </summary>
		[Description("The where statement based on the current Ad-Hoc filter..."), Browsable(false)]
		public string FilteredWhereStatement
		{
			get
			{
				EnsureChildControls();
				sFltWhr = CvtWhrRulesToWhrStr(false, false);
				return sFltWhr;
			}
		}

		/// <summary>
		/// Order by statement based on the current settings
		/// </summary>
		[Description("The order by items based on the current Ad-Hoc filter..."), Browsable(false)]
		public string FilteredOrderStatement
		{
			get
			{
				EnsureChildControls();
				sFltOrd = BuildOrd();
				return sFltOrd;
			}
		}

		/// <summary>
		/// Select statement based on the current settings
		/// </summary>
		[Description("The select items based on the current Ad-Hoc filter..."), Browsable(false)]
		public string FilteredSelectStatement
		{
			get
			{
				EnsureChildControls();
				sFltSel = BuildSel();
				return sFltSel;
			}
		}
		#endregion

		#region " DateDelimiter "

		/// <summary>
		/// Sets the delimiter for the date.
		/// </summary>
		/// <remarks>
		/// The default date delimiter is ' for SQL Server. This changes for 
		/// other databases.
		/// </remarks>
		[Category("Behavior"), Description("Determines the date delimiter character for the SQL statement."), DefaultValue("'"), Bindable(true)]
		public char DateDelimiter
		{
			get
			{
				EnsureChildControls();
				return cDtDlm;
			}
			set
			{
				EnsureChildControls();
				cDtDlm = value;
				ViewState[this.ID + "_DtDlm"] = cDtDlm;
				// Rule text in oLst4 embeds the delimiters. It is cleared and rebuilt so no rule
				// keeps the old character.
				oLst4.Items.Clear();
				BuildWhrRule(true);
				UpdateSQLWindow();
			}
		}
		#endregion
		#region " FieldDelimiter "

		/// <summary>
		/// Delimiter for fields.
		/// </summary>
		/// <remarks>
		/// The default Field Delimiter is [] for SQL Server.  This changes 
		/// for other databases.
		/// </remarks>
		[Category("Behavior"), Description("Determines the field delimiter character(s) for the SQL statement."), DefaultValue("[]"), Bindable(true)]
		public string FieldDelimiter
		{
			get
			{
				EnsureChildControls();
				// The getter reads the ViewState entry, not sFldDlm. It reflects only a value
				// assigned through the setter on this or an earlier request.
				return Conversions.ToString(ViewState[this.ID + "_FldDlm"]);
			}
			set
			{
				EnsureChildControls();
				sFldDlm = value;
				ViewState[this.ID + "_FldDlm"] = sFldDlm;
				oLst4.Items.Clear();
				BuildWhrRule(true);
				UpdateSQLWindow();
			}
		}
		#endregion

		#region " Show... "

		#region " ShowCancelButton "

		/// <summary>
		/// Determines if the cancel button is to be shown.
		/// </summary>
		[Bindable(true), Category("Appearance"), DefaultValue(false), Description("Determines if the cancel button is to be shown.")]
		public bool ShowCancelButton
		{
			get
			{
				EnsureChildControls();
				// The getter reads ViewState rather than bShowCancel, so it shows only what the
				// setter has stored.
				return Conversions.ToBoolean(ViewState[this.ID + "_ShowCancel"]);
			}
			set
			{
				EnsureChildControls();
				bShowCancel = value;
				ViewState[this.ID + "_ShowCancel"] = bShowCancel;
				oCncl.Visible = bShowCancel;
			}
		}
		#endregion
		#region " ShowRuleOperatorButtons "

		/// <summary>
		/// Determines if the Logical operator radio button is to be shown.
		/// </summary>
		[Bindable(true), Category("Appearance"), DefaultValue(false), Description("Determines wheter the rule operator radio button is to be shown.")]
		public bool ShowRuleOperatorButtons
		{
			get
			{
				EnsureChildControls();
				return ViewState[this.ID + "_ShowRuleOperators"] == null ? bShowRuleOperators : Conversions.ToBoolean(ViewState[this.ID + "_ShowRuleOperators"]);
			}
			set
			{
				EnsureChildControls();
				bShowRuleOperators = value;
				ViewState[this.ID + "_ShowRuleOperators"] = bShowRuleOperators;
				oOptOrAnd.Visible = bShowRuleOperators;
				// A ref argument must match the parameter type exactly. The list is therefore
				// passed through a WebControl variable and cast back afterwards.
				WebControl wtmp;
				// oOpt1 is laid out differently depending on whether the AND/OR choice beside it
				// is visible.
				if (bShowRuleOperators)
				{
					wtmp = oOpt1;
					SetBaseAttr(ref wtmp, 170, 170, 1230);
					oOpt1 = (RadioButtonList)wtmp;
				}
				else
				{
					wtmp = oOpt1;
					SetBaseAttr(ref wtmp, 170, 264, 1230);
					oOpt1 = (RadioButtonList)wtmp;
				}
			}
		}
		#endregion
		#region " ShowOrderByWindow "

		/// <summary>
		/// Determines if the Order By window is to be shown.
		/// </summary>
		[Category("Appearance"), Description("Determines if the Order By window is to be shown.")]
		public bool ShowOrderByWindow
		{
			get
			{
				EnsureChildControls();
				return bShowOrd;
			}
			set
			{
				EnsureChildControls();
				bShowOrd = value;
				ViewState[this.ID + "_ShowOrd"] = bShowOrd;
				// Showing or hiding a window changes which pages exist, so the paging is
				// recalculated.
				SetPaging();
				UpdateSQLWindow();
			}
		}
		#endregion
		#region " ShowSelectWindow "

		/// <summary>
		/// Determines if the Select window is to be shown.
		/// </summary>
		[Category("Appearance"), Description("Determines if the Select window is to be shown.")]
		public bool ShowSelectWindow
		{
			get
			{
				EnsureChildControls();
				return bShowSel;
			}
			set
			{
				EnsureChildControls();
				bShowSel = value;
				ViewState[this.ID + "_ShowSel"] = bShowSel;
				SetPaging();
				UpdateSQLWindow();
			}
		}
		#endregion
		#region " ShowSQLWindow "

		/// <summary>
		/// Determines if the SQL window is to be shown.
		/// </summary>
		[Bindable(true), Category("Appearance"), DefaultValue(false), Description("Determines if the SQL window is to be shown.")]
		public bool ShowSQLWindow
		{
			get
			{
				EnsureChildControls();
				return Conversions.ToBoolean(ViewState[this.ID + "_ShowSQL"]);
			}
			set
			{
				EnsureChildControls();
				bShowSQL = value;
				ViewState[this.ID + "_ShowSQL"] = bShowSQL;
				// oTblR2 is the table row holding the SQL text.
				oTblR2.Visible = bShowSQL;
				UpdateSQLWindow();
			}
		}
		#endregion
		#region " ShowWhereCount "

		/// <summary>
		/// Determines if the where count is to be shown.
		/// </summary>
		[Bindable(true), Category("Appearance"), Description("Determines if the where count is to be shown.  Can not be set to true if using a disconnected data source.")]
		public bool ShowWhereCount
		{
			get
			{
				EnsureChildControls();
				return ViewState[this.ID + "_ShowCnt"] == null ? bShowCnt : Conversions.ToBoolean(ViewState[this.ID + "_ShowCnt"]);
			}
			set
			{
				EnsureChildControls();
				// While the data is disconnected, the assignment is ignored entirely and the flag,
				// ViewState and label keep their values.
				if (!bDisData)
				{
					bShowCnt = value;
					ViewState[this.ID + "_ShowCnt"] = bShowCnt;
					oCnt1.Visible = bShowCnt;
					// The count is refreshed only during a request, not when the property is set
					// outside a live page such as in a designer.
					if (HttpContext.Current != null)
						UpdateWhrCount();
				}
			}
		}
		#endregion
		#region " ShowWhereWindow "

		/// <summary>
		/// Determines if the Where window is to be shown.
		/// </summary>
		[Category("Appearance"), Description("Determines if the Where window is to be shown.")]
		public bool ShowWhereWindow
		{
			get
			{
				EnsureChildControls();
				return bShowWhr;
			}
			set
			{
				EnsureChildControls();
				bShowWhr = value;
				ViewState[this.ID + "_ShowWhr"] = bShowWhr;
				SetPaging();
				UpdateSQLWindow();
			}
		}
		#endregion

		#endregion

		#region " StringDelimiterEscape "

		/// <summary>
		/// Sets the escapting characters for the delimiter for strings.
		/// </summary>
		/// <remarks>
		/// The default string delimiter escape is '' for SQL Server.  
		/// This changes for other databases.
		/// </remarks>
		[Bindable(true), Category("Behavior"), DefaultValue("''"), Description("Determines escapting characters for the string delimiter of the SQL statement.")]
		public string StringDelimiterEscape
		{
			get
			{
				EnsureChildControls();
				return Conversions.ToString(ViewState[this.ID + "_StrDlmEsc"]);
			}
			set
			{
				EnsureChildControls();
				cStrDlmEsc = value;
				ViewState[this.ID + "_StrDlmEsc"] = cStrDlmEsc;
				oLst4.Items.Clear();
				BuildWhrRule(true);
				UpdateSQLWindow();
			}
		}
		#endregion
		#region " StringDelimiter "

		/// <summary>
		/// Sets the delimiter for strings.
		/// </summary>
		/// <remarks>
		/// The default string delimiter is ' for SQL Server.  This changes for 
		/// other databases.
		/// </remarks>
		[Bindable(true), Category("Behavior"), DefaultValue("'"), Description("Determines the string delimiter character for the SQL statement.")]
		public char StringDelimiter
		{
			get
			{
				EnsureChildControls();
				return ViewState[this.ID + "_StrDlm"] == null ? cStrDlm : Conversions.ToChar(ViewState[this.ID + "_StrDlm"]);
			}
			set
			{
				EnsureChildControls();
				cStrDlm = value;
				ViewState[this.ID + "_StrDlm"] = cStrDlm;
				// Stored rules quote their values with this character, so they are rebuilt after
				// it changes.
				oLst4.Items.Clear();
				BuildWhrRule(true);
				UpdateSQLWindow();
			}
		}
		#endregion
		#region " Selectable Threshold "

		/// <summary>
		/// Returns or sets the selectable threshold of the control
		/// </summary>
		[Category("Data"), Description("Determines the threshold for dropdown list or text control to select where value "), DefaultValue(0)]
		public int SelectableThreshold
		{
			get
			{
				EnsureChildControls();
				return Conversions.ToInteger(ViewState[this.ID + "_threshold"]);
			}
			// This setter skips EnsureChildControls and does nothing beyond storing the value.
			set
			{
				threshold = value;
				ViewState[this.ID + "_threshold"] = value;
			}
		}
		#endregion
		#region " TableName "

		/// <summary>
		/// Sets the table name(s) for the SQL statement.
		/// </summary>
		/// <remarks>
		/// The default is Temp.
		/// </remarks>
		[Bindable(true), Category("Data"), Description("Determines the table names to be used in the SQL statement."), DefaultValue("Temp")]
		public string TableName
		{
			get
			{
				EnsureChildControls();
				return ViewState[this.ID + "_TblName"] == null ? sTblName : Conversions.ToString(ViewState[this.ID + "_TblName"]);
			}
			set
			{
				EnsureChildControls();
				sTblName = value;
				ViewState[this.ID + "_TblName"] = value;
				UpdateSQLWindow();
			}
		}
		#endregion
		#region " WildCard "

		/// <summary>
		/// Sets the wild card character in the like statement for SQL.
		/// </summary>
		/// <remarks>
		/// The default wild card character is % for SQL Server.  This changes 
		/// for other databases.
		/// </remarks>
		[Bindable(true), Category("Behavior"), DefaultValue("%"), Description("Determines the character for wild cards in the like clause for the SQL statement.")]
		public char WildCard
		{
			get
			{
				EnsureChildControls();
				return ViewState[this.ID + "_WildCard"] == null ? cWildCard : Conversions.ToChar(ViewState[this.ID + "_WildCard"]);
			}
			set
			{
				EnsureChildControls();
				cWildCard = value;
				ViewState[this.ID + "_WildCard"] = cWildCard;
				// The wildcard is written into stored LIKE rules, so those rules are rebuilt with
				// the new character.
				oLst4.Items.Clear();
				BuildWhrRule(true);
				UpdateSQLWindow();
			}
		}

		#endregion

		#region " Field Keys "

		/// <summary>
		/// Builds the sorted list of field keys from the data source.
		/// </summary>
		private void BuildFieldArray()
		{
			ArrayList aNames = new ArrayList();
			aFlds = new ArrayList();
			for (int i = 0; i <= dtSrc.Columns.Count - 1; i++)
				aNames.Add(dtSrc.Columns[i].ColumnName);
			// Names are sorted before the ordinals are assigned, so a field's ordinal is its
			// alphabetical position. Every field starts visible, with its display name equal to
			// its name.
			aNames.Sort();
			for (int i = 0; i <= aNames.Count - 1; i++)
			{
				string sFld = Conversions.ToString(aNames[i]);
				string sTyp = GetFieldType(sFld);
				string sKey = MakeKey(sFld, sFld, sTyp, i, true);
				aFlds.Add(sKey);
			}
			aNames = null;
			// The key list is stored in ViewState so later requests can rebuild aFlds without the
			// source table.
			ViewState[this.ID + "_Flds"] = aFlds;
		}

		/// <summary>
		/// Returns the key of a field by its name.
		/// </summary>
		private string GetKey(string sField)
		{
			return GetKey(sField, false);
		}

		/// <summary>
		/// Returns the key of a field by its display name.
		/// </summary>
		private string GetKeyByDisp(string sField)
		{
			return GetKey(sField, true);
		}

		/// <summary>
		/// Returns the key of a field by its name or display name.
		/// </summary>
		private string GetKey(string sField, bool bByDisp)
		{
			// LoadVars runs first so aFlds is restored from state on a postback before it is
			// searched.
			LoadVars();
			string sKey = null;
			if (aFlds != null)
			{
				for (int i = 0; i <= aFlds.Count - 1; i++)
				{
					string sName;
					if (bByDisp)
						sName = Conversions.ToString(GetKeyVal(Conversions.ToString(aFlds[i]), KeyValType.FIELD_DISP_NAME));
					else
						sName = Conversions.ToString(GetKeyVal(Conversions.ToString(aFlds[i]), KeyValType.FIELD_NAME));
					// Matching ignores case and surrounding spaces. The first match wins, and null
					// is returned when nothing matches or no key list exists.
					if (String.CompareOrdinal(sField.ToUpper().Trim(), sName.ToUpper().Trim()) == 0)
					{
						sKey = Conversions.ToString(aFlds[i]);
						break;
					}
				}
			}
			return sKey;
		}

		/// <summary>
		/// Returns one part of a field key.
		/// </summary>
		private object GetKeyVal(string sKey, KeyValType ValType)
		{
			object oVal = null;
			// A key has five '^'-separated parts: ordinal, name, display name, type and a visible
			// flag. For example, "005^Price^Price^Decimal^1". An unknown ValType returns null.
			string[] aParts = sKey.Split(new char[] { '^' });
			switch (ValType)
			{
				case KeyValType.ORD:
					oVal = aParts[0];
					break;
				case KeyValType.VISIBLE:
					oVal = aParts[4];
					break;
				case KeyValType.FIELD_NAME:
					oVal = aParts[1];
					break;
				case KeyValType.FIELD_DISP_NAME:
					oVal = aParts[2];
					break;
				case KeyValType.FIELD_TYPE:
					oVal = aParts[3];
					break;
			}
			return oVal;
		}

		/// <summary>
		/// Builds a field key from its parts.
		/// </summary>
		private string MakeKey(string sFldName, string sFldDispName, string sFldTyp, int nOrd, bool bVis = true)
		{
			// The ordinal is zero-padded to three digits so that keys sort as strings in ordinal
			// order. For example, 7 becomes "007", which sorts before "012". Ordinals of 1000 or
			// more would break this ordering.
			return nOrd.ToString().PadLeft(3, '0') + "^" + sFldName + "^" + sFldDispName + "^" + sFldTyp + "^" + (bVis ? "1" : "0");
		}

		/// <summary>
		/// Returns a field key with one part replaced.
		/// </summary>
		private string SetKeyVal(string sKey, KeyValType ValType, object Value)
		{
			string[] aParts = sKey.Split(new char[] { '^' });
			switch (ValType)
			{
				case KeyValType.ORD:
					// The ordinal is padded here as in MakeKey so that an updated key still sorts
					// correctly.
					aParts[0] = Conversions.ToString(Value).PadLeft(3, '0');
					break;
				case KeyValType.VISIBLE:
					// The visible flag is stored as "1" or "0", never as True or False text.
					aParts[4] = Conversions.ToBoolean(Value) ? "1" : "0";
					break;
				case KeyValType.FIELD_NAME:
					aParts[1] = Conversions.ToString(Value);
					break;
				case KeyValType.FIELD_DISP_NAME:
					aParts[2] = Conversions.ToString(Value);
					break;
				case KeyValType.FIELD_TYPE:
					aParts[3] = Conversions.ToString(Value);
					break;
			}
			// All five parts are always reassembled, so the result keeps the same layout as
			// MakeKey.
			return String.Concat(new string[] { aParts[0], "^", aParts[1], "^", aParts[2], "^", aParts[3], "^", aParts[4] });
		}

		/// <summary>
		/// Sets the display name of a field.
		/// </summary>
		public void SetFieldDisplayName(string sFieldName, string sDisplayName)
		{
			// The field is looked up by its real name, not its display name. The same name is
			// passed to UpdateKey so the entry can still be found after the display part changes.
			string sKey = GetKey(sFieldName);
			sKey = SetKeyVal(sKey, KeyValType.FIELD_DISP_NAME, sDisplayName);
			UpdateKey(sFieldName, sKey);
		}
		#endregion

		#region " PRIVATE VARIABLES AND DECLARATIONS "

		// Variables
		private DataTable dtSrc;
		private DataSet dsFlt;
		private DataTable dtFlt;
		private DataView dvFlt;
		private string sFltDVWhr;
		private string sFltHRWhr;
		private string sFltOrd;
		private string sFltSel;
		private string sFltSQL;
		private string sFltWhr;
		/// <summary>
		/// aFlds holds one key string per field in the format built by MakeKey.
		/// </summary>
		private ArrayList aFlds;
		private bool bAdvStrOpr;
		private bool bDisData;
		private bool bDataBound;
		private bool bDynFlt;
		private bool bShowCancel;
		private bool bShowRuleOperators;
		private bool bShowCnt;
		private bool bShowOrd;
		private bool bShowSel;
		private bool bShowSQL;
		private bool bShowWhr;
		private bool bVarLoad;
		private char cDtDlm;
		private char cStrDlm;
		private string cStrDlmEsc;
		private bool bEnbleStrDlmEsc;
		private char cFldDlm1;
		private char cFldDlm2;
		private char cWildCard;
		private int nCurPage;
		private string sFldDlm;
		private string sTblName;
		/// <summary>
		/// threshold is the value that decides between a dropdown list and a text box when entering
		/// a where value.
		/// </summary>
		private int threshold;
		// Controls
		private System.Web.UI.HtmlControls.HtmlTable oTbl;
		private System.Web.UI.HtmlControls.HtmlTableRow oTblR1;
		private System.Web.UI.HtmlControls.HtmlTableRow oTblR2;
		private System.Web.UI.HtmlControls.HtmlTableRow oTblR3;
		private System.Web.UI.HtmlControls.HtmlTableCell oTblC1;
		private System.Web.UI.HtmlControls.HtmlTableCell oTblC2;
		private System.Web.UI.HtmlControls.HtmlTableCell oTblC3;
		private System.Web.UI.HtmlControls.HtmlTableCell oTblC4;
		// Main Control
		private System.Web.UI.WebControls.Label oBeta1;
		private System.Web.UI.WebControls.Button oCmd1;
		private System.Web.UI.WebControls.Button oCmd2;
		private System.Web.UI.WebControls.Button oCmd3;
		private System.Web.UI.WebControls.Button oCmd4;
		private System.Web.UI.WebControls.Button oCmd5;
		private System.Web.UI.WebControls.Button oCmd6;
		private System.Web.UI.WebControls.Button oCmd7;
		private System.Web.UI.WebControls.Button oCmd8;
		private System.Web.UI.WebControls.Button oCmd9;
		private System.Web.UI.WebControls.Button oCmd10;
		private System.Web.UI.WebControls.Button oCmd11;
		private System.Web.UI.WebControls.Button oCmdIsNull;
		private System.Web.UI.WebControls.Button oCmdIsNotNull;
		private System.Web.UI.WebControls.Button oCmd12;
		private System.Web.UI.WebControls.Button oCmd13;
		private System.Web.UI.WebControls.Button oCmd14;
		private System.Web.UI.WebControls.Button oCmd15;
		private System.Web.UI.WebControls.Button oCmd16;
		private System.Web.UI.WebControls.Button oCmd17;
		private System.Web.UI.WebControls.Button oCmd18;
		private System.Web.UI.WebControls.Button oCmd19;
		private System.Web.UI.WebControls.Button oCmd20;
		private System.Web.UI.WebControls.Button oCmd21;
		private System.Web.UI.WebControls.Button oCmd22;
		private System.Web.UI.WebControls.Button oCmd23;
		private System.Web.UI.WebControls.Button oCmd24;
		private System.Web.UI.WebControls.Button oCmd25;
		private System.Web.UI.WebControls.Button oCmd26;
		private System.Web.UI.WebControls.Button oCmd27;
		private System.Web.UI.WebControls.Button oCmd28;
		private System.Web.UI.WebControls.Button oCmd29;
		private System.Web.UI.WebControls.Button oCmd30;
		private System.Web.UI.WebControls.Button oCmd31;
		private System.Web.UI.WebControls.Button oLicenseCmd;
		private System.Web.UI.WebControls.Button oCncl;
		private System.Web.UI.WebControls.Label oCnt1;
		private System.Web.UI.WebControls.DropDownList oDDL1;
		private System.Web.UI.WebControls.Label oLbl1;
		private System.Web.UI.WebControls.Label oLbl2;
		private System.Web.UI.WebControls.Label oLbl3;
		private System.Web.UI.WebControls.Label oLbl4;
		private System.Web.UI.WebControls.Label oLbl5;
		private System.Web.UI.WebControls.Label oLbl6;
		private System.Web.UI.WebControls.Label oLbl7;
		private System.Web.UI.WebControls.ListBox oLst1;
		private System.Web.UI.WebControls.ListBox oLst2;
		private System.Web.UI.WebControls.ListBox oLst3;
		private System.Web.UI.WebControls.ListBox oLst4;
		private System.Web.UI.WebControls.ListBox oLst5;
		private System.Web.UI.WebControls.ListBox oLst6;
		private System.Web.UI.WebControls.Button oNav1;
		private System.Web.UI.WebControls.Button oNav2;
		private System.Web.UI.LiteralControl oLiteral;
		private System.Web.UI.WebControls.Label oNavLable1;
		private System.Web.UI.WebControls.RadioButtonList oOpt1;
		private System.Web.UI.WebControls.RadioButtonList oOptOrAnd;
		private System.Web.UI.WebControls.Panel oPnl1;
		private System.Web.UI.WebControls.Panel oPnl2;
		private System.Web.UI.WebControls.Panel oPnl3;
		private System.Web.UI.WebControls.TextBox oSQL1;
		private System.Web.UI.WebControls.TextBox oTxt1;
		private System.Web.UI.WebControls.TextBox oTxt2;
		// Add On Width
		private int iAdditionWidth;
		#endregion
		#endregion
	}
}
