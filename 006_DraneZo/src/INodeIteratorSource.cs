using System.Runtime.InteropServices;

using System.Runtime.CompilerServices;

using DraneZo;

/// <summary>
/// The read-only root, whatToShow mask and filter, shared by node iterators and tree walkers.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), Scriptable, ComVisible, ElementType(ElementKind.Dom)]
internal interface INodeIteratorSource : System.IDisposable {
    [BindingName("root")] NodeRef Root {
        get;
    }

    [BindingName("whatToShow")] long WhatToShow {
        get;
    }

    [BindingName("filter")] INodeFilter Filter {
        get;
    }
}
