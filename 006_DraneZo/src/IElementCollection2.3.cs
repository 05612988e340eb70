/*
 * Script-visible wrapper that exposes one read-only ElementList through its Elements property.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true), 
    Binding(DomVersion.Level1)]
    internal interface IElementCollection2
    {
        ElementList Elements { get; }
    }
