/*
 * Keyed data dictionary that enumerates as string-to-element pairs and offers many parameterless
 * accessors returning numeric values, value lists, boolean holders, a text node, xpy values and
 * elements.
 */
using System.Collections.Generic;

internal interface IFormFieldSet : IDataDictionary, IPdfElement, IDrawableNode, IEnumerable<KeyValuePair<string, IPdfElement>>, System.Collections.IEnumerable
{
    /// <summary>
    /// GetFirst, GetCurrent, GetPrevious and GetNext all return INumericValue2, as do GetParent,
    /// GetSnapshot, GetCopy, GetFirstEntry and GetLastEntry.
    /// </summary>
    INumericValue2 GetFirst();

    INumericValue2 GetCurrent();

    INumericValue2 GetPrevious();

    INumericValue2 GetNext();

    IValueList GetStream2();

    ITextNode GetDictionary();

    IBoolValueHolder GetNames();

    INumericValue2 GetParent();

    IValueList GetArray();

    xpy GetReference();

    IPdfElement GetKey();

    xpy GetIndex();

    IPdfElement GetItem();

    IPdfElement GetProperty();

    IPdfElement GetElement();

    IPdfElement GetEntry();

    INumericValue2 GetSnapshot();

    INumericValue2 GetCopy();

    IBoolValueHolder GetKeys3();

    IPdfElement GetValueAt();

    IPdfElement GetItemAt();

    INumericValue2 GetFirstEntry();

    INumericValue2 GetLastEntry();

    IBoolValueHolder GetKeyList();

    IBoolValueHolder GetValueList();

    /// <summary>
    /// Clear is the only method here that changes state; every other member is a getter.
    /// </summary>
    void Clear();
}
