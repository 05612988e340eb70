/*
 * Loads a VBA project from a compound storage into a VbaProject, removing each stream it consumes.
 * ReadProject runs the steps in a fixed order: it drops a header stream, parses the binary
 * directory records, then the text properties stream, then the module source streams. The order
 * matters because the directory sets the text encoding used for the properties and supplies the
 * module names and stream names the later steps look up. The record buffers and code page are
 * shared fields that each directory record overwrites.
 */
using System;
using System.IO;
using System.Text;
using Aspose.Cells.Vba;

internal sealed class VbaProjectReader
{
    /// <summary>
    /// Child storage detached from the root in the constructor; it holds the directory stream and
    /// one stream per module.
    /// </summary>
    private CompoundStorage vbaStorage;

    private CompoundStorage rootStorage;

    private VbaProject project;

    private byte[] recordData;

    private int recordId;

    private int recordSize;

    /// <summary>
    /// Starts at 1252 and is replaced by a code-page record in the directory; ReadProject checks it
    /// for 0 afterwards.
    /// </summary>
    private int codePage = 1252;

    /// <summary>
    /// Reused for each 6-byte record header: a 16-bit record id followed by a 32-bit payload size.
    /// </summary>
    private byte[] recordHeader = new byte[6];

    internal VbaProjectReader(VbaProject project, CompoundStorage rootStorage)
    {
        this.project = project;
        this.rootStorage = rootStorage;
        // The child is kept here before being removed from the root, so later reads go through
        // this reference.
        vbaStorage = rootStorage.GetChild(StringTable.Get(-301950062));
        rootStorage.Remove(StringTable.Get(-301950062));
    }

    internal void ReadProject()
    {
        RemoveHeaderStream();
        ReadDirectoryRecords();
        ReadProjectProperties();
        ReadModuleSources();
        // A code page of 0 from the directory is replaced by 1252 only after all parsing, so text
        // read meanwhile used whatever GetEncoding(0) returned.
        if (codePage == 0)
        {
            project.TextEncoding = Encoding.GetEncoding(1252);
        }
    }

    private void ReadRecordData(Stream stream, int extraLength)
    {
        // A negative size, or one that with extraLength exceeds what is left in the stream, throws
        // InvalidDataException before allocating; size 4 plus 2 extra gives a 6-byte buffer.
        recordSize = BitConverter.ToInt32(recordHeader, 2);
        long remaining = stream.Length - stream.Position;
        if (recordSize < 0 || (long)recordSize + extraLength > remaining)
        {
            throw new InvalidDataException();
        }
        recordData = new byte[recordSize + extraLength];
        stream.Read(recordData, 0, recordData.Length);
    }

