/*
 * Writes values of several types through an IStreamWriter3, where resource references also need an
 * IDocumentContext, and reads a ResourceRef back from an ITextReader2.
 */
using System.Collections.Generic;
internal interface IValueStore
{
    void SetValue(IStreamWriter3 writer, ResourceRef value, IDocumentContext context);
    void SetValue(IStreamWriter3 writer, ResourceRef[] values, IDocumentContext context);
    void SetValue(IStreamWriter3 writer, bool value);
    void SetValue(IStreamWriter3 writer, Dictionary<string, ResourceRef> values, IDocumentContext context);
    void SetValue(IStreamWriter3 writer, int value);
    void SetValue(IStreamWriter3 writer, string value);
    void SetValue(IStreamWriter3 writer);
    void SetValue(IStreamWriter3 writer, double value);
    void SetValue(IStreamWriter3 writer, bgv value, IDocumentContext context);
    /// <summary>
    /// Returns a nullable ResourceRef, so callers must handle a null result.
    /// </summary>
    ResourceRef? GetValue(ITextReader2 reader);
}
