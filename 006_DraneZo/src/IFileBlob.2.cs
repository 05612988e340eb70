/// <summary>
/// Blob exposed to script with size, type and slice. Slice takes start and end as unsigned 64-bit
/// offsets plus a content type, and returns another IFileBlob.
/// </summary>
[Attribute2((IAttributeValue2)3)]
[ComVisibleWrapper]
[System.Runtime.InteropServices.ComVisible(true)]
internal interface IFileBlob
{
	[BindingName("size")]
	ulong Size
	{
		get;
	}

	[BindingName("type")]
	string Type
	{
		get;
	}

	[BindingName("slice")]
	IFileBlob Slice(ulong start, ulong end, string contentType);
}
