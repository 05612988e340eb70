/// <summary>
/// Abstract base whose single member returns IBlob items inside a uoy.
/// </summary>
internal abstract class BlobSourceBase
{
	internal abstract uoy<IBlob> GetBlobs();
}
