/*
 * COM-visible, disposable resource handle holding a read-write IGraphicsContext session and a
 * read-write WrapMode context.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Provider(ProviderKind.Dom)]
internal interface ISessionHost : IResourceHandle, System.IDisposable
{
	IGraphicsContext GetSession();

	void SetSession(IGraphicsContext p0);

	WrapMode GetContext();

	void SetContext(WrapMode p0);
}
