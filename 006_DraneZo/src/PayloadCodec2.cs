/*
 * EncodeText maps the low byte of each character through an encoding looked up by name and joins
 * the results. ReadEntries builds a load context from the export options, feeds the stream through
 * an XmlEventDispatcher into the loader's writer, and returns the page list that the load fills.
 * Its finally block cleans up whether or not loading throws.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
internal sealed class PayloadCodec2
{
    public static string EncodeText(string data, string key)
    {
        StringBuilder stringBuilder = new StringBuilder();
        string text = data;
        EncodingEntry encoding = EncodingEntry.FromName(key);
        int index = default;
        for (index = 0; index < data.Length; ++index)
        {
            int num = text[index];
            // Only the low 8 bits are kept, so a character above 255 folds onto a lower code: 321
            // becomes 65.
            num &= 255;
            stringBuilder.Append(encoding.ceqv(num));
        }
        return stringBuilder.ToString();
    }

    public static List<SizedItem> ReadEntries(Stream stream, ExportOptions3 document)
    {
        List<SizedItem> result = default;
        DocumentContext2 context = default;
        bool tracked;
        // When tracked comes back false, the finally block resets the HashedFileIndex instance on
        // every exit; when it is true, the instance is left as found.
        HashedFileIndex.GetInstanceTracked(out tracked);
        LoadOptions2 loadOptions = null;
        try
        {
            loadOptions = LoadOptions2.Create();
            loadOptions.SetUriResolver(document.GetUriResolver());
            loadOptions.SetBaseUri(document.GetBaseUri());
            loadOptions.RegisterCallback(new ResponseHandlerRegistry());
            loadOptions.RegisterCallback(new TypeFactoryRegistry());
            context = loadOptions.CreateContext();
            // A new list is created for each call, and whatever the load adds to it is what the
            // method returns.
            context.pageList = new List<SizedItem>();
            context.SetIsInitialized(document.GetEmbedFonts());
            context.pageBounds = document.GetGlyphBounds();
            context.SetIsLoaded(document.GetSubset());
            context.SetIsPaginated(document.GetUseHinting());
            // The resolution sets both the engine scale and the DPI.
            context.SetEngineScale(document.GetResolution());
            context.SetDpi(document.GetResolution());
            context.SetSessionId(document.GetFileName());
            context.SetDocumentModel(document.GetOutputSettings());
            ResourceLoader2 loader = loadOptions.Load(StringDecoder2.GetString(1579565712), context, new MemoryStream());
            XmlEventDispatcher dispatcher = new XmlEventDispatcher();
            dispatcher.SetWriter(loader.GetLoader());
            dispatcher.Dispatch(stream);
            result = context.pageList;
        }
        finally
        {
            if (!tracked)
            {
                HashedFileIndex.GetInstance().ResetInstance();
            }
            // loadOptions is still null if LoadOptions2.Create threw, so only a created instance
            // is disposed.
            if (loadOptions != null)
            {
                loadOptions.Dispose();
            }
        }
        return result;
    }
}
