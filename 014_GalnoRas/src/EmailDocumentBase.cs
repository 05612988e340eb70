/*
 * Base class for loaded email documents. Each one counts as a single page and keeps the resource
 * whitelist it was given. It also provides a static way to choose load options from the format
 * detected in a stream.
 */
using Aspose.Email;
using Aspose.Email.Tools;
using System.Collections.Generic;
using System.IO;

internal abstract class EmailDocumentBase<T> : LoadedDocument<T>
{
    private readonly List<string> _whitelist;

    protected EmailDocumentBase(ConvertRequestBuilder request, List<string> whitelist, LoadSettings settings)
        : base(request, settings)
    {
        _whitelist = whitelist;
    }

    public override int GetPageCount2()
    {
        return 1;
    }

    public List<string> GetWhitelist()
    {
        return _whitelist;
    }

    protected static LoadOptions DetectLoadOptions(Stream stream)
    {
        FileFormatInfo fileInfo = FileFormatUtil.DetectFileFormat(stream);
        var formatsList = new Dictionary<FileFormatType, LoadOptions>
        {
            { FileFormatType.Msg, new MsgLoadOptions() },
            { FileFormatType.Emlx, new EmlxLoadOptions() }
        };
        // Every format other than Msg and Emlx, including one that could not be detected, falls
        // back to Eml load options.
        if (!formatsList.ContainsKey(fileInfo.FileFormatType))
        {
            return new EmlLoadOptions();
        }
        return formatsList[fileInfo.FileFormatType];
    }
}
