/// <summary>
/// Exposes image and font collections as bmc and fzh arrays.
/// </summary>
internal interface IResourceSet
{
	bmc[] GetImageList();

	fzh[] GetFontList();
}
