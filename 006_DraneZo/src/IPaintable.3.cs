/// <summary>
/// Offers Paint and Repaint, both parameterless and returning nothing.
/// </summary>
internal interface IPaintable
{
	void Paint();

	void Repaint();
}
