/*
 * Detects a document's format and returns a metadata object for the first candidate format whose
 * reader succeeds. Detection runs once, and its text, container and office parts feed both the
 * password checks and the per-format readers. Candidates are walked in the order the detection
 * result enumerates them, and within each candidate the format codes are tried in list order. A
 * reader that returns null moves the search to the next code, while a not-supported code or an
 * exhausted list yields null.
 */
using System.IO;
using System.Text;

    internal static class DocumentInfoReader
    {
        internal static GalnoRas.Editor.Metadata.IDocumentInfo ReadDocumentInfo(Stream document, string password, ILogSink option)
        {
            FormatDetector.FormatDetectionResult result = FormatDetector.DetectFormat(document, password, option);
            // Both password checks apply only when the text, container and office parts all report
            // encryption and the office part did not accept the password. A given password is
            // masked in the message with one asterisk per character, so abc shows as ***.
            if (!string.IsNullOrEmpty(password) && result.GetTextInfo().IsEncrypted() && result.GetContainerInfo().IsEncrypted() && result.GetOfficeInfo().IsEncrypted() && !result.GetOfficeInfo().IsPasswordAccepted())
                throw new GalnoRas.Editor.IncorrectPasswordException(string.Format(StringResolver.Resolve(-1069180428), new string('*', password.Length)));
            // With no password in that state, the caller is told that one is needed rather than
            // that it is wrong.
            if (string.IsNullOrEmpty(password) && result.GetTextInfo().IsEncrypted() && result.GetContainerInfo().IsEncrypted() && result.GetOfficeInfo().IsEncrypted() && !result.GetOfficeInfo().IsPasswordAccepted())
                throw new GalnoRas.Editor.PasswordRequiredException(StringResolver.Resolve(-1069180604));
            // Only the format lists are read; the byte key of each candidate is not used.
            foreach (System.Collections.Generic.KeyValuePair<byte, NonEmptyList<FormatCode>> item in result.GetCandidates())
            {
                foreach (FormatCode format in item.Value)
                {
                    // Inside the switch, break only leaves the switch, so a failed reader falls
                    // through to the next format code.
                    switch (format.GetCategory())
                    {
                        case SourceFormat.NotSupported:
                            // A not-supported code ends the whole search at once, even if later
                            // codes could have been read.
                            return null;
                        case SourceFormat.Words:
                            {
                                // The word-processing reader gets the password only when the text
                                // part reports encryption, while the other password-taking calls
                                // pass it unchanged.
                                System.Nullable<GalnoRas.Editor.Metadata.WordProcessingDocumentInfo> infox = DocumentMetadataReader.ReadWordProcessingInfo(document, result.GetTextInfo().IsEncrypted() ? password : null, option);
                                if (infox != null)
                                {
                                    return infox.Value;
                                }

                                break;
                            }
                        case SourceFormat.Cells:
                            {
                                System.Nullable<GalnoRas.Editor.Metadata.SpreadsheetDocumentInfo> infoxx = DocumentMetadataReader.ReadSpreadsheetInfo(document, password, option);
                                if (infoxx != null)
                                {
                                    return infoxx.Value;
                                }

                                break;
                            }
                        case SourceFormat.Pdf:
                            // Within the PDF category only the Pdf and Xps codes have readers. The
                            // XPS reader takes no password, and any other code in this category is
                            // skipped.
                            if (format == FormatCode.Pdf)
                            {
                                System.Nullable<GalnoRas.Editor.Metadata.FixedLayoutDocumentInfo> infoxxx = DocumentMetadataReader.ReadPdfInfo(document, password, option);
                                if (infoxxx == null)
                                    break;
                                return infoxxx.Value;
                            }

                            if (format == FormatCode.Xps)
                            {
                                System.Nullable<GalnoRas.Editor.Metadata.FixedLayoutDocumentInfo> infoxx = DocumentMetadataReader.ReadXpsInfo(document, option);
                                if (infoxx != null)
                                {
                                    return infoxx.Value;
                                }
                            }

                            break;
                        case SourceFormat.Slides:
                            {
                                // Only a slide count comes back here; the presentation format and
                                // encryption flag come from the office part of detection.
                                System.Nullable<int> infoxxx = DocumentMetadataReader.ReadSlideCount(document, password, option);
                                if (infoxxx != null)
                                {
                                    FormatCode version = result.GetOfficeInfo().GetFormat();
                                    // Stream.Length supplies the size, and a stream without
                                    // seeking support rejects that call with
                                    // NotSupportedException.
                                    return new GalnoRas.Editor.Metadata.PresentationDocumentInfo(version.ToPresentationFormat(), infoxxx.Value, document.Length, result.GetOfficeInfo().IsEncrypted());
                                }

                                break;
                            }
                        case SourceFormat.Email:
                            {
                                System.Nullable<GalnoRas.Editor.Metadata.EmailDocumentInfo> infoxxx = DocumentMetadataReader.ReadEmailInfo(document, option);
                                if (infoxxx != null)
                                {
                                    return infoxxx.Value;
                                }

                                break;
                            }
                        case SourceFormat.Markdown:
                            {
                                // Markdown and ebook codes both count pages through the same
                                // reader, each passing its exact format code.
                                System.Nullable<int> infoxxxx = DocumentMetadataReader.ReadWordPageCount(document, format, option);
                                if (infoxxxx != null)
                                {
                                    return new GalnoRas.Editor.Metadata.MarkdownDocumentInfo(infoxxxx.Value, document.Length);
                                }

                                break;
                            }
                        case SourceFormat.WordsEbook:
                            {
                                System.Nullable<int> infoxxxxx = DocumentMetadataReader.ReadWordPageCount(document, format, option);
                                if (infoxxxxx != null)
                                {
                                    return new GalnoRas.Editor.Metadata.EbookDocumentInfo(format.ToEBookFormat(), infoxxxxx.Value, document.Length);
                                }

                                break;
                            }
                        case SourceFormat.Epub:
                            {
                                // EPUB uses a separate page reader and always reports the Epub
                                // ebook format.
                                System.Nullable<int> infoxxxxxx = DocumentMetadataReader.ReadPageCount(document, option);
                                if (infoxxxxxx != null)
                                {
                                    return new GalnoRas.Editor.Metadata.EbookDocumentInfo(GalnoRas.Editor.Formats.EBookFormats.Epub, infoxxxxxx.Value, document.Length);
                                }

                                break;
                            }
                        // The text category always returns, so no later candidate is tried after a
                        // text code. Codes other than XML, the three HTML kinds and JSON are
                        // reported as plain text.
                        case SourceFormat.Text:
                            // The encoding is null when detection has no text part.
                            Encoding encoding = result.GetTextInfo() != null ? result.GetTextInfo().GetEncoding() : null;
                            if (format == FormatCode.Xml)
                            {
                                return new GalnoRas.Editor.Metadata.TextualDocumentInfo(GalnoRas.Editor.Formats.TextualFormats.Xml, document.Length, encoding);
                            }

                            if (format == FormatCode.Html || format == FormatCode.Xhtml || format == FormatCode.Mhtml)
                            {
                                return new GalnoRas.Editor.Metadata.TextualDocumentInfo(GalnoRas.Editor.Formats.TextualFormats.Html, document.Length, encoding);
                            }

                            if (format == FormatCode.Json)
                            {
                                return new GalnoRas.Editor.Metadata.TextualDocumentInfo(GalnoRas.Editor.Formats.TextualFormats.Json, document.Length, encoding);
                            }

                            return new GalnoRas.Editor.Metadata.TextualDocumentInfo(GalnoRas.Editor.Formats.TextualFormats.Txt, document.Length, encoding);
                        case SourceFormat.SomeoneAspose:
                            {
                                // For this category the word-processing, spreadsheet and
                                // presentation readers are tried in that order, and the first that
                                // succeeds wins.
                                System.Nullable<GalnoRas.Editor.Metadata.WordProcessingDocumentInfo> infoxxxxxxx = DocumentMetadataReader.ReadWordProcessingInfo(document, password, option);
                                if (infoxxxxxxx != null)
                                {
                                    return infoxxxxxxx.Value;
                                }

                                System.Nullable<GalnoRas.Editor.Metadata.SpreadsheetDocumentInfo> infoxxxxxxxx = DocumentMetadataReader.ReadSpreadsheetInfo(document, password, option);
                                if (infoxxxxxxxx != null)
                                {
                                    return infoxxxxxxxx.Value;
                                }

                                System.Nullable<int> infoxxxxxxxxx = DocumentMetadataReader.ReadSlideCount(document, password, option);
                                if (infoxxxxxxxxx != null)
                                {
                                    FormatCode version = result.GetOfficeInfo().GetFormat();
                                    return new GalnoRas.Editor.Metadata.PresentationDocumentInfo(version.ToPresentationFormat(), infoxxxxxxxxx.Value, document.Length, result.GetOfficeInfo().IsEncrypted());
                                }

                                break;
                            }
                        default:
                            // An unknown category throws and ends the search rather than being
                            // skipped.
                            throw new System.ComponentModel.InvalidEnumArgumentException(StringResolver.Resolve(-1069180645), (int)format.GetCategory(), format.GetCategory().GetType());
                    }
                }
            }

            // Reached when every code's reader returned null or there were no candidates.
            return null;
        }
    }
