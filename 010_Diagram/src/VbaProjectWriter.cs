/*
 * Serializes a VbaProject into package folders. The constructor finds or creates a child folder
 * for the VBA streams; WriteProjectStreams then adds the text project stream and the module-name
 * list to the root folder, a fixed stub stream if the child folder lacks it, the compressed dir
 * stream, and one stream per module, with any designer data added to the root as its own folder.
 * Dir records share one layout: a 2-byte id, a 4-byte size and the value, with text in the project
 * code page or UTF-16.
 */
using System;
using System.IO;
using Aspose.Diagram;
using Aspose.Diagram.Vba;

internal sealed class VbaProjectWriter
{
    /// <summary>
    /// Child folder for the dir, stub and module streams; rootStorage takes the project text and
    /// name-list streams and the designer folders.
    /// </summary>
    private PackageFolder vbaStorage;
    private VbaProject project;
    private PackageFolder rootStorage;
    internal VbaProjectWriter(VbaProject vbaProject, PackageFolder compoundFile)
    {
        project = vbaProject;
        rootStorage = compoundFile;

        // An existing folder of that name is reused; otherwise a new one with Guid.Empty is
        // created and added.
        vbaStorage = compoundFile.GetFolder(StringTable.GetString2(-231302597));
        if (vbaStorage == null)
        {
            vbaStorage = new PackageFolder(Guid.Empty);
            compoundFile.AddFolder(StringTable.GetString2(-231302597), vbaStorage);
        }
    }

    /// <summary>
    /// The module step is the only one that assigns to the project, setting Source on modules
    /// without stored Data.
    /// </summary>
    internal void WriteProjectStreams()
    {
        WriteProjectStream();
        WriteProjectWmStream();
        WriteVbaProjectStream();
        WriteDirStream();
        WriteModuleStreams();
    }

