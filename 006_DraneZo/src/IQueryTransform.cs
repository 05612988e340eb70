/// <summary>
/// Derives an IStyleContext from a LayoutBase2 and an existing style context.
/// </summary>
internal interface IQueryTransform
{
		IStyleContext Transform(LayoutBase2 p0, IStyleContext p1);
}
