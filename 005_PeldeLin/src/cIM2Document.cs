/*
 * Holds the profile of one document returned by a document-management web service as plain get/set
 * properties, and adds three behaviours on top of them. Image maps the file extension to a list
 * icon taken from Globals.ResourceImages and caches one ImageSource per upper-cased extension in a
 * static dictionary shared by every instance. Search tests one document against the static
 * SearchValue, ignoring case, across name, id, comment, subject and four description fields; its
 * signature fits a filter predicate. Download fetches the file from the service's
 * documents/{id}/download endpoint with the current authentication token, writes it to the session
 * temp folder and passes the path to subscribers of the static LaunchDocument event.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PeldeLin
{
    /// <summary>
    /// Each instance is one document record; the only members with logic are Image, Search,
    /// RaiseLaunchDocument and Download, and the other properties only read and write their backing
    /// fields.
    /// </summary>
    public class cIM2Document
    {
        private string _id;
        private string _name;
        private DateTime _edit_date;
        private string _author;
        private string _author_description;
        private string _documentclass;
        private string _comment;
        private string _content_type;
        private string _conversation_id;
        private string _conversation_name;
        private DateTime _create_date;
        private string _custom1;
        private string _custom13;
        private string _custom14;
        private string _custom1_description;
        private string _custom2;
        private string _custom22;
        private string _custom29;
        private string _custom29_description;
        private string _custom2_description;
        private string _custom30;
        private string _custom30_description;
        private string _custom4;
        private string _custom4_description;
        private string _database;
        private string _default_security;
        private int _document_number;
        private DateTime _edit_profile_date;
        private string _extension;
        private DateTime _file_create_date;
        private DateTime _file_edit_date;
        private string _from;
        private bool _has_attachment;
        private bool _in_use;
        private bool _is_checked_out;
        private bool _is_hipaa;
        private string _iwl;
        private string _last_user;
        private string _documentoperator;
        private string _operator_description;
        private DateTime _received_date;
        private int _size;
        private string _subject;
        private string _sentto;
        private string _type;
        private int _version;
        private string _wstype;

        /// <summary>
        /// Static, so one search text applies to every document; a null or empty value makes Search
        /// accept every document.
        /// </summary>
        public static string SearchValue;

        /// <summary>
        /// Created on the first read of Image and then filled one entry per distinct upper-cased
        /// extension; being static, all documents share the same icon instances.
        /// </summary>
        private static Dictionary<string, ImageSource> mcolImages;

        #region Properties

        /// <summary>
        /// Inserted as is into the download URL path, between "documents/" and "/download".
        /// </summary>
        public string id { get => _id; set => _id = value; }
        public string name { get => _name; set => _name = value; }
        public DateTime edit_date { get => _edit_date; set => _edit_date = value; }
        public string author { get => _author; set => _author = value; }
        public string author_description { get => _author_description; set => _author_description = value; }
        public string documentclass { get => _documentclass; set => _documentclass = value; }
        public string comment { get => _comment; set => _comment = value; }
        public string content_type { get => _content_type; set => _content_type = value; }
        public string conversation_id { get => _conversation_id; set => _conversation_id = value; }
        public string conversation_name { get => _conversation_name; set => _conversation_name = value; }
        public DateTime create_date { get => _create_date; set => _create_date = value; }
        public string custom1 { get => _custom1; set => _custom1 = value; }
        public string custom13 { get => _custom13; set => _custom13 = value; }
        public string custom14 { get => _custom14; set => _custom14 = value; }
        public string custom1_description { get => _custom1_description; set => _custom1_description = value; }
        public string custom2 { get => _custom2; set => _custom2 = value; }
        public string custom22 { get => _custom22; set => _custom22 = value; }
        public string custom29 { get => _custom29; set => _custom29 = value; }
        public string custom29_description { get => _custom29_description; set => _custom29_description = value; }
        public string custom2_description { get => _custom2_description; set => _custom2_description = value; }
        public string custom30 { get => _custom30; set => _custom30 = value; }
        public string custom30_description { get => _custom30_description; set => _custom30_description = value; }
        public string custom4 { get => _custom4; set => _custom4 = value; }
        public string custom4_description { get => _custom4_description; set => _custom4_description = value; }
        public string database { get => _database; set => _database = value; }
        public string default_security { get => _default_security; set => _default_security = value; }
        public int document_number { get => _document_number; set => _document_number = value; }
        public DateTime edit_profile_date { get => _edit_profile_date; set => _edit_profile_date = value; }
        /// <summary>
        /// Used both for the icon lookup in Image and as the suffix of the temporary file name
        /// written by Download.
        /// </summary>
        public string extension { get => _extension; set => _extension = value; }
        public DateTime file_create_date { get => _file_create_date; set => _file_create_date = value; }
        public DateTime file_edit_date { get => _file_edit_date; set => _file_edit_date = value; }
        public string from { get => _from; set => _from = value; }
        public bool has_attachment { get => _has_attachment; set => _has_attachment = value; }
        public bool in_use { get => _in_use; set => _in_use = value; }
        public bool is_checked_out { get => _is_checked_out; set => _is_checked_out = value; }
        public bool is_hipaa { get => _is_hipaa; set => _is_hipaa = value; }
        public string iwl { get => _iwl; set => _iwl = value; }
        public string last_user { get => _last_user; set => _last_user = value; }
        public string documentoperator { get => _documentoperator; set => _documentoperator = value; }
        public string operator_description { get => _operator_description; set => _operator_description = value; }
        public DateTime received_date { get => _received_date; set => _received_date = value; }
        public int size { get => _size; set => _size = value; }
        public string subject { get => _subject; set => _subject = value; }
        public string sentto { get => _sentto; set => _sentto = value; }
        public string type { get => _type; set => _type = value; }
        public int version { get => _version; set => _version = value; }
        public string wstype { get => _wstype; set => _wstype = value; }

        #endregion

        #region LaunchDocument, Image, Search and Download

        /// <summary>
        /// Receives the full path of the freshly written temporary file and the window that was
        /// passed to Download.
        /// </summary>
        public delegate void LaunchDocumentEventHandler(string sFile, Window oOwner);

        /// <summary>
        /// Static, so a subscriber is told about downloads from every instance; it is raised only
        /// after the file has been written to disk.
        /// </summary>
        public static event LaunchDocumentEventHandler LaunchDocument;

        /// <summary>
        /// Upper-cases the extension, returns the cached icon if one exists, and otherwise picks an
        /// icon group in the switch, stores it under that key and returns it.
        /// </summary>
        public ImageSource Image
        {
            get
            {
                string sExtension;
                // A null or empty extension becomes the empty key, which matches no case and so
                // ends up with the unknown icon; upper-casing lets "pdf" and "PDF" share one cache
                // entry.
                if (!string.IsNullOrEmpty(extension))
                    sExtension = extension.ToUpper();
                else
                    sExtension = string.Empty;

                if (mcolImages is null)
                    mcolImages = new Dictionary<string, ImageSource>();

                // On a hit, the same ImageSource instance that was stored earlier is returned, so
                // the switch below runs once per distinct extension.
                if (mcolImages.ContainsKey(sExtension))
                    return mcolImages[sExtension];
                else
                {
                    ImageSource oImageSource;
                    // sExtension is never null at this point, so the match is on the upper-cased
                    // extension or the empty string.
                    switch (sExtension ?? "")
                    {
                        case "MP3":
                        case "3GP":
                        case "WAV":
                        case "WMA":
                        case "OGG":
                        case "FLAC":
                            {
                                // Each resource entry is cast to an Image control and its Source
                                // is what gets shared. The value is added to the cache before it
                                // is returned, so later documents with the same extension take the
                                // early return.
                                oImageSource = ((System.Windows.Controls.Image)(Globals.ResourceImages["LISTICONAUDIO"])).Source;
                                mcolImages.Add(sExtension, oImageSource);
                                return oImageSource;
                            }

                        // Video and animation formats all share the multimedia icon.
                        case "MOV":
                        case "MP4":
                        case "MPG":
                        case "MPEG":
                        case "AVI":
                        case "WMV":
                        case "SWF":
                            {
                                oImageSource = ((System.Windows.Controls.Image)(Globals.ResourceImages["LISTICONMULTIMEDIA"])).Source;
                                mcolImages.Add(sExtension, oImageSource);
                                return oImageSource;
                            }

                        // Raster and other picture formats share one image icon.
                        case "BMP":
                        case "GIF":
                        case "G3N":
                        case "JPG":
                        case "JPEG":
                        case "JPE":
                        case "PNG":
                        case "TIF":
                        case "TIFF":
                        case "EMZ":
                            {
                                oImageSource = ((System.Windows.Controls.Image)(Globals.ResourceImages["LISTICONIMAGE"])).Source;
                                mcolImages.Add(sExtension, oImageSource);
                                return oImageSource;
                            }

                        // Word-processor and plain-text formats share the document icon.
                        case "DOC":
                        case "DOCX":
                        case "RTF":
                        case "INI":
                        case "TXT":
                        case "ODT":
                            {
                                oImageSource = ((System.Windows.Controls.Image)(Globals.ResourceImages["LISTICONDOCUMENT"])).Source;
                                mcolImages.Add(sExtension, oImageSource);
                                return oImageSource;
                            }

                        case "HTM":
                        case "HTML":
                        case "XML":
                            {
                                oImageSource = ((System.Windows.Controls.Image)(Globals.ResourceImages["LISTICONWEBPAGE"])).Source;
                                mcolImages.Add(sExtension, oImageSource);
                                return oImageSource;
                            }

                        // Spreadsheet formats, CSV included, share one icon.
                        case "XLS":
                        case "XLSX":
                        case "CSV":
                        case "ODS":
                            {
                                oImageSource = ((System.Windows.Controls.Image)(Globals.ResourceImages["LISTICONSPREADSHEET"])).Source;
                                mcolImages.Add(sExtension, oImageSource);
                                return oImageSource;
                            }

                        case "PDF":
                            {
                                oImageSource = ((System.Windows.Controls.Image)(Globals.ResourceImages["LISTICONPDF"])).Source;
                                mcolImages.Add(sExtension, oImageSource);
                                return oImageSource;
                            }

                        // Mail message formats share the e-mail icon.
                        case "MSG":
                        case "EML":
                        case "OFT":
                            {
                                oImageSource = ((System.Windows.Controls.Image)(Globals.ResourceImages["LISTICONEMAIL"])).Source;
                                mcolImages.Add(sExtension, oImageSource);
                                return oImageSource;
                            }

                        case "XPS":
                            {
                                oImageSource = ((System.Windows.Controls.Image)(Globals.ResourceImages["LISTICONXPS"])).Source;
                                mcolImages.Add(sExtension, oImageSource);
                                return oImageSource;
                            }

                        case "PPT":
                        case "PPTX":
                        case "ODP":
                            {
                                oImageSource = ((System.Windows.Controls.Image)(Globals.ResourceImages["LISTICONPRESENTATION"])).Source;
                                mcolImages.Add(sExtension, oImageSource);
                                return oImageSource;
                            }

                        case "EVTX":
                            {
                                oImageSource = ((System.Windows.Controls.Image)(Globals.ResourceImages["LISTICONNOTE"])).Source;
                                mcolImages.Add(sExtension, oImageSource);
                                return oImageSource;
                            }

                        // Any extension not listed above, for example "ZIP", and the empty key get
                        // the unknown icon. That result is cached as well, so the dictionary grows
                        // by one entry for each new extension seen.
                        default:
                            {
                                oImageSource = ((System.Windows.Controls.Image)(Globals.ResourceImages["LISTICONUNKNOWN"])).Source;
                                mcolImages.Add(sExtension, oImageSource);
                                return oImageSource;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any listed field contains SearchValue, and false if none does.
        /// Fields that are null or empty are skipped rather than searched.
        /// </summary>
        public static bool Search(cIM2Document oDocument)
        {
            // This check comes before any field is read, so an empty search accepts every
            // document, even a null one; with a non-empty SearchValue, a null oDocument throws
            // NullReferenceException when document.name is read.
            if (string.IsNullOrEmpty(SearchValue))
                return true;

            cIM2Document document = oDocument;
            // IndexOf with CurrentCultureIgnoreCase finds the text anywhere in the field. For
            // example, SearchValue "inv" matches name "Invoice.pdf" at index 0, and any index
            // above -1 counts as a hit.
            if (!string.IsNullOrEmpty(document.name) && document.name.IndexOf(SearchValue, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
                return true;

            if (!string.IsNullOrEmpty(document.id) && document.id.IndexOf(SearchValue, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
                return true;

            if (!string.IsNullOrEmpty(document.comment) && document.comment.IndexOf(SearchValue, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
                return true;

            if (!string.IsNullOrEmpty(document.subject) && document.subject.IndexOf(SearchValue, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
                return true;

            // Only the description variants of the custom fields are searched, not custom1,
            // custom2, custom29 or custom30 themselves.
            if (!string.IsNullOrEmpty(document.custom1_description) && document.custom1_description.IndexOf(SearchValue, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
                return true;

            if (!string.IsNullOrEmpty(document.custom2_description) && document.custom2_description.IndexOf(SearchValue, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
                return true;

            if (!string.IsNullOrEmpty(document.custom29_description) && document.custom29_description.IndexOf(SearchValue, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
                return true;

            if (!string.IsNullOrEmpty(document.custom30_description) && document.custom30_description.IndexOf(SearchValue, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
                return true;

            document = null;
            return false;
        }

        /// <summary>
        /// Copies the event delegate into a local before the null test, so a handler removed
        /// between the test and the call cannot cause a null invocation; with no subscribers
        /// nothing happens.
        /// </summary>
        private static void RaiseLaunchDocument(string sFile, Window oOwner)
        {
            var handler = LaunchDocument;
            if (handler is object)
                handler(sFile, oOwner);
        }

        /// <summary>
        /// Always returns string.Empty. The useful result is the temporary file path, which is
        /// delivered only through the LaunchDocument event, and failures after the request show no
        /// message.
        /// </summary>
        public string Download(Window oOwner)
        {
            HttpWebRequest oRequest;
            HttpWebResponse oResponse = null;
            cIM2Documents documents = new cIM2Documents();
            documents.data = new List<cIM2Document>();
            try
            {
                // For example, an id of "42" gives BaseURL() + "/documents/42/download";
                // cIM2Login.CurrentAuthentication must already be set, or this line throws and the
                // outer catch swallows the error.
                oRequest = (HttpWebRequest)WebRequest.Create(string.Concat(cIM2Login.CurrentAuthentication.BaseURL(), "/", "documents", "/", id, "/", "download"));
                // The service authenticates the GET with the session token sent in the
                // X-Auth-Token header.
                oRequest.Headers.Add("X-Auth-Token", cIM2Login.CurrentAuthentication.XAuthToken);
                oRequest.Method = "GET";
                try
                {
                    // A failed request, including a non-success HTTP status that GetResponse
                    // reports as an exception, is shown to the user here. oResponse then stays
                    // null, nothing is written and no event is raised.
                    oResponse = (HttpWebResponse)oRequest.GetResponse();
                }
                catch (Exception ex)
                {
                    // SetProjectError and ClearProjectError keep the Visual Basic Err state in
                    // step with the caught exception.
                    ProjectData.SetProjectError(ex);
                    WebException wex = ex as WebException;
                    // An error status still carries a response object, which is closed here so its
                    // connection is released.
                    if (wex != null && wex.Response != null)
                        wex.Response.Close();
                    MessageBox.Show(ex.Message);
                    ProjectData.ClearProjectError();
                }

                // Reached only when GetResponse succeeded; otherwise the method falls through to
                // finally and returns.
                if (oResponse is object)
                {
                    var oResponseStream = oResponse.GetResponseStream();
                    byte[] buffer;
                    var oStream = new MemoryStream();
                    int iCount;
                    // The name is the current tick count plus "." and the extension, so repeated
                    // downloads of the same document get different files; an empty extension gives
                    // a name ending in a bare dot.
                    string sFile = Path.Combine(Conversions.ToString(Globals.SessionTempFolder), DateTime.Now.Ticks.ToString() + "." + extension);

                    // Reads 4096-byte chunks until Read returns 0 and writes only iCount bytes
                    // each time, because a chunk can be short. For example, a 10,000-byte body
                    // arrives as 4096, 4096 and 1808 bytes, then 0 ends the loop.
                    buffer = new byte[4096];
                    iCount = oResponseStream.Read(buffer, 0, 4096);
                    while (iCount > 0)
                    {
                        oStream.Write(buffer, 0, iCount);
                        iCount = oResponseStream.Read(buffer, 0, 4096);
                    }

                    oResponseStream.Close();
                    oResponseStream.Dispose();

                    // The whole body is held in memory and written in one call, which creates or
                    // overwrites sFile in the session temp folder.
                    File.WriteAllBytes(sFile, oStream.ToArray());
                    oStream.Close();
                    oStream.Dispose();

                    // Raised only after the file exists on disk; an exception thrown by a handler
                    // ends up in the outer catch.
                    RaiseLaunchDocument(sFile, oOwner);
                }
            }
            catch (Exception ex)
            {
                // Any failure after the request, such as a stream read, the file write, the temp
                // folder lookup or a LaunchDocument handler, is recorded and cleared here without
                // telling the user.
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            finally
            {
                // Runs on every path and closes the response only when GetResponse returned one;
                // the error-path response was already closed in the inner catch.
                if (oResponse is object)
                    oResponse.Close();
            }

            return string.Empty;
        }

        #endregion
    }
}
