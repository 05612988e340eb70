using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Detects the format of a document stream
/// </summary>
internal sealed class FileFormatDetector : FormatDetectorBase
{
    /// <summary>
    /// Constructor
    /// </summary>
    public FileFormatDetector()
    {
    }

    /// <summary>
    /// Resolve a type of file
    /// </summary>
    /// <param name="stream">File as a stream</param>
    /// <returns>DocumentFormat</returns>
    public DocumentFormat DetectFormat(ReadOnlyStreamWrapper stream)
    {
        // Detection without a password: encrypted slides or workbooks that need one end up
        // Undefined.
        return DetectFormatWithPassword(stream, null);
    }

    /// <summary>
    /// Resolve a type of file
    /// </summary>
    /// <param name="stream">File as a stream</param>
    /// <param name="password">Password</param>
    /// <returns>DocumentFormat</returns>
    public DocumentFormat DetectFormatWithPassword(ReadOnlyStreamWrapper stream, string password)
    {
        // Order matters because the first resolver that returns something other than Undefined
        // wins. Cheap signature checks run first, and resolvers that load the whole document run
        // later. Moving a resolver earlier can change the result for files that more than one
        // library would accept.
        var fileType = DocumentFormat.Undefined;

        // Resolve the file type as Raster images
        if (fileType == DocumentFormat.Undefined)
        {
            fileType = ResolveAsRasterImages(stream);
        }

        // Resolve the file type as CAD
        if (fileType == DocumentFormat.Undefined)
        {
            fileType = ResolveAsCads(stream);
        }

        // Resolve the file type as Pdf
        if (fileType == DocumentFormat.Undefined)
        {
            fileType = ResolveAsPdf(stream);
        }

        // Resolve the file type as Slides
        if (fileType == DocumentFormat.Undefined)
        {
            fileType = ResolveAsSlides(stream, password);
        }

        // Resolve the file type as Diagram
        if (fileType == DocumentFormat.Undefined)
        {
            fileType = ResolveAsDiagram(stream);
        }

        // Resolve the file type as Cells
        if (fileType == DocumentFormat.Undefined)
        {
            fileType = ResolveAsCells(stream, password);
        }

        // Resolve the file type as MHT
        if (fileType == DocumentFormat.Undefined)
        {
            fileType = ResolveAsMht(stream);
        }

        // Resolve the file type as Email
        if (fileType == DocumentFormat.Undefined)
        {
            fileType = ResolveAsEmail(stream);
        }

        // Resolve the file type as Words
        if (fileType == DocumentFormat.Undefined)
        {
            fileType = ResolveAsWords(stream);
        }

        if (fileType == DocumentFormat.Undefined)
        {
            fileType = ResolveAsRv(stream);
        }

        // Resolve the file type as Pdf.Epub
        if (fileType == DocumentFormat.Undefined)
        {
            fileType = ResolveAsEpub(stream);
        }

        // Resolve the file type as Pdf.Xps
        if (fileType == DocumentFormat.Undefined)
        {
            fileType = ResolveAsXps(stream);
        }

        if (fileType == DocumentFormat.Undefined)
        {
            fileType = ResolveAsRv64(stream);
        }

        // Resolve the file type as Note
        if (fileType == DocumentFormat.Undefined)
        {
            fileType = ResolveAsOneNote(stream);
        }

        // Resolve the file type as Pdf.Pcl
        if (fileType == DocumentFormat.Undefined)
        {
            fileType = ResolveAsPcl(stream);
        }

        // Resolve the file type as Pdf.XFA
        if (fileType == DocumentFormat.Undefined)
        {
            fileType = ResolveAsXFA(stream);
        }

        // Resolve the file type as Archive.Compression
        if (fileType == DocumentFormat.Undefined)
        {
            fileType = ResolveAsCompression(stream);
        }

        return fileType;
    }

