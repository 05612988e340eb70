/*
 * Base class for conditional-format renderers. Each renderer holds the calculation context and the
 * numeric value of the cell being drawn. Subclasses supply the owning format condition, an HTML
 * payload, a drawing canvas and whether the cell's value stays visible. GetRelInfoProvider lends
 * formula evaluation a context and must be disposed once the thresholds have been calculated.
 */
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace Aspose.Cells.StyleObject
{
	internal abstract class IConditionFormatStyle
	{
		private class CfStyleFormulaCalcRelInfoProvider : IFormulaCalcRelInfoProvider
		{
			[CXXRawPointerMember]
			private readonly IConditionFormatStyle mParent;
			private FormulaCalcRelInfo mInst;
			internal CfStyleFormulaCalcRelInfoProvider(IConditionFormatStyle p)
			{
				mParent = p;
				mInst = p.m_FormulaCalcRelInfo;
			}
			public FormulaCalcRelInfo GetRelInfo()
			{
				// The stored context is reused while its calculation cache is alive.
				if (mInst.Cache != null && !mInst.Cache.HasBeenDisposed)
				{
					return mInst;
				}
				// Otherwise it builds a fresh single-cell context that ignores errors and does not
				// recurse. The context is owned by the parent condition and copies the base cell,
				// so relative references still resolve against the same cell.
				CalculationOptions calculationOptions = new CalculationOptions();
				calculationOptions.InnerIgnoreError = true;
				calculationOptions.InnerRecursive = false;
				FormatCondition parent = mParent.Parent;
				FormulaCalcRelInfo formulaCalcRelInfo2 = new FormulaCalcRelInfo(parent._u_fmtConds._sheet, FormulaProcessType.CalcSingle, calculationOptions);
				formulaCalcRelInfo2.SetOwner(parent);
				formulaCalcRelInfo2.BaseRow = mInst.BaseRow;
				formulaCalcRelInfo2.BaseColumn = mInst.BaseColumn;
				mInst = formulaCalcRelInfo2;
				return formulaCalcRelInfo2;
			}
			public void Dispose()
			{
				// Only a context this provider created is disposed; the shared one passed to the
				// constructor is left open.
				if (mInst != mParent.m_FormulaCalcRelInfo)
				{
					mInst.Dispose();
				}
			}
		}
		internal readonly FormulaCalcRelInfo m_FormulaCalcRelInfo;
		internal readonly double m_CellValue;
		internal abstract FormatCondition Parent
		{
			get;
		}
		[JavaThrows(true)]
		public abstract ArrayList GetHtmlOutputStream(RectangleF boundBox);
		[JavaThrows(true)]
		public abstract GarmenixCanvas GetOutput(RectangleF boundBox, double[] scale, TextAlignmentType hAlignment, TextAlignmentType vAlignment);
		[JavaThrows(true)]
		public abstract bool IsShowValue();
		protected IConditionFormatStyle(FormulaCalcRelInfo relInfo, double cellValue)
		{
			m_FormulaCalcRelInfo = relInfo;
			m_CellValue = cellValue;
		}
		internal IFormulaCalcRelInfoProvider GetRelInfoProvider()
		{
			return new CfStyleFormulaCalcRelInfoProvider(this);
		}
	}
}
