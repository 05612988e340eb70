/// <summary>
/// Draws text from a ByteBuffer5 with four doubles and a string, draws images, applies writers, and
/// exposes drawing and path state.
/// </summary>
internal interface IDrawingSurface2
{
	NodeState2 GetDrawingContext();

	void DrawText(ByteBuffer5 p0, double p1, double p2, string p3, double p4, double p5);

	void ApplyWriter(IValueWriter p0);

	void DrawImage(IPaintState p0);

	PathRecorder GetState();
}
