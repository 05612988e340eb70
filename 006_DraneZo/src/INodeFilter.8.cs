/*
 * Script-visible NodeFilter whose acceptNode returns a short code that tells a traversal how to
 * treat a node.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true), 
    DomBinding, 
    CssName("NodeFilter"), 
    Binding(DomVersion.Level3)]
    internal interface INodeFilter
    {
        [CssName("acceptNode")]
        short AcceptNode(DomNode node);
    }
