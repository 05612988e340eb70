/// <summary>
/// Declares one getter that returns an untyped object.
/// </summary>
internal interface IValueHolder5
{
	object GetValue();
}
