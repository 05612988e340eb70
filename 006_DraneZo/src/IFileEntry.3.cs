/*
 * Script and COM view of a file entry. The new keyword makes Name and LastModified hide the
 * members inherited from wfr.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComType(ExposureLevel.Full)]
[Scriptable]
internal interface IFileEntry : wfr
{
	new string Name
	{
		get;
	}

	new long LastModified
	{
		get;
	}
}
