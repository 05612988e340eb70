/// <summary>
/// Declares one method that renders a given ImageFrame.
/// </summary>
internal interface IRenderer5
{
	void Render(ImageFrame frame);
}