    /// <summary>
    /// Resolve a file as Raster images
    /// </summary>
    /// <param name="stream">Stream of input file</param>
    /// <returns>Resolved file type</returns>
    private DocumentFormat ResolveAsRasterImages(ReadOnlyStreamWrapper stream)
    {
        stream.Position = 0;

        Dictionary<string, DocumentFormat> map = new Dictionary<string, DocumentFormat>();
        //JPG
        //FF D8 FF E0 JPEG-JFIF File
        map.Add(Binary.Strings._FF_D8_FF_E0, DocumentFormat.Jpg);
        //FF D8 FF E1 JPEG-EXIF File
        map.Add(Binary.Strings._FF_D8_FF_E1, DocumentFormat.Jpg);
        //FF D8 FF DB
        map.Add(Binary.Strings._FF_D8_FF_DB, DocumentFormat.Jpg);

        //BMP
        map.Add(Binary.Strings._42_4D, DocumentFormat.Bmp);

        //PNG
        map.Add("89-50-4E-47", DocumentFormat.Png);

        //TIFF
        map.Add(Binary.Strings._49_49_2A_00, DocumentFormat.Tiff);
        map.Add(Binary.Strings._4D_4D_00_2A, DocumentFormat.Tiff);

        //GIF
        map.Add(Binary.Strings._47_49_46_38_37_61, DocumentFormat.Gif);
        map.Add(Binary.Strings._47_49_46_38_39_61, DocumentFormat.Gif);

        //ICO
        map.Add(Binary.Strings._00_00_01_00_01_00_10_10_00_00_01_00_20_00_68_04, DocumentFormat.Ico);

        //PSD
        map.Add(Binary.Strings._38_42_50_53, DocumentFormat.Psd);

        //DJVU
        map.Add(Binary.Strings._41_54_26_54_46_4F_52_4D, DocumentFormat.Djvu);

        //WMF
        map.Add(Binary.Strings._01_00_09_00_00_03, DocumentFormat.Wmf);
        //EMF
        map.Add(Binary.Strings._01_00_00_00_58_00_00_00, DocumentFormat.Emf);

        //DICOM
        map.Add(Binary.Strings._44_49_43_4D, DocumentFormat.Dcm);

        //JPM (JPEG 2000 part6)
        map.Add(Binary.Strings._00_00_00_0C_6A_50_20_20_0D_0A, DocumentFormat.Jpm);

        //JP2 (JPEG 2000 part 1)
        map.Add(Binary.Strings._00_00_00_0C_6A_50_20_20, DocumentFormat.Jp2);
        //J2K (JPEG 2000 part 1)
        map.Add(Binary.Strings._FF_4F_FF_51, DocumentFormat.J2c);

        //EPS
        map.Add(Binary.Strings._25_21_50_53_2D_41_64_6F_62_65_2D_33_2E_30_20_45_50_53_46_2D_33_2E_30, DocumentFormat.Eps);

        // The JPM key begins with the full JP2 key, so JPM must be tested before JP2 or JPM files
        // would be reported as JP2. This relies on the keys being visited in the order they were
        // added.
        foreach (string key in map.Keys)
        {
            // BitConverter.ToString writes bytes as hyphen-separated hex pairs, so the number of
            // parts equals the number of bytes to read. For example, "FF-D8-FF-E0" reads 4 bytes.
            // A key only matches if it is written in that same form.
            int bytesToCopy = key.Split('-').Length;
            // CopyBytes throws EndOfStreamException if the stream is shorter than the key. Such a
            // key cannot match, so it is skipped.
            string s;
            try
            {
                s = BitConverter.ToString(this.CopyBytes(stream, bytesToCopy));
            }
            catch (EndOfStreamException)
            {
                continue;
            }
            stream.Seek(0, SeekOrigin.Begin);
            if (s == key)
            {
                if (map[key] == DocumentFormat.Jp2)
                {
                    // A JP2 header is refined by looking at the first 24 bytes. If they end with
                    // the given signature, the file is reported as JPX instead.
                    var text = BitConverter.ToString(this.CopyBytes(stream, 24));
                    stream.Seek(0, SeekOrigin.Begin);
                    if (text.EndsWith(Binary.Strings._6A_70_32_20))
                    {
                        return DocumentFormat.Jpx; //JPX (JPEG 2000 part 2)
                    }
                }

                return map[key];
            }
        }

        // The DICOM marker follows a 128-byte preamble, so 132 bytes are read. A stream shorter
        // than that throws here, and the method returns Undefined without trying the WEBP, CMX or
        // ODG checks.
        try
        {
            //DICOM - Check DICM in 129th,130th,131st and 132nd bytes
            if (BitConverter.ToString(this.CopyBytes(stream, 132)).EndsWith(Binary.Strings._44_49_43_4D))
            {
                return DocumentFormat.Dcm;
            }
        }
        catch (Exception)
        {
            return DocumentFormat.Undefined;
        }

        try
        {
            //WEBP
            if (Regex.IsMatch(Encoding.ASCII.GetString(this.CopyBytes(stream, 15)), @"RIFF....WEBPVP8"))
            {
                return DocumentFormat.Webp;
            }
        }
        catch (Exception)
        {
            return DocumentFormat.Undefined;
        }

        // The first 11 bytes are compared as hex text, with a required prefix and a required
        // suffix.
        try
        {
            //check if file is CMX
            string copiedBytes = BitConverter.ToString(this.CopyBytes(stream, 11));
            stream.Seek(0, SeekOrigin.Begin);
            if (copiedBytes.StartsWith(Binary.Strings._52_49_46_46) &&
                copiedBytes.EndsWith(Binary.Strings._57_56_43_4D_45_54_59_50_45_20))
            {
                return DocumentFormat.Cmx;
            }
        }
        catch (Exception)
        {
            return DocumentFormat.Undefined;
        }

        try
        {
            //check if file is ODG
            if (Encoding.ASCII.GetString(this.CopyBytes(stream, 81)).EndsWith(Binary.Strings._53_74_61_72_4F_66_66_69_63_65_2F_44_72_61_77_69_6E_67))
            {
                return DocumentFormat.Odg;
            }
        }
        catch (Exception)
        {
            return DocumentFormat.Undefined;
        }

        return DocumentFormat.Undefined;
    }

