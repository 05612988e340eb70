/// <summary>
/// COM-visible blob contract exposed through the DOM names size, type and slice. It reports an
/// unsigned 64-bit size and a type string. Slice takes start and end positions plus a content type,
/// and returns another IBlobSlice.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InteropMarkerAttribute]
[PriorityAttribute((PriorityLevel)3)]
internal interface IBlobSlice
{
	[DomNameAttribute("size")]
	ulong Size
	{
		get;
	}

	[DomNameAttribute("type")]
	string Type
	{
		get;
	}

	[DomNameAttribute("slice")]
	IBlobSlice Slice(ulong start, ulong end, string contentType);
}
