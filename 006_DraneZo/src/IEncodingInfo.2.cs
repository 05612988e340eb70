/// <summary>
/// Reports an encoding descriptor, code page and ready and valid states, and can be reset.
/// </summary>
internal interface IEncodingInfo
{
	EncodingDescriptor GetEncoding();

	CodePageInfo GetCodePage();

	bool IsReady();

	bool IsValid();

	void Reset();
}