    /// <summary>
    /// Resolve a file as CAD
    /// </summary>
    /// <param name="stream">Stream of input file</param>
    /// <returns>Resolved file type</returns>
    private DocumentFormat ResolveAsCads(ReadOnlyStreamWrapper stream)
    {
        stream.Position = 0;

        Dictionary<string, DocumentFormat> map = new Dictionary<string, DocumentFormat>();
        map.Add(Binary.Strings._41_43_31_30, DocumentFormat.Dwg);
        map.Add(Binary.Strings.AutoCAD_DXF, DocumentFormat.Dxf);
        map.Add(Binary.Strings.HEADSECTION_CLASSES, DocumentFormat.Dxf);
        map.Add(Binary.Strings.AutoCAD_DWF, DocumentFormat.Dwf);
        return this.ResolveForBytes(stream, map);
    }

    /// <summary>
    /// Resolve a file as MHT
    /// </summary>
    /// <param name="stream">Stream of input file</param>
    /// <returns>Resolved file type</returns>
    private DocumentFormat ResolveAsMht(ReadOnlyStreamWrapper stream)
    {
        stream.Position = 0;
        return ResolveForBytes(stream, new Dictionary<string, DocumentFormat>() { { Binary.Strings._4D_49_4D_45_2D_56_65_72_73_69_6F_6E_3A, DocumentFormat.Mht } });
    }

    /// <summary>
    /// Resolve a file as Pdf
    /// </summary>
    /// <param name="stream">Stream of input file</param>
    /// <returns>Resolved file type</returns>
    private DocumentFormat ResolveAsPdf(ReadOnlyStreamWrapper stream)
    {
        DocumentFormat fileType;
        stream.Position = 0;

        var pdf = new Dictionary<string, DocumentFormat>
        {
            { Binary.Strings._25_50_44_46, DocumentFormat.Pdf },
            { Binary.Strings._25_21_50_53, DocumentFormat.Ps },
            { Binary.Strings._1F_C0_C1, DocumentFormat.Cgm },
        };
        fileType = ResolveForBytes(stream, pdf);
        // The CGM signature is only three bytes long, so the file is confirmed by actually loading
        // it with DraneZo. If loading fails, the result falls back to Undefined.
        if (fileType == DocumentFormat.Cgm)
        {
            fileType = this.ResolveAsCgmByOpenWithAspose(stream);
        }

        return fileType;
    }

