/// <summary>
/// Holds an object array with an isSet flag that the constructor leaves false.
/// </summary>
internal sealed class ValueHolder
{
	internal object[] values;

	internal bool isSet;

	internal ValueHolder(object[] items)
	{
		values = items;
	}
}
