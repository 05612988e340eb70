/*
 * Node type adding a bue resource set, an eao graphics state and an IPageBuilder text state.
 */
using System.Runtime.CompilerServices;

       internal interface IPageState : IOutlineNode, IDomNode, IExtendedNode
    {
        bue GetResourceSet();
        eao GetGraphicsState();
        IPageBuilder GetTextState();
    }
