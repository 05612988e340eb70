/// <summary>
/// Document node that is also a channel state and stream object, exposing related maps (host,
/// target, sibling, next, previous), its value, definition, metadata, layout and brush with
/// setters, and events. Paint and PaintBytes each take a replace flag, and GetOrCreateEvents takes
/// a create flag.
/// </summary>
internal interface IDocumentNode : DocumentContext, IChannelState, IStreamObject
{
INamedValueMap GetHost();
INamedValue GetDefinition();
void SetDefinition(INamedValue definition);
ITreeNavigator GetContext();
FieldKind3 GetMetadata();
void SetMetadata(FieldKind3 metadata);
INamedValueMap GetTarget();
IMutableNodeList GetFill();
IStreamObject GetValue();
void SetValue(IStreamObject value);
INamedValueMap GetSibling();
IObjectDictionary GetEvents();
IDocumentCollection GetHandler();
INamedValueMap GetNext();
IChannelState GetSelection();
PdfStream GetLayout();
void SetLayout(PdfStream layout);
XmpDictionary GetBrush();
void SetBrush(XmpDictionary brush);
ManifestIndex GetManifest();
INamedValueMap GetPrevious();
void Paint(XmpDictionary brush, bool replace);
void PaintBytes(byte[] data, bool replace);
object GetTag();
void Flush();
void Bind(string name, IStreamObject value);
IObjectDictionary GetOrCreateEvents(bool create);
}
