/*
 * Contract over lists of IContextState: it filters a whole list, from an index, or over a
 * start-to-end range, tests inclusion whole or from an index, and gets or sets a value by key.
 */
using System.Collections.Generic;

#pragma warning disable 1591

namespace DraneZo;

internal interface IListProcessor : IPathNode, IListMarker
{
    List<IContextState> Filter(List<IContextState> states);

    List<IContextState> Filter(List<IContextState> states, int index);

    string GetValue(IKeyRef key);

    void SetValue(IKeyRef key, IValueSetter setter);

    bool Includes(List<IContextState> states);

    bool Includes(List<IContextState> states, int index);

    List<IContextState> FilterRange(List<IContextState> states, int start, int end);
}
