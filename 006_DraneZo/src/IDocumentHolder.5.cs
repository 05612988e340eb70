/*
 * COM-visible interface exposing one read-only IDocumentView, script-named document; IDocumentView
 * itself extends this interface.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

    [System.Runtime.InteropServices.ComVisible(true)]
    [Stable]
    [ComInterfaceTypeAttribute(ComponentPriority.InterfaceIsIInspectable)]
       internal interface IDocumentHolder
    {
        [ScriptName("document")]
        IDocumentView Document
        {
            get;
        }
    }
