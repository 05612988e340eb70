/*
 * A COM-visible holder whose session arguments and request can each be read and replaced.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[RemoteAccess(AccessFlags.All)]
internal interface IFormFieldHost
{
	SessionArgs GetArgs();

	void SetArgs(SessionArgs p0);

	Request GetRequest();

	void SetRequest(Request p0);
}
