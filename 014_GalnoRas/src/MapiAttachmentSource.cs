using Aspose.Email.Mapi;
using GalnoRas.Conversion.Exceptions;
using System.Collections.Generic;
using System.IO;

internal sealed class MapiAttachmentSource : EmailDocumentBase<MapiMessage>, IArchiveDocument
{
    internal MapiAttachmentSource(ConvertRequestBuilder converter, System.Collections.Generic.List<string> fonts) : this(converter, fonts, (LoadSettings)new ConverterRegistry())
    {
    }

    internal MapiAttachmentSource(ConvertRequestBuilder converter, System.Collections.Generic.List<string> fonts, LoadSettings cultureInfoProvider) : base(converter, fonts, cultureInfoProvider)
    {
    }

    public override void GetPageCount2()
    {
        try
        {
            Aspose.Email.LoadOptions loadOptions = EmailDocumentBase<MapiMessage>.DetectLoadOptions(((LoadedDocument<MapiMessage>)this).GetPageCount2());
            document = DocumentLoader2.LoadMapiMessage((System.IO.Stream)((LoadedDocument<MapiMessage>)this).GetPageCount2(), loadOptions);
        }
        catch
        {
            throw new GalnoRas.Conversion.Exceptions.GalnoRasConversionException(ResourceStrings.GetString(1061120359));
        }
    }

    /// <inheritdoc/>
    public override GalnoRas.Conversion.Contracts.IDocumentInfo DocumentInfo
    {
        get
        {
            return new GalnoRas.Conversion.Contracts.EmailDocumentInfo(GetDocument(), ((LoadedDocument<MapiMessage>)this).GetPageCount2(), ((LoadedDocument<MapiMessage>)this).GetPageCount2());
        }
    }

    public IEnumerable<ArchiveEntry2> GetAttachments()
    {
        MapiAttachmentCollection attachments = GetDocument().Attachments;
        for (int i = 0; i < attachments.Count; i++)
        {
            MapiAttachment mapiAttachment = attachments[i];
            string fileName = GetAttachmentFileName(mapiAttachment);
            yield return BuildAttachmentDocument(mapiAttachment, fileName);
        }
    }

    private ArchiveEntry2 BuildAttachmentDocument(MapiAttachment attachment, string fileName)
    {
        MapiObjectProperty objectData = attachment.ObjectData;
        System.IO.MemoryStream stream;
        ArchiveEntry2 entry;
        if (objectData != null && objectData.IsOutlookMessage)
        {
            using (MemoryStream memoryStream = ToMemoryStream(objectData.Data))
            {
                MapiMessage mapiMessage = DocumentLoader2.LoadMapiMessage(memoryStream, EmailDocumentBase<MapiMessage>.DetectLoadOptions(memoryStream));
                stream = new System.IO.MemoryStream();
                mapiMessage.Save(stream);
                stream.Seek(0L, System.IO.SeekOrigin.Begin);
                entry = new NamedStream(fileName, stream);
            }
        }
        else
        {
            return BuildRawAttachment(attachment, fileName);
        }

        return entry;
    }

    private static string GetAttachmentFileName(MapiAttachment attachment)
    {
        return attachment.LongFileName ?? attachment.FileName ?? ResourceStrings.GetString(1061120401);
    }

    private ArchiveEntry2 BuildRawAttachment(MapiAttachment attachment, string fileName)
    {
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        attachment.Save((System.IO.Stream)stream);
        stream.Seek(0L, System.IO.SeekOrigin.Begin);
        return new NamedStream(fileName, stream);
    }

    private static System.IO.MemoryStream ToMemoryStream(byte[] data)
    {
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(data);
        memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
        return memoryStream;
    }
}
