/// <summary>
/// Push-style sink for parsed content. Callers mark element, section and group boundaries through
/// paired Begin/End calls, and feed in entries, references, values, comments, literals, properties,
/// lists, arrays, numbers, text, open and close tokens, and instructions. SetAttribute has an
/// overload with a replace flag, and Flush and Complete are separate members.
/// </summary>
internal interface IContentHandler : IBaseCollection
{
    void BeginElement(jlf element);
    void EndElement(jlf element);
    void AddEntry(kpe entry);
    void AddReference(rzu reference);
    void AddValue(object value);
    void AddComment(wdc comment);
    void AddLiteral(object value);
    void AddProperty(object key, ffo<object> value);
    void AddList(ffo<object> items);
    void AddNumber(nmu number);
    void AddText(tdx text);
    void AddOpen(ogv token);
    void AddClose(ogw token);
    void SetAttribute(opm name, object value, bool replace);
    void Flush();
    void AddArray(ffo<object> items);
    void SetProperty(string name, object value);
    void BeginSection(rtl section);
    void EndSection(rtl section);
    void AddInstruction(kgh instruction);
    void BeginGroup(aen group);
    void EndGroup(aen group);
    void SetAttribute(opm name, object value);
    void Complete();
}
