/// <summary>
/// Supplies a single name string on request.
/// </summary>
internal interface INameProvider2
{
    string GetName();
}
