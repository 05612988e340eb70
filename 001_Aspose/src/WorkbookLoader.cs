/*
 * Loads a zipped spreadsheet package into an existing Workbook, whose worksheets are cleared
 * first. Import runs fixed steps: format info with optional decryption, document properties, the
 * generator parsed from the application name, config, a first content pass, settings, a second
 * content pass, then final cleanup. The current archive is kept both in a field and in
 * context.ahzl, and both are replaced after decryption. A CellsException from these steps becomes
 * a warning, and the archive is always closed.
 */
using System;
using System.Collections;
using System.IO;
using Aspose.Cells;

internal sealed class WorkbookLoader
{
    [FieldFlag]
    private Workbook workbook;

    [FieldFlag]
    private ZipArchive archive;

    private WorkbookContext2 context;

    internal bool IsEncrypted;

    internal WorkbookLoader(Workbook workbook, LoadOptions options)
    {
        this.workbook = workbook;
        context = new WorkbookContext2(workbook, options);
        this.workbook.cisp = new gtm();
        workbook.Worksheets.Clear();
    }

    internal void Import(ZipArchive source)
    {
        archive = source;
        context.ahzl = source;
        try
        {
            ReadFormatInfo();
            ReadDocumentProperties();
            // Reads the application name, so it must follow ReadDocumentProperties.
            context.ahzt = ConversionHelper.ParseOdsGenerator(workbook.BuiltInDocumentProperties.NameOfApplication);
            fhq reader = new fhq(source, workbook);
            reader.awyf();
            ReadConfig();
            // When the first pass returns true a blank sheet is added and loading stops; settings,
            // the second pass and FinishLoading are skipped, though the finally block still closes
            // the archive.
            if (ReadContent(false))
            {
                context.ahzc.Worksheets.Add();
                context.ahzc.ciru = null;
                return;
            }

            ReadSettings();
            ReadContent(true);
            // Drops the sheet whose name context.ahzy points to, when set.
            if (context.ahzy != null)
            {
                context.ahzc.Worksheets.RemoveAt(context.ahzy.asmb.Name);
            }

            FinishLoading();
        }
        catch (CellsException warning)
        {
            workbook.Settings.WarningCallback.Warning(WarningInfo.ciqd(warning));
        }
        finally
        {
            // Closes whichever archive is current, which after decryption is the decrypted one.
            archive.Close();
        }
    }

    private void FinishLoading()
    {
        // Each name's cfyr.alzh string has its spaces replaced with underscores.
        foreach (Name name in context.ahzc.Worksheets.cjcq)
        {
            name.cfyr.alzh = name.cfyr.alzh.Replace(' ', '_');
        }

        context.ahzc.Worksheets.cjcq.cgal = null;
        // Guarantees at least one sheet and, if none is visible, makes the last sheet visible.
        if (context.ahzc.Worksheets.Count == 0)
        {
            context.ahzc.Worksheets.Add();
        }

        bool hasVisibleSheet = false;
        foreach (Worksheet sheet in context.ahzc.Worksheets)
        {
            if (sheet.IsVisible)
            {
                hasVisibleSheet = true;
                break;
            }
        }

        if (!hasVisibleSheet)
        {
            context.ahzc.Worksheets[context.ahzc.Worksheets.Count - 1].IsVisible = true;
        }

        if (context.ahzs.RefreshPivotTables)
        {
            context.ahzc.Worksheets.RefreshPivotTables();
        }
    }

    private void ReadFormatInfo()
    {
        OdsFormatReader formatReader = new OdsFormatReader();
        formatReader.LoadManifest(archive);
        context.ahzu = formatReader.adue;
        FileFormatInfo fileFormatInfo = formatReader.GetFormatInfo();
        FileFormatType formatType = fileFormatInfo.cfcf;
        // The unsigned subtraction matches only 59 and 60, because lower values wrap to large
        // numbers.
        if (formatType == FileFormatType.Ots || (uint)(formatType - 59) <= 1u)
        {
            workbook.cise = fileFormatInfo.cfcf;
        }

        IsEncrypted = fileFormatInfo.IsEncrypted;
        // An encrypted package is decrypted into a new archive that replaces the original, which
        // is closed.
        if (fileFormatInfo.IsEncrypted)
        {
            Hashtable encryptedEntries = formatReader.GetProcessedNames();
            ZipArchive decrypted = DecryptArchive(encryptedEntries);
            archive.Close();
            archive = decrypted;
            context.ahzl = decrypted;
        }
    }

