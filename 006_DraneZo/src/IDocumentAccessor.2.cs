/*
 * Script-visible accessor with a single read-only property, exposed as document, that returns an
 * IDocumentWindow.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true), 
    BrowserExposed, 
    Binding(DomVersion.Level3)]
    internal interface IDocumentAccessor
    {
        [CssName("document")]
        IDocumentWindow Document { get; }
    }