    /// <summary>
    /// Records go into memory in a fixed sequence: project information, references, module count
    /// and cookie, then each module's records closed by 0x2B, and 0x10 last.
    /// </summary>
    private void WriteDirStream()
    {
        MemoryStream dirStream = new MemoryStream();

        // Both this record and 0x4A carry SystemKind as a 4-byte value.
        WriteRecord(dirStream, 0x0001, (int)project.SystemKind);

        WriteRecord(dirStream, 0x0004A, (int)project.SystemKind);

        // ProjectLCID
        WriteRecord(dirStream, 0x0002, 1033);

        // ProjectLCIDInvoke
        WriteRecord(dirStream, 0x0014, 1033);

        // ProjectCodePage
        WriteRecord(dirStream, 0x0003, (short)project.CodePageEncoding.CodePage);

        // ProjectName
        WriteRecord(dirStream, 0x04, project.ProjectName, true);

        // ProjectDocString
        WriteRecord(dirStream, 0x05, project.HelpFileName, true);

        // ProjectDocStringUnicode
        WriteRecord(dirStream, 0x40, project.HelpFileName, false);

        // ProjectHelpFile
        WriteRecord(dirStream, 0x06, project.HelpTopicName, true);

        // ProjectHelpFile2
        WriteRecord(dirStream, 0x3D, project.HelpFile2, true);

        // ProjectHelpContext
        WriteRecord(dirStream, 0x07, project.HelpContextId);

        // LibFlags
        WriteRecord(dirStream, 0x08, project.ProjectLcid);

        // ProjectVersion
        {
            // Hand-built record: id 0x09, a size field of 4 at byte 2, major version at bytes 6 to
            // 9 and revision at 10 to 11, so six value bytes follow a size of 4.
            byte[] arrRecord = new byte[12];
            arrRecord[0] = 0x09;
            arrRecord[2] = 0x04;
            Array.Copy(BitConverter.GetBytes(project.ProjectMajorVersion), 0, arrRecord, 6, 4);
            Array.Copy(BitConverter.GetBytes(project.ProjectRevision), 0, arrRecord, 10, 2);
            dirStream.Write(arrRecord, 0, arrRecord.Length);
        }

        // ProjectConstants
        WriteRecord(dirStream, 0x0C, project.ProjectConstants, true);

        // ProjectConstantsUnicode
        WriteRecord(dirStream, 0x3C, project.ProjectConstants, false);

        // ProjectReferences
        if (project.ProjectReferences != null)
        {
            // A null reference list writes no reference records; each reference writes at least
            // its two name records.
            foreach (VbaProjectReference r in project.ProjectReferences)
            {
                WriteReference(dirStream, r);
            }
        }

        // ProjectModules
        WriteRecord(dirStream, 0x0F, (short)project.Modules.Count);

        // ProjectCookieRecord
        WriteRecord(dirStream, 0x13, project.Modules.Cookie);

        // Module records end with 0x21 for Procedural and 0x22 for any other type, then optional
        // read-only and private records; these and the terminator are id-only six-byte records.
        foreach (VbaModule m in project.Modules)
        {
            // ModuleName
            WriteRecord(dirStream, 0x19, m.ModuleName, true);

            // ModuleNameUnicode
            WriteRecord(dirStream, 0x47, m.ModuleName, false);

            // ModuleStreamName
            WriteRecord(dirStream, 0x1A, m.StreamName, true);

            // ModuleStreamNameUnicode
            WriteRecord(dirStream, 0x32, m.StreamName, false);

            // ModuleDocString
            WriteRecord(dirStream, 0x1C, m.DocString, true);

            // ModuleDocStringUnicode
            WriteRecord(dirStream, 0x48, m.DocString, false);

            // ModuleOffsetRecord
            WriteRecord(dirStream, 0x31, m.Offset);

            // ModuleHelpContext
            WriteRecord(dirStream, 0x1E, m.HelpContext);

            // ModuleCookieRecord
            WriteRecord(dirStream, 0x2C, (short)m.Cookie);

            // ModuleType
            WriteRecord(dirStream, m.ModuleType == VbaModuleType.Procedural ? 0x21 : 0x22);

            // ModuleReadOnlyRecord
            if (m.ReadOnly)
            {
                WriteRecord(dirStream, 0x25);
            }

            // ModulePrivateRecord
            if (m.Private)
            {
                WriteRecord(dirStream, 0x28);
            }

            // Terminator
            WriteRecord(dirStream, 0x2B);
        }

        // Terminator
        WriteRecord(dirStream, 0x10);

        // The buffer is rewound before compression, then the result is added to the child folder.
        dirStream.Flush();
        dirStream.Seek(0, SeekOrigin.Begin);
        Stream compressStream = StreamCodec.Compress(dirStream, 0);
        vbaStorage.Add(StringTable.GetString2(-231469974), compressStream);
    }

    private void WriteReference(Stream stream, VbaProjectReference reference)
    {
        // Required
        WriteRecord(stream, 0x0016, reference.Name, true);
        WriteRecord(stream, 0x003E, reference.Name, false);

        // An unlisted reference type writes only the two name records; Control writes up to three
        // body records, each only when its identifier is not null.
        switch (reference.ReferenceType)
        {
            default:
                return;
            case VbaProjectReferenceType.Registered:
                WriteReference(stream, reference, 0x0D, reference.Libid);
                return;
            case VbaProjectReferenceType.Project:
                WriteReference(stream, reference, 0x0E, reference.Libid);
                return;
            case VbaProjectReferenceType.Control:
                {
                    // Optional
                    if (reference.Libid != null)
                    {
                        WriteReference(stream, reference, 0x33, reference.Libid);
                    }

                    // Optional
                    if (reference.Twiddledlibid != null)
                    {
                        WriteReference(stream, reference, 0x2F, reference.Twiddledlibid);
                    }

                    // Optional
                    if (reference.ExtendedLibid != null)
                    {
                        WriteReference(stream, reference, 0x30, reference.ExtendedLibid);
                    }
                    return;
                }
        }
    }

