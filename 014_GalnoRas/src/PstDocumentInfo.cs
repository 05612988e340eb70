/*
 * Exposes a PST mailbox as an archive document that reports a single page and lists its folders.
 * ListFolders starts a folder walk at the root folder with depth 0 and collects it with ToList, so
 * the whole walk runs during that call.
 */
using System.Collections.Generic;
using System.Linq;
using Aspose.Email.Storage.Pst;

internal sealed partial class PstDocumentInfo : LoadedDocument<PersonalStorage>, IArchiveDocument
{
    internal PstDocumentInfo(ConvertRequestBuilder builder) : base(builder, new ConverterRegistry())
    {
    }

    internal PstDocumentInfo(ConvertRequestBuilder builder, LoadSettings settings) : base(builder, settings)
    {
    }

    public override int GetPageCount2()
    {
        return 1;
    }

    public IEnumerable<ArchiveEntry2> ListFolders()
    {
        return EnumerateFolders(GetDocument().RootFolder, 0).ToList();
    }

    private IEnumerable<ArchiveEntry2> EnumerateFolders(FolderInfo folder, int depth)
    {
        return new PstFolderWalker(-2) { eps = this, epr = folder, epu = depth };
    }
}
