/// <summary>
/// Abstract OperatorNode subclass that declares Apply, taking a Tile, so each concrete operator
/// must supply its own Apply.
/// </summary>
internal abstract class ContentOperatorBase : OperatorNode
{
	internal abstract void Apply(Tile tile);
}