    /// <summary>
    /// Sizes the record from its id before filling a zeroed buffer: id at byte 0, size at byte 2, a
    /// 4-byte path length except for 0x33, the path, then for 0x0E the relative path with its
    /// length, version and revision, for other ids but 0x33 six zero bytes, and for 0x30 also 16
    /// bytes of TypeLibGuid and a 4-byte cookie.
    /// </summary>
    private void WriteReference(Stream stream, VbaProjectReference reference, int record, string path)
    {
        int indexCurrent = 0;

        byte[] pathBytes = project.CodePageEncoding.GetBytes(path);

        int totalSize = 6 + 4 + pathBytes.Length;
        // 0x33 drops the path-length field; every other id gains six reserved bytes.
        if (record == 0x33)
        {
            totalSize -= 4;
        }
        else
        {
            totalSize += 6; // Reserved
        }

        byte[] pathBytesRel = null;
        if (record == 0x0E)
        {
            pathBytesRel = project.CodePageEncoding.GetBytes(reference.RelativeLibid);
            totalSize += 4 + pathBytesRel.Length;
        }

        if (record == 0x30)
        {
            totalSize += 20;
        }

        // For id 0x0D with a 5-byte path, totalSize is 6 + 4 + 5 + 6 = 21 and the size field
        // stores 15, excluding the 6-byte header.
        byte[] arrRecord = new byte[totalSize];

        indexCurrent = 0;

        // Record
        arrRecord[0] = (byte)record;
        indexCurrent += 2;

        // Total size
        Array.Copy(BitConverter.GetBytes(totalSize - 6), 0, arrRecord, indexCurrent, 4);
        indexCurrent += 4;

        // Path size
        if (record != 0x33)
        {
            Array.Copy(BitConverter.GetBytes(pathBytes.Length), 0, arrRecord, indexCurrent, 4);
            indexCurrent += 4;
        }

        // Path
        Array.Copy(pathBytes, 0, arrRecord, indexCurrent, pathBytes.Length);
        indexCurrent += pathBytes.Length;

        if (record == 0x0E)
        {
            // Relative path size
            Array.Copy(BitConverter.GetBytes(pathBytesRel.Length), 0, arrRecord, indexCurrent, 4);
            indexCurrent += 4;

            // Relative path
            Array.Copy(pathBytesRel, 0, arrRecord, indexCurrent, pathBytesRel.Length);
            indexCurrent += pathBytesRel.Length;

            // Reserved
            Array.Copy(BitConverter.GetBytes(project.ProjectMajorVersion), 0, arrRecord, indexCurrent, 4);
            indexCurrent += 4;

            // Reserved
            Array.Copy(BitConverter.GetBytes(project.ProjectRevision), 0, arrRecord, indexCurrent, 2);
            indexCurrent += 2;
        }
        else
        {
            // Reserved + 2
            indexCurrent += 6;

            if (record == 0x30)
            {
                // Guid
                Array.Copy(reference.TypeLibGuid, 0, arrRecord, indexCurrent, 16);
                indexCurrent += 16;

                // Cookie 
                Array.Copy(BitConverter.GetBytes(reference.Cookie), 0, arrRecord, indexCurrent, 4);
                indexCurrent += 4;
            }
        }
        // Only totalSize bytes are written, so for 0x33 the six-byte skip above adds nothing to
        // the record.
        stream.Write(arrRecord, 0, totalSize);
    }

    /// <summary>
    /// Id-only record: the 2-byte id and four zero size bytes.
    /// </summary>
    private void WriteRecord(Stream stream, int record)
    {
        byte[] arrRecord = new byte[6];

        // Record
        Array.Copy(BitConverter.GetBytes(record), 0, arrRecord, 0, 2);

        stream.Write(arrRecord, 0, 6);
    }

    /// <summary>
    /// The size field gets 2 through its low byte; the 16-bit value lands at bytes 6 and 7.
    /// </summary>
    private void WriteRecord(Stream stream, int record, short size)
    {
        byte[] arrRecord = new byte[8];

        // Record
        Array.Copy(BitConverter.GetBytes(record), 0, arrRecord, 0, 2);

        // Size
        arrRecord[2] = 2;

        // Value
        Array.Copy(BitConverter.GetBytes(size), 0, arrRecord, 6, 2);

        stream.Write(arrRecord, 0, arrRecord.Length);
    }

