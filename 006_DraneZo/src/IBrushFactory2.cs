/// <summary>
/// Creates a matcher from a brush source and an integer index.
/// </summary>
internal interface IBrushFactory2
{
	IMatcher Create(BrushSource source, int index);
}
