/*
 * Abstract stream filter in which Filter maps one Stream to another and Configure takes a jir;
 * both carry ThreadSafe(true).
 */
using System.IO;
using System.Security;

internal abstract class StreamFilter2
{
	[ThreadSafe(true)]
	internal abstract Stream Filter(Stream p0);

	[ThreadSafe(true)]
	internal abstract void Configure(jir p0);
}
