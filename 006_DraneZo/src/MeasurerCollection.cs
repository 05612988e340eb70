/// <summary>
/// Every handle this collection creates is a new SizeMeasurer.
/// </summary>
internal sealed class MeasurerCollection : ItemCollectionBase
{

    public override string Describe() => "dadasdatad";

    internal override DocumentRenderer2 CreateHandle() => new SizeMeasurer();
}
