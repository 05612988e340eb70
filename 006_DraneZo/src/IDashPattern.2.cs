/// <summary>
/// COM-visible disposable texture handle and connection context that holds three settable arrays:
/// dash stroke styles, float offsets and float widths.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Version3)]
internal interface IDashPattern : IConnectionContext, TextureHandle, System.IDisposable {
	IStrokeStyle2[] GetDashes();
	void SetDashes(IStrokeStyle2[] dashes);
	float[] GetOffsets();
	void SetOffsets(float[] offsets);
	float[] GetWidths();
	void SetWidths(float[] widths);
}
