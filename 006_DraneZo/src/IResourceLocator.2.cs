/// <summary>
/// Locates a FontProgramHolder by a string.
/// </summary>
internal interface IResourceLocator {
FontProgramHolder Locate(string p0);
}