    internal void ReadDirectoryRecords()
    {
        Stream stream = vbaStorage.OpenStream(StringTable.Get(-301254704));
        vbaStorage.Remove(StringTable.Get(-301254704));
        // The raw stream is run through VbaModuleEncoder.CompressStream and rewound; records are
        // parsed from the result.
        stream = VbaModuleEncoder.CompressStream(stream, 0);
        stream.Seek(0L, SeekOrigin.Begin);
        project.References.Clear();
        int moduleCount = 0;
        VbaModule vbaModule = null;
        VbaProjectReference vbaProjectReference = null;
        // Parsing stops at the first header shorter than six bytes, i.e. at end of stream.
        while (stream.Read(recordHeader, 0, 6) == 6)
        {
            recordId = BitConverter.ToUInt16(recordHeader, 0);
            // Record 9 carries two bytes beyond its declared size, which case 9 reads as the
            // 16-bit minor version at offset 4.
            ReadRecordData(stream, (recordId == 9) ? 2 : 0);
            switch (recordId)
            {
                case 61:
                    project.HelpFile2 = project.TextEncoding.GetString(recordData);
                    break;
                // These record ids are consumed and ignored.
                case 52:
                case 53:
                case 54:
                case 55:
                case 56:
                case 57:
                case 58:
                case 59:
                case 63:
                    break;
                case 1:
                    project.SystemKind = (ProjectSystemKind)recordData[0];
                    break;
                // The new encoding applies only to records read after this one.
                case 3:
                    codePage = BitConverter.ToUInt16(recordData, 0);
                    project.TextEncoding = Encoding.GetEncoding(codePage);
                    break;
                case 4:
                    project.RawName = project.TextEncoding.GetString(recordData);
                    break;
                case 5:
                    project.DocString = project.TextEncoding.GetString(recordData);
                    break;
                // Ids 64, 60, 62, 71, 50 and 72 are UTF-16 forms of text records and overwrite the
                // value from the matching code-page record.
                case 64:
                    project.DocString = Encoding.Unicode.GetString(recordData);
                    break;
                case 6:
                    project.HelpFile = project.TextEncoding.GetString(recordData);
                    break;
                case 7:
                    project.HelpContext = BitConverter.ToInt32(recordData, 0);
                    break;
                case 8:
                    project.LibFlags = BitConverter.ToInt32(recordData, 0);
                    break;
                case 9:
                    project.MajorVersion = BitConverter.ToInt32(recordData, 0);
                    project.MinorVersion = BitConverter.ToInt16(recordData, 4);
                    break;
                case 12:
                    project.Constants = project.TextEncoding.GetString(recordData);
                    break;
                case 60:
                    project.Constants = Encoding.Unicode.GetString(recordData);
                    break;
                // Each name record starts a new reference that the following reference records
                // fill in.
                case 22:
                    vbaProjectReference = new VbaProjectReference();
                    project.References.AddReference(vbaProjectReference);
                    vbaProjectReference.Name = project.TextEncoding.GetString(recordData);
                    break;
                // A UTF-16 name reuses the current reference, creating one only if no name record
                // came first.
                case 62:
                    if (vbaProjectReference == null)
                    {
                        vbaProjectReference = new VbaProjectReference();
                        project.References.AddReference(vbaProjectReference);
                    }
                    vbaProjectReference.Name = Encoding.Unicode.GetString(recordData);
                    break;
                // Reference records need a current reference; without a preceding name record this
                // throws NullReferenceException. Libids are stored as a 32-bit byte count followed
                // by that many bytes.
                case 13:
                    {
                        vbaProjectReference.ReferenceType = VbaProjectReferenceType.Registered;
                        int length = BitConverter.ToInt32(recordData, 0);
                        vbaProjectReference.Libid = project.TextEncoding.GetString(recordData, 4, length);
                        break;
                    }
                case 51:
                    vbaProjectReference.ReferenceType = VbaProjectReferenceType.Control;
                    vbaProjectReference.Libid = project.TextEncoding.GetString(recordData);
                    break;
                case 47:
                    {
                        vbaProjectReference.ReferenceType = VbaProjectReferenceType.Control;
                        int length = BitConverter.ToInt32(recordData, 0);
                        vbaProjectReference.SecondLibid = project.TextEncoding.GetString(recordData, 4, length);
                        break;
                    }
                // Layout: counted extended libid, 6 skipped bytes, a 16-byte type-lib value, then
                // a 32-bit cookie; with a 10-byte libid the copy starts at 4 + 10 + 6 = 20 and the
                // cookie at 36.
                case 48:
                    {
                        vbaProjectReference.ReferenceType = VbaProjectReferenceType.Control;
                        int length = BitConverter.ToInt32(recordData, 0);
                        vbaProjectReference.ExtendedLibid = project.TextEncoding.GetString(recordData, 4, length);
                        int position = length + 4;
                        position += 6;
                        vbaProjectReference.OriginalTypeLib = new byte[16];
                        Array.Copy(recordData, position, vbaProjectReference.OriginalTypeLib, 0, 16);
                        position += 16;
                        vbaProjectReference.Cookie = BitConverter.ToInt32(recordData, position);
                        break;
                    }
                // Two counted strings back to back; the second count is read right after the first
                // string.
                case 14:
                    {
                        vbaProjectReference.ReferenceType = VbaProjectReferenceType.Project;
                        int length = BitConverter.ToInt32(recordData, 0);
                        vbaProjectReference.Libid = project.TextEncoding.GetString(recordData, 4, length);
                        int position = 4 + length;
                        length = BitConverter.ToInt32(recordData, position);
                        vbaProjectReference.SecondLibid = project.TextEncoding.GetString(recordData, position + 4, length);
                        break;
                    }
                // A count of 0 ends the parse at once, skipping any later records; otherwise the
                // first module is created for the following module records to fill.
                case 15:
                    moduleCount = BitConverter.ToUInt16(recordData, 0);
                    if (moduleCount == 0)
                    {
                        return;
                    }
                    vbaModule = new VbaModule(project);
                    project.Modules.AddModule(vbaModule);
                    break;
                case 19:
                    project.Modules.Cookie = BitConverter.ToInt16(recordData, 0);
                    break;
                // Module records need a current module, so they must follow record 15.
                case 25:
                    vbaModule.InternalName = project.TextEncoding.GetString(recordData);
                    break;
                case 71:
                    vbaModule.InternalName = Encoding.Unicode.GetString(recordData);
                    break;
                case 26:
                    vbaModule.StreamName = project.TextEncoding.GetString(recordData);
                    break;
                case 50:
                    vbaModule.StreamName = Encoding.Unicode.GetString(recordData);
                    break;
                case 28:
                    vbaModule.DocString = project.TextEncoding.GetString(recordData);
                    break;
                case 72:
                    vbaModule.DocString = Encoding.Unicode.GetString(recordData);
                    break;
                case 49:
                    vbaModule.TextOffset = BitConverter.ToInt32(recordData, 0);
                    break;
                case 30:
                    vbaModule.HelpContext = BitConverter.ToInt32(recordData, 0);
                    break;
                case 44:
                    vbaModule.Cookie = BitConverter.ToInt16(recordData, 0);
                    break;
                case 33:
                    vbaModule.ModuleType = VbaModuleType.Procedural;
                    break;
                case 34:
                    vbaModule.ModuleType = VbaModuleType.Document;
                    break;
                case 37:
                    vbaModule.IsReadOnly = true;
                    break;
                case 40:
                    vbaModule.IsPrivate = true;
                    break;
                // Each terminator adds the next module while any remain: with a count of 2, the
                // first terminator leaves 1 and adds the second module, the second leaves 0 and
                // adds none.
                case 43:
                    if (--moduleCount != 0)
                    {
                        vbaModule = new VbaModule(project);
                        project.Modules.AddModule(vbaModule);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Relies on StreamName from the directory; each module stream's bytes are stored unchanged in
    /// SourceData and the stream is removed.
    /// </summary>
    internal void ReadModuleSources()
    {
        for (int i = 0; i < project.Modules.Count; i++)
        {
            VbaModule vbaModule = project.Modules[i];
            string key = vbaModule.StreamName;
            MemoryStream memoryStream = vbaStorage.OpenStream(key);
            vbaStorage.Remove(key);
            byte[] array = new byte[(int)memoryStream.Length];
            memoryStream.Read(array, 0, array.Length);
            vbaModule.SourceData = array;
        }
    }

    /// <summary>
    /// Reads the text stream in three sections with project.TextEncoding, so ReadDirectoryRecords
    /// must run first. Blank lines are skipped everywhere, and a non-blank line without '=' makes
    /// Substring throw.
    /// </summary>
    internal void ReadProjectProperties()
    {
        MemoryStream memoryStream = rootStorage.OpenStream(StringTable.Get(-301950072));
        rootStorage.Remove(StringTable.Get(-301950072));
        StreamReader streamReader = new StreamReader((Stream)memoryStream, project.TextEncoding);
        while (streamReader.Peek() != -1)
        {
            string text = streamReader.ReadLine();
            if (text == null || text == string.Empty)
            {
                continue;
            }
            // The first section ends at either of two marker lines.
            if (text == StringTable.Get(-301949958) || text == StringTable.Get(-301949977))
            {
                break;
            }
            int num = text.IndexOf('=');
            string key = text.Substring(0, num).Trim();
            string value = text.Substring(num + 1).Trim();
            if (key == StringTable.Get(-301405704))
            {
                // Quoted values drop their first and last character, so a 6-character value keeps
                // its middle 4.
                project.ProjectId = value.Substring(1, value.Length - 2);
            }
            else if (key == StringTable.Get(-301402723))
            {
                // Split at the first '/': the text before it names the module, and the text after
                // it, minus its first two characters, is parsed as hex for the document cookie.
                num = value.IndexOf('/');
                string moduleName = value.Substring(0, num).Trim();
                string cookieText = value.Substring(num + 1).Trim();
                // Names not found among the directory's modules are ignored here and in the type
                // entries below.
                VbaModule vbaModule = project.Modules[moduleName];
                if (vbaModule != null)
                {
                    vbaModule.ModuleType = VbaModuleType.Document;
                    vbaModule.DocumentCookie = NumberFormatter.ParseHex(cookieText.Substring(2));
                }
            }
            else if (key == StringTable.Get(-301950147))
            {
                VbaModule vbaModule = project.Modules[value];
                if (vbaModule != null)
                {
                    vbaModule.ModuleType = VbaModuleType.Procedural;
                }
            }
            else if (key == StringTable.Get(-301147181))
            {
                VbaModule vbaModule = project.Modules[value];
                if (vbaModule != null)
                {
                    vbaModule.ModuleType = VbaModuleType.Class;
                }
            }
            else if (key == StringTable.Get(-301950168))
            {
                VbaModule vbaModule = project.Modules[value];
                if (vbaModule != null)
                {
                    vbaModule.ModuleType = VbaModuleType.Designer;
                }
            }
            else if (key == StringTable.Get(-301339443))
            {
                project.GetOtherProperties().Add(key, value);
            }
            else if (key == StringTable.Get(-301950184))
            {
                project.ExeName = value;
            }
            else if (key == StringTable.Get(-301950117))
            {
                project.VersionCompatible = value.Substring(1, value.Length - 2);
            }
            else if (key == StringTable.Get(-301950143))
            {
                // Only the low three bits of the first hex-converted byte are ORed in, so bits
                // already set are kept.
                project.ProtectionState |= (byte)(VbaModuleEncoder.FromHexString(value.Substring(1, value.Length - 2))[0] & 7);
            }
            else if (key == StringTable.Get(-301950785))
            {
                byte[] array = VbaModuleEncoder.FromHexString(value.Substring(1, value.Length - 2));
                // A key is created only when more than one byte comes out of the hex conversion.
                if (array.Length > 1)
                {
                    project.PasswordKey = new LicenseKey(array, project.TextEncoding);
                }
            }
            else if (key == StringTable.Get(-301949995))
            {
                // Only a first byte of 0 changes visibility; other values leave it as it is.
                if (VbaModuleEncoder.FromHexString(value.Substring(1, value.Length - 2))[0] == 0)
                {
                    project.SetVisibilityState(false);
                }
            }
        }
        // Host extenders are rebuilt from scratch, one key=value pair per line, until the second
        // marker line.
        NamePairCollection hostExtenders = project.GetHostExtenders();
        hostExtenders.Clear();
        while (streamReader.Peek() != -1)
        {
            string text = streamReader.ReadLine();
            if (text == null || text == string.Empty)
            {
                continue;
            }
            if (text == StringTable.Get(-301949977))
            {
                break;
            }
            int num = text.IndexOf('=');
            string key3 = text.Substring(0, num).Trim();
            string value = text.Substring(num + 1).Trim();
            hostExtenders.Add(key3, value);
        }
        // Remaining lines map a module name, untrimmed, to a comma list; parts 0-4 describe the
        // code window and parts 5-9 the designer window.
        while (streamReader.Peek() != -1)
        {
            string text3 = streamReader.ReadLine();
            if (text3 == null || text3 == string.Empty)
            {
                continue;
            }
            int num = text3.IndexOf('=');
            string key5 = text3.Substring(0, num);
            string text4 = text3.Substring(num + 1);
            VbaModule vbaModule2 = project.Modules[key5];
            if (vbaModule2 != null)
            {
                string[] array2 = text4.Split(',');
                vbaModule2.CodeWindow = ParseWindowArea(array2, 0);
                vbaModule2.DesignerWindow = ParseWindowArea(array2, 5);
            }
        }
    }

    /// <summary>
    /// Needs at least four parts from start or returns null; with five parts in total, the code
    /// window is filled and the designer window, which needs nine, is null. A fifth part selects
    /// the flag: one string gives DLL, another BIN, anything else LOW; without it Flags keeps its
    /// default.
    /// </summary>
    private CellArea2 ParseWindowArea(string[] parts, int start)
    {
        if (parts.Length >= 4 + start)
        {
            CellArea2 area = new CellArea2();
            area.FirstRow = NumberFormatter.ParseInt(parts[start].Trim());
            area.LastRow = NumberFormatter.ParseInt(parts[start + 1].Trim());
            area.FirstColumn = NumberFormatter.ParseInt(parts[start + 2].Trim());
            area.LastColumn = NumberFormatter.ParseInt(parts[start + 3].Trim());
            if (parts.Length >= 5 + start)
            {
                string text = parts[start + 4].Trim();
                if (!(text == StringTable.Get(-301261468)))
                {
                    if (text == StringTable.Get(-301237421))
                    {
                        area.Flags = CellFlags.BIN;
                    }
                    else
                    {
                        area.Flags = CellFlags.LOW;
                    }
                }
                else
                {
                    area.Flags = CellFlags.DLL;
                }
            }
            return area;
        }
        return null;
    }

    /// <summary>
    /// Removes one named stream from the root without reading it.
    /// </summary>
    internal void RemoveHeaderStream()
    {
        rootStorage.Remove(StringTable.Get(-301950795));
    }
}
