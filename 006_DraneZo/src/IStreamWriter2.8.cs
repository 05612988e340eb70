/*
 * Disposable document entry that reports its name.
 */
using System;
[jcd((oad)2)]
internal interface IStreamWriter2 : IDocumentEntry, IDisposable
{
	string GetName();
}