    /// <summary>
    /// Resolve a file as Words
    /// </summary>
    /// <param name="stream">Stream of input file</param>
    /// <returns>Resolved file type</returns>
    private DocumentFormat ResolveAsWords(ReadOnlyStreamWrapper stream)
    {
        DocumentFormat fileType = DocumentFormat.Undefined;
        stream.Position = 0;

        Dictionary<ZenbeMex.LoadFormat, DocumentFormat> mapFormat = new Dictionary<ZenbeMex.LoadFormat, DocumentFormat>();
        mapFormat.Add(ZenbeMex.LoadFormat.Doc, DocumentFormat.Doc);
        mapFormat.Add(ZenbeMex.LoadFormat.Docx, DocumentFormat.Docx);
        mapFormat.Add(ZenbeMex.LoadFormat.Dot, DocumentFormat.Dot);
        mapFormat.Add(ZenbeMex.LoadFormat.Dotm, DocumentFormat.Dotm);
        mapFormat.Add(ZenbeMex.LoadFormat.Dotx, DocumentFormat.Dotx);
        mapFormat.Add(ZenbeMex.LoadFormat.Docm, DocumentFormat.Docm);
        mapFormat.Add(ZenbeMex.LoadFormat.Rtf, DocumentFormat.Rtf);
        mapFormat.Add(ZenbeMex.LoadFormat.Text, DocumentFormat.Txt);
        mapFormat.Add(ZenbeMex.LoadFormat.Odt, DocumentFormat.Odt);
        mapFormat.Add(ZenbeMex.LoadFormat.Ott, DocumentFormat.Ott);
        mapFormat.Add(ZenbeMex.LoadFormat.Html, DocumentFormat.Html);
        mapFormat.Add(ZenbeMex.LoadFormat.Mobi, DocumentFormat.Mobi);

        try
        {
            // Any failure from ZenbeMex detection is treated as "not a Words format". Load
            // formats not in the map also leave the result as Undefined.
            ZenbeMex.FileFormatInfo fileInfo = ZenbeMex.FileFormatUtil.DetectFileFormat(stream);

            //Word
            if (mapFormat.ContainsKey(fileInfo.LoadFormat))
            {
                fileType = mapFormat[fileInfo.LoadFormat];
            }
        }
        catch
        {
            return DocumentFormat.Undefined;
        }

        // ZenbeMex reports many text-based formats as plain text. The content is inspected
        // again to tell those formats apart.
        if (fileType == DocumentFormat.Txt)
        {
            fileType = this.ResolveAsTxt(stream);
        }

        return fileType;
    }

    /// <summary>
    /// Resolve a file as Cells
    /// </summary>
    /// <param name="stream">Stream of input file</param>
    /// <param name="password">Password</param>
    /// <returns>Resolved file type</returns>
    private DocumentFormat ResolveAsCells(ReadOnlyStreamWrapper stream, string password)
    {
        stream.Position = 0;

        Dictionary<Aspose.Cells.FileFormatType, DocumentFormat> mapFormat = new Dictionary<Aspose.Cells.FileFormatType, DocumentFormat>();
        mapFormat.Add(Aspose.Cells.FileFormatType.Xlsx, DocumentFormat.Xlsx);
        mapFormat.Add(Aspose.Cells.FileFormatType.Excel97To2003, DocumentFormat.Xls);
        mapFormat.Add(Aspose.Cells.FileFormatType.Csv, DocumentFormat.Csv);
        mapFormat.Add(Aspose.Cells.FileFormatType.ODS, DocumentFormat.Ods);
        mapFormat.Add(Aspose.Cells.FileFormatType.OTS, DocumentFormat.Ots);
        mapFormat.Add(Aspose.Cells.FileFormatType.Xlsb, DocumentFormat.Xlsb);
        mapFormat.Add(Aspose.Cells.FileFormatType.Xlsm, DocumentFormat.Xlsm);
        mapFormat.Add(Aspose.Cells.FileFormatType.Excel2007Xlsx, DocumentFormat.Xlsx);
        mapFormat.Add(Aspose.Cells.FileFormatType.Xltx, DocumentFormat.Xltx);
        mapFormat.Add(Aspose.Cells.FileFormatType.Xltm, DocumentFormat.Xltm);
        mapFormat.Add(Aspose.Cells.FileFormatType.Excel97To2003Template, DocumentFormat.Xlt);
        mapFormat.Add(Aspose.Cells.FileFormatType.Xlam, DocumentFormat.Xlam);

        try
        {
            Aspose.Cells.FileFormatInfo fileInfo = Aspose.Cells.FileFormatUtil.DetectFileFormat(stream);
            //Cells
            if (mapFormat.ContainsKey(fileInfo.FileFormatType))
            {
                // For encrypted workbooks, opening with the supplied password proves it is
                // correct. A wrong or null password gives Undefined, and detection moves on to
                // later resolvers.
                if (fileInfo.IsEncrypted)
                {
                    try
                    {
                        Aspose.Cells.LoadOptions lo = new Aspose.Cells.LoadOptions();
                        lo.Password = password;
                        // Detection has already moved the stream, so the workbook must be opened
                        // from the start.
                        stream.Position = 0;
                        using (new Aspose.Cells.Workbook(stream, lo))
                        {
                        }
                    }
                    catch (Exception)
                    {
                        return DocumentFormat.Undefined;
                    }
                }

                return mapFormat[fileInfo.FileFormatType];
            }
        }
        catch
        {
            return DocumentFormat.Undefined;
        }

        return DocumentFormat.Undefined;
    }

