/*
 * Writes named attribute values, either one at a time or as a list joined by a CSS separator, each
 * with an important flag.
 */
using System.Collections.Generic;

internal interface IEntryWriter
{
    void Write(string name, IAttributeValue value, bool important);

    void WriteAll(string name, List<IAttributeValue> values, bool important, CssValue separator);

    void SetFlag(string name, bool value);
}
