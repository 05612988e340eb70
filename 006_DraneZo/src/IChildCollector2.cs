/// <summary>
/// Gathers a list of aak items from a given dat source.
/// </summary>
internal interface IChildCollector2
{
    System.Collections.Generic.List<aak> Collect(dat source);
}
