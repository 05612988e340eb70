/*
 * COM-visible interface that extends INodeIterator and IDisposable. Its members carry the script
 * names of the DOM NodeIterator: pointerBeforeReferenceNode, referenceNode, nextNode, previousNode
 * and detach, and the node members return XPathNode values.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System;

    [System.Runtime.InteropServices.ComVisible(true)]
    [AccessHint]
    [ScriptName("NodeIterator")]
    [ComInterfaceTypeAttribute(ComponentPriority.InterfaceIsIInspectable)]
    internal interface NodeIterator : INodeIterator, System.IDisposable
    {
        [ScriptName("pointerBeforeReferenceNode")]
        bool PointerBeforeReferenceNode
        {
            get;
        }
        [ScriptName("detach")]
        void Detach();
        [ScriptName("nextNode")]
        XPathNode NextNode();
        [ScriptName("referenceNode")]
        XPathNode ReferenceNode
        {
            get;
        }
        [ScriptName("previousNode")]
        XPathNode PreviousNode();
    }