    /// <summary>
    /// As above with size 4 and a 32-bit value at bytes 6 to 9.
    /// </summary>
    private void WriteRecord(Stream stream, int record, int size)
    {
        byte[] arrRecord = new byte[10];

        // Record
        Array.Copy(BitConverter.GetBytes(record), 0, arrRecord, 0, 2);

        // Size
        arrRecord[2] = 4;

        // Value
        Array.Copy(BitConverter.GetBytes(size), 0, arrRecord, 6, 4);

        stream.Write(arrRecord, 0, arrRecord.Length);
    }

    /// <summary>
    /// ansi picks the project code page, otherwise UTF-16; null or empty text writes six bytes with
    /// size 0. "Ab" gives size 2 in a single-byte code page and 4 in UTF-16.
    /// </summary>
    private void WriteRecord(Stream stream, int record, string text, bool ansi)
    {
        byte[] textBytes = null;
        byte[] arrRecord = null;

        if (text != null && text != string.Empty)
        {
            if (ansi)
            {
                textBytes = project.CodePageEncoding.GetBytes(text);
            }
            else
            {
                textBytes = System.Text.Encoding.Unicode.GetBytes(text);
            }
        }

        arrRecord = new byte[textBytes == null ? 6 : 6 + textBytes.Length];

        // Record
        Array.Copy(BitConverter.GetBytes(record), 0, arrRecord, 0, 2);

        if (textBytes != null)
        {
            // Size
            Array.Copy(BitConverter.GetBytes(textBytes.Length), 0, arrRecord, 2, 4);

            // Value
            Array.Copy(textBytes, 0, arrRecord, 6, textBytes.Length);
        }

        stream.Write(arrRecord, 0, arrRecord.Length);
    }

    /// <summary>
    /// Stored Data is written as is; otherwise the source from StreamCodec.GetModuleSource is saved
    /// on the module, encoded in the project code page, rewound and compressed.
    /// </summary>
    private void WriteModuleStreams()
    {
        foreach (VbaModule m in project.Modules)
        {
            Stream result = null;
            if (m.Data != null)
            {
                result = new MemoryStream(m.Data);
            }
            else
            {
                m.Source = StreamCodec.GetModuleSource(m);

                result = new MemoryStream();
                StreamWriter wr = new StreamWriter(result, project.CodePageEncoding);
                wr.Write(m.Source);
                wr.Flush();
                result.Seek(0, SeekOrigin.Begin);
                result = StreamCodec.Compress(result, 0);
            }

            vbaStorage.Add(m.StreamName, result);

            // Designer data is opened as a compound document, gets an extra stream holding
            // StreamNameUnicode encoded in the code page, and its root storage joins the root
            // folder under the module's stream name.
            if (m.DesignerData != null)
            {
                using (MemoryStream strmProperties = new MemoryStream(m.DesignerData))
                {
                    CompoundDocument properties = new CompoundDocument(strmProperties);

                    properties.GetRootStorage().AddStream(StringTable.GetString2(-231302860), new MemoryStream(project.CodePageEncoding.GetBytes(m.StreamNameUnicode)));
                    rootStorage.AddFolder(m.StreamName, properties.GetRootStorage());
                }
            }
        }
    }

