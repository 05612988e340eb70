/*
 * Disposable, COM-visible factory creating asd nodes from pbb sources.
 */
using System;

[global::System.Runtime.InteropServices.ComVisible(true)]
[ElementKindAttribute(ApiLevel.Public)]
internal interface INodeFactory : System.IDisposable
{
    asd CreateNode(pbb source);
}
