/*
 * COM-visible document view that extends IDocumentHolder and adds a read-only DefaultView, itself
 * an IDocumentHolder, script-named defaultView.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

    [System.Runtime.InteropServices.ComVisible(true)]
    [AccessHint]
    [Stable]
    [ComInterfaceTypeAttribute(ComponentPriority.InterfaceIsIInspectable)]
    internal interface IDocumentView : IDocumentHolder
    {
        [ScriptName("defaultView")]
        IDocumentHolder DefaultView
        {
            get;
        }
    }
