/*
 * Works out which document format a stream holds by asking four detectors (spreadsheet,
 * word-processing, presentation and e-mail libraries) and running a byte-signature check for an
 * EPUB container. It then ranks the candidate FormatCode values by how many detectors agreed on
 * them. Each detector maps its library's format enum onto a FormatCode, falls back to
 * FormatCode.cdy when it recognises nothing, and records flags such as encryption. Every detector
 * saves stream.Position before reading and puts it back afterwards, so all of them see the stream
 * from the same starting point. DetectFormat runs them in a fixed order, tallies the votes and
 * groups formats by vote count, highest first. It hands that ranking and all four per-library
 * results to a FormatDetectionResult.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Represents internal class for getting information about file format type and availability of format specific information
/// </summary>
internal static partial class FormatDetector {

    /// <summary>
    /// Gets information about file format.
    /// </summary>
    /// <param name="stream">Stream to load.</param>
    /// <param name="password">Password to load protected document.</param>
    /// <param name="logger">Sink for warnings.</param>
    /// <returns>Information about file format.</returns>
    internal static FormatDetectionResult DetectFormat(Stream stream, string password, ILogSink logger) {
        // Get information about file
        EmptyElement2 emailInfo = DetectEmailFormat(stream, logger);
        // Each detector restores the position it started from, so these calls can share one stream
        // in sequence; the e-mail detector above runs first. Only the spreadsheet and presentation
        // detectors take the password, and only the presentation detector uses it.
        ToggleState cellsInfo = DetectCellsFormat(stream, password);
        CharsetOptions wordsInfo = DetectWordsFormat(stream);
        FlagPair slidesInfo = DetectSlidesFormat(stream, password, logger);
        // The EPUB check gives only a yes/no answer and no per-library result object, so below it
        // only adds a vote and is not passed on separately.
        bool isEpub = IsEpubContainer(stream);

        // Create dictionary for file types
        Dictionary<FormatCode, byte> counts = new Dictionary<FormatCode, byte>();

        // Tally votes: each FormatCode gets one count per detector that reported it. Example: if
        // the spreadsheet detector reports FileFormatType.Docx and the word detector
        // LoadFormat.Docx, both map to cef. With slides and e-mail falling back to cdy, the counts
        // become {cef: 2, cdy: 2}. Four detectors feed these blocks, so no count exceeds 4 and the
        // byte cannot overflow.
        if (counts.ContainsKey(cellsInfo.GetContext())) {
            counts[cellsInfo.GetContext()]++;
        } else {
            counts.Add(cellsInfo.GetContext(), 1);
        }

        if (counts.ContainsKey(emailInfo.GetContext())) {
            counts[emailInfo.GetContext()]++;
        } else {
            counts.Add(emailInfo.GetContext(), 1);
        }

        if (counts.ContainsKey(wordsInfo.GetContext())) {
            counts[wordsInfo.GetContext()]++;
        } else {
            counts.Add(wordsInfo.GetContext(), 1);
        }

        if (counts.ContainsKey(slidesInfo.GetContext())) {
            counts[slidesInfo.GetContext()]++;
        } else {
            counts.Add(slidesInfo.GetContext(), 1);
        }

        // None of the mappings in this class yield FormatCode.Epub, so this Add never meets an
        // existing key and the EPUB vote is always exactly 1.
        if (isEpub) {
            // Register EPUB container
            counts.Add(FormatCode.Epub, 1);
        }

        // Define sorted dictionary where keys are count of
        // format appearance and value is format value
        SortedDictionary<byte, NonEmptyList<FormatCode>> ranking = new SortedDictionary<byte, NonEmptyList<FormatCode>>(new ReverseByteComparer());

        // Invert counts into ranking: the key is the vote count and the value is the list of
        // formats that got that many votes. ReverseByteComparer orders keys descending, so
        // enumerating ranking starts with the most-agreed formats. Continuing the example, {cef:
        // 2, cdy: 2} becomes {2: [cef]}.
        foreach (KeyValuePair<FormatCode, byte> entry in counts) {
            // cdy is the value every detector falls back to when it recognises nothing, so it is
            // never ranked however many votes it got. When all detectors fall back and the EPUB
            // check fails, ranking stays empty.
            if (entry.Key == FormatCode.cdy) {
                continue;
            }

            // The first format seen for a given count creates its list through the NonEmptyList
            // constructor, and later formats with the same count are appended to it.
            if (ranking.ContainsKey(entry.Value)) {
                ranking[entry.Value].Append(entry.Key);
            } else {
                ranking.Add(entry.Value, new NonEmptyList<FormatCode>(entry.Key));
            }
        }

        // Formats reach each group in Dictionary enumeration order, which Dictionary does not
        // define. Each list is therefore deduplicated and sorted with FormatCode's default
        // comparer, so tied formats come out in a stable order.
        foreach (KeyValuePair<byte, NonEmptyList<FormatCode>> group in ranking) {
            group.Value.RemoveDuplicates(null);
            group.Value.Sort(Comparer<FormatCode>.Default);
        }

        // The ranking and the four per-library results are passed through ciw overloads, one per
        // argument type. The per-library results carry flags such as encryption that the ranking
        // alone does not hold.
        FormatDetectionResult result = new FormatDetectionResult();
        result.ciw(ranking);
        result.ciw(cellsInfo);
        result.ciw(wordsInfo);
        result.ciw(slidesInfo);
        result.ciw(emailInfo);
        return result;
    }

    /// <summary>
    /// Gets information about file
    /// </summary>
    /// <param name="stream">Stream to load</param>
    /// <param name="password">Password to open file</param>
    /// <returns>Returns information about file format</returns>
    internal static ToggleState DetectCellsFormat(Stream stream, string password) {
        // Remember where the caller's stream stands. The library read may move it, and the
        // detectors that follow expect the same start. The position is reset only when it changed
        // and the stream can seek.
        long position = stream.Position;
        Aspose.Cells.FileFormatInfo info = Aspose.Cells.FileFormatUtil.DetectFileFormat(stream, password);
        if (stream.Position != position && stream.CanSeek) {
            stream.Position = position;
        }

        // These two values feed only the unknown-format branch. The mapped branches below read
        // info.IsEncrypted again and record no RMS flag.
        bool isEncrypted = info.IsEncrypted;
        bool isProtectedByRms = info.IsProtectedByRMS;

        // Check file format type
        if (info.FileFormatType == Aspose.Cells.FileFormatType.Unknown && info.LoadFormat == Aspose.Cells.LoadFormat.Unknown) {
            // Return cells format information
            ToggleState unknown = new ToggleState();
            // Neither FileFormatType nor LoadFormat is known, so report cdy, which DetectFormat
            // leaves out of the ranking. The result still carries the encryption flag and the
            // RMS-protection flag.
            unknown.SetContext(FormatCode.cdy);
            unknown.SetActive(isEncrypted);
            unknown.SetEnabled(isProtectedByRms);
            return unknown;
        } else if (info.FileFormatType == Aspose.Cells.FileFormatType.Unknown && info.LoadFormat != Aspose.Cells.LoadFormat.Unknown) {
            // Check load format
            switch (info.LoadFormat) {
                // Reached only when FileFormatType is Unknown but LoadFormat is not. These cases
                // map onto the same FormatCode values as the FileFormatType switch below; for
                // example, LoadFormat.Xlsx and FileFormatType.Xlsx both give cex.
                case Aspose.Cells.LoadFormat.Excel97To2003:
                    return CreateCellsInfo(FormatCode.cev, info.IsEncrypted);
                case Aspose.Cells.LoadFormat.Xlsx:
                    return CreateCellsInfo(FormatCode.cex, info.IsEncrypted);
                case Aspose.Cells.LoadFormat.Xlsb:
                    return CreateCellsInfo(FormatCode.cfc, info.IsEncrypted);
                case Aspose.Cells.LoadFormat.SpreadsheetML:
                    return CreateCellsInfo(FormatCode.cfd, info.IsEncrypted);
                case Aspose.Cells.LoadFormat.Ods:
                    return CreateCellsInfo(FormatCode.cfe, info.IsEncrypted);
                case Aspose.Cells.LoadFormat.Fods:
                    return CreateCellsInfo(FormatCode.cfg, info.IsEncrypted);
                case Aspose.Cells.LoadFormat.Numbers:
                    return CreateCellsInfo(FormatCode.cfh, info.IsEncrypted);
                case Aspose.Cells.LoadFormat.Sxc:
                    return CreateCellsInfo(FormatCode.cfj, info.IsEncrypted);
                case Aspose.Cells.LoadFormat.TabDelimited:
                    return CreateCellsInfo(FormatCode.cfm, info.IsEncrypted);
                case Aspose.Cells.LoadFormat.Csv:
                    return CreateCellsInfo(FormatCode.cfl, info.IsEncrypted);
                case Aspose.Cells.LoadFormat.Html:
                    return CreateCellsInfo(FormatCode.cgb, info.IsEncrypted);
                case Aspose.Cells.LoadFormat.MHtml:
                    return CreateCellsInfo(FormatCode.cgc, info.IsEncrypted);
                case Aspose.Cells.LoadFormat.Xml:
                    return CreateCellsInfo(FormatCode.cga, info.IsEncrypted);
                case Aspose.Cells.LoadFormat.Json:
                    return CreateCellsInfo(FormatCode.cge, info.IsEncrypted);
                case Aspose.Cells.LoadFormat.Image:
                    return CreateCellsInfo(FormatCode.ceb, info.IsEncrypted);
                // Any other LoadFormat value falls back to cdy and so casts no ranked vote.
                default:
                    return CreateCellsInfo(FormatCode.cdy, info.IsEncrypted);
            }
        }
        // A known FileFormatType takes precedence over LoadFormat. Besides spreadsheet types, this
        // switch also maps word-processing, presentation and image types: Docx to cef, Pptx to
        // Pptx, Odt to cep, and so on. These are the same codes DetectWordsFormat and
        // DetectSlidesFormat emit, so the spreadsheet detector can add a second vote for a
        // non-spreadsheet format.
        switch (info.FileFormatType) {
            case Aspose.Cells.FileFormatType.Csv:
                return CreateCellsInfo(FormatCode.cfl, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Excel97To2003:
                return CreateCellsInfo(FormatCode.cev, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Xlsx:
                return CreateCellsInfo(FormatCode.cex, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Xlsm:
                return CreateCellsInfo(FormatCode.cey, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Xltx:
                return CreateCellsInfo(FormatCode.cez, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Xltm:
                return CreateCellsInfo(FormatCode.cfa, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Xlam:
                return CreateCellsInfo(FormatCode.cfb, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.TabDelimited:
                return CreateCellsInfo(FormatCode.cfm, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Html:
                return CreateCellsInfo(FormatCode.cgb, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Pdf:
                return CreateCellsInfo(FormatCode.cgl, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Ods:
                return CreateCellsInfo(FormatCode.cfe, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.SpreadsheetML:
                return CreateCellsInfo(FormatCode.cfd, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Xlsb:
                return CreateCellsInfo(FormatCode.cfc, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.MHtml:
                return CreateCellsInfo(FormatCode.cgc, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Xps:
                return CreateCellsInfo(FormatCode.cgm, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Tiff:
                return CreateCellsInfo(FormatCode.cgw, info.IsEncrypted);
            // FileFormatType values without a named member here are matched by their numeric
            // value. Each number must stay paired with its FormatCode.
            case (Aspose.Cells.FileFormatType)22:
                return CreateCellsInfo(FormatCode.cer, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)23:
                return CreateCellsInfo(FormatCode.ces, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)24:
                return CreateCellsInfo(FormatCode.cet, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)25:
                return CreateCellsInfo(FormatCode.ceu, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Pptx:
                return CreateCellsInfo(FormatCode.Pptx, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Docx:
                return CreateCellsInfo(FormatCode.cef, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Svg:
                return CreateCellsInfo(FormatCode.cgt, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Dif:
                return CreateCellsInfo(FormatCode.cfk, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Doc:
                return CreateCellsInfo(FormatCode.cec, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Ppt:
                return CreateCellsInfo(FormatCode.Ppt, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)33:
                return CreateCellsInfo(FormatCode.cgo, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)34:
                return CreateCellsInfo(FormatCode.cgp, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)35:
                return CreateCellsInfo(FormatCode.cgq, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)36:
                return CreateCellsInfo(FormatCode.cgr, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)37:
                return CreateCellsInfo(FormatCode.cgs, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Docm:
                return CreateCellsInfo(FormatCode.ceh, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Dotx:
                return CreateCellsInfo(FormatCode.ceg, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Dotm:
                return CreateCellsInfo(FormatCode.cei, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Pptm:
                return CreateCellsInfo(FormatCode.Pptm, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Potx:
                return CreateCellsInfo(FormatCode.Potx, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Potm:
                return CreateCellsInfo(FormatCode.Potm, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Ppsx:
                return CreateCellsInfo(FormatCode.Ppsx, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Ppsm:
                return CreateCellsInfo(FormatCode.Ppsm, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)46:
                return CreateCellsInfo(FormatCode.cdz, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Odt:
                return CreateCellsInfo(FormatCode.cep, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Odp:
                return CreateCellsInfo(FormatCode.Odp, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)49:
                return CreateCellsInfo(FormatCode.cea, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)50:
                return CreateCellsInfo(FormatCode.chb, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Xml:
                return CreateCellsInfo(FormatCode.cga, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)52:
                return CreateCellsInfo(FormatCode.cew, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Ott:
                return CreateCellsInfo(FormatCode.ceq, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)54:
                return CreateCellsInfo(FormatCode.cgx, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)55:
                return CreateCellsInfo(FormatCode.cff, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Numbers09:
                return CreateCellsInfo(FormatCode.cfh, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Markdown:
                return CreateCellsInfo(FormatCode.cgk, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)58:
                return CreateCellsInfo(FormatCode.cgn, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Fods:
                return CreateCellsInfo(FormatCode.cfg, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Sxc:
                return CreateCellsInfo(FormatCode.cfj, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Otp:
                return CreateCellsInfo(FormatCode.Otp, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)62:
                return CreateCellsInfo(FormatCode.cfi, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)258:
                return CreateCellsInfo(FormatCode.cgv, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)259:
                return CreateCellsInfo(FormatCode.cgu, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)261:
                return CreateCellsInfo(FormatCode.cgy, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)262:
                return CreateCellsInfo(FormatCode.cgz, info.IsEncrypted);
            case (Aspose.Cells.FileFormatType)322:
                return CreateCellsInfo(FormatCode.cha, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.Json:
                return CreateCellsInfo(FormatCode.cge, info.IsEncrypted);
            case Aspose.Cells.FileFormatType.SqlScript:
                return CreateCellsInfo(FormatCode.cgf, info.IsEncrypted);
            // Every FileFormatType not listed, including Unknown when LoadFormat was not
            // consulted, falls back to cdy.
            default:
                return CreateCellsInfo(FormatCode.cdy, info.IsEncrypted);
        }
    }

    /// <summary>
    /// Builds the spreadsheet result for the mapped branches. It sets only the FormatCode and the
    /// encryption flag and, unlike the unknown branch above, never calls SetEnabled with the RMS
    /// flag.
    /// </summary>
    private static ToggleState CreateCellsInfo(FormatCode code, bool isEncrypted) {
        ToggleState info = new ToggleState();
        info.SetContext(code);
        info.SetActive(isEncrypted);
        return info;
    }

    /// <summary>
    /// Gets information about word processing file
    /// </summary>
    /// <param name="stream">Stream to load</param>
    /// <returns>Returns information about file format</returns>
    internal static CharsetOptions DetectWordsFormat(Stream stream) {
        // The word-processing detector takes no password. Encryption, digital-signature and
        // text-encoding details are read from the detection result after the position has been
        // restored.
        long position = stream.Position;
        ZenbeMex.FileFormatInfo info = ZenbeMex.FileFormatUtil.DetectFileFormat(stream);
        if (stream.Position != position && stream.CanSeek) {
            stream.Position = position;
        }

        bool isEncrypted = info.IsEncrypted;
        bool hasDigitalSignature = info.HasDigitalSignature;
        Encoding encoding = info.Encoding;

        // Map the library's LoadFormat onto FormatCode. Several cases reuse codes the spreadsheet
        // detector emits (Html to cgb, Mhtml to cgc, Markdown to cgk, Pdf to cgl, Odt to cep, Docx
        // to cef), so the two detectors can vote for the same format.
        switch (info.LoadFormat) {
            case ZenbeMex.LoadFormat.DocPreWord60:
                return CreateWordsInfo(FormatCode.cee, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.Doc:
                return CreateWordsInfo(FormatCode.cec, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.Dot:
                return CreateWordsInfo(FormatCode.ced, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.Docx:
                return CreateWordsInfo(FormatCode.cef, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.Docm:
                return CreateWordsInfo(FormatCode.ceh, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.Dotx:
                return CreateWordsInfo(FormatCode.ceg, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.Dotm:
                return CreateWordsInfo(FormatCode.cei, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.FlatOpc:
                return CreateWordsInfo(FormatCode.cej, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.FlatOpcMacroEnabled:
                return CreateWordsInfo(FormatCode.cek, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.FlatOpcTemplate:
                return CreateWordsInfo(FormatCode.cel, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.FlatOpcTemplateMacroEnabled:
                return CreateWordsInfo(FormatCode.cem, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.Rtf:
                return CreateWordsInfo(FormatCode.cen, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.WordML:
                return CreateWordsInfo(FormatCode.ceo, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.Odt:
                return CreateWordsInfo(FormatCode.cep, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.Ott:
                return CreateWordsInfo(FormatCode.ceq, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.Markdown:
                return CreateWordsInfo(FormatCode.cgk, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.Html:
                return CreateWordsInfo(FormatCode.cgb, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.Mhtml:
                return CreateWordsInfo(FormatCode.cgc, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.Chm:
                return CreateWordsInfo(FormatCode.cgd, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.Mobi:
                return CreateWordsInfo(FormatCode.Mobi, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.Azw3:
                return CreateWordsInfo(FormatCode.Azw3, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.Text:
                return CreateWordsInfo(FormatCode.cgj, isEncrypted, hasDigitalSignature, encoding);
            case ZenbeMex.LoadFormat.Pdf:
                return CreateWordsInfo(FormatCode.cgl, isEncrypted, hasDigitalSignature, encoding);
            // Any unlisted LoadFormat falls back to cdy. The flags and encoding are still
            // recorded, even though the format is not ranked.
            default:
                return CreateWordsInfo(FormatCode.cdy, isEncrypted, hasDigitalSignature, encoding);
        }
    }

    /// <summary>
    /// Unlike the spreadsheet and e-mail helpers, this helper also records the digital-signature
    /// flag and the detected text encoding alongside the FormatCode and the encryption flag.
    /// </summary>
    private static CharsetOptions CreateWordsInfo(FormatCode code, bool isEncrypted, bool hasDigitalSignature, Encoding encoding) {
        CharsetOptions info = new CharsetOptions();
        info.SetContext(code);
        info.SetActive(isEncrypted);
        info.Enabled(hasDigitalSignature);
        info.TextEncoding(encoding);
        return info;
    }

    /// <summary>
    /// Gets information about presentation file
    /// </summary>
    /// <param name="stream">Stream to load</param>
    /// <param name="password">Password to open file</param>
    /// <param name="logger">Sink for warnings</param>
    /// <returns>Returns information about file format</returns>
    internal static FlagPair DetectSlidesFormat(Stream stream, string password, ILogSink logger) {
        // Unlike the other detectors, the restore here runs in finally. The position is therefore
        // put back even when GetPresentationInfo throws, including on the early cdy return.
        long position = stream.Position;
        Aspose.Slides.PresentationInfo info;
        FlagPair result = new FlagPair();
        try {
            info = (Aspose.Slides.PresentationInfo)Aspose.Slides.PresentationFactory.Instance.GetPresentationInfo(stream);
        } catch (Aspose.Slides.PptUnsupportedFormatException ex) {
            // Only PptUnsupportedFormatException counts as "not a presentation". It is logged when
            // a logger is given and turned into a cdy result. Any other exception from the library
            // reaches the caller after the position has been restored.
            if (logger != null) {
                logger.Warn(string.Format(StringResolver.bsm(-1069180625), ex.Message));
            }
            result.SetContext(FormatCode.cdy);
            return result;
        } finally {
            if (stream.Position != position && stream.CanSeek) {
                stream.Position = position;
            }
        }

        // IsPasswordProtected sets the active flag and IsEncrypted sets the first flag. The second
        // flag is set only if a password check actually ran and returned.
        result.SetActive(info.IsPasswordProtected);
        result.FirstFlag(info.IsEncrypted);
        // The password is tested only when one was supplied and the result reports protection. Any
        // exception from CheckPassword is logged with its type name and swallowed, so detection
        // still goes on to return a format, with the second flag left unset.
        if (!string.IsNullOrEmpty(password) && result.IsActive()) {
            try {
                result.SecondFlag(info.CheckPassword(password));
            } catch (Exception ex) {
                if (logger != null) {
                    logger.Warn(string.Format(StringResolver.bsm(-1069180720), ex.GetType().Name, ex.Message));
                }
            }
        }

        // Presentation types map onto named FormatCode members shared with the spreadsheet
        // detector (Pptx, Pptm, Potx, Potm, Ppsx, Ppsm, Odp, Otp), so both detectors can vote for
        // the same code. Fodp maps to cfy, and anything unlisted maps to cdy.
        switch (info.LoadFormat) {
            case Aspose.Slides.LoadFormat.Ppt95:
                result.SetContext(FormatCode.Ppt95);
                break;
            case Aspose.Slides.LoadFormat.Ppt:
                result.SetContext(FormatCode.Ppt);
                break;
            case Aspose.Slides.LoadFormat.Pot:
                result.SetContext(FormatCode.Pot);
                break;
            case Aspose.Slides.LoadFormat.Pps:
                result.SetContext(FormatCode.Ppt);
                break;
            case Aspose.Slides.LoadFormat.Pptx:
                result.SetContext(FormatCode.Pptx);
                break;
            case Aspose.Slides.LoadFormat.Pptm:
                result.SetContext(FormatCode.Pptm);
                break;
            case Aspose.Slides.LoadFormat.Potx:
                result.SetContext(FormatCode.Potx);
                break;
            case Aspose.Slides.LoadFormat.Potm:
                result.SetContext(FormatCode.Potm);
                break;
            case Aspose.Slides.LoadFormat.Ppsx:
                result.SetContext(FormatCode.Ppsx);
                break;
            case Aspose.Slides.LoadFormat.Ppsm:
                result.SetContext(FormatCode.Ppsm);
                break;
            case Aspose.Slides.LoadFormat.Odp:
                result.SetContext(FormatCode.Odp);
                break;
            case Aspose.Slides.LoadFormat.Otp:
                result.SetContext(FormatCode.Otp);
                break;
            case Aspose.Slides.LoadFormat.Fodp:
                result.SetContext(FormatCode.cfy);
                break;
            default:
                result.SetContext(FormatCode.cdy);
                break;
        }
        return result;
    }

    /// <summary>
    /// Gets information about e-mail file
    /// </summary>
    /// <param name="stream">Stream to load</param>
    /// <param name="logger">Sink for warnings</param>
    /// <returns>Returns information about file format</returns>
    internal static EmptyElement2 DetectEmailFormat(Stream stream, ILogSink logger) {
        // The position is saved and restored the same way as in the spreadsheet and word
        // detectors, without a finally block. An exception from DetectFileFormat therefore leaves
        // the position wherever the library left it.
        long position = stream.Position;
        Aspose.Email.FileFormatInfo info = Aspose.Email.Tools.FileFormatUtil.DetectFileFormat(stream);
        if (stream.Position != position && stream.CanSeek) {
            stream.Position = position;
        }

        // Map each recognised e-mail type to its FormatCode. Unrecognised types give cdy, which
        // DetectFormat leaves out of the ranking.
        switch (info.FileFormatType) {
            case Aspose.Email.FileFormatType.Eml:
                return CreateEmailInfo(FormatCode.Eml);
            case Aspose.Email.FileFormatType.Msg:
                return CreateEmailInfo(FormatCode.Msg);
            case Aspose.Email.FileFormatType.Vcf:
                return CreateEmailInfo(FormatCode.Vcf);
            case Aspose.Email.FileFormatType.Pst:
                return CreateEmailInfo(FormatCode.Pst);
            case Aspose.Email.FileFormatType.Ics:
                return CreateEmailInfo(FormatCode.Ics);
            case Aspose.Email.FileFormatType.Mbox:
                return CreateEmailInfo(FormatCode.Mbox);
            case Aspose.Email.FileFormatType.Mht:
                return CreateEmailInfo(FormatCode.Mhtml);
            case Aspose.Email.FileFormatType.Oft:
                return CreateEmailInfo(FormatCode.Oft);
            case Aspose.Email.FileFormatType.Emlx:
                return CreateEmailInfo(FormatCode.Emlx);
            case Aspose.Email.FileFormatType.Tnef:
                return CreateEmailInfo(FormatCode.Tnef);
            default:
                return CreateEmailInfo(FormatCode.cdy);
        }
    }

    /// <summary>
    /// E-mail results always set the active flag to false, so only the FormatCode carries
    /// information.
    /// </summary>
    private static EmptyElement2 CreateEmailInfo(FormatCode code) {
        EmptyElement2 info = new EmptyElement2();
        info.SetContext(code);
        info.SetActive(false);
        return info;
    }

    /// <summary>
    /// Checks the stream for the signature of an EPUB container
    /// </summary>
    /// <param name="stream">Stream to check</param>
    /// <returns>True when the signature matches</returns>
    internal static bool IsEpubContainer(Stream stream) {
        // Unlike the other detectors, this check seeks to absolute offsets from the start of the
        // stream, whatever the current position. The stream must support seeking, since setting
        // Position otherwise throws. Every return path restores the caller's position.
        long position = stream.Position;
        // The reader is left undisposed. Disposing a BinaryReader created with this constructor
        // would also close the caller's stream.
        BinaryReader reader = new BinaryReader(stream);
        reader.BaseStream.Position = 0L;
        // BitConverter.ToString renders the bytes as uppercase hex pairs joined by hyphens, and
        // the resolved string is compared against that form. On a shorter stream ReadBytes returns
        // fewer bytes, the strings differ, and the method returns false.
        byte[] bytes = reader.ReadBytes(4);
        if (!StringResolver.bsm(-1069180744).Equals(BitConverter.ToString(bytes))) {
            stream.Position = position;
            return false;
        }
        // Second window: 8 bytes starting at offset 30. It is reached only if the first 4 bytes
        // matched.
        reader.BaseStream.Position = 30L;
        bytes = reader.ReadBytes(8);
        if (!StringResolver.bsm(-1069180850).Equals(BitConverter.ToString(bytes))) {
            stream.Position = position;
            return false;
        }
        // Third window: 20 bytes at offset 38, directly after the previous 8-byte window. Together
        // the second and third windows cover offsets 30 through 57.
        reader.BaseStream.Position = 38L;
        bytes = reader.ReadBytes(20);
        if (!StringResolver.bsm(-1069180824).Equals(BitConverter.ToString(bytes))) {
            stream.Position = position;
            return false;
        }
        stream.Position = position;
        return true;
    }

    /// <summary>
    /// Orders bytes from largest to smallest, so that ranking lists the highest vote count first.
    /// Example: Compare(4, 1) returns 1.CompareTo(4), a negative value, so 4 sorts before 1.
    /// </summary>
    internal sealed class ReverseByteComparer : IComparer<byte> {
        public ReverseByteComparer() {
        }

        public int Compare(byte x, byte y) {
            return y.CompareTo(x);
        }
    }

    internal sealed partial class FormatDetectionResult {
        /// <summary>
        /// These five fields have the same types as the five values DetectFormat passes to ciw: the
        /// vote ranking and the raw spreadsheet, word, presentation and e-mail results.
        /// </summary>
        private SortedDictionary<byte, NonEmptyList<FormatCode>> ranking;
        private ToggleState cellsInfo;
        private CharsetOptions wordsInfo;
        private FlagPair slidesInfo;
        private EmptyElement2 emailInfo;

        public FormatDetectionResult() {
        }
    }
}
