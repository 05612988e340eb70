/// <summary>
/// Merges one OperandSource with an array of others into a single OperandSource.
/// </summary>
internal interface IMerger
{
	OperandSource Merge(OperandSource p0, OperandSource[] p1);
}
