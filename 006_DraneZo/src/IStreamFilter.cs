/*
 * Disposable, bindable document object in a ring with an enabled flag.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal interface IStreamFilter : IRingBase, IBindable, IDocumentObject, System.IDisposable
{
bool GetEnabled();
void SetEnabled(bool enabled);
}
