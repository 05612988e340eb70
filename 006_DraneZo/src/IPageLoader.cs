/*
 * Disposable loader that turns one load input into a page result.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Attribute2((IAttributeValue2)3)]
internal interface IPageLoader : System.IDisposable
{
    IPageResult Load(ILoadInput input);
}
