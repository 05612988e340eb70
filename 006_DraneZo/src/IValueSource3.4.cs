/// <summary>
/// Declares a single getter that returns a ukn value.
/// </summary>
internal interface IValueSource3
{
	ukn GetValue();
}
