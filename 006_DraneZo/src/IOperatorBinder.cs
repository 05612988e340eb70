/// <summary>
/// Defines eighteen Render overloads, each returning a Failure2. The first argument is a Document8
/// or a ContentHandle; the second is a Codec, Serializer, HeaderBuilder2, DataSource2, Compressor2,
/// Toggle2 or HostWrapper; the last is a string name or, only alongside a ContentHandle, a
/// ContentSource2. Serializer, HeaderBuilder2 and Toggle2 take only a string name, in a document
/// form and a handle form. Codec, DataSource2, Compressor2 and HostWrapper each have three forms:
/// document with name, handle with name, and handle with content.
/// </summary>
internal interface IOperatorBinder {
    Failure2 Render(Document8 document, Codec codec, string name);
    Failure2 Render(ContentHandle handle, Codec codec, string name);
    Failure2 Render(ContentHandle handle, Codec codec, ContentSource2 content);
    Failure2 Render(Document8 document, Serializer serializer, string name);
    Failure2 Render(ContentHandle handle, Serializer serializer, string name);
    Failure2 Render(Document8 document, HeaderBuilder2 builder, string name);
    Failure2 Render(ContentHandle handle, HeaderBuilder2 builder, string name);
    Failure2 Render(Document8 document, DataSource2 source, string name);
    Failure2 Render(ContentHandle handle, DataSource2 source, string name);
    Failure2 Render(ContentHandle handle, DataSource2 source, ContentSource2 content);
    Failure2 Render(Document8 document, Compressor2 compressor, string name);
    Failure2 Render(ContentHandle handle, Compressor2 compressor, string name);
    Failure2 Render(ContentHandle handle, Compressor2 compressor, ContentSource2 content);
    Failure2 Render(Document8 document, Toggle2 toggle, string name);
    Failure2 Render(ContentHandle handle, Toggle2 toggle, string name);
    Failure2 Render(Document8 document, HostWrapper host, string name);
    Failure2 Render(ContentHandle handle, HostWrapper host, string name);
    Failure2 Render(ContentHandle handle, HostWrapper host, ContentSource2 content);
}
