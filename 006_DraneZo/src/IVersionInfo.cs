/// <summary>
/// Stream source that also reports a version string.
/// </summary>
internal interface IVersionInfo : IStreamSource3
{
	string GetVersion();
}
