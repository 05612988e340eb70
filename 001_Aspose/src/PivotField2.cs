/// <summary>
/// Pairs an int index with its DataFieldType owner, and has no behavior.
/// </summary>
internal sealed class PivotField2
{
	internal int index;

	internal DataFieldType owner;
}
