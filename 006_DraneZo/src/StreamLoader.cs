/*
 * Reads the stream through XmlPipeline.ParseXmlStream and returns the parsed entry list.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class StreamLoader {
    public static List<SizedItem> ReadEntries(Stream stream, DocumentSaveSettings settings) {
        return XmlPipeline.ParseXmlStream(stream);
    }
}
