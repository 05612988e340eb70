/*
 * Looks up IFormattingOptions header values by name, optionally within an lhu scope; GetHeaders
 * returns a StyleMap from string names to lists of string pairs.
 */
using System.Collections.Generic;

internal interface IHeaderTable
{
    StyleMap<string, List<KeyValuePair<string, string>>> GetHeaders();
    void SetHeader(string name, IFormattingOptions value);
    bool ContainsHeader(string name, lhu scope);
    bool ContainsHeader(string name);
    IFormattingOptions GetHeader(string name, lhu scope);
    IFormattingOptions GetHeader(string name);
    IFormattingOptions GetRawHeader(string name);
    IFormattingOptions FindHeader(string name);
    IFormattingOptions GetHeaderByKey(FontFlags key);
    IExtendedObject GetValues(string name);
}
