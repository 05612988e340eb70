/// <summary>
/// A render session with a Begin step, a Draw step for a numeric state and an End step.
/// </summary>
internal interface IRenderSession
{
	void Begin();

	void Draw(INumericState state);

	void End();
}
