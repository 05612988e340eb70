/// <summary>
/// Accepts a move to an x, y point and a cyy path, and reports bounds as an eme.
/// </summary>
internal interface IGeometryTarget
{
	void MoveTo(double x, double y);

	void AddPath(cyy path);

	eme GetBounds();
}
