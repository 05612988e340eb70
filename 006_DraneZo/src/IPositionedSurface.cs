/// <summary>
/// Disposable render surface that keeps a path canvas and a float point position, both of which can
/// be set.
/// </summary>
internal interface IPositionedSurface : IPositionable2, IRenderSession, IResourceType, System.IDisposable
{
	IPathCanvas GetPathState();

	void SetPathState(IPathCanvas canvas);

	System.Drawing.PointF GetPosition();

	void SetPosition(System.Drawing.PointF position);
}
