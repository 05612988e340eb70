/// <summary>
/// Walks a text one character at a time as a cursor, using First, Last, Next, Previous and SetIndex
/// within begin and end indices, and reports the runs over which character attributes stay the
/// same.
/// </summary>
internal interface IAttributedCharIterator
{
    int GetRunStart();

    char First();

    char Last();

    char Current();

    int GetAttributeRunStart(CharAttribute attribute);

    int GetAttributeRunStart(System.Collections.Generic.Dictionary<CharAttribute, object> attributes);

    int GetRunLimit();

    int GetAttributeRunLimit(CharAttribute attribute);

    /// <summary>
    /// The dictionary overload of the run limit is named GetAttributesRunLimit, while the matching
    /// run start overload keeps the name GetAttributeRunStart.
    /// </summary>
    int GetAttributesRunLimit(System.Collections.Generic.Dictionary<CharAttribute, object> attributes);

    char Next();

    char Previous();

    int GetBeginIndex();

    int GetEndIndex();

    void SetText(string text);

    System.Collections.Generic.Dictionary<string, object> GetNamedAttributes();

    System.Collections.Generic.IDictionary<CharAttribute, object> GetAttributes();

    char SetIndex(int index);

    int GetIndex();
}
