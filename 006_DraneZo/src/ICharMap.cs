using System.Collections.Generic;

/// <summary>
/// Combines character reading over a text with a stack of attributes.
/// </summary>
internal interface ICharMap
{
    int GetPosition();
    char Read();
    char Peek();
    char PeekNext();
    /// <summary>
    /// Attributes can be pushed one key at a time or as a whole dictionary.
    /// </summary>
    int Push(AttributeKey key);
    int Push(Dictionary<AttributeKey, object> attributes);
    int Pop();
    int Remove(AttributeKey key);
    int Apply(Dictionary<AttributeKey, object> attributes);
    char Current();
    char Previous();
    int GetLength();
    int GetDepth();
    void SetText(string text);
    Dictionary<string, object> GetValues();
    IDictionary<AttributeKey, object> GetAttributes();
    char CharAt(int index);
    int GetStart();
}
