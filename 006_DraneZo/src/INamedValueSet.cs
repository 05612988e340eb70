/// <summary>
/// Gives a name, an ofm owner and a formatter value set.
/// </summary>
internal interface INamedValueSet
{
    string GetName();
    ofm GetOwner();
    IStringFormatter4 GetValueSet();
}
