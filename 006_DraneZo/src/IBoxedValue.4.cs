/// <summary>
/// Wraps an object reached through GetRoot and redeclares Equals(object) as a contract member.
/// </summary>
internal interface IBoxedValue
{
    object GetRoot();

    bool Equals(object value);
}
