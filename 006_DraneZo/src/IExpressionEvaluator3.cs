/*
 * Is COM-visible and disposable, and builds a ResponseWrapper from HttpRequestOptions on each
 * call.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.All)]
internal interface IExpressionEvaluator3 : IDisposable
{
	ResponseWrapper Create(HttpRequestOptions entry);
}
