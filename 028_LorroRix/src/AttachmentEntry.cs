/*
 * Holds the details of one attachment, with a selection flag and an icon for display in a list.
 * Setting Type picks that icon from the uppercased extension. FileText reads the file's text on
 * first access and then keeps it. The first instance ever built registers a single static handler,
 * which answers the text-extraction event by forwarding each request to a document text reader.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

using Microsoft.VisualBasic;

namespace LorroRix
{
    public class AttachmentEntry
    {

        // Contrary to the good practice of hiding your fields under a property,

        // this is a simple data structure which doesn't depend on the property structure,

        // so I'm just going to simplify it.

        public bool Selected { get; set; }
        public string CaseCode { get; set; }
        public string SaveName { get; set; }
        public string Name { get; set; }
        public string Subject { get; set; }
        public string FileDate { get; set; }
        public string FileDisplayDate { get; set; }
        public string VerboseType { get; set; }
        public string ClassCode { get; set; }
        public string ClassDescription { get; set; }
        public string FilePath { get; set; }
        public List<DocumentClass> colDocumentClasses { get; set; }
        public string ActionCode { get; set; }
        public string ActionWorkType { get; set; }
        public List<WorkType> colWorkTypes { get; set; }
        public List<TemplateAction> colTemplateActions { get; set; }
        public int SelectedActionCode { get; set; }
        public bool IsMainMailFile { get; set; }
        public int TrackReference { get; set; }

        // Contrary to the good practice of hiding your fields under a property,

        // this is a simple data structure which doesn't depend on the property structure,

        // so I'm just going to simplify it.

        public BitmapImage ListImage { get; set; }

        /// <summary>
        /// Reads the text of the file at FilePath on first access and keeps it. A failed read, or a
        /// null or empty result, is stored as an empty string. That means the read is never
        /// retried, and later changes to FilePath do not refresh the cached text.
        /// </summary>
        public string FileText
        {
            get
            {
                if (msFileText is null)
                {
                    var argsFile = FilePath;
                    var sTemp = string.Empty;
                    try
                    {
                        // Any exception thrown by this read leaves sTemp empty, and the entry then
                        // carries empty text.
                        sTemp = GarlaZo.NetworkSecurity.FileText(argsFile);
                    }
                    catch (Exception ex)
                    {
                    }
                    if (string.IsNullOrEmpty(sTemp))
                        sTemp = string.Empty;
                    // Storing a non-null value here is what marks the text as loaded for every
                    // later get.
                    msFileText = sTemp;
                }
                return msFileText;
            }
        }

        /// <summary>
        /// Null means the text has not been read yet; the constructor starts it at null.
        /// </summary>
        private string msFileText;
        public bool CopyFailed { get; set; }

        public string Type
        {
            get
            {
                return msType;
            }
            set
            {
                // The raw value is stored before any check, so Type returns exactly what was set,
                // including null or empty values.
                msType = value;
                try
                {
                    // A null or empty value leaves ListImage as it was: either the unknown icon
                    // from the constructor or the icon chosen by an earlier Type.
                    if(string.IsNullOrEmpty(value))
                        return;
                    // Uppercasing makes the match case-insensitive, and the extension is expected
                    // without a dot. For example, "docx" becomes "DOCX" and selects WordIcon,
                    // while ".docx" falls through to the default case.
                    var sType = value.ToUpper();
                    switch (sType ?? "")
                    {
                        case "BMP":
                        case "GIF":
                        case "G3N":
                        case "JPG":
                        case "JPEG":
                        case "JPE":
                        case "PNG":
                        case "TIF":
                        case "TIFF":
                            {
                                ListImage = LorroRix.Globals.ImageIcon;
                                break;
                            }

                        case "MOV":
                        case "MP4":
                        case "MPG":
                        case "MPEG":
                        case "AVI":
                        case "WMV":
                        case "SWF":
                            {
                                ListImage = LorroRix.Globals.MovieIcon;
                                break;
                            }

                        case "MP3":
                        case "3GP":
                        case "WAV":
                        case "WMA":
                        case "OGG":
                        case "FLAC":
                            {
                                ListImage = LorroRix.Globals.AudioIcon;
                                break;
                            }

                        case "HTML":
                        case "HTM":
                        case "XML":
                            {
                                ListImage = LorroRix.Globals.WebPageIcon;
                                break;
                            }

                        case "XLS":
                        case "XLSX":
                        case "CSV":
                        case "ODS":
                            {
                                ListImage = LorroRix.Globals.ExcelIcon;
                                break;
                            }

                        case "MSG":
                        case "EML":
                            {
                                ListImage = LorroRix.Globals.MailIcon;
                                break;
                            }

                        case "DOC":
                        case "DOCX":
                        case "RTF":
                        case "INI":
                        case "TXT":
                        case "ODT":
                            {
                                ListImage = LorroRix.Globals.WordIcon;
                                break;
                            }

                        case "PDF":
                            {
                                ListImage = LorroRix.Globals.PDFIcon;
                                break;
                            }

                        case "PPT":
                        case "PPTX":
                        case "ODP":
                            {
                                ListImage = LorroRix.Globals.PowerpointIcon;
                                break;
                            }

                        // Unlisted extensions keep the current icon instead of resetting it to
                        // UnknownIcon. So changing Type from "pdf" to "zip" still shows PDFIcon.
                        default:
                            {

                                // Unknown type; just add it as an unknown
                                break;
                            }
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        private string msType;
        /// <summary>
        /// Shared by all instances, so the text event handler is attached once per process rather
        /// than once per entry.
        /// </summary>
        private static bool mbHandlerCreated = false;

        /// <summary>
        /// Starts each entry with the unknown icon, no cached text and no copy failure; the first
        /// construction also subscribes GetDocumentText.
        /// </summary>
        public AttachmentEntry()
        {
            ListImage = LorroRix.Globals.UnknownIcon;
            msFileText = null;
            CopyFailed = false;
            if (mbHandlerCreated == false)
            {
                mbHandlerCreated = true;
                GarlaZo.NetworkSecurity.GetDocumentText += GetDocumentText;
            }
        }

        /// <summary>
        /// Answers GarlaZo.NetworkSecurity.GetDocumentText requests by filling sDocumentText
        /// through KHDocTextHandler.DocText for the given file. Because it is static, it is tied to
        /// no particular entry.
        /// </summary>
        private static void GetDocumentText(string sFile, ref string sDocumentText)
        {
            KHDocTextHandler.DocText.GetDocumentText(sFile, true, ref sDocumentText);
        }
    }
}
