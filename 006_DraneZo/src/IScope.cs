/// <summary>
/// Paired Open and Close calls, neither taking arguments.
/// </summary>
internal interface IScope
{
    void Open();
    void Close();
}