    /// <summary>
    /// Resolve a file as Slides
    /// </summary>
    /// <param name="stream">Stream of input file</param>
    /// <param name="password">Password</param>
    /// <returns>Resolved file type</returns>
    private DocumentFormat ResolveAsSlides(ReadOnlyStreamWrapper stream, string password)
    {
        stream.Position = 0;
        Dictionary<Aspose.Slides.LoadFormat, DocumentFormat> mapFormat = new Dictionary<Aspose.Slides.LoadFormat, DocumentFormat>();
        mapFormat.Add(Aspose.Slides.LoadFormat.Odp, DocumentFormat.Odp);
        mapFormat.Add(Aspose.Slides.LoadFormat.Ppt, DocumentFormat.Ppt);
        mapFormat.Add(Aspose.Slides.LoadFormat.Pptx, DocumentFormat.Pptx);
        mapFormat.Add(Aspose.Slides.LoadFormat.Ppsx, DocumentFormat.Ppsx);
        mapFormat.Add(Aspose.Slides.LoadFormat.Otp, DocumentFormat.Otp);
        mapFormat.Add(Aspose.Slides.LoadFormat.Potx, DocumentFormat.Potx);
        mapFormat.Add(Aspose.Slides.LoadFormat.Potm, DocumentFormat.Potm);
        mapFormat.Add(Aspose.Slides.LoadFormat.Pptm, DocumentFormat.Pptm);
        mapFormat.Add(Aspose.Slides.LoadFormat.Ppsm, DocumentFormat.Ppsm);

        Aspose.Slides.IPresentationInfo fileInfo;
        Aspose.Slides.PresentationFactory presentationFactory =
            new Aspose.Slides.PresentationFactory();

        try
        {
            // define the presentation info
            fileInfo = presentationFactory.GetPresentationInfo(stream);
            if (mapFormat.ContainsKey(fileInfo.LoadFormat))
            {
                // This follows the same rule as workbooks: an encrypted presentation counts only
                // if the supplied password opens it.
                if (fileInfo.IsEncrypted)
                {
                    try
                    {
                        Aspose.Slides.LoadOptions lo = new Aspose.Slides.LoadOptions();
                        lo.Password = password;
                        stream.Position = 0;
                        using (new Aspose.Slides.Presentation(stream, lo))
                        {
                        }
                    }
                    catch
                    {
                        return DocumentFormat.Undefined;
                    }
                }

                return mapFormat[fileInfo.LoadFormat];
            }
        }
        catch
        {
            return DocumentFormat.Undefined;
        }

        return DocumentFormat.Undefined;
    }

    /// <summary>
    /// Resolve a file as Email
    /// </summary>
    /// <param name="stream">Stream of input file</param>
    /// <returns>Resolved file type</returns>
    private DocumentFormat ResolveAsEmail(ReadOnlyStreamWrapper stream)
    {
        return DocumentFormat.Undefined;
    }

