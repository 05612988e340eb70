/// <summary>
/// Visit accepts an archive entry stream and does nothing with it.
/// </summary>
internal sealed class NoOpVisitor : RelationshipItem
{
	internal override void Visit(ArchiveEntryStream stream)
	{
	}
}
