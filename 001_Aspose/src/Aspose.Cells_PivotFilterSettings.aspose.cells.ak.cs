/*
 * Holds the settings of one pivot filter, created visible with an empty valueData and no
 * labelData. CopyFrom copies the plain fields, maps ownerIndex through the options' cdac, and
 * fills range data through yih on DateRange objects owned by this instance.
 */
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed class PivotFilterSettings
{
	internal bool isVisible;

	internal int index;

	internal int rank;

	internal int ownerIndex;

	internal PivotFilterType filterKind = Aspose.Cells.Pivot.PivotFilterType.Unknown;

	internal DateRange labelData;

	internal DateRange valueData;

	internal string caption;

	internal PivotFilterSettings()
	{
		valueData = new DateRange();
		isVisible = true;
	}

	internal void CopyFrom(PivotFilterSettings source, CopyOptions options)
	{
		isVisible = source.isVisible;
		index = source.index;
		rank = source.rank;
		ownerIndex = options.cdac(source.ownerIndex);
		filterKind = source.filterKind;
		caption = source.caption;
		// labelData gets a new DateRange only when the source has one; otherwise this instance
		// keeps its current labelData.
		if (source.labelData != null)
		{
			labelData = new DateRange();
			labelData.yih(source.labelData);
		}
		if (source.valueData != null)
		{
			// valueData is filled in place, which relies on the instance created by the
			// constructor.
			valueData.yih(source.valueData);
		}
	}
}