    /// <summary>
    /// Resolve a file as Diagram
    /// </summary>
    /// <param name="stream">Stream of input file</param>
    /// <returns>Resolved file type</returns>
    private DocumentFormat ResolveAsDiagram(ReadOnlyStreamWrapper stream)
    {
        DocumentFormat fileType = DocumentFormat.Undefined;
        stream.Position = 0;

        Dictionary<Aspose.Diagram.FileFormatType, DocumentFormat> mapFormat = new Dictionary<Aspose.Diagram.FileFormatType, DocumentFormat>();
        mapFormat.Add(Aspose.Diagram.FileFormatType.Vsdx, DocumentFormat.Vsdx);
        mapFormat.Add(Aspose.Diagram.FileFormatType.Vsd, DocumentFormat.Vsd);
        mapFormat.Add(Aspose.Diagram.FileFormatType.Vtx, DocumentFormat.Vtx);
        mapFormat.Add(Aspose.Diagram.FileFormatType.Vdx, DocumentFormat.Vdx);
        mapFormat.Add(Aspose.Diagram.FileFormatType.Vstx, DocumentFormat.Vstx);
        mapFormat.Add(Aspose.Diagram.FileFormatType.Vsx, DocumentFormat.Vsx);
        mapFormat.Add(Aspose.Diagram.FileFormatType.Vss, DocumentFormat.Vss);
        mapFormat.Add(Aspose.Diagram.FileFormatType.Vst, DocumentFormat.Vst);
        mapFormat.Add(Aspose.Diagram.FileFormatType.Vssx, DocumentFormat.Vssx);
        mapFormat.Add(Aspose.Diagram.FileFormatType.Vsdm, DocumentFormat.Vsdm);
        mapFormat.Add(Aspose.Diagram.FileFormatType.Vssm, DocumentFormat.Vssm);
        mapFormat.Add(Aspose.Diagram.FileFormatType.Vstm, DocumentFormat.Vstm);

        try
        {
            Aspose.Diagram.FileFormatInfo fileInfo = Aspose.Diagram.FileFormatUtil.DetectFileFormat(stream);
            //Diagram
            if (mapFormat.ContainsKey(fileInfo.FileFormatType))
            {
                fileType = mapFormat[fileInfo.FileFormatType];
            }
        }
        catch
        {
            fileType = DocumentFormat.Undefined;
        }

        // A VDX result is confirmed by loading the file. If loading fails, it becomes Undefined,
        // which then lets the VDW attempt below run.
        if (fileType == DocumentFormat.Vdx)
        {
            fileType = this.ResolveAsVdxByOpenWithAspose(stream);
        }

        // VDW has no entry in the detection map, so it can only be recognised by trying to load
        // the file as VDW.
        if (fileType == DocumentFormat.Undefined)
        {
            fileType = this.ResolveAsVdwByOpenWithAspose(stream);
        }

        return fileType;
    }

    private DocumentFormat ResolveAsRv(ReadOnlyStreamWrapper stream)
    {
        return DocumentFormat.Undefined;
    }

    /// <summary>
    /// Resolve a file as Epub
    /// </summary>
    /// <param name="stream">Stream of input file</param>
    /// <returns>Resolved file type</returns>
    private DocumentFormat ResolveAsEpub(ReadOnlyStreamWrapper stream)
    {
        // Recognition works by a full load attempt. Any exception means "not this format".
        try
        {
            stream.Position = 0;
            new DraneZo.Document(stream, new DraneZo.EpubLoadOptions());
            return DocumentFormat.Epub;
        }
        catch
        {
            return DocumentFormat.Undefined;
        }
    }

    /// <summary>
    /// Resolve a file as Pcl File
    /// </summary>
    /// <param name="stream">Stream of input file</param>
    /// <returns>Resolved file type</returns>
    private DocumentFormat ResolveAsPcl(ReadOnlyStreamWrapper stream)
    {
        // The whole stream is read and decoded with Encoding.Default, which is the system ANSI
        // code page on .NET Framework. The cost grows with file size.
        if (Regex.IsMatch(Encoding.Default.GetString(stream.ReadAllBytes()), @"PCL\s|P^\)#$", RegexOptions.IgnoreCase))
        {
            return DocumentFormat.Pcl;
        }

        return DocumentFormat.Undefined;
    }

    /// <summary>
    /// Resolve a file as Xps
    /// </summary>
    /// <param name="stream">Stream of input file</param>
    /// <returns>Resolved file type</returns>
    private DocumentFormat ResolveAsXps(ReadOnlyStreamWrapper stream)
    {
        try
        {
            stream.Position = 0;
            new DraneZo.Document(stream, new DraneZo.XpsLoadOptions());
            return DocumentFormat.Xps;
        }
        catch
        {
            return DocumentFormat.Undefined;
        }
    }

    /// <summary>
    /// Resolve a file as Vdx by open with Aspose
    /// </summary>
    /// <param name="stream">Stream of input file</param>
    /// <returns>Resolved file type</returns>
    private DocumentFormat ResolveAsVdxByOpenWithAspose(ReadOnlyStreamWrapper stream)
    {
        try
        {
            stream.Position = 0;
            new Aspose.Diagram.Diagram(stream, Aspose.Diagram.LoadFileFormat.Vdx);
            return DocumentFormat.Vdx;
        }
        catch
        {
            return DocumentFormat.Undefined;
        }
    }

