using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security.Cryptography;

/// <summary>
/// List of file items.
/// </summary>
[ComVisible(true), InteropMarker, DomProperty("FileList"), ComVersionAttribute(ComVersion.Version3)]
internal interface IFileList : IEnumerable<IFileEntry>
{
	/// <summary>
	/// Gets the file entry by its index.
	/// </summary>
	[DomProperty("item")]
	IFileEntry
	this[int slot]{ get; }
}
