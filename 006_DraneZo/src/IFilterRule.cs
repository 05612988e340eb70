/// <summary>
/// Tests a property through a getter, and derives a new rule from a property and a value.
/// </summary>
internal interface IFilterRule
{
    bool Matches(aaqx property, hji<object> getter);

    IFilterRule Apply(aaqx property, object value);
}