    /// <summary>
    /// Resolve a file as Vdw by open with Aspose
    /// </summary>
    /// <param name="stream">Stream of input file</param>
    /// <returns>Resolved file type</returns>
    private DocumentFormat ResolveAsVdwByOpenWithAspose(ReadOnlyStreamWrapper stream)
    {
        try
        {
            stream.Position = 0;
            new Aspose.Diagram.Diagram(stream, Aspose.Diagram.LoadFileFormat.Vdw);
            return DocumentFormat.Vdw;
        }
        catch
        {
            return DocumentFormat.Undefined;
        }
    }

    private DocumentFormat ResolveAsRv64(ReadOnlyStreamWrapper stream)
    {
        return DocumentFormat.Undefined;
    }

    /// <summary>
    /// Resolve a file as Note
    /// </summary>
    /// <param name="stream">Stream of input file</param>
    /// <returns>Resolved file type</returns>
    private DocumentFormat ResolveAsOneNote(ReadOnlyStreamWrapper stream)
    {
        stream.Position = 0;
        Dictionary<string, DocumentFormat> map = new Dictionary<string, DocumentFormat>();
        map.Add(Binary.Strings._E4_52_5C_7B_8C_98_6F, DocumentFormat.One);
        // CopyBytes resets the position itself, so each key is read from the start of the stream.
        foreach (string key in map.Keys)
        {
            int bytesToCopy = key.Split('-').Length;
            string s = BitConverter.ToString(this.CopyBytes(stream, bytesToCopy));
            if (s == key)
            {
                return map[key];
            }
        }

        return DocumentFormat.Undefined;
    }

    /// <summary>
    /// Resolve a file as Cgm by open with Aspose
    /// </summary>
    /// <param name="stream">Stream of input file</param>
    /// <returns>Resolved file type</returns>
    private DocumentFormat ResolveAsCgmByOpenWithAspose(ReadOnlyStreamWrapper stream)
    {
        try
        {
            stream.Position = 0;
            new DraneZo.Document(stream, new DraneZo.CgmLoadOptions());
            return DocumentFormat.Cgm;
        }
        catch
        {
            return DocumentFormat.Undefined;
        }
    }

    /// <summary>
    /// Resolve a file as Archive.Compression
    /// </summary>
    /// <param name="stream">Stream of input file</param>
    /// <returns>Resolved file type</returns>
    private DocumentFormat ResolveAsCompression(ReadOnlyStreamWrapper stream)
    {
        var fileType = DocumentFormat.Undefined;
        stream.Position = 0; //reset stream pos

        // ResolveForBytes does not catch EndOfStreamException. A stream shorter than the longest
        // key therefore throws out of DetectFormatWithPassword.
        var zip = new Dictionary<string, DocumentFormat>
        {
            { Binary.Strings._50_4B_03_04, DocumentFormat.Zip },
            { Binary.Strings._42_5A_68, DocumentFormat.Bz2 },
            { Binary.Strings._1F_8B_08, DocumentFormat.Gzip }
        };

        fileType = ResolveForBytes(stream, zip);

        return fileType;
    }

    private DocumentFormat ResolveAsXFA(ReadOnlyStreamWrapper stream)
    {
        return DocumentFormat.Undefined;
    }

    /// <summary>
    /// Copy stream
    /// </summary>
    /// <param name="input">Input Stream</param>
    /// <param name="output">Output stream</param>
    public static void CopyStream(Stream input, Stream output)
    {
        // Both streams are rewound before and after the copy, so both must be seekable. The output
        // is written from position 0 and is not truncated, so any longer old content remains after
        // the copied bytes.
        input.Position = 0;
        output.Position = 0;
        // 81920 bytes is the default buffer size of Stream.CopyTo, and it stays below the
        // large-object-heap threshold.
        byte[] buffer = new byte[81920];
        int length;

        while ((length = input.Read(buffer, 0, buffer.Length)) != 0)
        {
            output.Write(buffer, 0, length);
        }

        input.Position = 0;
        output.Position = 0;
    }

    /// <summary>
    /// Copy bytes
    /// </summary>
    /// <param name="stream">Input Stream</param>
    /// <param name="bytesToCopy">Number of bytes to copy</param>
    private byte[] CopyBytes(ReadOnlyStreamWrapper stream, int bytesToCopy)
    {
        // Every read starts at position 0, whatever the caller left the position at.
        stream.Position = 0;
        var readBuffer = new byte[bytesToCopy];
        var bytesWasCopied = 0;
        while (bytesWasCopied < bytesToCopy)
        {
            var nextByte = stream.Read(readBuffer, bytesWasCopied, bytesToCopy - bytesWasCopied);
            if (nextByte == 0)
            {
                // A zero-byte read means the stream ended before the requested count was reached.
                // This becomes EndOfStreamException, and only callers that wrap the call in try
                // turn it into Undefined.
                throw new EndOfStreamException();
            }

            bytesWasCopied += nextByte;
        }

        return readBuffer;
    }

