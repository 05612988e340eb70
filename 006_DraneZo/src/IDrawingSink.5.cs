/// <summary>
/// Accepts fcz drawings one at a time through Draw.
/// </summary>
internal interface IDrawingSink
{
	void Draw(fcz drawing);
}
