/// <summary>
/// Contract for an object that applies itself to a ReaderContext2.
/// </summary>
internal interface IApplicable
{
    void Apply(ReaderContext2 context);
}
