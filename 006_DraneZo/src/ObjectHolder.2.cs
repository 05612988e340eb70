/// <summary>
/// Mutable single-field box; code that shares the instance sees every write to Value.
/// </summary>
internal sealed class ObjectHolder
{
	public object Value;
}
