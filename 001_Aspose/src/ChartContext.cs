/*
 * Reads a sequence of elements into typed parts in a fixed order. A version integer comes first,
 * then an optional GroupInfo, then an optional AlgorithmInfo whose inner object becomes a
 * CompositeKey, then an IReadableSource. The final part is turned into a RecipientIdentifier only
 * when first requested, and that result is cached.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed class ChartContext
{
	private Asn1Integer version;
    private GroupInfo groupInfo;
    private CompositeKey axisInfo;
    private IReadableSource seriesInfo;
    private RecipientIdentifier cachedSheet;
    private AlgorithmInfo source;
    private BinaryObject pendingElement;

    /// <summary>
    /// Each optional part is taken only when the current element has the matching type; otherwise
    /// the same element is tested against the next case. An element that matches none of them is
    /// kept in pendingElement.
    /// </summary>
    private ChartContext(AlgorithmInfo info)
	{
		source = info;
        version = Asn1Integer.FromObject(info.GetReader());
        BinaryObject element = info.GetReader().Open();
        if (element is GroupInfo)
        {
            groupInfo = GroupInfo.FromObject(element);
            element = info.GetReader().Open();
        }
        if (element is AlgorithmInfo)
        {
            axisInfo = CompositeKey.FromObject(element.Open());
            element = info.GetReader().Open();
        }
        if (element is IReadableSource)
        {
            seriesInfo = (IReadableSource)element;
        }
        else
        {
            pendingElement = element;
        }
	}

    public static ChartContext Create(Object value)
    {
        if (value is Asn1Collection)
        {
            return new ChartContext(((Asn1Collection)value).GetCursor());
        }
        if (value is AlgorithmInfo)
        {
            return new ChartContext((AlgorithmInfo)value);
        }
        return null;
    }
    public GroupInfo GetGroupInfo() { return groupInfo; }

    public CompositeKey GetAxisInfo() { return axisInfo; }

    public IReadableSource GetSeriesInfo() { return seriesInfo; }

    /// <summary>
    /// Uses the element the constructor kept, if any, and otherwise opens a further element from
    /// source.
    /// </summary>
    public RecipientIdentifier GetCachedSheet()
    {
        if (cachedSheet == null)
        {
            cachedSheet = RecipientIdentifier.FromAny(pendingElement != null ? pendingElement : source.GetReader().Open());
        }
        return cachedSheet;
    }
}