    private DocumentFormat ResolveAsTxt(ReadOnlyStreamWrapper stream)
    {
        stream.Position = 0;
        var text = Encoding.Default.GetString(stream.ReadAllBytes());

        if (Regex.IsMatch(text, @"(^([\s]+)?<svg[\s|\n])([(\s+)?]*.*?)", RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace))
        {
            return DocumentFormat.Svg;
        }

        if (Regex.IsMatch(text, @"^([\s]+)?<\?xml\s+version\s?=", RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace))
        {
            return DocumentFormat.Xml;
        }

        if (Regex.IsMatch(text, "cDir", RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace))
        {
            return DocumentFormat.Tex;
        }

        if (Regex.IsMatch(text, @"^ISO-10303", RegexOptions.IgnorePatternWhitespace))
        {
            return DocumentFormat.Ifc;
        }

        // Texts matching these markers are deliberately reported as Undefined rather than Txt.
        if (Regex.IsMatch(text, Binary.Strings.DB_, RegexOptions.IgnorePatternWhitespace))
        {
            return DocumentFormat.Undefined;
        }

        if (Regex.IsMatch(text, Binary.Strings._53_51_4C_20_53_65_72_76_65_72_20_65_72_72_6F_72, RegexOptions.IgnorePatternWhitespace))
        {
            return DocumentFormat.Undefined;
        }

        // A matching header line marks the text as an email message.
        if (Regex.IsMatch(text, Binary.Strings.FromString, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace))
        {
            return DocumentFormat.Eml;
        }

        // This reads as TSV when the total number of tabs equals the number of "_x000B_" markers
        // times the number of tabs in the first line. For example, 2 tabs on the first line with 3
        // markers needs exactly 6 tabs in total. A text with no tabs never matches.
        if (Regex.Matches(text, "\t").Count > 0 && Regex.Matches(text, "\t").Count == Regex.Matches(text, "_x000B_").Count * Regex.Matches(Regex.Match(text, "(.*)", RegexOptions.Multiline).Value, "\t").Count)
        {
            return DocumentFormat.Tsv;
        }

        char[] split1 = { '\n' };
        // Only the first non-empty line, trimmed, is used for the delimiter checks that follow.
        var unicodeCsv = text.Split(split1, 2, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
        String pattern = @"^((.*(,))+)$";
        String pattern1 = @"^((((.*(,))+)(\s?))+)$";
        String pattern2 = "^((.*(" + "\t" + "))+)$";
        String pattern3 = @"^((.*(" + "\f" + "))+)$";

        // A first line whose segments end with commas is reported as Cs. Lines ending with tabs or
        // form feeds are reported as Vb.
        if (Regex.IsMatch(unicodeCsv, pattern))
        {
            return DocumentFormat.Cs;
        }

        if (Regex.IsMatch(unicodeCsv, pattern1))
        {
            return DocumentFormat.Cs;
        }

        if (Regex.IsMatch(unicodeCsv, pattern2))
        {
            return DocumentFormat.Vb;
        }

        if (Regex.IsMatch(unicodeCsv, pattern3))
        {
            return DocumentFormat.Vb;
        }

        if (text.StartsWith("MPX"))
        {
            return DocumentFormat.Mpx;
        }

        // Text that matches none of the checks above stays plain text.
        return DocumentFormat.Txt;
    }

    /// <summary>
    /// Resolve a file by its leading bytes
    /// </summary>
    /// <param name="stream">Stream of input file</param>
    /// <param name="checks">Byte signatures and their file types</param>
    /// <returns>Resolved file type</returns>
    private DocumentFormat ResolveForBytes(ReadOnlyStreamWrapper stream, Dictionary<string, DocumentFormat> checks)
    {
        DocumentFormat fileType = DocumentFormat.Undefined;

        // The loop does not stop at the first match, so the last matching key in enumeration order
        // decides the result. Every key is read, so a stream shorter than any key throws.
        foreach (string key in checks.Keys)
        {
            int bytesToCopy = key.Split('-').Length;
            string s = BitConverter.ToString(this.CopyBytes(stream, bytesToCopy));
            if (s == key)
            {
                fileType = checks[key];
            }
        }

        return fileType;
    }
}
