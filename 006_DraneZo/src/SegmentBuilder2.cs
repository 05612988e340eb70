/// <summary>
/// Groups the records of a host's text containers into a list of accumulating series, starting a
/// new series whenever a record no longer fits the current one. Build resets the list, AddContainer
/// expands each container through a record collection, NeedsNewSeries decides where to split and
/// CreateSeries picks the series type from the record's range.
/// </summary>
internal sealed class SegmentBuilder2: IListProvider {

    private readonly IDocumentContext2 context;
    private System.Collections.Generic.List<IGraphicsState> series;

    public SegmentBuilder2(IDocumentContext2 context) {
        this.context = context;
    }

    public System.Collections.Generic.List<IGraphicsState> Build (ComponentHost3 host) {
        TextContainer container = default(TextContainer);
        series = new System.Collections.Generic.List<IGraphicsState>();

        foreach (IDocumentNode2 node in host.GetItems ()) {
            container = node as TextContainer;
            if (container == null) {
                continue;
            }

            AddContainer(container);
        }

        return series;
    }

    private void AddContainer(TextContainer container) {
        AccumulatingSeries current = null;
        // The last series carries over across containers, so consecutive containers can share one
        // series; the cast holds because only CreateSeries adds to the list.
        if (series.Count > 0) {
            current = (AccumulatingSeries)series[series.Count - 1];
        }

        IRecordCollection records = context.CreateRecordCollection ();
        records.Add (container);

        foreach (IMeasurable record in records.GetRecords ()) {
            if (NeedsNewSeries(record, current)) {
                current = CreateSeries(record);
            }

            current.AddItem (record);
        }
    }

    private static bool NeedsNewSeries(IMeasurable record, AccumulatingSeries current) {
        if (current == null) {
            return true;
        }

        // A Default-colored series takes only Default records and a Primary-colored one only
        // Primary records; a series of any other color takes every record.
        if (current.GetColor () == ColorValue3.Default && record.GetRange () != ElementOwner.Default) {
            return true;
        }

        if (current.GetColor () == ColorValue3.Primary && record.GetRange () != ElementOwner.Primary) {
            return true;
        }

        return false;
    }

    private AccumulatingSeries CreateSeries(IMeasurable record) {
        AccumulatingSeries created;

        switch (record.GetRange ()) {
        case ElementOwner.Default:
            created = new DefaultValueProvider(context);
            break;
        case ElementOwner.Primary:
            created = new KindProvider2(context);
            break;
        case ElementOwner.Secondary:
            created = new KindProvider2(context);
            break;
        default:
            // A range other than Default, Primary or Secondary is rejected.
            throw new System.ArgumentOutOfRangeException();
        }

        series.Add(created);
        return created;
    }
}
