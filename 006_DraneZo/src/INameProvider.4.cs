/// <summary>
/// Supplies a name string through its single GetName member.
/// </summary>
internal interface INameProvider
{
    string GetName();
}
