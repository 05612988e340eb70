/*
 * Copies the description, MIME type and name of a FileSpecification into a new PdfAttachment, and
 * sets nothing else on it.
 */
using GalnoRas.Metadata.Formats.Document;
using DraneZo;






internal sealed class FileSpecificationMapper
{
    public PdfAttachment ConvertAttachment(FileSpecification specification)
    {
        var attachment = new PdfAttachment();
        attachment.SetDescription(specification.Description);
        attachment.SetMimeType(specification.MIMEType);
        attachment.SetName(specification.Name);
        return attachment;
    }
}
