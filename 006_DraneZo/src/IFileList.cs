/// <summary>
/// Presents a script-visible FileList: a sequence of file entries that can be enumerated and also
/// read by integer index, which script reaches as item.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("FileList")]
[ElementType(ElementKind.Interface)]
internal interface IFileList : System.Collections.Generic.IEnumerable<IFileEntry>, System.Collections.IEnumerable
{
	[System.Runtime.CompilerServices.IndexerName("Item")]
	[BindingName("item")]
	IFileEntry this[int index]
	{
		get;
	}
}
