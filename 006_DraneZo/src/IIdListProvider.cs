/// <summary>
/// Supplies identifiers as a List of long values.
/// </summary>
internal interface IIdListProvider
{
    System.Collections.Generic.List<long> GetIds();
}
