/// <summary>
/// Extends hyt with a settable string name and settable zkv data.
/// </summary>
internal interface INamedResource : hyt
{
    string GetName();
    void SetName(string name);
    zkv GetData();
    void SetData(zkv data);
}
