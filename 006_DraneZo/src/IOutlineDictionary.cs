/*
 * An object dictionary for an outline item with a name, a target node, on and off toggle states,
 * open and hidden flags and a set of states.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IOutlineDictionary : IObjectDictionary, IDocumentNode2, IDocumentNode, IEnumerable<KeyValuePair<string, IDocumentNode2>>, IEnumerable
{
    INamedValue GetName();

    IDocumentNode2 GetTarget();

    IToggleable3 GetOnState();
    
    IToggleable3 GetOffState();
    
    bool IsOpen();

    bool IsHidden();

    IStateSet GetStates();
}