    private void ReadDocumentProperties()
    {
        DocumentPropertiesReader propertiesReader = new DocumentPropertiesReader(context);
        // A -1 result means the entry is missing, so there is nothing to read.
        if (archive.EntryExists(StringTable.xjd(-301310635), true) == -1)
        {
            return;
        }

        XmlTokenReader reader = StreamHelper.OpenEntry(archive, StringTable.xjd(-301310635), false);
        try
        {
            // An empty root element is skipped; the reader is closed either way.
            if (reader.IsEmptyElement())
            {
                reader.SkipElementContent();
                return;
            }

            propertiesReader.ReadDocumentProperties(reader);
        }
        finally
        {
            reader.Close();
        }
    }

    private bool ReadContent(bool useInternal)
    {
        // A fresh loader per call, built with useInternal, returns ReadEntry's result.
        SpreadsheetLoader loader = new SpreadsheetLoader(workbook, context, useInternal);
        return loader.ReadEntry(archive);
    }

    private void ReadSettings()
    {
        WorkbookSettingsApplier settingsApplier = new WorkbookSettingsApplier(context);
        // RunScript runs before the settings entry is read; a missing entry is skipped.
        WorkbookInvoker.RunScript(workbook);
        XmlTokenReader reader = StreamHelper.OpenEntry(archive, StringTable.xjd(-301316022), false);
        if (reader != null)
        {
            settingsApplier.ReadRoot(reader);
            reader.Close();
        }
    }

    private void ReadConfig()
    {
        // Config errors of type CellsException become warnings here, so the import carries on.
        try
        {
            ConfigParser parser = new ConfigParser(context);
            XmlTokenReader reader = StreamHelper.OpenEntry(archive, StringTable.xjd(-301310148), false);
            if (reader != null)
            {
                parser.ParseBlock(reader);
                reader.Close();
            }
        }
        catch (CellsException warning)
        {
            workbook.Settings.WarningCallback.Warning(WarningInfo.ciqd(warning));
        }
    }

    private ZipArchive DecryptArchive(Hashtable encryptedEntries)
    {
        // If the table has an entry under this key, its decrypted and decompressed bytes are
        // opened as the new zip; otherwise the archive is rebuilt entry by entry in memory.
        EncryptedEntry packageEntry = (EncryptedEntry)encryptedEntries[StringTable.xjd(-301400579)];
        if (packageEntry == null)
        {
            MemoryStream memoryStream = new MemoryStream();
            ArchiveEntryStream entryStream = new ArchiveEntryStream(memoryStream);
            entryStream.SetCompressionMethod((CompressionMethod)2);
            entryStream.SetArchiveFormat((ArchiveFormat)0);
            foreach (ArchiveEntry item in archive)
            {
                // Entries for which vrh() is true are left out of the rebuilt archive.
                if (item.vrh())
                {
                    continue;
                }

                entryStream.CreateEntry(item.vqz());
                EncryptedEntry encryptedEntry = (EncryptedEntry)encryptedEntries[item.vqz()];
                if (encryptedEntry == null)
                {
                    // Entries with no encryption record are copied as they are.
                    PackageEntryHelper.CopyEntryToStream(archive, item, entryStream);
                }
                else
                {
                    bool decompress = true;
                    // These three entries, including the settings and config entries read later,
                    // are decrypted without decompression.
                    if (item.vqz().Equals(StringTable.xjd(-301339549)) || item.vqz().Equals(StringTable.xjd(-301316022)) || item.vqz().Equals(StringTable.xjd(-301310148)))
                    {
                        decompress = false;
                    }

                    byte[] array = encryptedEntry.ReadDecrypted(workbook.Settings.Password, decompress);
                    entryStream.Write(array, 0, array.Length);
                }

                // Reserved follows every written entry; Finish and rewinding let ZipArchive.Open
                // read the new archive from its start.
                entryStream.Reserved();
            }

            entryStream.Finish();
            memoryStream.Position = 0L;
            return ZipArchive.Open(memoryStream);
        }

        return ZipArchive.Open(new MemoryStream(packageEntry.ReadDecrypted(workbook.Settings.Password, true)));
    }
}
