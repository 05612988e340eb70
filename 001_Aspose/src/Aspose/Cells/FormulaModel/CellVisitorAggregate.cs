/*
 * Statistics visitor that decides which cells an aggregate skips. It skips a row only when
 * hidden-skipping is on and the row is hidden. It skips a formula cell only when the matching
 * option is set and the cell is a subtotal or an aggregate formula.
 */
using Aspose.Cells.CellsSs;

namespace Aspose.Cells.FormulaModel
{
	internal class CellVisitorAggregate : CellVisitorAlgorithm
	{
		private readonly bool _ignoreHidden;

		private readonly bool _ignoreSubtotal;

		private readonly bool _ignoreAggregate;

		internal CellVisitorAggregate(FormulaCalcRelInfo relInfo, IStatisticsAlgorithm algorithm, bool ignoreHidden, bool ignoreSubtotal, bool ignoreAggregate)
			: base(relInfo, algorithm)
		{
			_ignoreHidden = ignoreHidden;
			_ignoreSubtotal = ignoreSubtotal;
			_ignoreAggregate = ignoreAggregate;
		}

		protected override bool IgnoreRow(AbstractRow rowData)
		{
			return _ignoreHidden && RowProperties.GetRowHidden(rowData.GetRowOption(0));
		}

		protected override bool IgnoreFormula(FormulaCell fc)
		{
			if (_ignoreSubtotal)
			{
				// The subtotal and aggregate flags on the formula cell are filled lazily, once,
				// before either flag is read.
				if (!fc.SubtotalPropInited)
				{
					fc.InitSubtotalProp(m_RelInfo);
				}
				if (fc.IsSubtotal)
				{
					return true;
				}
				if (_ignoreAggregate)
				{
					return fc.IsAggregate;
				}
				return false;
			}
			if (_ignoreAggregate)
			{
				if (!fc.SubtotalPropInited)
				{
					fc.InitSubtotalProp(m_RelInfo);
				}
				return fc.IsAggregate;
			}
			return false;
		}
	}
}
