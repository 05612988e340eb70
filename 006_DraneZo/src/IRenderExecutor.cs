/*
 * Declares a single Execute call that takes a document, an array of pages, a text renderer and a
 * cancellation token.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using System.Threading;
using Microsoft.Win32;

internal interface IRenderExecutor
{
    void Execute(zzc document, ioj[] pages, ITextRenderer2 renderer, System.Threading.CancellationToken cancellationToken);
}
