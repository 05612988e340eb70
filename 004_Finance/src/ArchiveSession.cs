/*
 * Gathers, for one export of a DocumentSession, the sheets to write and the names and directories
 * derived from either a target address or the ColumnSettings. The constructor fixes names and
 * paths first, then SelectSheets fills selectedEntries and CollectLinkedItems scans those sheets'
 * hyperlinks, so both run once, during construction. The path getters each build a CommandWriter
 * from outputDirectory plus a name from StringTable2. Numbered file names depend on a sheet's
 * position in selectedEntries, and FindSlotName reproduces that numbering.
 */
using System.Collections;
using System.IO;

internal sealed class ArchiveSession {
    internal DocumentSession archive;
    internal string entryName;
    internal string baseName;
    internal string fullName;
    /// <summary>
    /// Default extension, replaced in the constructor only when the address ends in one of two
    /// accepted extensions.
    /// </summary>
    internal string extension = StringTable2.fmp(1901535598);
    internal string outputName;
    internal Stream stream;
    internal string outputDirectory;
    internal string folderName;
    internal string directoryName;
    internal int entryIndex;
    internal ArrayList entries = new ArrayList();
    /// <summary>
    /// One named sheet, or visible worksheets and charts followed by hidden ones; this order
    /// decides the numbered file names.
    /// </summary>
    internal ArrayList selectedEntries = new ArrayList();
    private ConceptLookup accumulator;
    private ItemIndex status;
    private Cell2 metadata;
    private Hashtable properties;
    /// <summary>
    /// True only when more than one sheet was selected.
    /// </summary>
    private bool hasMultipleFiles;
    internal bool overwrite;
    internal string sourceFile;
    private ArrayList linkedItems = new ArrayList();
    private ColumnSettings settings;
    internal ArchiveSession(DocumentSession model, string address, string fileName, Stream stream, ColumnSettings settings) : base() {
        this.settings = settings;
        string label = settings.Label();
        this.archive = model;
        this.accumulator = new ConceptLookup(model);
        this.entryName = fileName;
        this.stream = stream;
        // A non-empty label becomes the output name; otherwise the second read assigns whatever
        // Label returns, which may itself be empty or null.
        if (label != null && label.Length > 0) {
            this.outputName = label;
        }
        if (this.outputName == null) {
            this.outputName = this.settings.Label();
        }
        this.status = ItemIndex.FromCollection(model);
        // Metadata is a new Cell2 over the document's items with the collection summary copied
        // into it.
        this.metadata = new Cell2(model.GetItems());
        this.metadata.CopyFrom(model.GetItems().GetSummary());
        // With an address, names come from its file part, compared case-insensitively against two
        // accepted extensions. A matching extension is stripped into baseName and kept as the
        // extension. Any other extension stays inside baseName and the default extension is
        // appended, so "report.dat" gives fullName "report.dat" plus the default.
        if (address != null) {
            this.baseName = Path.GetFileNameWithoutExtension(address);
            string fileExtension = Path.GetExtension(address);
            if (fileExtension.ToLower() == StringTable2.fmp(1901535598) || fileExtension.ToLower() == StringTable2.fmp(1901520303)) {
                this.extension = fileExtension;
            } else {
                this.baseName = Path.GetFileName(address);
            }
            this.fullName = this.baseName + this.extension;
            this.folderName = this.baseName + StringTable2.fmp(1901520219);
            // directoryName always ends in a separator, so outputDirectory becomes a subfolder
            // named baseName plus a fixed suffix next to the source.
            this.directoryName = Path.GetDirectoryName(address) + Path.DirectorySeparatorChar;
            this.outputDirectory = this.directoryName + this.folderName + Path.DirectorySeparatorChar;
        } else {
            // Without an address, a caption longer than one character is taken as a directory.
            // Appending a separator makes GetDirectoryName return the caption itself, so
            // "C:\exports" yields "C:\exports" plus a separator.
            string caption = this.settings.Caption();
            if (caption != null && caption.Length > 1) {
                if (caption[caption.Length - 1] != Path.DirectorySeparatorChar) {
                    caption += Path.DirectorySeparatorChar;
                }
                this.folderName = Path.GetDirectoryName(caption);
                this.outputDirectory = Path.GetDirectoryName(caption) + Path.DirectorySeparatorChar;
            } else if (this.settings.Searchable()) {
                this.outputDirectory = Path.GetTempPath();
            } else {
                // With a null outputDirectory, string concatenation in the path getters yields a
                // bare file name.
                this.outputDirectory = null;
            }
            this.sourceFile = this.settings.Hint();
        }
        // Runs last because it reads the document's items through archive, which is set above.
        this.SelectSheets();
    }
    internal bool HasMultipleFiles() {
        return this.hasMultipleFiles;
    }
    internal bool HasStream() {
        return this.stream != null;
    }
    internal ColumnSettings GetSettings() {
        return this.settings;
    }
    internal ConceptLookup GetAccumulator() {
        return this.accumulator;
    }
    internal ItemIndex GetStatus() {
        return this.status;
    }
    internal Hashtable GetProperties() {
        return this.properties;
    }
    internal void SetProperties(Hashtable value) {
        this.properties = value;
    }
    internal Cell2 GetMetadata() {
        return this.metadata;
    }
    private void SelectSheets() {
        // A given entry name must match a sheet; otherwise a ProcessingException with InvalidData
        // is thrown and construction fails.
        if (this.entryName != null && this.entryName.Length > 0) {
            Worksheet2 sheet = this.archive.GetItems().FindByName(this.entryName);
            if (sheet == null) {
                throw new ProcessingException(ErrorCode.InvalidData, StringTable2.fmp(1901520198) + this.entryName + StringTable2.fmp(1901520245));
            }
            this.selectedEntries.Add(sheet);
        } else {
            // Two passes put visible sheets ahead of hidden ones while keeping collection order
            // within each group; entries of any kind other than Worksheet or Chart are never
            // selected.
            for (int i = 0; i < this.archive.GetItems().Count; i++) {
                Worksheet2 visibleSheet = this.archive.GetItems()[i];
                if (visibleSheet.IsVisible() && (visibleSheet.Visibility() == EntryKind.Worksheet || visibleSheet.Visibility() == EntryKind.Chart)) {
                    this.selectedEntries.Add(visibleSheet);
                }
            }
            for (int j = 0; j < this.archive.GetItems().Count; j++) {
                Worksheet2 hiddenSheet = this.archive.GetItems()[j];
                if (!hiddenSheet.IsVisible() && (hiddenSheet.Visibility() == EntryKind.Worksheet || hiddenSheet.Visibility() == EntryKind.Chart)) {
                    this.selectedEntries.Add(hiddenSheet);
                }
            }
        }
        // Zero or one selected sheet means a single output file.
        int count = this.selectedEntries.Count;
        if (count == 1 || count == 0) {
            this.hasMultipleFiles = false;
        } else {
            this.hasMultipleFiles = true;
        }
        this.CollectLinkedItems();
    }
    internal CommandWriter GetBackupPath() {
        CommandWriter result = new CommandWriter(this.outputDirectory + StringTable2.fmp(1901520235));
        return result;
    }
    internal CommandWriter GetSourceFile() {
        CommandWriter result;
        // A supplied stream takes precedence; otherwise the source path is rebuilt from the
        // address parts, which stay null when no address was given.
        if (this.stream != null) {
            result = new CommandWriter(this.stream);
        } else {
            result = new CommandWriter(this.directoryName + this.baseName + this.extension);
        }
        return result;
    }
    internal CommandWriter GetIndexPath() {
        CommandWriter result = new CommandWriter(this.outputDirectory + StringTable2.fmp(1901520156));
        return result;
    }
    internal CommandWriter GetInfoPath() {
        CommandWriter result = new CommandWriter(this.outputDirectory + StringTable2.fmp(1901520179));
        return result;
    }
    /// <summary>
    /// count is zero-based: count + 1 is padded by PadNumber to width 3, matching the i + 1
    /// numbering FindSlotName uses for position i.
    /// </summary>
    internal CommandWriter GetNumberedPath(int count) {
        string fileName = StringTable2.fmp(1901542556) + TextEscaper.PadNumber(count + 1, 3) + StringTable2.fmp(1901535598);
        string filePath = this.outputDirectory + fileName;
        CommandWriter result = new CommandWriter(filePath);
        return result;
    }
    /// <summary>
    /// Returns null when fewer than two sheets were selected or none has this name; with duplicate
    /// names the first match wins.
    /// </summary>
    internal string FindSlotName(string fileName) {
        if (this.selectedEntries.Count <= 1) {
            return null;
        }
        for (int i = 0; i < this.selectedEntries.Count; i++) {
            Worksheet2 sheet = (Worksheet2)this.selectedEntries[i];
            if (sheet.Name() == fileName) {
                string slotName = StringTable2.fmp(1901542556) + TextEscaper.PadNumber(i + 1, 3) + StringTable2.fmp(1901535598);
                return slotName;
            }
        }
        return null;
    }
    internal ArrayList GetLinkedItems() {
        return this.linkedItems;
    }
    /// <summary>
    /// Keeps hyperlinks whose ClassifyLinkAddress against the document's items returns 2.
    /// </summary>
    private void CollectLinkedItems() {
        for (int i = 0; i < this.selectedEntries.Count; i++) {
            Worksheet2 sheet = (Worksheet2)this.selectedEntries[i];
            if (sheet.CellTable().nof().Count > 0) {
                for (int j = 0; j < sheet.CellTable().nof().Count; j++) {
                    CellHyperlink hyperlink = sheet.CellTable().nof()[j];
                    // A hyperlink whose classification throws is skipped and the scan continues
                    // with the next one.
                    try {
                        if (hyperlink.ClassifyLinkAddress(this.archive.GetItems()) == 2) {
                            this.linkedItems.Add(hyperlink);
                        }
                    } catch {
                    }
                }
            }
        }
    }
}
