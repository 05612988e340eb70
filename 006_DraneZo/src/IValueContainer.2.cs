/*
 * Holds values reached through an int indexer named Value, with move, remove and reset, plus a
 * name, value text and string translation.
 */
using System.Runtime.CompilerServices;

internal interface IValueContainer : aaei, wuk
{
    object GetValueAs<T>();
    string Translate(string value);
    void Reset();
    void Move(int from, int to);
    string GetValueText();
    string GetName();
    void Remove(int index);
    [IndexerName("Value")]
    object this[int index] {
        get;
        set;
    }
}
