/*
 * Tests an object's kind (null, indirect, array or dictionary) and reads its value, text or
 * stream.
 */
using System.IO;

internal interface IFlagProvider
{
    bool IsNull();
    bool IsIndirect();
    bool IsArray();
    bool IsDictionary();
    object GetValue();
    string GetText();
    Stream GetStream();
}
