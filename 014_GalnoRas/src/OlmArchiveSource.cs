/*
 * Wraps an OLM mail storage as a loaded document that reports one page and exposes the mails of a
 * single folder as archive entries. GetFolderEntries picks a folder path and resolves its first
 * segment at the top of the storage. LoadPages then descends one segment per call and, at the last
 * one, turns each mail into a PageDescriptionLoad entry. An empty path or a folder lookup that
 * returns null yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Email.Storage.Olm;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Load;

internal sealed class OlmArchiveSource : LoadedDocument<OlmStorage>, IArchiveDocument
{
    internal OlmArchiveSource(ConvertRequestBuilder requestBuilder) : base(requestBuilder, new ConverterRegistry()) { }

    internal OlmArchiveSource(ConvertRequestBuilder requestBuilder, LoadSettings loadSettings) : base(requestBuilder, loadSettings) { }

    public override void LoadComponent() =>
        document = DocumentLoader2.LoadOlm(Stream);

    public override IDocumentInfo GetDocumentInfo() =>
        new OlmDocumentInfo(GetDocument(), GetLoadOptions());

    public override int GetPageCount2() =>
        1;

    public IEnumerable<ArchiveEntry2> GetFolderEntries()
    {
        var folder = ((OlmLoadOptions)GetLoadOptions()).Folder;
        // With no folder in the load options, the folder with the highest MailCount is used;
        // OrderByDescending is stable, so on a tie the first folder listed wins.
        if (folder == null)
            folder = ((OlmDocumentInfo)GetDocumentInfo()).Folders
                               .OrderByDescending(x => x.MailCount)
                               .Select(x => x.Name)
                               .FirstOrDefault();

        var folderPath = folder;
        if (string.IsNullOrEmpty(folderPath))
            return new ArchiveEntry2[] { };

        // Both slash styles separate levels, so "Inbox/Projects" and "Inbox\Projects" both give
        // ["Inbox", "Projects"].
        var folders = folderPath.Split(new char[] { '/', '\\' },
                                        StringSplitOptions.RemoveEmptyEntries);

        // A path of only separators leaves folders empty, which yields an empty list.
        if (folders.Length == 0)
            return new ArchiveEntry2[] { };

        var root = GetDocument().GetFolder(folders[0], true);
        if (root == null)
            return new ArchiveEntry2[] { };

        return LoadPages(root, folders, 0).ToList();
    }

    private IEnumerable<ArchiveEntry2> LoadPages(OlmFolder folder, string[] folders, int index)
    {
        // Before the last segment: for ["Inbox", "Projects"] at index 0, "Projects" is looked up
        // inside Inbox and the call recurses with index 1, where the mails are collected.
        if (index != folders.Length - 1)
        {
            var name = folders[index + 1];
            var nextFolder = folder.GetFolder(name, false);
            if (nextFolder != null)
                return LoadPages(nextFolder, folders, index + 1);

            return new ArchiveEntry2[] { };
        }

        var pageDescriptions = new List<ArchiveEntry2>();

        for (int i = 0; i < folder.MailInfos.Length; i++)
        {
            pageDescriptions.Add(new PageDescriptionLoad(folder.MailInfos[i].Document));
        }

        return pageDescriptions;
    }
}
