/// <summary>
/// Source contract with one getter that returns an axl value.
/// </summary>
internal interface IValueSource
{
    axl GetValue();
}
