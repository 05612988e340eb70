/// <summary>
/// Scene made of an array of layers and an array of frame specifications.
/// </summary>
internal interface IScene
{
	Layer[] GetLayers();

	FrameSpec[] GetFrames();
}
