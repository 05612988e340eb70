/// <summary>
/// PDF dictionary that enumerates as string-keyed IStyleContext2 pairs and adds typed getters. All
/// of them are parameterless and return INumericValue, INodeList, IStringSource, ISelectable,
/// IVector or IStyleContext2. Several come in plain and OrDefault forms, and streams come in raw
/// and decoded forms. RemoveObject and Clear are the members that change the dictionary.
/// </summary>
internal interface IPdfDictionary : PdfDictionary, IStyleContext2, IDocumentNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IStyleContext2>>, System.Collections.IEnumerable
{
    INumericValue GetStringValue();
    INumericValue GetNumberValue();
    INumericValue GetFloatValue();
    INumericValue GetBoolValue();
    INodeList GetArrayValue();
    IStringSource GetTextValue();
    ISelectable GetStreamValue();
    INumericValue GetNameValue();
    INodeList GetArrayItems();
    IVector GetKeys();
    IStyleContext2 GetObject();
    IVector GetValues3();
    IStyleContext2 GetResolvedObject();
    IStyleContext2 GetRequiredObject();
    IStyleContext2 GetIndirectObject();
    IStyleContext2 GetDirectObject();
    INumericValue GetStringOrDefault();
    INumericValue GetNameOrDefault();
    ISelectable GetStreamOrDefault();
    IStyleContext2 GetObjectOrDefault();
    IStyleContext2 RemoveObject();
    INumericValue GetDateValue();
    INumericValue GetIntegerValue();
    ISelectable GetRawStream();
    ISelectable GetDecodedStream();
    void Clear();
}
