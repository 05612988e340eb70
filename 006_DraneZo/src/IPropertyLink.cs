/// <summary>
/// Style context that exposes two string sources, a value and a name.
/// </summary>
internal interface IPropertyLink : IStyleContext2
{
    IStringSource GetValue2();
    IStringSource GetName();
}
