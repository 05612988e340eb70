/*
 * Writes a workbook in the XLSB format. When a password is present, Close saves the package to
 * memory and encrypts it. It then stores the encryption info and the encrypted package as two
 * named streams in a compound storage. Without a password, the package is saved straight to the
 * target stream. WriteDocumentSignature copies selected parts from the source package, and
 * PrepareSave picks the compression level.
 */
using System.Collections;
using System.IO;
using Aspose.Cells;

internal sealed class XlsbWorkbookWriter : WorkbookWriter2
{
    internal XlsbWorkbookWriter(Workbook workbook, bool isMacroEnabled, SaveOptions options)
        : base(workbook, options)
    {
        Options = options;
        IsMacroEnabled = isMacroEnabled;
        Format = FileFormatType.Xlsb;
    }

    public override void Close(Stream stream)
    {
        WorkbookSettings settings = SourceWorkbook.Settings;
        string text = settings.Password;
        // With no explicit password, a fixed password string is used only when the workbook is
        // default-encrypted, protected, and has a nonzero password hash.
        if (string.IsNullOrEmpty(text) && settings.IsDefaultEncrypted && settings.IsProtected && SourceWorkbook.Worksheets.ProtectionInfo.GetPasswordHash() != 0)
        {
            text = StringTable.GetString(-301427051);
        }
        if (!string.IsNullOrEmpty(text))
        {
            MemoryStream memoryStream = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
            SaveTo(memoryStream);
            // The stream is rewound so EncryptPackage reads the package from its start.
            memoryStream.Seek(0L, SeekOrigin.Begin);
            Encryptor encryptor = new Encryptor(text, settings.GetEncryptionType());
            MemoryStream content = encryptor.GetEncryptionInfo();
            memoryStream = encryptor.EncryptPackage(memoryStream);
            EncryptionContext context = new EncryptionContext(PackageKind.Encrypted);
            // The info stream and the encrypted package go into the root storage under two fixed
            // names.
            context.GetRootStorage().AddStream(StringTable.GetString(-301338768), content);
            context.GetRootStorage().AddStream(StringTable.GetString(-301339585), memoryStream);
            context.Save(stream);
        }
        else
        {
            SaveTo(stream);
        }
    }

    public override int Count()
    {
        return 16777248;
    }

    internal override void WriteDocumentSignature()
    {
        if (PartCollection != null)
        {
            // Ribbon parts are only checked when RibbonXml holds at least one character.
            if (SourceWorkbook.RibbonXml != null && SourceWorkbook.RibbonXml.Length != 0)
            {
                HasPart(StringTable.GetString(-301089724));
                HasPart(StringTable.GetString(-301089362));
            }
            // The signature part is only checked when the source package carries a signature.
            if (SourceWorkbook.SourcePackage != null && SourceWorkbook.SourcePackage.Signature != null)
            {
                HasPart(StringTable.GetString(-301090724));
            }
            HasPart(StringTable.GetString(-301089385));
            HasPart(StringTable.GetString(-301089401));
            CopyPart(StringTable.GetString(-301089302), StringTable.GetString(-301089302));
            CopyPart(StringTable.GetString(-301089324), StringTable.GetString(-301089324));
            CopyCustomXmlParts();
        }
    }

    private void CopyCustomXmlParts()
    {
        // Nothing to copy without a source package, a target part collection, or any source parts.
        if (SourceWorkbook.SourcePackage == null || PartCollection == null || SourceWorkbook.SourcePackage.Parts.Count == 0)
        {
            return;
        }
        ArrayList parts = SourceWorkbook.SourcePackage.Parts;
        // Only the first part under the third prefix is copied, and none at all if the save
        // context says it was already copied.
        bool copyPending = !SaveContext.IsPartCopied;
        for (int i = 0; i < parts.Count; i++)
        {
            DefinedNameEntry2 entry = (DefinedNameEntry2)parts[i];
            if (entry.TargetPath.StartsWith(StringTable.GetString(-301089494)) || entry.TargetPath.StartsWith(StringTable.GetString(-301089510)))
            {
                // Custom parts are copied, then registered by their part names through
                // CopyCustomPart.
                CopyPart(entry.SourcePath, entry.TargetPath);
                string sheetName = EnumStringConverter.ToPartName(entry.SourcePath);
                string customXml = EnumStringConverter.ToPartName(entry.TargetPath);
                CopyCustomPart(sheetName, customXml);
            }
            else if (copyPending && entry.TargetPath.StartsWith(StringTable.GetString(-301089521)))
            {
                copyPending = false;
                CopyPart(entry.SourcePath, entry.TargetPath);
            }
        }
    }

    internal override void PrepareSave()
    {
        // The base preparation runs first. The compression is then set on ContentWriter.
        base.PrepareSave();
        XlsbSaveOptions xlsbOptions = Options as XlsbSaveOptions;
        if (xlsbOptions != null)
        {
            // The level from XlsbSaveOptions is cast straight to CompressionMethod. Any other
            // options type gets Level6.
            ContentWriter.SetCompression((CompressionMethod)xlsbOptions.CompressionLevel);
            return;
        }
        ContentWriter.SetCompression(CompressionMethod.Level6);
    }
}
