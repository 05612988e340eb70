/// <summary>
/// Creates a graphics canvas of the given width and height.
/// </summary>
internal interface ISizeProvider
{
	IGraphicsCanvas Create(int width, int height);
}
