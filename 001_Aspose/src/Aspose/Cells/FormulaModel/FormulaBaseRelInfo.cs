/*
 * Holds the context in which a formula is parsed, visited or calculated: the owning object and its
 * kind, the worksheet, and the base row and column that relative references resolve against. Each
 * typed SetOwner overload first calls a matching ResetFor method and then stores the owner, so the
 * reset must come first because ResetToDefault nulls Owner. The error helpers append a description
 * of the formula's location, built from the owner kind, and then either throw CellsException or,
 * when ExceptionForInvalid is false, write to debug output only if debugging is enabled.
 * Subclasses supply the info type, the workbook, the worksheets and the file-format flag.
 */
using System;
using Aspose.Cells.Charts;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Pivot;
using Aspose.Cells.CellsSs;
using System.Text;
using ConnectionParameter = Aspose.Cells.ExternalConnections.ConnectionParameter;
using PivotCache = Aspose.Cells.Pivot.PivotCache;
using PivotCacheDataSource = Aspose.Cells.Pivot.PivotCacheDataSource;
using PivotCalculatedItem = Aspose.Cells.Pivot.PivotCalculatedItem;
using PivotTableSourceType = Aspose.Cells.Pivot.PivotTableSourceType;
using Shape = Aspose.Cells.Drawing.Shape;
using ExceptionType = Aspose.Cells.ExceptionType;
using Aspose.Cells.Tables;

namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// Abstract base class of relation information.
	/// </summary>
	internal abstract class FormulaBaseRelInfo : System.IDisposable
	{
		#region Properties
		/// <summary>
		/// Indicate whether this formula relation information should raise an error when a invalid formula is parsed, visited or calculated.
		/// </summary>
		internal bool ExceptionForInvalid = true;

		/// <summary>
		/// Used only for naming the location in messages and cleared by Dispose; ResetSheet
		/// replaces it, and none of the ResetFor methods change it.
		/// </summary>
		[CXXRawPointerMember]
		internal Worksheet Sheet;
		/// <summary>
		/// Its runtime type must match OwnerType, because BuildBaseInfoMessage and
		/// SetOwner(FormulaOwnerType, Object) cast it according to that kind.
		/// </summary>
		[CXXRawPointerMember]
		internal Object Owner;
		internal FormulaOwnerType OwnerType = FormulaOwnerType.None;

		/// <summary>
		/// Set from the cell for Cell owners and zeroed for the Name, Chart, Sparkline, pivot,
		/// Shape and ExternalConnection kinds; ResetToDefault leaves it alone, so FormatCondition,
		/// Validation and ListColumn keep the earlier value.
		/// </summary>
		internal int BaseRow = 0;
		internal short BaseColumn = 0;
		/// <summary>
		/// True after the Name, FormatCondition and Validation resets; ResetToDefault clears it for
		/// all the other kinds.
		/// </summary>
		internal bool RelativeValueForReference = false;

		/// <summary>
		/// OnFormulaError reads this to decide whether a non-throwing error may be written to debug
		/// output.
		/// </summary>
		public abstract FormulaRelInfoType InfoType
		{
			get;
		}


		public abstract bool NeedExpression
		{
			get;
		}

		public abstract Workbook GetWorkbook();

		/// <summary>
		/// BuildBaseInfoMessage uses this to turn a local name's one-based sheet index into a sheet
		/// name.
		/// </summary>
		public abstract WorksheetCollection GetWorksheets();

		public abstract bool IsXlsFormat
		{
			get;
		}

		#endregion



		#region Public methods

		/// <summary>
		/// Drops only the two object references; the owner kind, base position and flags keep their
		/// values.
		/// </summary>
		public virtual void Dispose()
		{
			Owner = null;
			Sheet = null;
		}

		public virtual void ResetSheet(Worksheet sheet)
		{
			Sheet = sheet;
		}

		/// <summary>
		/// Leaves Sheet, BaseRow, BaseColumn and ExceptionForInvalid untouched, so each
		/// kind-specific reset sets the base position itself when it needs one.
		/// </summary>
		public virtual void ResetToDefault()
		{
			OwnerType = FormulaOwnerType.None;
			Owner = null;
			RelativeValueForReference = false;
		}

		/// <summary>
		/// The old base position is kept here; SetOwner(FormulaCell) then overwrites it with the
		/// cell's own row and column.
		/// </summary>
		public virtual void ResetForCell()
		{
			ResetToDefault();

			OwnerType = FormulaOwnerType.Cell;
		}
		/// <summary>
		/// Names are resolved relative to row 0, column 0, with relative references taken as
		/// values.
		/// </summary>
		public virtual void ResetForName()
		{
			ResetToDefault();

			OwnerType = FormulaOwnerType.Name;

			RelativeValueForReference = true;
			BaseRow = 0;
			BaseColumn = (short)0;
		}
		/// <summary>
		/// The base position is not reset, so the caller must set it for the conditional format's
		/// range.
		/// </summary>
		public virtual void ResetForFormatCondition()
		{
			ResetToDefault();

			OwnerType = FormulaOwnerType.FormatCondition;

			RelativeValueForReference = true;
		}
		public virtual void ResetForValidation()
		{
			ResetToDefault();

			OwnerType = FormulaOwnerType.Validation;
			RelativeValueForReference = true;
		}
		public virtual void ResetForChart()
		{
			ResetToDefault();

			OwnerType = FormulaOwnerType.Chart;

			BaseRow = 0;
			BaseColumn = (short)0;
		}

		public virtual void ResetForSparkline()
		{
			ResetToDefault();

			OwnerType = FormulaOwnerType.Sparkline;

			BaseRow = 0;
			BaseColumn = (short)0;
		}

		public virtual void ResetForSparklineGroup()
		{
			ResetToDefault();

			OwnerType = FormulaOwnerType.SparklineGroup;

			BaseRow = 0;
			BaseColumn = (short)0;
		}

		public virtual void ResetForPivotCache()
		{
			ResetToDefault();

			OwnerType = FormulaOwnerType.PivotCache;

			BaseRow = 0;
			BaseColumn = (short)0;
		}
		public virtual void ResetForPivotSource()
		{
			ResetToDefault();

			OwnerType = FormulaOwnerType.PivotSource;

			BaseRow = 0;
			BaseColumn = (short)0;
		}
		public virtual void ResetForPivotItem()
		{
			ResetToDefault();

			OwnerType = FormulaOwnerType.PivotItem;

			BaseRow = 0;
			BaseColumn = (short)0;
		}

		public virtual void ResetForShape()
		{
			ResetToDefault();

			OwnerType = FormulaOwnerType.Shape;

			BaseRow = 0;
			BaseColumn = (short)0;
		}

		/// <summary>
		/// The base position and RelativeValueForReference come from ResetToDefault and the
		/// previous state, and no zeroing is done for this kind.
		/// </summary>
		public virtual void ResetForListColumn()
		{
			ResetToDefault();

			OwnerType = FormulaOwnerType.ListColumn;

		}

		public virtual void ResetForExternalConnection()
		{
			ResetToDefault();

			OwnerType = FormulaOwnerType.ExternalConnection;

			BaseRow = 0;
			BaseColumn = (short)0;
		}

		/// <summary>
		/// For example, a formula cell at row 4, column 2 gives BaseRow 4 and BaseColumn 2, which
		/// the Cell branch of BuildBaseInfoMessage turns into a cell name.
		/// </summary>
		public virtual void SetOwner(FormulaCell fc)
		{
			ResetForCell();
			Owner = fc;

			BaseRow = fc.CellRow;
			BaseColumn = fc.CellColumn;
		}

		public virtual void SetOwner(NameCommonInfo ni)
		{
			ResetForName();
			Owner = ni;
		}

		/// <summary>
		/// When the kind is already FormatCondition only Owner changes, so any
		/// RelativeValueForReference or base position set since the last reset survives.
		/// </summary>
		public virtual void SetOwner(FormatCondition fc)
		{
			if (OwnerType != FormulaOwnerType.FormatCondition)
				ResetForFormatCondition();


			Owner = fc;
		}

		public virtual void SetOwner(Validation v)
		{

			// Same rule as for format conditions: the reset runs only when switching from another
			// kind.
			if (OwnerType != FormulaOwnerType.Validation)
				ResetForValidation();

			Owner = v;
		}

		public virtual void SetOwner(ChartData cd)
		{
			ResetForChart();
			Owner = cd;
		}

		public virtual void SetOwner(PivotCache pc)
		{
			ResetForPivotCache();
			Owner = pc;
		}

		public virtual void SetOwner(PivotCacheDataSource ps)
		{
			ResetForPivotSource();
			Owner = ps;
		}

		public virtual void SetOwner(PivotCalculatedItem pci)
		{
			ResetForPivotItem();
			Owner = pci;
		}

		public virtual void SetOwner(Shape shape)
		{
			ResetForShape();
			Owner = shape;
		}

		public virtual void SetOwner(ListColumn lc)
		{
			ResetForListColumn();
			Owner = lc;
		}

		public virtual void SetOwner(Sparkline s)
		{
			ResetForSparkline();
			Owner = s;
		}

		public virtual void SetOwner(SparklineGroup sg)
		{
			ResetForSparklineGroup();
			Owner = sg;
		}

		public virtual void SetOwner(ConnectionParameter p)
		{
			ResetForExternalConnection();
			Owner = p;
		}

		/// <summary>
		/// Sets the kind without an owner, since every reset nulls Owner; returns false and changes
		/// nothing for a kind not listed, such as None.
		/// </summary>
		public virtual bool ResetSetOwnerType(FormulaOwnerType ot)
		{
			switch (ot)
			{
				case FormulaOwnerType.Cell:
					ResetForCell();
					return true;
				case FormulaOwnerType.Name:
					ResetForName();
					return true;
				case FormulaOwnerType.Chart:
					ResetForChart();
					return true;
				case FormulaOwnerType.Shape:
					ResetForShape();
					return true;
				case FormulaOwnerType.FormatCondition:
					ResetForFormatCondition();
					return true;
				case FormulaOwnerType.Validation:
					ResetForValidation();
					return true;
				case FormulaOwnerType.PivotCache:
					ResetForPivotCache();
					return true;
				case FormulaOwnerType.PivotSource:
					ResetForPivotSource();
					return true;
				case FormulaOwnerType.PivotItem:
					ResetForPivotItem();
					return true;
				case FormulaOwnerType.ListColumn:
					ResetForListColumn();
					return true;
				case FormulaOwnerType.Sparkline:
					ResetForSparkline();
					return true;
				case FormulaOwnerType.SparklineGroup:
					ResetForSparklineGroup();
					return true;
				case FormulaOwnerType.ExternalConnection:
					ResetForExternalConnection();
					return true;

				default:
					return false;
			}
		}

		/// <summary>
		/// A mismatched owner type makes the cast throw InvalidCastException. Kinds not listed,
		/// including ExternalConnection and None, take the default branch: it resets, then stores
		/// the type and owner as given and leaves the base position unchanged. The method returns
		/// true in every branch.
		/// </summary>
		public virtual bool SetOwner(FormulaOwnerType type, Object owner)
		{
			switch (type)
			{
				case FormulaOwnerType.Cell:
					SetOwner((FormulaCell)owner);
					return true;
				case FormulaOwnerType.Name:
					SetOwner((NameCommonInfo)owner);
					return true;
				case FormulaOwnerType.FormatCondition:
					SetOwner((FormatCondition)owner);
					return true;
				case FormulaOwnerType.Validation:
					SetOwner((Validation)owner);
					return true;
				case FormulaOwnerType.Chart:
					SetOwner((ChartData)owner);
					return true;
				case FormulaOwnerType.Sparkline:
					SetOwner((Sparkline)owner);
					return true;
				case FormulaOwnerType.SparklineGroup:
					SetOwner((SparklineGroup)owner);
					return true;
				case FormulaOwnerType.PivotCache:
					SetOwner((PivotCache)owner);
					return true;
				case FormulaOwnerType.PivotSource:
					SetOwner((PivotCacheDataSource)owner);
					return true;
				case FormulaOwnerType.PivotItem:
					SetOwner((PivotCalculatedItem)owner);
					return true;
				case FormulaOwnerType.Shape:
					SetOwner((Shape)owner);
					return true;
				case FormulaOwnerType.ListColumn:
					SetOwner((ListColumn)owner);
					return true;
				default:
					this.ResetToDefault();
					this.OwnerType = type;
					this.Owner = owner;
					return true;
			}
		}

		/// <summary>
		/// Copies every field, ExceptionForInvalid included; Sheet and Owner become shared
		/// references rather than copies.
		/// </summary>
		public void Copy(FormulaBaseRelInfo another)
		{
			Sheet = another.Sheet;
			OwnerType = another.OwnerType;
			Owner = another.Owner;
			BaseRow = another.BaseRow;
			BaseColumn = another.BaseColumn;
			RelativeValueForReference = another.RelativeValueForReference;
			ExceptionForInvalid = another.ExceptionForInvalid;
		}

		#endregion

		#region Exception handler
		internal void OnCorruptedFormula(string msg)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(msg);
			OnCorruptedFormula(sb);
		}

		/// <summary>
		/// When ExceptionForInvalid is false and debugging is off, sb is left unchanged and the
		/// method returns, so the caller continues with the invalid formula.
		/// </summary>
		internal void OnCorruptedFormula(System.Text.StringBuilder sb)
		{
			if (ExceptionForInvalid)
			{
				BuildCorruptedFormulaMessage(sb);
				throw new CellsException(ExceptionType.Formula, sb.ToString());
			}
			else if (PalDebugUtil.DebugEnabled())
			{
				BuildCorruptedFormulaMessage(sb);
				PalDebugUtil.Debug(sb.ToString());
			}
		}

		/// <summary>
		/// For example, "Bad token" for a Cell owner on Sheet1 becomes "Bad token(Formula should
		/// have been corrupted, Based on cell Sheet1!" followed by the cell name and ")".
		/// </summary>
		internal void BuildCorruptedFormulaMessage(System.Text.StringBuilder sb)
		{
			sb.Append("(Formula should have been corrupted, ");
			BuildBaseInfoMessage(sb);
			sb.Append(')');
		}
		internal string BuildCorruptedFormulaMessage(string msg)
		{
            System.Text.StringBuilder sb = new System.Text.StringBuilder(msg);
			BuildCorruptedFormulaMessage(sb);
			return sb.ToString();
		}

		/// <summary>
		/// Throws when ExceptionForInvalid is true. Otherwise the message is logged only if
		/// debugging is on, InfoType is Calculate and the ProcessType read through
		/// FormulaParseRelInfo is not Calculating; in every other case nothing happens.
		/// </summary>
		internal void OnFormulaError(System.Text.StringBuilder sb)
		{
			if (ExceptionForInvalid)
			{
				sb.Append('(');
				BuildBaseInfoMessage(sb);
				sb.Append(')');
				throw new CellsException(ExceptionType.Formula, sb.ToString());
			}
			else if (PalDebugUtil.DebugEnabled()
			&& InfoType == FormulaRelInfoType.Calculate
			&& ((FormulaParseRelInfo)(object)this).ProcessType != CellsProcessType.Calculating)
			{
				sb.Append('(');
				BuildBaseInfoMessage(sb);
				sb.Append(')');
				PalDebugUtil.Debug(sb.ToString());
			}
		}
		internal void OnFormulaError(string msg)
		{
            System.Text.StringBuilder sb = new System.Text.StringBuilder(msg);
			OnFormulaError(sb);
		}

		/// <summary>
		/// Adds a fixed prefix and goes through OnFormulaError, so it follows the same throw-or-log
		/// rules.
		/// </summary>
		internal void OnIntenalError(string msg)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("Illegal operation for inner model: ");
			sb.Append(msg);

			OnFormulaError(sb);
		}

		/// <summary>
		/// Virtual so that subclasses can extend the text; the base version only wraps the location
		/// in parentheses.
		/// </summary>
		internal virtual void BuildDebugInfo(System.Text.StringBuilder sb)
		{
			sb.Append('(');
			BuildBaseInfoMessage(sb);
			sb.Append(')');
		}

		internal virtual string BuildDebugInfo(string msg)
		{
            System.Text.StringBuilder sb = new System.Text.StringBuilder(msg);
			BuildDebugInfo(sb);
			return sb.ToString();
		}

		/// <summary>
		/// The Name, PivotCache, PivotItem, PivotSource and Shape branches cast and read Owner
		/// directly, so Owner must be set for them. The Chart, FormatCondition and Validation
		/// branches fall back to the sheet name when Owner is null.
		/// </summary>
		internal void BuildBaseInfoMessage(System.Text.StringBuilder sb)
		{
			switch (this.OwnerType)
			{
				case FormulaOwnerType.Cell:
					sb.Append("Based on cell ");
					if (Sheet != null)
					{
						sb.Append(Sheet.Name);
						sb.Append('!');
					}
					CellsHelper.CellIndexToName(sb, BaseRow, BaseColumn);
					break;
				case FormulaOwnerType.Name:
					sb.Append("Based on Name ");
					NameCommonInfo ci = (NameCommonInfo)Owner;
					// A SheetIndex above zero is a one-based sheet position. For example, 3 prints
					// "[2]" for an external name, or the name of worksheet 2 otherwise, followed
					// by "!" and the name. Zero or less prints the bare name, plus " for sheet X"
					// when Sheet is set.
					if (ci.SheetIndex > 0)
					{
						if (ci.External)
						{
							sb.Append('[');
							sb.Append(PalFormatter.IntToStr(ci.SheetIndex - 1));
							sb.Append(']');
						}
						else
						{
							sb.Append(this.GetWorksheets()[ci.SheetIndex - 1].Name);
						}
						sb.Append('!');
						sb.Append(ci.Name);
					}
					else if (Sheet != null)
					{
						sb.Append(ci.Name);
						sb.Append(" for sheet ");
						sb.Append(Sheet.Name);
					}
					else
					{
						sb.Append(ci.Name);
					}
					break;
				case FormulaOwnerType.Chart:
					sb.Append("Based on Chart");

					if (Owner == null)
					{
						if (Sheet != null)
						{
							sb.Append(" at ");
							sb.Append(Sheet.Name);
						}
					}
					else
					{
						// Without a chart only the sheet is shown; with one, its upper-left anchor
						// cell gives the position.
						Chart chart = ((ChartData)Owner).Chart;
						if (chart == null)
						{
							if (Sheet != null)
							{
								sb.Append(" at ");
								sb.Append(Sheet.Name);
							}
						}
						else
						{
							sb.Append(" at ");
							sb.Append(chart.Worksheet.Name);
							sb.Append('!');

							CellsHelper.CellIndexToName(sb,
								chart.ChartObject.UpperLeftRow,
								chart.ChartObject.UpperLeftColumn);
						}
					}
					break;
				case FormulaOwnerType.FormatCondition:
					sb.Append("Based on FormatCondition");
					if (Owner == null)
					{
						if (Sheet != null)
						{
							sb.Append(" at ");
							sb.Append(Sheet.Name);
						}
					}
					else
					{
						FormatCondition fc = (FormatCondition)Owner;
						sb.Append(" at ");
						sb.Append(fc._u_fmtConds._sheet.Name);

						// Only the first area is printed: a single cell as one name, otherwise as
						// start:end.
						if (fc._u_fmtConds.mAreas.Count > 0)
						{
							sb.Append('!');
							CellArea area = fc._u_fmtConds.mAreas[0];
							CellsHelper.CellIndexToName(sb, area.StartRow, area.StartColumn);
							if (!area.IsSingle)
							{
								sb.Append(':');
								CellsHelper.CellIndexToName(sb, area.EndRow, area.EndColumn);
							}
						}
					}
					break;
				case FormulaOwnerType.Validation:
					sb.Append("Based on Validation");
					if (Owner == null)
					{
						if (Sheet != null)
						{
							sb.Append(" at ");
							sb.Append(Sheet.Name);
						}
					}
					else
					{
						Validation v = (Validation)Owner;
						sb.Append(" at ");
						sb.Append(v.m_Validations.Worksheet.Name);
						// Same as for format conditions: only the first area, shown as a single
						// cell or as start:end.
						if (v.mAreas.Count > 0)
						{
							CellArea area = v.mAreas[0];
							sb.Append('!');
							CellsHelper.CellIndexToName(sb, area.StartRow, area.StartColumn);
							if (!area.IsSingle)
							{
								sb.Append(':');
								CellsHelper.CellIndexToName(sb, area.EndRow, area.EndColumn);
							}
						}
					}
					break;
				case FormulaOwnerType.PivotCache:
					// Lists the source type, then Uri and DataSource only when they are non-null,
					// all inside one bracket.
					PivotCache pc = (PivotCache)Owner;
					sb.Append("Based on PivotCache[Type=");
					sb.Append(pc.SourceType);
					if (pc.Uri != null)
					{
						sb.Append("; Uri[");
						sb.Append(pc.Uri);
						sb.Append(']');
					}
					if (pc._DataSource != null)
					{
						sb.Append("; DataSource[");
						this.PivotCacheDataSourceToString(pc._DataSource, sb);
						sb.Append(']');
					}
					sb.Append(']');
					if (Sheet != null)
					{
						sb.Append(" at ");
						sb.Append(Sheet.Name);
					}
					break;
				case FormulaOwnerType.PivotItem:
					PivotCalculatedItem pci = (PivotCalculatedItem)Owner;
					sb.Append("Based on PivotCalculatedItem[");
					sb.Append(pci.Name);
					sb.Append(']');
					if (Sheet != null)
					{
						sb.Append(" at ");
						sb.Append(Sheet.Name);
					}
					break;
				case FormulaOwnerType.PivotSource:
					sb.Append("Based on PivotCacheDataSource[");
					this.PivotCacheDataSourceToString((PivotCacheDataSource)Owner, sb);
					sb.Append(']');
					if (Sheet != null)
					{
						sb.Append(" at ");
						sb.Append(Sheet.Name);
					}
					break;
				case FormulaOwnerType.Shape:
					sb.Append("Based on Shape at ");
					Shape s = (Shape)Owner;
					sb.Append(s.Shapes.Sheet.Name);
					sb.Append('!');
					CellsHelper.CellIndexToName(sb, s.UpperLeftRow, s.UpperLeftColumn);
					break;
				default:
					sb.Append("Based on ");
					if (Sheet != null)
					{
						sb.Append(Sheet.Name);
						sb.Append('!');
					}
					CellsHelper.CellIndexToName(sb, BaseRow, BaseColumn);
					break;
			}
		}

		/// <summary>
		/// Only the Sheet and Consolidation sources add detail. For example, two range sets print
		/// "RangeSet[2]{0: ...; 1: ...; }", with each set's sheet source written in its place.
		/// </summary>
		private void PivotCacheDataSourceToString(PivotCacheDataSource pcds, StringBuilder sb)
		{
			switch (pcds.Type)
			{
				case PivotTableSourceType.Sheet:
					sb.Append("Type=Sheet");
					this.SheetPivotCacheDataSourceToString((SheetPivotCacheDataSource)(object)pcds, sb);
					break;
				case PivotTableSourceType.Consolidation:
					sb.Append("Type=Consolidation");
					ConsolidationPivotCacheDataSource csds = ((ConsolidationPivotCacheDataSource)(object)pcds);
					ConsolidationRangeSet[] n = csds.RangeSets;
					sb.Append("; RangeSet[");
					sb.Append(PalFormatter.IntToStr(n.Length));
					sb.Append("]{");
					for (int i = 0; i < n.Length; i++)
					{
						sb.Append(PalFormatter.IntToStr(i));
						sb.Append(": ");
						this.SheetPivotCacheDataSourceToString(n[i]._source, sb);
						sb.Append("; ");
					}
					sb.Append('}');
					break;
				case PivotTableSourceType.External:
					sb.Append("Type=External");
					break;
				case PivotTableSourceType.Scenario:
					sb.Append("Type=Scenario");
					break;
				default:
					sb.Append("Type=Unknown");
					break;
			}
		}

		/// <summary>
		/// Range takes precedence over InputRange, and KeptSource is appended in either case when
		/// present.
		/// </summary>
		private void SheetPivotCacheDataSourceToString(SheetPivotCacheDataSource s, StringBuilder sb)
		{
			if (s._Range != null)
			{
				sb.Append("Range=");
				s._Range.ToString(sb);
			}
			else if (s.InputRange != null)
			{
				sb.Append("InputRange=");
				s.InputRange.ToString(sb);
			}
			if (s.KeptSource != null)
			{
				sb.Append("; KeptSource=");
				sb.Append(s.KeptSource);
			}
		}
		#endregion
		#region IFormulaRelInfo Members

		/// <summary>
		/// Returns only the location text, without the parentheses added by the error helpers.
		/// </summary>
		public override string ToString()
		{
            StringBuilder sb = new StringBuilder();
			this.BuildBaseInfoMessage(sb);
			return sb.ToString();
		}
		#endregion
	}
}