    /// <summary>
    /// Writes name=value lines: the wrapped project hash, one line per module keyed by its type,
    /// extra properties, optional help topic and description, then name, help context, hash seed
    /// and three values encrypted with the project hash. A blank line follows, then an optional
    /// ProjectProperties section and an optional section of module window positions, each closed by
    /// another blank line.
    /// </summary>
    private void WriteProjectStream()
    {
        MemoryStream strmSrc = new MemoryStream();
        StreamWriter outSrc = new StreamWriter(strmSrc, project.CodePageEncoding);

        // The stream is added to the root folder before any text is written, and is flushed at the
        // end but not rewound.
        rootStorage.Add(StringTable.GetString2(-231302643), strmSrc);

        PairCollection sbPrj = new PairCollection();

        sbPrj.Add(StringTable.GetString2(-231419230), String.Concat(StringTable.GetString2(-231433990), project.ProjectHash, StringTable.GetString2(-231433990)));

        for (int i = 0; i < project.Modules.Count; i++)
        {
            VbaModule m = project.Modules[i];
            switch (m.ModuleType)
            {
                case VbaModuleType.Class:
                    sbPrj.Add(StringTable.GetString2(-231302459), m.ModuleName);
                    break;
                case VbaModuleType.Designer:
                    sbPrj.Add(StringTable.GetString2(-231302439), m.ModuleName);
                    break;
                case VbaModuleType.Procedural:
                    sbPrj.Add(StringTable.GetString2(-231302416), m.ModuleName);
                    break;
                default:
                    // Types outside the three cases write the name, a table separator and the
                    // formatted RawType under their own key.
                    sbPrj.Add(StringTable.GetString2(-231385290), String.Concat(m.ModuleName, StringTable.GetString2(-231302901), ValueFormatter.FormatIntStyleSeven(m.RawType)));
                    break;
            }
        }

        if (project.ExtraProperties != null)
        {
            sbPrj.AddAll(project.ExtraProperties);
        }

        // The help topic line is written only when the text is non-empty; the description only
        // needs to be non-null.
        if (project.HelpTopicName != null && project.HelpTopicName != string.Empty)
        {
            sbPrj.Add(StringTable.GetString2(-231302471), String.Concat(StringTable.GetString2(-231433990), project.HelpTopicName, StringTable.GetString2(-231433990)));
        }

        if (project.ProjectDescription != null)
        {
            sbPrj.Add(StringTable.GetString2(-231302487), project.ProjectDescription);
        }

        sbPrj.Add(StringTable.GetString2(-231419173), String.Concat(StringTable.GetString2(-231433990), project.Name, StringTable.GetString2(-231433990)));
        sbPrj.Add(StringTable.GetString2(-231302883), String.Concat(StringTable.GetString2(-231433990), ValueFormatter.FormatIntInvariant(project.HelpContextId), StringTable.GetString2(-231433990)));
        sbPrj.Add(StringTable.GetString2(-231302787), String.Concat(StringTable.GetString2(-231433990), project.ProjectHashSeed, StringTable.GetString2(-231433990)));

        byte[] projectPropertiesExclusionState = new byte[4];
        // Only the low three bits of ProtectionState are kept, in the first of four bytes; a state
        // of 13 becomes 5.
        projectPropertiesExclusionState[0] = (byte)(project.ProtectionState & 0x07);
        sbPrj.Add(StringTable.GetString2(-231302841), String.Concat(StringTable.GetString2(-231433990), StreamCodec.Encrypt(projectPropertiesExclusionState, project.ProjectHash), StringTable.GetString2(-231433990)));

        // A missing visibility state encrypts one zero byte.
        byte[] visibilityState = project.VisibilityState == null ? new byte[1] : project.VisibilityState.GetVisibilityState();
        sbPrj.Add(StringTable.GetString2(-231302823), String.Concat(StringTable.GetString2(-231433990), StreamCodec.Encrypt(visibilityState, project.ProjectHash), StringTable.GetString2(-231433990)));

        byte[] userProtected = new byte[1];
        userProtected[0] = project.HasPasswordFlag() ? (byte)0xFF : (byte)0x00;
        sbPrj.Add(StringTable.GetString2(-231302829), String.Concat(StringTable.GetString2(-231433990), StreamCodec.Encrypt(userProtected, project.ProjectHash), StringTable.GetString2(-231433990)));

        for (int sbPrjCt = 0; sbPrjCt < sbPrj.Count; sbPrjCt++)
        {
            NamePair3 setting = sbPrj[sbPrjCt];
            outSrc.Write(setting.first);
            outSrc.Write('=');
            outSrc.Write(setting.second);
            outSrc.Write(StringTable.GetString2(-231431176));
        }

        outSrc.Write(StringTable.GetString2(-231431176));

        // sbPrj is reused for the project's own property list; when that list is null or empty its
        // header line is skipped too.
        sbPrj = project.ProjectProperties;

        if (sbPrj != null && sbPrj.Count > 0)
        {
            outSrc.Write(StringTable.GetString2(-231302653));
            outSrc.Write(StringTable.GetString2(-231431176));

            for (int i = 0; i < sbPrj.Count; i++)
            {
                NamePair3 setting = sbPrj[i];
                outSrc.Write(setting.first);
                outSrc.Write('=');
                outSrc.Write(setting.second);
                outSrc.Write(StringTable.GetString2(-231431176));
            }
        }

        outSrc.Write(StringTable.GetString2(-231431176));

        // A line is written only for modules with a WorkspaceState, and LastPosition follows after
        // a separator only when it is also set.
        if (project.Modules.HasUiSettings())
        {
            outSrc.Write(StringTable.GetString2(-231302426));
            outSrc.Write(StringTable.GetString2(-231431176));

            for (int i = 0; i < project.Modules.Count; i++)
            {
                PositionState2 win = project.Modules[i].WorkspaceState;

                if (win != null)
                {
                    System.Text.StringBuilder sbUserCfg = new System.Text.StringBuilder();

                    sbUserCfg.Append(project.Modules[i].ModuleName);
                    sbUserCfg.Append('=');

                    Write(sbUserCfg, win);

                    win = project.Modules[i].LastPosition;

                    if (win != null)
                    {
                        sbUserCfg.Append(StringTable.GetString2(-231417499));
                        Write(sbUserCfg, win);
                    }

                    outSrc.Write(sbUserCfg.ToString());
                    outSrc.Write(StringTable.GetString2(-231431176));
                }
            }
        }

        outSrc.Write(StringTable.GetString2(-231431176));
        outSrc.Flush();
    }

