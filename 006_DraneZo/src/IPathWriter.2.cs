/// <summary>
/// Builds path data through move, segment and close calls, and exposes its owner.
/// </summary>
internal interface IPathWriter {
	// Метаданные: Методы
	void MoveTo(double p0);
	void AddSegment(ICanvasTransform p0);
	DocumentNode4 GetPathData();
	void ClosePath();
	ParentNode GetOwner();
}
