/// <summary>
/// Returns an IStreamTransform for styles and an ICipherTransform.
/// </summary>
internal interface IStyleSource
{
	IStreamTransform GetStyles();

	ICipherTransform GetCipher();
}
