/// <summary>
/// Places text using two content approximations, one for strokes, together with a gqa transform, a
/// position and a size.
/// </summary>
internal interface ITextPlacer
{
	void PlaceText(ContentSource approximation, ContentSource strokeApproximation, gqa transform, System.Drawing.PointF position, System.Drawing.SizeF size);
}
