/*
 * COM-visible blob with a file Name and a long LastModified value.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Restricted]
[ComVersionAttribute(ComVersion.Version3)]
internal interface IFileEntry : IBlob
{
	string Name
	{
		get;
	}

	long LastModified
	{
		get;
	}
}
