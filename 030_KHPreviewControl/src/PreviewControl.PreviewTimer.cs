/*
 * Runs one deferred preview: the tick stops and drops the preview and refocus timers, resolves the
 * document from msPreviewDoc and/or the GetIManageDocumentEvent handler, stages a copy in
 * msTempFolder and shows it in gPreview. msPreviewDoc may be rewritten on the way, so later steps
 * read the resolved path. The viewer is picked by address scheme, by the upper-cased extension
 * and, for PDFs, by the AdobePreviewer setting with the Globals.HasMoonPDF and HasDevExpressViewer
 * flags. Most branches only fill the locals browser, editor or viewer, and one final step adds the
 * chosen one and sets tbDocumentName. Nearly every call swallows its exception, so failures end as
 * blank names or pages.
 */
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using ControlChars = Microsoft.VisualBasic.ControlChars;

namespace KHPreviewControl
{
    public partial class PreviewControl : UserControl, IDisposable, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// The handler stops the timer and clears mdtPreviewTimer before doing any work, so a timer
        /// assigned to that field drives this preview once rather than on every interval. The
        /// existence check, downloads and file copies all run inside this handler, so a tick can
        /// take noticeable time before it returns.
        /// </summary>
        private void mdtPreviewTimer_Tick(object sender, System.EventArgs e)
        {
            // Holds the result of FastChecks.FastFileExists on msPreviewDoc. It stays false
            // whenever that check never ran, so false means either missing or unchecked, and the
            // local branch treats both the same way by falling back to its own Directory and File
            // checks.
            bool lFileExists = false;
            // These are the three display candidates. The final display step tests browser first,
            // then the visibility of oEvlavelViewer, then editor, then viewer, so a browser wins
            // whenever it and another candidate are both set.
            WebBrowser browser = null;
            // Typed as object because the PDF panel and the viewer come only from Globals factory
            // methods and are then driven by NewLateBinding calls by member name, so this code
            // needs no compile-time type for either of them.
            object editor = null;
            object viewer = null;
            // Set once FastFileExists has run during staging, so the later existence check reuses
            // lFileExists instead of querying again. It stays false on the path that has only a
            // document ID, and also when msPreviewDoc already lies inside msTempFolder.
            bool lAlreadyChecked = false;
            // Bare file name with no folder or URL part. Every temp path is built as msTempFolder,
            // a backslash and this name, and the extension is read from it.
            string sFilename;
            // Upper-cased extension with any query string cut off. It stays empty when the name
            // has no dot, which sends the document to the non-PDF fallback routes.
            string sExtF;

            // Stop, disable and clear each sit in their own try, so a failure in one still lets
            // the next run. The field is nulled last, after the timer object itself has been
            // stopped.
            if (mdtPreviewTimer is object)
            {
                try
                {
                    mdtPreviewTimer.Stop();
                }
                catch (System.Exception ex)
                {
                    // SetProjectError followed at once by ClearProjectError records the error in
                    // the Visual Basic Err state and then resets it, so the exception is in effect
                    // ignored. The same pair recurs after nearly every call in this method.
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }

                try
                {
                    mdtPreviewTimer.Enabled = false;
                }
                catch (System.Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }

                try
                {
                    mdtPreviewTimer = null;
                }
                catch (System.Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }

            // The refocus timer is cancelled the same way, and mnRefocusCounter is reset to 0
            // first so its count does not carry over past this preview.
            if (mdtRefocusTimer is object)
            {
                mnRefocusCounter = 0;

                try
                {
                    mdtRefocusTimer.Stop();
                }
                catch (System.Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }

                try
                {
                    mdtRefocusTimer.Enabled = false;
                }
                catch (System.Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }

                try
                {
                    mdtRefocusTimer = null;
                }
                catch (System.Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }

            // The folder must exist before any copy, download or notice file is written under it.
            // This call has no try around it, so if creating the folder throws, the exception
            // leaves the handler.
            if (!Directory.Exists(msTempFolder))
            {
                Directory.CreateDirectory(msTempFolder);
            }

            // Clear runs before every early return below, so it is called on each tick that gets
            // this far, even one that ends with an empty document name.
            Clear();
            // Starting empty lets the check after the resolution steps detect that no file name
            // was obtained; in that case it only blanks tbDocumentName.
            sFilename = "";

            // CompareString with false compares as binary, case-sensitive text, and 0 means equal.
            // Three cases follow: neither path nor ID is set, so nothing is shown; only an ID is
            // set, so the handler must supply the path; or a path is set, optionally overridden by
            // a document fetched through the ID.
            if (Operators.CompareString(msPreviewDoc, "", false) == 0)
            {
                // Neither a path nor an ID is set, so the name is cleared and the handler ends
                // right after Clear.
                if (Operators.CompareString(msPreviewIMDocID, "", false) == 0)
                {
                    tbDocumentName.Text = "";
                    return;
                }
                else
                {
                    // The handler receives the ID and the temp folder and writes the resulting
                    // path back into msPreviewDoc through the ref argument. With no handler
                    // attached the ?. call is skipped, msPreviewDoc stays empty, and the check
                    // below turns that into a blank name.
                    try
                    {
                        var argmsTempFolder = msTempFolder;
                        GetIManageDocumentEvent?.Invoke(msPreviewIMDocID, argmsTempFolder, ref msPreviewDoc);
                    }
                    catch (System.Exception ex)
                    {
                        // Any exception from the handler ends the preview with a blank document
                        // name. Both timers are already stopped, so nothing in this method
                        // retries.
                        ProjectData.SetProjectError(ex);
                        var oErr = ex;
                        tbDocumentName.Text = "";
                        ProjectData.ClearProjectError();
                        return;
                    }

                    if (Operators.CompareString(msPreviewDoc, "", false) == 0)
                    {
                        tbDocumentName.Text = "";
                        // did not manage to open the document
                        return;
                    }

                    // If cutting out the name below throws, sFilename keeps the whole path.
                    sFilename = msPreviewDoc;

                    try
                    {
                        if (msPreviewDoc.IndexOf("http://", 0, StringComparison.CurrentCultureIgnoreCase) == 0)
                        {
                            sFilename = msPreviewDoc.Substring(msPreviewDoc.LastIndexOf(@"/") + 1);
                        }
                        else if (msPreviewDoc.IndexOf("https://", 0, StringComparison.CurrentCultureIgnoreCase) == 0)
                        {
                            sFilename = msPreviewDoc.Substring(msPreviewDoc.LastIndexOf(@"/") + 1);
                        }
                        else
                        {
                            sFilename = msPreviewDoc.Substring(msPreviewDoc.LastIndexOf(@"\") + 1);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        var oErr1 = ex;
                        ProjectData.ClearProjectError();
                    }
                }
            }
            else
            {
                // Both a path and an ID are set. A file fetched through the ID takes precedence
                // and replaces msPreviewDoc, while an empty result or a failing handler keeps the
                // given path.
                if (Operators.CompareString(msPreviewIMDocID, "", false) != 0)
                {
                    // Reset so that an empty value after the call reliably means the handler
                    // supplied nothing.
                    sFilename = "";
                    try
                    {
                        var argmsTempFolder1 = msTempFolder;
                        GetIManageDocumentEvent?.Invoke(msPreviewIMDocID, argmsTempFolder1, ref sFilename);
                    }
                    catch (System.Exception ex)
                    {
                        // A handler that throws is treated like an empty result, so the original
                        // msPreviewDoc is still previewed.
                        ProjectData.SetProjectError(ex);
                        var oErr = ex;
                        sFilename = "";
                        ProjectData.ClearProjectError();
                    }

                    if (Operators.CompareString(sFilename, "", false) == 0)
                    {
                        // failed for some reason to get a file, will be file uploaded as a simple file, well anyways
                        sFilename = msPreviewDoc;
                    }
                    else
                    {
                        // From here on msPreviewDoc is the fetched file, so the staging, extension
                        // and display steps all work on it.
                        msPreviewDoc = sFilename;
                    }
                }
                else
                {
                    sFilename = msPreviewDoc;
                }

                // At this point sFilename and msPreviewDoc hold the same string on each path
                // above, so taking the separator index from msPreviewDoc cuts sFilename at the
                // same place. The cutting rule and the examples match the ID-only branch.
                try
                {
                    if (sFilename.IndexOf("http://", 0, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        sFilename = sFilename.Substring(msPreviewDoc.LastIndexOf(@"/") + 1);
                    }
                    else if (sFilename.IndexOf("https://", 0, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        sFilename = sFilename.Substring(msPreviewDoc.LastIndexOf(@"/") + 1);
                    }
                    else
                    {
                        sFilename = sFilename.Substring(msPreviewDoc.LastIndexOf(@"\") + 1);
                    }
                }
                catch (System.Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    var oErr2 = ex;
                    ProjectData.ClearProjectError();
                }

                // The result of Globals.MakeFilePathEvenSafer replaces the name. Every later temp
                // path, notice file name and extension read uses this adjusted value.
                sFilename = Globals.MakeFilePathEvenSafer(sFilename);

                // if it is a file, quick download it to temp folder
                try
                {
                    // Staging copies the document into msTempFolder unless it already lies there.
                    // The length guard stops Substring from throwing on a path shorter than the
                    // folder; such shorter paths take the else branch, which stages
                    // unconditionally. With msTempFolder set to C:\T, the path C:\T\a.pdf starts
                    // with C:\T and is left alone, while D:\x\a.pdf differs in its first four
                    // characters and is copied. The prefix test is case-sensitive, so c:\t\a.pdf
                    // counts as outside the folder.
                    if (msPreviewDoc.Length >= msTempFolder.Length)
                    {
                        if (Operators.CompareString(msPreviewDoc.Substring(0, msTempFolder.Length), msTempFolder, false) != 0)
                        {
                            // If it already exists on the local [cached] drive, remove first (maybe it became broken from an unsafe shutdown)
                            if (GarlaZo.NetworkSecurity.FileExists(msTempFolder + @"\" + sFilename))
                            {
                                // Attributes are reset to Normal before the delete so a read-only
                                // or hidden stale copy does not block Globals.DeleteFileHard. Each
                                // step has its own try, so a failed attribute change still lets
                                // the delete be tried.
                                try
                                {
                                    GarlaZo.NetworkSecurity.FileSetAttributes(msTempFolder + @"\" + sFilename, FileAttributes.Normal);
                                }
                                catch (System.Exception ex)
                                {
                                    ProjectData.SetProjectError(ex);
                                    var oErr3 = ex;
                                    ProjectData.ClearProjectError();
                                }

                                try
                                {
                                    Globals.DeleteFileHard(msTempFolder + @"\" + sFilename);
                                }
                                catch (System.Exception ex)
                                {
                                    ProjectData.SetProjectError(ex);
                                    var oErr4 = ex;
                                    ProjectData.ClearProjectError();
                                }
                            }

                            // SetBusy is called right before the existence check and the fetch,
                            // which may reach a web server or a network path.
                            BusyOrNot.SetBusy();
                            // Timeout is assigned right before every FastFileExists call in this
                            // method, so each check here runs with the same setting of 1000.
                            FastChecks.Timeout = 1000;
                            // lFileExists and lAlreadyChecked are set together, and the later
                            // existence check relies on the flag to skip a second query.
                            lFileExists = FastChecks.FastFileExists(msPreviewDoc);
                            lAlreadyChecked = true;

                            // Only a document that passed the existence check is fetched. http and
                            // https addresses are downloaded with
                            // My.MyWpfExtension.Computer.Network.DownloadFile, and other paths go
                            // through GarlaZo.NetworkSecurity.FileCopy, both into the same temp
                            // path. A failure is ignored here, which leaves the later existence
                            // check a second chance to fetch the file.
                            if (lFileExists)
                            {
                                try
                                {
                                    if (msPreviewDoc.IndexOf("http://", 0, StringComparison.CurrentCultureIgnoreCase) == 0)
                                    {
                                        My.MyWpfExtension.Computer.Network.DownloadFile(msPreviewDoc, msTempFolder + @"\" + sFilename);
                                    }
                                    else if (msPreviewDoc.IndexOf("https://", 0, StringComparison.CurrentCultureIgnoreCase) == 0)
                                    {
                                        My.MyWpfExtension.Computer.Network.DownloadFile(msPreviewDoc, msTempFolder + @"\" + sFilename);
                                    }
                                    else
                                    {
                                        GarlaZo.NetworkSecurity.FileCopy(msPreviewDoc, msTempFolder + @"\" + sFilename, false, false);
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    ProjectData.SetProjectError(ex);
                                    var oErr5 = ex;
                                    ProjectData.ClearProjectError();
                                }
                            }
                        }
                    }
                    else
                    {
                        // A path shorter than msTempFolder cannot lie inside it, so it gets the
                        // same sequence as a path outside the folder: remove the stale copy,
                        // check, then fetch.
                        if (GarlaZo.NetworkSecurity.FileExists(msTempFolder + @"\" + sFilename))
                        {
                            try
                            {
                                GarlaZo.NetworkSecurity.FileSetAttributes(msTempFolder + @"\" + sFilename, FileAttributes.Normal);
                            }
                            catch (System.Exception ex)
                            {
                                ProjectData.SetProjectError(ex);
                                var oErr6 = ex;
                                ProjectData.ClearProjectError();
                            }

                            try
                            {
                                Globals.DeleteFileHard(msTempFolder + @"\" + sFilename);
                            }
                            catch (System.Exception ex)
                            {
                                ProjectData.SetProjectError(ex);
                                var oErr7 = ex;
                                ProjectData.ClearProjectError();
                            }
                        }

                        BusyOrNot.SetBusy();
                        FastChecks.Timeout = 1000;
                        lFileExists = FastChecks.FastFileExists(msPreviewDoc);
                        lAlreadyChecked = true;

                        if (lFileExists)
                        {
                            try
                            {
                                if (msPreviewDoc.IndexOf("http://", 0, StringComparison.CurrentCultureIgnoreCase) == 0)
                                {
                                    My.MyWpfExtension.Computer.Network.DownloadFile(msPreviewDoc, msTempFolder + @"\" + sFilename);
                                }
                                else if (msPreviewDoc.IndexOf("https://", 0, StringComparison.CurrentCultureIgnoreCase) == 0)
                                {
                                    My.MyWpfExtension.Computer.Network.DownloadFile(msPreviewDoc, msTempFolder + @"\" + sFilename);
                                }
                                else
                                {
                                    GarlaZo.NetworkSecurity.FileCopy(msPreviewDoc, msTempFolder + @"\" + sFilename, false, false);
                                }
                            }
                            catch (System.Exception ex)
                            {
                                ProjectData.SetProjectError(ex);
                                var oErr8 = ex;
                                ProjectData.ClearProjectError();
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // An exception not caught by the inner blocks, such as one from
                    // FastFileExists, abandons staging but not the preview. The steps below still
                    // run with whatever was copied.
                    ProjectData.SetProjectError(ex);
                    var oErr9 = ex;
                    ProjectData.ClearProjectError();
                }
            }

            // An empty name, for example from a path that ends in a separator, only blanks
            // tbDocumentName, and nothing is added to gPreview.
            if (Operators.CompareString(sFilename, "", false) == 0)
            {
                tbDocumentName.Text = "";
            }
            else
            {
                sExtF = "";

                // check the extension for text/htm* or PDF preview
                try
                {
                    // The extension is everything after the last dot, upper-cased for the
                    // case-sensitive switch and comparisons below; Report.v2.pdf gives PDF.
                    if (sFilename.IndexOf(".") > -1)
                    {
                        sExtF = sFilename.Substring(sFilename.LastIndexOf(".") + 1).ToUpper();
                    }
                }
                catch (System.Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    var oErr10 = ex;
                    ProjectData.ClearProjectError();
                }

                try
                {
                    // A query string left on a URL name is cut at the first question mark, so
                    // page.aspx?id=5 becomes ASPX?ID=5 after upper-casing and then ASPX. Without
                    // this cut, such names would match none of the case labels.
                    if (sExtF.IndexOf("?") > -1)
                    {
                        sExtF = sExtF.Substring(0, sExtF.IndexOf("?"));
                    }
                }
                catch (System.Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    var oErr11 = ex;
                    ProjectData.ClearProjectError();
                }

                try
                {
                    // This is a second chance to stage: unless the address is about:blank, a
                    // missing temp copy is fetched now. The earlier existence result is reused
                    // when lAlreadyChecked is set. Otherwise, as on the ID-only path or for a
                    // document already inside msTempFolder, FastFileExists runs here. Unlike the
                    // staging step, a failure here ends the preview with a blank name.
                    if (Operators.CompareString(msPreviewDoc, "about:blank", false) != 0 && !GarlaZo.NetworkSecurity.FileExists(msTempFolder + @"\" + sFilename))
                    {
                        if (!lAlreadyChecked)
                        {
                            FastChecks.Timeout = 1000;
                            lFileExists = FastChecks.FastFileExists(msPreviewDoc);
                        }

                        if (lFileExists)
                        {
                            if (msPreviewDoc.IndexOf("http://", 0, StringComparison.CurrentCultureIgnoreCase) == 0)
                            {
                                My.MyWpfExtension.Computer.Network.DownloadFile(msPreviewDoc, msTempFolder + @"\" + sFilename);
                            }
                            else if (msPreviewDoc.IndexOf("https://", 0, StringComparison.CurrentCultureIgnoreCase) == 0)
                            {
                                My.MyWpfExtension.Computer.Network.DownloadFile(msPreviewDoc, msTempFolder + @"\" + sFilename);
                            }
                            else
                            {
                                GarlaZo.NetworkSecurity.FileCopy(msPreviewDoc, msTempFolder + @"\" + sFilename, false, false); // shared drive assumed (so lock-issues, modification-issues, etc may continue)
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    var oErr12 = ex;
                    tbDocumentName.Text = "";
                    ProjectData.ClearProjectError();
                    return;
                }

                // get the document type being passed, passing an empty doc on the filepath will not be assumed anything... also passing an empty doc triggers no action
                if (string.IsNullOrEmpty(msPreviewDoc))
                {
                    tbDocumentName.Text = "";
                }
                else
                {
                    // Any exception escaping the display selection below is caught at the end,
                    // which blanks tbDocumentName and leaves in gPreview whatever was already
                    // added.
                    try
                    {
                        // uri receives a value on every route that creates a browser, and the
                        // display step reads it only when browser is set.
                        Uri uri = null; // always allocate (compiler kept moaning about missign initialization)
                        if (msPreviewDoc.IndexOf("http://", 0, StringComparison.CurrentCultureIgnoreCase) == 0)
                        {
                            switch (sExtF)
                            {
                                case "HTM":
                                case "HTML":
                                case "XHTML":
                                case "JHTML":
                                case "ASP":
                                case "ASPX":
                                case "AXD":
                                case "ASX":
                                case "ASMX":
                                case "ASHX":
                                case "JSP":
                                case "JSPX":
                                case "PL":
                                case "PHP":
                                case "PHP4":
                                case "PHP3":
                                case "PHTML":
                                case "PY":
                                case "RB":
                                case "RHTML":
                                    {
                                        // The browser gets the full original URL, query string
                                        // included, rather than the staged copy.
                                        uri = new Uri(msPreviewDoc);
                                        browser = new WebBrowser();
                                        browser.Navigate(uri); // we will assume that this file obtains security

                                        break;
                                    }

                                // For other extensions, an invalid PDF gets a notice page, and a
                                // PDF with a matching AdobePreviewer setting goes to a dedicated
                                // viewer. Anything else, including a PDF whose viewer failed,
                                // falls through to a browser on the temp copy or on the live URL.
                                default:
                                    {
                                        // do not attempt to preview PDF with a browser (activex, yet best assumed safer than .NET attempt at "enhancing" features :-S)
                                        var bIsUrlPDF = false;

                                        // The single & does not short-circuit, so
                                        // LanneVan.Pose.IsValidPDF is called on msPreviewDoc for
                                        // every extension. Only a PDF extension combined with a
                                        // false result selects the notice, and then the viewer
                                        // branches below are skipped.
                                        if (Operators.CompareString(sExtF, "PDF", false) == 0 & !LanneVan.Pose.IsValidPDF(msPreviewDoc, ""))
                                        {
                                            // not valid PDF...
                                            var sErrorMessage = "";
                                            // The name is HTML-encoded before it goes into the
                                            // page; if encoding throws, the notice shows an empty
                                            // name.
                                            try
                                            {
                                                sErrorMessage = Globals.HTMLEncode(msPreviewDocName);
                                            }
                                            catch (System.Exception ex)
                                            {
                                                ProjectData.SetProjectError(ex);
                                                var oE = ex;
                                                ProjectData.ClearProjectError();
                                            }

                                            var otOut = "<!DOCTYPE HTML PUBLIC \" -// W3C // DTD HTML 4.01//EN\" " + "\"http://www.w3.org/TR/html4/strict.dtd\">" + ControlChars.CrLf + "<html>" + ControlChars.CrLf + "  <head>" + ControlChars.CrLf + "    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">" + ControlChars.CrLf + "    <title>Northwind Systems &amp; Services for your Firm</title>" + ControlChars.CrLf + "  </head>" + ControlChars.CrLf + ControlChars.CrLf + "  <body>" + ControlChars.CrLf + "    <div style=\"position absolute; width: 300px; border: solid; border-color: #404080; padding: 10px;\">" + ControlChars.CrLf + "    <table width:100%;table-layout:fixed;>" + ControlChars.CrLf + "      <tr>" + ControlChars.CrLf + "        <td style=\"word-wrap break-word; word-break: break-all;\">" + ControlChars.CrLf + "          <span style=\"font-weight: strong; font-size: 2em;\">Please Note:</span><br><br>" + "File <span style=\"font-weight: strong; font-size: 1.3em; color: #804040;\">" + sErrorMessage + "</span> cannot be previewed." + "<br><br>The file appears to be corrupted." + ControlChars.CrLf + "        </td>" + ControlChars.CrLf + "      </tr>" + ControlChars.CrLf + "    </table>" + ControlChars.CrLf + "    </div>" + ControlChars.CrLf + "  </body>" + ControlChars.CrLf + "</html>";

                                            // The notice is written next to the staged copy as the
                                            // file name plus .html, for example a.pdf.html, so the
                                            // staged copy itself is not overwritten.
                                            GarlaZo.NetworkSecurity.FileWriteAllText(Path.Combine(msTempFolder, sFilename) + ".html", otOut, Encoding.UTF8);
                                            browser = new WebBrowser();
                                            uri = new Uri(Path.Combine(msTempFolder, sFilename) + ".html");
                                            // When URIFileExists rejects the notice address, the
                                            // browser shows about:blank instead.
                                            if (!URIFileExists(uri))
                                            {
                                                browser.Navigate("about:blank");
                                            }
                                            else
                                            {
                                                browser.Navigate(uri.AbsoluteUri.Replace("%23search=", "#search=").Replace(":/", @"$/").Replace("file$///", "file://127.0.0.1/"));
                                            }

                                            // Adds the browser to the pane and returns before the
                                            // document name is set.
                                            browser.Margin = new Thickness(1d);
                                            gPreview.Children.Add(browser);
                                            return;
                                        }
                                        else if (Operators.CompareString(sExtF, "PDF", false) == 0 && Operators.CompareString(AdobePreviewer, "Moon", false) == 0 && Globals.HasMoonPDF)
                                        {
                                            try
                                            {
                                                // The panel is opened by a late-bound OpenFile call.
                                                // The argument array with copy-back set to true lets
                                                // a value changed by the call flow back, and
                                                // msPreviewDoc is then updated from it.
                                                editor = RuntimeHelpers.GetObjectValue(Globals.CreateMoonPDFPanel());
                                                var oOpenArgs = new object[] { msPreviewDoc };
                                                var lCopyBack = new bool[] { true };
                                                NewLateBinding.LateCall(editor, null, "OpenFile", oOpenArgs, null, null, lCopyBack, true);
                                                if (lCopyBack[0])
                                                {
                                                    msPreviewDoc = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(oOpenArgs[0]), typeof(string));
                                                }

                                                // bIsUrlPDF is set only after OpenFile succeeds. If
                                                // OpenFile throws, editor is still assigned, but the
                                                // fallback below also creates a browser, and the
                                                // display step prefers the browser.
                                                bIsUrlPDF = true;
                                            }
                                            catch (System.Exception ex)
                                            {
                                                ProjectData.SetProjectError(ex);
                                                ProjectData.ClearProjectError();
                                            }

                                            uri = new Uri("about:blank");
                                            // A null browser makes the display step choose the
                                            // Evlavel viewer, the editor or the DevExpress viewer
                                            // instead.
                                            browser = null;
                                        }
                                        else if (Operators.CompareString(sExtF, "PDF", false) == 0 && Operators.CompareString(AdobePreviewer, "Evlavel", false) == 0)
                                        {
                                            // show as pdf...
                                            try
                                            {
                                                // The built-in viewer is made visible before
                                                // SetDocument, and bIsUrlPDF is set only when
                                                // SetDocument returns, so a failure lets the browser
                                                // fallback run as well.
                                                oEvlavelViewer.Visibility = Visibility.Visible;
                                                oEvlavelViewer.SetDocument(msPreviewDoc);
                                                bIsUrlPDF = true;
                                            }
                                            catch (System.Exception ex)
                                            {
                                                ProjectData.SetProjectError(ex);
                                                ProjectData.ClearProjectError();
                                            }

                                            uri = new Uri("about:blank");
                                            browser = null;
                                        }
                                        else if (Operators.CompareString(sExtF, "PDF", false) == 0 && Operators.CompareString(AdobePreviewer, "DevExpress", false) == 0 && Globals.HasDevExpressViewer)
                                        {
                                            // show as pdf...
                                            try
                                            {
                                                // The viewer is fed by a late-bound set of
                                                // DocumentSource to msPreviewDoc, which is the URL
                                                // itself rather than the staged copy.
                                                viewer = RuntimeHelpers.GetObjectValue(Globals.CreateDevExpressViewer());
                                                NewLateBinding.LateSet(viewer, null, "DocumentSource", new object[] { msPreviewDoc }, null, null);
                                                bIsUrlPDF = true;
                                            }
                                            catch (System.Exception ex)
                                            {
                                                ProjectData.SetProjectError(ex);
                                                ProjectData.ClearProjectError();
                                            }

                                            uri = new Uri("about:blank");
                                            browser = null;
                                        }

                                        // Reached for any non-PDF extension, and for a PDF whose
                                        // chosen viewer is unavailable, unmatched or failed; the
                                        // invalid-PDF case has already returned. A staged copy is
                                        // preferred: it is passed with the original address to
                                        // GetPreviewDoc, and the result is rewritten as above.
                                        // Without a staged copy, the live URL is opened.
                                        if (!bIsUrlPDF)
                                        {
                                            if (GarlaZo.NetworkSecurity.FileExists(msTempFolder + @"\" + sFilename))
                                            {
                                                uri = GetPreviewDoc(msTempFolder + @"\" + sFilename, msPreviewDoc, new Uri("about:blank"));
                                                browser = new WebBrowser();
                                                browser.Navigate(uri.AbsoluteUri.Replace("%23search=", "#search=").Replace(":/", @"$/").Replace("file$///", "file://127.0.0.1/"));
                                            }
                                            else
                                            {
                                                // msPreviewDoc already checked for "://" ending in above steps
                                                browser = new WebBrowser();
                                                uri = new Uri(msPreviewDoc);
                                                browser.Navigate(uri);
                                            }
                                        }

                                        break;
                                    }
                            }
                        }
                        else if (msPreviewDoc.IndexOf("https://", 0, StringComparison.CurrentCultureIgnoreCase) == 0)
                        {
                            switch (sExtF)
                            {
                                case "HTM":
                                case "HTML":
                                case "XHTML":
                                case "JHTML":
                                case "ASP":
                                case "ASPX":
                                case "AXD":
                                case "ASX":
                                case "ASMX":
                                case "ASHX":
                                case "JSP":
                                case "JSPX":
                                case "PL":
                                case "PHP":
                                case "PHP4":
                                case "PHP3":
                                case "PHTML":
                                case "PY":
                                case "RB":
                                case "RHTML":
                                    {
                                        uri = new Uri(msPreviewDoc);
                                        browser = new WebBrowser();
                                        browser.Navigate(uri);
                                        break;
                                    }

                                default:
                                    {
                                        // do not attempt to preview PDF with a browser (activex, yet best assumed safer than .NET attempt at "enhancing" features :-S)
                                        var bIsUrlPDF = false;

                                        // As in the http branch, IsValidPDF runs whatever the
                                        // extension, because & evaluates both sides.
                                        if (Operators.CompareString(sExtF, "PDF", false) == 0 & !LanneVan.Pose.IsValidPDF(msPreviewDoc, ""))
                                        {
                                            // not valid PDF...
                                            var sErrorMessage = "";

                                            try
                                            {
                                                sErrorMessage = Globals.HTMLEncode(msPreviewDocName);
                                            }
                                            catch (System.Exception ex)
                                            {
                                                ProjectData.SetProjectError(ex);
                                                var oE = ex;
                                                ProjectData.ClearProjectError();
                                            }

                                            var otOut = "<!DOCTYPE HTML PUBLIC \" -// W3C // DTD HTML 4.01//EN\" " + "\"http://www.w3.org/TR/html4/strict.dtd\">" + ControlChars.CrLf + "<html>" + ControlChars.CrLf + "  <head>" + ControlChars.CrLf + "    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">" + ControlChars.CrLf + "    <title>Northwind Systems &amp; Services for your Firm</title>" + ControlChars.CrLf + "  </head>" + ControlChars.CrLf + ControlChars.CrLf + "  <body>" + ControlChars.CrLf + "    <div style=\"position absolute; width: 300px; border: solid; border-color: #404080; padding: 10px;\">" + ControlChars.CrLf + "    <table width:100%;table-layout:fixed;>" + ControlChars.CrLf + "      <tr>" + ControlChars.CrLf + "        <td style=\"word-wrap break-word; word-break: break-all;\">" + ControlChars.CrLf + "          <span style=\"font-weight: strong; font-size: 2em;\">Please Note:</span><br><br>" + "File <span style=\"font-weight: strong; font-size: 1.3em; color: #804040;\">" + sErrorMessage + "</span> cannot be previewed." + "<br><br>The file appears to be corrupted." + ControlChars.CrLf + "        </td>" + ControlChars.CrLf + "      </tr>" + ControlChars.CrLf + "    </table>" + ControlChars.CrLf + "    </div>" + ControlChars.CrLf + "  </body>" + ControlChars.CrLf + "</html>";
                                            GarlaZo.NetworkSecurity.FileWriteAllText(Path.Combine(msTempFolder, sFilename) + ".html", otOut, Encoding.UTF8);
                                            browser = new WebBrowser();
                                            uri = new Uri(Path.Combine(msTempFolder, sFilename) + ".html");
                                            if (!URIFileExists(uri))
                                            {
                                                browser.Navigate("about:blank");
                                            }
                                            else
                                            {
                                                browser.Navigate(uri.AbsoluteUri.Replace("%23search=", "#search=").Replace(":/", @"$/").Replace("file$///", "file://127.0.0.1/"));
                                            }

                                            // This path adds the browser itself and returns, so
                                            // tbDocumentName is not set and the display step does
                                            // not run.
                                            browser.Margin = new Thickness(1d);
                                            gPreview.Children.Add(browser);
                                            return;
                                        }
                                        else if (Operators.CompareString(sExtF, "PDF", false) == 0 && Operators.CompareString(AdobePreviewer, "Moon", false) == 0 && Globals.HasMoonPDF)
                                        {
                                            try
                                            {
                                                // The same late-bound OpenFile with copy-back as in
                                                // the http branch; msPreviewDoc may be replaced by
                                                // the value the call leaves in the argument.
                                                editor = RuntimeHelpers.GetObjectValue(Globals.CreateMoonPDFPanel());
                                                var oOpenArgs = new object[] { msPreviewDoc };
                                                var lCopyBack = new bool[] { true };
                                                NewLateBinding.LateCall(editor, null, "OpenFile", oOpenArgs, null, null, lCopyBack, true);
                                                if (lCopyBack[0])
                                                {
                                                    msPreviewDoc = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(oOpenArgs[0]), typeof(string));
                                                }

                                                bIsUrlPDF = true;
                                            }
                                            catch (System.Exception ex)
                                            {
                                                ProjectData.SetProjectError(ex);
                                                ProjectData.ClearProjectError();
                                            }

                                            uri = new Uri("about:blank");
                                            browser = null;
                                        }
                                        else if (Operators.CompareString(sExtF, "PDF", false) == 0 && Operators.CompareString(AdobePreviewer, "Evlavel", false) == 0)
                                        {
                                            // show as pdf...
                                            try
                                            {
                                                oEvlavelViewer.Visibility = Visibility.Visible;
                                                oEvlavelViewer.SetDocument(msPreviewDoc);
                                                bIsUrlPDF = true;
                                            }
                                            catch (System.Exception ex)
                                            {
                                                ProjectData.SetProjectError(ex);
                                                ProjectData.ClearProjectError();
                                            }

                                            uri = new Uri("about:blank");
                                            browser = null;
                                        }
                                        else if (Operators.CompareString(sExtF, "PDF", false) == 0 && Operators.CompareString(AdobePreviewer, "DevExpress", false) == 0 && Globals.HasDevExpressViewer)
                                        {
                                            // show as pdf...
                                            try
                                            {
                                                viewer = RuntimeHelpers.GetObjectValue(Globals.CreateDevExpressViewer());
                                                NewLateBinding.LateSet(viewer, null, "DocumentSource", new object[] { msPreviewDoc }, null, null);
                                                bIsUrlPDF = true;
                                            }
                                            catch (System.Exception ex)
                                            {
                                                ProjectData.SetProjectError(ex);
                                                ProjectData.ClearProjectError();
                                            }

                                            uri = new Uri("about:blank");
                                            browser = null;
                                        }

                                        // This is the fallback for anything not handed to a PDF
                                        // viewer, as in the http branch; a staged copy goes
                                        // through GetPreviewDoc, and otherwise the live URL is
                                        // opened.
                                        if (!bIsUrlPDF)
                                        {
                                            // .pdf or .htm*
                                            if (GarlaZo.NetworkSecurity.FileExists(msTempFolder + @"\" + sFilename))
                                            {
                                                browser = new WebBrowser();
                                                uri = GetPreviewDoc(msTempFolder + @"\" + sFilename, msPreviewDoc, new Uri("about:blank"));
                                                browser.Navigate(uri.AbsoluteUri.Replace("%23search=", "#search=").Replace(":/", @"$/").Replace("file$///", "file://127.0.0.1/"));
                                            }
                                            else
                                            {
                                                // msPreviewDoc already checked for "://" ending in above steps
                                                browser = new WebBrowser();
                                                uri = new Uri(msPreviewDoc);
                                                browser.Navigate(uri);
                                            }
                                        }

                                        break;
                                    }
                            }
                        }
                        else
                        {
                            // local hard drive mapped or not...
                            gNotFound.Visibility = Visibility.Collapsed;
                            // Both status panels start hidden; below, only the timed-out panel is
                            // ever made visible.
                            gTimedOut.Visibility = Visibility.Collapsed;
                            // Only when the existence check said no, or never ran, does the code
                            // test the path itself. An empty path shows the timed-out panel, a
                            // folder only shows its name, and a path that File.Exists does not
                            // find shows the timed-out panel. A folder returns before any display
                            // element is created.
                            if (!lFileExists)
                            {
                                // check empty?
                                if (string.IsNullOrEmpty(msPreviewDoc))
                                {
                                    gTimedOut.Visibility = Visibility.Visible; // show 'timed-out' panel (do not show 'file-not-found' panel as we never really retrieved the file-path)
                                    return;
                                }

                                // check folder?
                                if (Directory.Exists(msPreviewDoc))
                                {
                                    // assume full folder obtained already
                                    tbDocumentName.Text = msPreviewDocName;
                                    return;
                                }

                                // check file exists?
                                if (!File.Exists(msPreviewDoc))
                                {
                                    gTimedOut.Visibility = Visibility.Visible; // show 'timed-out' panel (do not show 'file-not-found' panel as we never really retrieved the file-path)
                                    return;
                                }
                            }

                            // A local PDF that fails IsValidPDF gets the corrupted-file notice,
                            // but unlike the web branches this path does not return. It leaves the
                            // browser and the notice uri to the display step. Even when the
                            // browser was sent to about:blank because URIFileExists failed, uri
                            // still holds the notice address, so the browser is added.
                            if (Operators.CompareString(sExtF, "PDF", false) == 0 & !LanneVan.Pose.IsValidPDF(msPreviewDoc, ""))
                            {
                                var sErrorMessage = "";
                                try
                                {
                                    sErrorMessage = Globals.HTMLEncode(msPreviewDocName);
                                }
                                catch (System.Exception ex)
                                {
                                    ProjectData.SetProjectError(ex);
                                    var oE = ex;
                                    ProjectData.ClearProjectError();
                                }

                                var otOut = "<!DOCTYPE HTML PUBLIC \" -// W3C // DTD HTML 4.01//EN\" " + "\"http://www.w3.org/TR/html4/strict.dtd\">" + ControlChars.CrLf + "<html>" + ControlChars.CrLf + "  <head>" + ControlChars.CrLf + "    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">" + ControlChars.CrLf + "    <title>Northwind Systems &amp; Services for your Firm</title>" + ControlChars.CrLf + "  </head>" + ControlChars.CrLf + ControlChars.CrLf + "  <body>" + ControlChars.CrLf + "    <div style=\"position absolute; width: 300px; border: solid; border-color: #404080; padding: 10px;\">" + ControlChars.CrLf + "    <table width:100%;table-layout:fixed;>" + ControlChars.CrLf + "      <tr>" + ControlChars.CrLf + "        <td style=\"word-wrap break-word; word-break: break-all;\">" + ControlChars.CrLf + "          <span style=\"font-weight: strong; font-size: 2em;\">Please Note:</span><br><br>" + "File <span style=\"font-weight: strong; font-size: 1.3em; color: #804040;\">" + sErrorMessage + "</span> cannot be previewed." + "<br><br>The file appears to be corrupted." + ControlChars.CrLf + "        </td>" + ControlChars.CrLf + "      </tr>" + ControlChars.CrLf + "    </table>" + ControlChars.CrLf + "    </div>" + ControlChars.CrLf + "  </body>" + ControlChars.CrLf + "</html>";
                                GarlaZo.NetworkSecurity.FileWriteAllText(Path.Combine(msTempFolder, sFilename) + ".html", otOut, Encoding.UTF8);
                                browser = new WebBrowser();
                                uri = new Uri(Path.Combine(msTempFolder, sFilename) + ".html");
                                if (!URIFileExists(uri))
                                {
                                    browser.Navigate("about:blank");
                                }
                                else
                                {
                                    browser.Navigate(uri.AbsoluteUri.Replace("%23search=", "#search=").Replace(":/", @"$/").Replace("file$///", "file://127.0.0.1/"));
                                }
                            }
                            else if (Operators.CompareString(sExtF, "PDF", false) == 0 && Operators.CompareString(AdobePreviewer, "Moon", false) == 0 && Globals.HasMoonPDF)
                            {
                                try
                                {
                                    if (GarlaZo.NetworkSecurity.FileExists(msPreviewDoc))
                                    {
                                        editor = RuntimeHelpers.GetObjectValue(Globals.CreateMoonPDFPanel());
                                        // Margin is set to 2 here, and the display step resets it
                                        // to 1 before adding the panel.
                                        NewLateBinding.LateSet(editor, null, "Margin", new object[] { new Thickness(2d) }, null, null);
                                        try
                                        {
                                            var oOpenArgs = new object[] { msPreviewDoc };
                                            var lCopyBack = new bool[] { true };
                                            NewLateBinding.LateCall(editor, null, "OpenFile", oOpenArgs, null, null, lCopyBack, true);
                                            if (lCopyBack[0])
                                            {
                                                msPreviewDoc = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(oOpenArgs[0]), typeof(string));
                                            }
                                        }
                                        catch (System.Exception ex)
                                        {
                                            ProjectData.SetProjectError(ex);
                                            var oErr13 = ex;
                                            // The password failure is recognised by the
                                            // exception's type name as text, so no compile-time
                                            // reference to that type is needed. It writes an
                                            // encrypted-file notice to the .html path and drops
                                            // the editor, which sends the display to the browser
                                            // fallback. Any other OpenFile failure keeps the
                                            // editor, which is then shown as it is.
                                            if (Operators.CompareString(Versioned.TypeName(oErr13), "MissingOrInvalidPdfPasswordException", false) == 0)
                                            {
                                                var sErrorMessage = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01//EN\" \"http://www.w3.org/TR/html4/strict.dtd\">";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "<html>";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "  <head>";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "    <title>Northwind Systems &amp; Services for your Firm</title>";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "  </head>";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "  <body>";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "    <div style=\"position: absolute; width: 300px; left: 50%; margin-left: -150px; height: 200px; top: 50%; margin-top: -100px; border: solid; border-color: #404080; padding: 10px;\">";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "       <span style=\"font-weight: strong; font-size: 2em; word-wrap: break-word\">Please Note:</span><br><br>This file cannot be previewed. It is encrypted.";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "    </div>";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "  </body>";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "</html>";
                                                GarlaZo.NetworkSecurity.FileWriteAllText(Path.Combine(msTempFolder, sFilename) + ".html", sErrorMessage, Encoding.UTF8);
                                                editor = null;
                                            }

                                            ProjectData.ClearProjectError();
                                        }
                                    }

                                    if (editor is object)
                                    {
                                        try
                                        {
                                            // Sets PageRowDisplay to 1 on the late-bound panel; a
                                            // failure is ignored and the panel is still shown.
                                            NewLateBinding.LateSet(editor, null, "PageRowDisplay", new object[] { 1 }, null, null);
                                        }
                                        catch (System.Exception ex)
                                        {
                                            ProjectData.SetProjectError(ex);
                                            var oErr14 = ex;
                                            ProjectData.ClearProjectError();
                                        }
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    ProjectData.SetProjectError(ex);
                                    ProjectData.ClearProjectError();
                                }

                                // editor decides the route: a non-null panel goes to the display
                                // step with a blank uri; otherwise a browser opens whatever
                                // GetPreviewDoc returns for the .html notice path and
                                // msPreviewDoc.
                                if (editor is object)
                                {
                                    uri = new Uri("about:blank");
                                    browser = null;
                                }
                                else
                                {
                                    browser = new WebBrowser();
                                    // Whether anything appears depends on URIFileExists accepting
                                    // the address GetPreviewDoc returns; otherwise the browser
                                    // stays on about:blank.
                                    uri = GetPreviewDoc(Path.Combine(msTempFolder, sFilename) + ".html", msPreviewDoc, new Uri("about:blank"));
                                    if (!URIFileExists(uri))
                                    {
                                        browser.Navigate("about:blank");
                                    }
                                    else
                                    {
                                        browser.Navigate(uri.AbsoluteUri.Replace("%23search=", "#search=").Replace(":/", @"$/").Replace("file$///", "file://127.0.0.1/"));
                                    }
                                }
                            }
                            else if (Operators.CompareString(sExtF, "PDF", false) == 0 && Operators.CompareString(AdobePreviewer, "Evlavel", false) == 0)
                            {
                                // show as pdf...
                                try
                                {
                                    // Visibility doubles as the success flag. It becomes Visible
                                    // only when the file exists and is reset to Collapsed if
                                    // SetDocument throws, and the test below reads it to choose
                                    // between the viewer and the browser fallback.
                                    if (GarlaZo.NetworkSecurity.FileExists(msPreviewDoc))
                                    {
                                        oEvlavelViewer.Visibility = Visibility.Visible;
                                        oEvlavelViewer.SetDocument(msPreviewDoc);
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    ProjectData.SetProjectError(ex);
                                    oEvlavelViewer.Visibility = Visibility.Collapsed;
                                    ProjectData.ClearProjectError();
                                }

                                if (oEvlavelViewer.Visibility == Visibility.Visible)
                                {
                                    // nothing more to do...
                                    uri = new Uri("about:blank");
                                    browser = null;
                                }
                                else
                                {
                                    // oops...
                                    browser = new WebBrowser();
                                    uri = GetPreviewDoc(Path.Combine(msTempFolder, sFilename) + ".html", msPreviewDoc, new Uri("about:blank"));
                                    if (!URIFileExists(uri))
                                    {
                                        browser.Navigate("about:blank");
                                    }
                                    else
                                    {
                                        browser.Navigate(uri.AbsoluteUri.Replace("%23search=", "#search=").Replace(":/", @"$/").Replace("file$///", "file://127.0.0.1/"));
                                    }
                                }
                            }
                            else if (Operators.CompareString(sExtF, "PDF", false) == 0 && Operators.CompareString(AdobePreviewer, "DevExpress", false) == 0 && Globals.HasDevExpressViewer)
                            {
                                // show as pdf...
                                try
                                {
                                    // This route, for the AdobePreviewer value DevExpress, is
                                    // built like the Moon route. The viewer is created only for an
                                    // existing file, given Margin 2 and then DocumentSource. A
                                    // password failure, detected by type name, writes the
                                    // encrypted notice and drops the viewer.
                                    if (GarlaZo.NetworkSecurity.FileExists(msPreviewDoc))
                                    {
                                        viewer = RuntimeHelpers.GetObjectValue(Globals.CreateDevExpressViewer());
                                        NewLateBinding.LateSet(viewer, null, "Margin", new object[] { new Thickness(2d) }, null, null);

                                        try
                                        {
                                            NewLateBinding.LateSet(viewer, null, "DocumentSource", new object[] { msPreviewDoc }, null, null);
                                        }
                                        catch (System.Exception ex)
                                        {
                                            ProjectData.SetProjectError(ex);
                                            var oErr15 = ex;
                                            if (Operators.CompareString(Versioned.TypeName(oErr15), "MissingOrInvalidPdfPasswordException", false) == 0)
                                            {
                                                var sErrorMessage = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01//EN\" \"http://www.w3.org/TR/html4/strict.dtd\">";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "<html>";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "  <head>";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "    <title>Northwind Systems &amp; Services for your Firm</title>";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "  </head>";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "  <body>";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "    <div style=\"position: absolute; width: 300px; left: 50%; margin-left: -150px; height: 200px; top: 50%; margin-top: -100px; border: solid; border-color: #404080; padding: 10px;\">";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "       <span style=\"font-weight: strong; font-size: 2em; word-wrap: break-word\">Please Note:</span><br><br>This file cannot be previewed. It is encrypted.";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "    </div>";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "  </body>";
                                                sErrorMessage = sErrorMessage + ControlChars.CrLf + "</html>";
                                                GarlaZo.NetworkSecurity.FileWriteAllText(Path.Combine(msTempFolder, sFilename) + ".html", sErrorMessage, Encoding.UTF8);
                                                viewer = null;
                                            }

                                            ProjectData.ClearProjectError();
                                        }
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    ProjectData.SetProjectError(ex);
                                    ProjectData.ClearProjectError();
                                }

                                // A viewer that survived is shown by the display step; otherwise
                                // the browser fallback opens the .html notice path through
                                // GetPreviewDoc.
                                if (viewer is object)
                                {
                                    uri = new Uri("about:blank");
                                    browser = null;
                                }
                                else
                                {
                                    browser = new WebBrowser();
                                    uri = GetPreviewDoc(Path.Combine(msTempFolder, sFilename) + ".html", msPreviewDoc, new Uri("about:blank"));
                                    if (!URIFileExists(uri))
                                    {
                                        browser.Navigate("about:blank");
                                    }
                                    else
                                    {
                                        browser.Navigate(uri.AbsoluteUri.Replace("%23search=", "#search=").Replace(":/", @"$/").Replace("file$///", "file://127.0.0.1/"));
                                    }
                                }
                            }
                            else
                            {
                                // try to preview document...
                                if (!lFileExists)
                                {
                                    // A path that is a folder only has its name shown, and the
                                    // method returns before any browser is created.
                                    if (Directory.Exists(msPreviewDoc))
                                    {
                                        // assume full folder obtained already
                                        tbDocumentName.Text = msPreviewDocName;
                                        return;
                                    }
                                }

                                // Other local files open in a browser on the address GetPreviewDoc
                                // builds from the staged copy and the original path, with the same
                                // existence test and address rewrite used elsewhere.
                                browser = new WebBrowser();
                                uri = GetPreviewDoc(msTempFolder + @"\" + sFilename, msPreviewDoc, new Uri("about:blank"));
                                if (!URIFileExists(uri))
                                {
                                    browser.Navigate("about:blank");
                                }
                                else
                                {
                                    browser.Navigate(uri.AbsoluteUri.Replace("%23search=", "#search=").Replace(":/", @"$/").Replace("file$///", "file://127.0.0.1/"));
                                }
                            }
                        }

                        // This is the display step. A browser is added only if uri is not
                        // about:blank, so a browser left on a blank uri is simply dropped.
                        // Otherwise the Evlavel viewer needs nothing more. editor or viewer gets
                        // Margin 1 through late binding and is added after a cast to UIElement,
                        // and a failure there is ignored.
                        if (browser is object)
                        {
                            if (Operators.CompareString(uri.ToString(), "about:blank", false) == 0)
                            {
                                // do nothing...
                            }
                            else
                            {
                                browser.Margin = new Thickness(1d);
                                gPreview.Children.Add(browser);
                            }
                        }
                        else if (oEvlavelViewer.Visibility == Visibility.Visible)
                        {
                            // the document is already shown by the built-in viewer
                        }
                        else if (editor is object)
                        {
                            try
                            {
                                NewLateBinding.LateSet(editor, null, "Margin", new object[] { new Thickness(1d) }, null, null);
                                gPreview.Children.Add((UIElement)editor);
                            }
                            catch (System.Exception ex)
                            {
                                ProjectData.SetProjectError(ex);
                                var oErr20 = ex;
                                ProjectData.ClearProjectError();
                            }
                        }
                        else if (viewer is object)
                        {
                            try
                            {
                                NewLateBinding.LateSet(viewer, null, "Margin", new object[] { new Thickness(1d) }, null, null);
                                gPreview.Children.Add((UIElement)viewer);
                            }
                            catch (System.Exception ex)
                            {
                                ProjectData.SetProjectError(ex);
                                var oErr19 = ex;
                                ProjectData.ClearProjectError();
                            }
                        }

                        // The name is shown only after a display candidate has been handled; any
                        // added browser stays reachable through the children of gPreview after the
                        // local is cleared.
                        tbDocumentName.Text = msPreviewDocName;
                        browser = null;
                    }
                    catch (System.Exception ex)
                    {
                        // Any exception during display selection blanks the name and returns. The
                        // inner try stops a failure of that assignment from escaping, in which
                        // case the error is cleared and the handler ends normally.
                        ProjectData.SetProjectError(ex);
                        var oErr21 = ex;
                        try
                        {
                            tbDocumentName.Text = "";
                            ProjectData.ClearProjectError();
                            return;
                        }
                        catch (System.Exception ex2)
                        {
                            ProjectData.SetProjectError(ex2);
                            var oErr22 = ex2;
                            ProjectData.ClearProjectError();
                        }

                        ProjectData.ClearProjectError();
                    }
                }
            }
        }
    }
}