    private void Write(System.Text.StringBuilder sbUserCfg, PositionState2 wi)
    {
        sbUserCfg.Append(ValueFormatter.FormatIntInvariant(wi.left));
        sbUserCfg.Append(StringTable.GetString2(-231417499));
        sbUserCfg.Append(ValueFormatter.FormatIntInvariant(wi.top));
        sbUserCfg.Append(StringTable.GetString2(-231417499));
        sbUserCfg.Append(ValueFormatter.FormatIntInvariant(wi.right));
        sbUserCfg.Append(StringTable.GetString2(-231417499));
        sbUserCfg.Append(ValueFormatter.FormatIntInvariant(wi.bottom));
        sbUserCfg.Append(StringTable.GetString2(-231417499));

        switch (wi.kind)
        {
            case LinkKind.Minimized:
                sbUserCfg.Append('I');
                return;
            case LinkKind.Maximized:
                sbUserCfg.Append('Z');
                return;
            default:
                sbUserCfg.Append('C');
                return;
        }
    }

    /// <summary>
    /// Per module, writes the name in the code page with one zero byte, then in UTF-16 with two,
    /// and ends with two more zero bytes; module "A" in a single-byte code page gives 41 00 41 00
    /// 00 00, then the closing 00 00.
    /// </summary>
    private void WriteProjectWmStream()
    {
        // PROJECTwm stream
        MemoryStream strmPrjWm = new MemoryStream();
        rootStorage.Add(StringTable.GetString2(-231302876), strmPrjWm);

        byte[] end = new byte[2];

        for (int i = 0; i < project.Modules.Count; i++)
        {
            VbaModule m = project.Modules[i];

            // MBCS version
            byte[] bytesWm = project.CodePageEncoding.GetBytes(m.ModuleName);
            strmPrjWm.Write(bytesWm, 0, bytesWm.Length);
            // 0-terminator
            strmPrjWm.Write(end, 0, 1);

            // Unicode version
            byte[] bytesWmU = System.Text.Encoding.Unicode.GetBytes(m.ModuleName);
            strmPrjWm.Write(bytesWmU, 0, bytesWmU.Length);
            // 0-terminator
            strmPrjWm.Write(end, 0, 2);
        }

        // block termination
        strmPrjWm.Write(end, 0, 2);
    }

    /// <summary>
    /// The fixed seven-byte stream is added only when no stream of that name is already in the
    /// child folder.
    /// </summary>
    private void WriteVbaProjectStream()
    {
        if (!vbaStorage.ContainsKey(StringTable.GetString2(-231302679)))
        {
            byte[] xlBook8 = new byte[] { 0xCC, 0x61, 0xFF, 0xFF, 0x00, 0x01, 0x00 };
            Stream resstrm = new MemoryStream(xlBook8);
            vbaStorage.Add(StringTable.GetString2(-231302679), resstrm);
        }
    }
}
