/*
 * Holds a text together with one state value and one attribute map per character, plus a
 * string-keyed property dictionary and a separate integer-keyed character map. InitializeState
 * rebuilds the per-character arrays from Text and replaces Properties, so Append and ResetForText
 * drop every earlier attribute and property. AssignRange writes an attribute over a span and
 * adjusts the neighbouring states, and the Lookup, IndexOf and FindRunStart methods scan forward
 * or backward from CurrentIndex to find where a run of equal values ends. Character reads go
 * through CharMap, which none of the text-setting methods touch.
 */
using System;
using System.Collections.Generic;

internal class TextBuffer3 : ITextReader
{
    /// <summary>
    /// Holds one of StateNone, StateIgnored, StateEnd or StateStart per character, with the same
    /// length as Text.
    /// </summary>
    internal int[] CharStates;
    /// <summary>
    /// Cursor shared by ToMap, the run scans and the CharMap readers; CharAt moves it.
    /// </summary>
    internal int CurrentIndex;
    internal string Text;
    internal Dictionary<int, char> CharMap = new Dictionary<int, char>();
    internal Dictionary<string, object> Properties = new Dictionary<string, object>();
    /// <summary>
    /// One map per character index; the keys are TextBuffer3 instances used as attribute
    /// identities.
    /// </summary>
    internal List<Dictionary<TextBuffer3, object>> AttributeRuns = new List<Dictionary<TextBuffer3, object>>();
    /// <summary>
    /// Only read here, through StartColumn and ColumnNumber.
    /// </summary>
    private int startColumn;
    private int columnNumber;
    public TextBuffer3()
    {
    }
    /// <summary>
    /// Registers the key with an empty value after InitializeState has set up a fresh Properties
    /// dictionary, so the entry survives construction.
    /// </summary>
    public TextBuffer3(string key)
    {
        Text = string.Empty;
        InitializeState();
        if (!ToDictionary().ContainsKey(key))
        {
            ToDictionary().Add(key, string.Empty);
        }
    }
    /// <summary>
    /// Builds from the source's current position and columns rather than from its Text.
    /// </summary>
    public TextBuffer3(TextBuffer3 source)
    {
        InitializeState(source);
    }
    internal static int StateEnd = 2;
    internal static int StateStart = 3;
    internal static int StateIgnored = 1;
    internal static int StateNone = 0;
    [System.Runtime.CompilerServices.SpecialName]
    public virtual void Append(string text)
    {
        // Replaces Text rather than adding to it and resets all per-character state, the same as
        // ResetForText.
        Text = text;
        InitializeState();
    }
    public virtual void ResetForText(string text)
    {
        Text = text;
        InitializeState();
    }
    /// <summary>
    /// Clamps start to 0 and end to Text.Length - 1, then marks the neighbours of the range so the
    /// range reads as a separate run. Neighbour slots outside the text are skipped.
    /// </summary>
    public virtual void AssignRange(TextBuffer3 attribute, object[] values, int start, int end)
    {
        start = Math.Max(start, 0);
        end = Math.Min(end, Text.Length - 1);
        // Example: a span starting at 3 whose slot 3 is Start turns slot 2 into Start if it was
        // Ignored, and otherwise into None.
        if (start > 0 && CharStates[start] == StateStart)
        {
            if (CharStates[start - 1] == StateIgnored)
            {
                CharStates[start - 1] = StateStart;
            }
            else
            {
                CharStates[start - 1] = StateNone;
            }
        }
        if (end + 1 < CharStates.Length && CharStates[end + 1] == StateStart)
        {
            CharStates[end + 1] = StateNone;
        }
        else if (end + 1 < CharStates.Length && CharStates[end + 1] == StateIgnored)
        {
            CharStates[end + 1] = StateEnd;
        }
        for (int index = start; index <= end; index++)
        {
            CharStates[index] = StateNone;
            // A values array shorter than the span repeats its last element: two values over
            // indexes 0 to 4 give elements 0, 1, 1, 1, 1.
            int valueIndex = Math.Min(index, values.Length - 1);
            // An existing value for this attribute at that index is replaced, so a range can be
            // assigned twice over the same characters.
            AttributeRuns[index][attribute] = values[valueIndex];
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual Dictionary<string, object> ToDictionary()
    {
        return this.Properties;
    }
    public virtual object GetProperty(string key)
    {
        if (this.Properties.ContainsKey(key))
        {
            return this.Properties[key];
        }
        return null;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual IDictionary<TextBuffer3, object> ToMap()
    {
        // Returns the live map at CurrentIndex, so changes made to it change the buffer.
        return AttributeRuns[CurrentIndex];
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual int NextPosition()
    {
        // Moves forward at least one slot and skips Ignored slots, stopping at the end of the
        // array.
        int position = CurrentIndex;
        do
        {
            position++;
        } while (position < CharStates.Length && CharStates[position] == StateIgnored);
        return position;
    }
    /// <summary>
    /// Returns the first index after CurrentIndex whose value for the attribute differs, or
    /// AttributeRuns.Count at the end: values A, A, B from index 0 give 2. A null current value
    /// keeps the scan going while later values are also null.
    /// </summary>
    public virtual int Lookup(TextBuffer3 attribute)
    {
        int position = CurrentIndex;
        object current = ToMap()[attribute];
        if (current == null)
        {
            do
            {
                position++;
            } while (position < AttributeRuns.Count && AttributeRuns[position][attribute] == null);
        }
        else
        {
            do
            {
                position++;
            } while (position < AttributeRuns.Count && current.Equals(AttributeRuns[position][attribute]));
        }
        return position;
    }
    /// <summary>
    /// Compares whole maps by their entries, so the loop stops at the first map with different
    /// contents or at the end of the text.
    /// </summary>
    public virtual int Lookup(Dictionary<TextBuffer3, object> attributes)
    {
        int position = CurrentIndex;
        do
        {
            position++;
        } while (position < AttributeRuns.Count && SameMap(attributes, AttributeRuns[position]));
        return position;
    }
    /// <summary>
    /// Order does not matter: the maps must have equal counts, and for each key of the first map
    /// the second must hold an equal value under the same key.
    /// </summary>
    private static bool SameMap(Dictionary<TextBuffer3, object> first, Dictionary<TextBuffer3, object> second)
    {
        if (first.Count != second.Count)
        {
            return false;
        }
        foreach (KeyValuePair<TextBuffer3, object> entry in first)
        {
            object other;
            if (!second.TryGetValue(entry.Key, out other) || !object.Equals(entry.Value, other))
            {
                return false;
            }
        }
        return true;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual int Position()
    {
        // Walks back from CurrentIndex to the nearest slot that is not Ignored.
        int position = CurrentIndex;
        for (; CharStates[position] == StateIgnored; position--)
        {
            continue;
        }
        return position;
    }
    /// <summary>
    /// Walks backward from CurrentIndex - 1 while the previous slot has the same value, stopping
    /// at the start of the text.
    /// </summary>
    public virtual int IndexOf(TextBuffer3 attribute)
    {
        int position = CurrentIndex - 1;
        object current = ToMap()[attribute];
        try
        {
            if (current == null)
            {
                while (position > 0 && AttributeRuns[position - 1][attribute] == null)
                {
                    position--;
                }
            }
            else
            {
                while (position > 0 && current.Equals(AttributeRuns[position - 1][attribute]))
                {
                    position--;
                }
            }
        }
        catch (System.IndexOutOfRangeException ex)
        {
            _ = ex.Message;
        }
        // If an index error was caught, the position reached so far is returned.
        return position;
    }
    /// <summary>
    /// Like IndexOf but for the whole map, compared by entries, starting from CurrentIndex
    /// itself.
    /// </summary>
    public virtual int FindRunStart(Dictionary<TextBuffer3, object> attributes)
    {
        int position = CurrentIndex;
        try
        {
            while (position > 0 && SameMap(attributes, AttributeRuns[position - 1]))
            {
                position--;
            }
        }
        catch (System.IndexOutOfRangeException ex)
        {
            _ = ex.Message;
        }
        return position;
    }
    public virtual char PeekNext()
    {
        // Reads CharMap by key, not Text.
        return this.CharMap[this.CurrentIndex];
    }
    private void InitializeState()
    {
        Properties = new Dictionary<string, object>();
        // Adds one empty map and one StateNone per character of Text; an empty Text leaves both
        // empty.
        AttributeRuns = new List<Dictionary<TextBuffer3, object>>();
        for (int index = 0; index < Text.Length; index++)
        {
            AttributeRuns.Add(new Dictionary<TextBuffer3, object>());
        }
        CharStates = new int[Text.Length];
        for (int index = 0; index < CharStates.Length; index++)
        {
            CharStates[index] = StateNone;
        }
    }
    private void InitializeState(TextBuffer3 source)
    {
        // With the base ToDictionary this is the source's own dictionary, so property changes show
        // in both buffers.
        Properties = source.ToDictionary();
        // The slot count is the source's ColumnNumber minus StartColumn; the first character comes
        // from PeekPrevious and each later one from ReadChar.
        int count = source.ColumnNumber() - source.StartColumn();
        AttributeRuns = new List<Dictionary<TextBuffer3, object>>();
        CharStates = new int[count];
        char current = source.PeekPrevious();
        char[] chars = new char[count];
        for (int index = 0; index < count; index++)
        {
            chars[index] = current;
            CharStates[index] = StateNone;
            // Each slot gets its own copy of the source's current attribute map.
            AttributeRuns.Add(new Dictionary<TextBuffer3, object>(source.ToMap()));
            current = source.ReadChar();
        }
        Text = new string(chars);
    }
    public virtual char PeekPrevious()
    {
        // Reads one fixed property key only when Properties has any entry; an empty dictionary
        // gives '\0'.
        if (this.ToDictionary().Count > 0)
        {
            return (char)this.ToDictionary()[StringDecoder2.DecodeString(1580706923)];
        }
        return '\0';
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual int StartColumn()
    {
        return this.startColumn;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual int ColumnNumber()
    {
        return this.columnNumber;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public virtual int Length()
    {
        // Returns CurrentIndex, not the text length.
        return this.CurrentIndex;
    }
    public virtual void SetCurrentIndex(int index)
    {
        CurrentIndex = index;
    }
    public virtual char PeekChar()
    {
        // Reads the key Count - 1, so it expects CharMap keys to run from 0 upward without gaps.
        return this.CharMap[this.CharMap.Count - 1];
    }
    public virtual char ReadChar()
    {
        // Returns the character after CurrentIndex without moving the cursor, or the current
        // character at the last key.
        if (this.CurrentIndex + 1 <= this.CharMap.Count - 1)
        {
            return this.CharMap[CurrentIndex + 1];
        }
        return this.CharMap[CurrentIndex];
    }
    public virtual char CharBefore()
    {
        // A CurrentIndex of 3 reads key 2; any CurrentIndex of 1 or less reads key 0.
        if (this.CurrentIndex - 1 >= 1)
        {
            return this.CharMap[this.CurrentIndex - 1];
        }
        return this.CharMap[0];
    }
    public virtual char CharAt(int index)
    {
        // The cursor moves even when the index is out of range, and in that case a space is
        // returned.
        CurrentIndex = index;
        if (CharMap.Count - 1 >= index && index >= 0)
        {
            return CharMap[index];
        }
        return ' ';
    }
}
