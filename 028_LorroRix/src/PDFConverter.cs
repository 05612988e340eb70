/*
 * Converts a fetched document to PDF through Office COM automation and returns the PDF path, or
 * the fetched file's path when no PDF results. The public ConvertToPDF fetches the file into
 * msTempFolder and checks that it exists and has an extension. It then calls the private overload,
 * which copies the file into that folder if needed and picks Outlook with Word, Word, PowerPoint
 * or Excel by the uppercased extension. GetOrCreateCOMObject supplies Outlook, Word and Excel,
 * preferring a running instance. Each branch succeeds only if the PDF then exists beside the
 * working file. Exceptions are swallowed almost everywhere, so failures show as empty results.
 */
using Microsoft.Office.Interop.Word;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using Application = Microsoft.Office.Interop.PowerPoint.Application;
using MailItem = Microsoft.Office.Interop.Outlook.MailItem;
using MsoTriState = Microsoft.Office.Core.MsoTriState;
using OlInspectorClose = Microsoft.Office.Interop.Outlook.OlInspectorClose;
using OlSaveAsType = Microsoft.Office.Interop.Outlook.OlSaveAsType;
using PpFixedFormatIntent = Microsoft.Office.Interop.PowerPoint.PpFixedFormatIntent;
using PpFixedFormatType = Microsoft.Office.Interop.PowerPoint.PpFixedFormatType;
using PpPrintHandoutOrder = Microsoft.Office.Interop.PowerPoint.PpPrintHandoutOrder;
using PpPrintOutputType = Microsoft.Office.Interop.PowerPoint.PpPrintOutputType;
using PpPrintRangeType = Microsoft.Office.Interop.PowerPoint.PpPrintRangeType;
using Presentation = Microsoft.Office.Interop.PowerPoint.Presentation;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;
using XlFixedFormatType = Microsoft.Office.Interop.Excel.XlFixedFormatType;

namespace LorroRix;

/// <summary>
/// Has only static members, so every call shares the one msTempFolder value and no instance state
/// exists.
/// </summary>
internal class PDFConverter
{
    /// <summary>
    /// Working folder for fetched files, temporary copies and the PDFs written beside them. It must
    /// be set before the public ConvertToPDF runs: when it is null or empty, that method returns an
    /// empty string at once without fetching. The private overload compares paths against it,
    /// ignoring case, to decide whether a copy is needed.
    /// </summary>
    public static string msTempFolder;

    /// <summary>
    /// Fetches a tracked file into msTempFolder and returns its PDF path, or the fetched file's own
    /// path when conversion yields nothing. It returns an empty string when the temp folder is
    /// unset, when the fetch or existence check throws, when the file is not found, or when it has
    /// no extension. bKillWord passes straight through to the conversion, which only ever sets it
    /// to true, so any other value the caller put in is left as it was.
    /// </summary>
    public static string ConvertToPDF(Dispatcher myDispatcher, int nTrackReference, int nVersion, bool bIncludeTrackChanges, ref bool bKillWord)
    {
        string sFetchedFile = string.Empty;
        if (string.IsNullOrEmpty(msTempFolder))
        {
            return string.Empty;
        }
        string strtempfolder = msTempFolder;
        try
        {
            // nTrackReference, nVersion and the temp folder go to
            // GarlaZo.NetworkSecurity.FileGetForOpen, and its returned string is used as the local
            // path of the fetched file from here on. A throw is swallowed and gives an empty
            // result.
            sFetchedFile = GarlaZo.NetworkSecurity.FileGetForOpen(nTrackReference, nVersion, strtempfolder);
        }
        catch (Exception ex)
        {
            // SetProjectError followed at once by ClearProjectError records the exception in the
            // Visual Basic Err object and then clears it, so the exception is simply discarded.
            // The same pair appears in every catch in this class.
            ProjectData.SetProjectError(ex);
            ProjectData.ClearProjectError();
            return string.Empty;
        }
        try
        {
            // Only a path that GarlaZo.NetworkSecurity.FileExists accepts goes on to conversion; a
            // rejection or a throw both end in an empty string.
            if (!GarlaZo.NetworkSecurity.FileExists(sFetchedFile))
            {
                return string.Empty;
            }
        }
        catch (Exception ex2)
        {
            ProjectData.SetProjectError(ex2);
            ProjectData.ClearProjectError();
            return string.Empty;
        }
        string sExtension = string.Empty;
        try
        {
            // The lowered extension is used only for the emptiness test below. The overload
            // receives the extension afresh and uppercases it, so letter case never decides the
            // branch. Path.GetExtension keeps the dot, so "report.Docx" gives ".docx".
            sExtension = Path.GetExtension(sFetchedFile).ToLower();
        }
        catch (Exception ex3)
        {
            ProjectData.SetProjectError(ex3);
            ProjectData.ClearProjectError();
            return string.Empty;
        }
        // A file with no extension, such as C:\Temp\README, stops here with an empty result and
        // never reaches the switch in the overload.
        if (string.IsNullOrEmpty(sExtension))
        {
            return string.Empty;
        }
        string sPdfPath = string.Empty;
        try
        {
            // The overload returns a PDF path, an empty string when conversion failed, or, for an
            // unsupported extension, the working file path itself.
            sPdfPath = ConvertToPDF(sFetchedFile, Path.GetExtension(sFetchedFile), bIncludeTrackChanges, ref bKillWord);
        }
        catch (Exception ex4)
        {
            ProjectData.SetProjectError(ex4);
            // A throw from the overload is treated the same as a failed conversion.
            sPdfPath = string.Empty;
            ProjectData.ClearProjectError();
        }
        // A non-empty result is returned as is; otherwise the fetched file's path is returned, so
        // the caller still gets the original document. For an unsupported type the overload
        // already returns a non-empty path, the working copy, and that path is returned instead of
        // sFetchedFile.
        if (!string.IsNullOrEmpty(sPdfPath))
        {
            return sPdfPath;
        }
        return sFetchedFile;
    }

    /// <summary>
    /// Converts the file at strOriginalFileDoc to PDF with the application chosen by strExtension
    /// and returns the PDF path, or an empty string when no PDF exists afterwards. The PDF path is
    /// built by cutting the working path at its last dot and appending ".PDF", so
    /// C:\Temp\report.docx becomes C:\Temp\report.PDF. Every case label starts with a dot and the
    /// only caller passes the file's own extension, so that last dot is always present. Unsupported
    /// extensions return the working path unchanged.
    /// </summary>
    private static string ConvertToPDF(string strOriginalFileDoc, string strExtension, bool bIncludeTrackChanges, ref bool bKillWord)
    {
        string sFileName = "";
        // CompareString with false compares as binary text, so this holds for any non-empty path;
        // an empty path skips the copy step and goes straight to the switch.
        if (Operators.CompareString(strOriginalFileDoc, "", false) != 0)
        {
            sFileName = Path.GetFileName(strOriginalFileDoc);
            try
            {
                bool bInTempFolder = false;
                // Prefix test: the path must be longer than the temp folder and start with it,
                // both lowercased. With msTempFolder C:\Temp, the path c:\temp\a.doc counts as
                // inside, while C:\Temp itself does not because it is no longer than the folder.
                if (strOriginalFileDoc.Length > msTempFolder.Length && Operators.CompareString(Strings.LCase(strOriginalFileDoc.Substring(0, msTempFolder.Length)), Strings.LCase(msTempFolder), false) == 0)
                    bInTempFolder = true;
                if (!bInTempFolder)
                {
                    // Copies the file into the temp folder under its own name with overwrite on,
                    // and only after a successful copy repoints strOriginalFileDoc at it, so the
                    // RTF and PDF are written in the temp folder. If the copy throws, the
                    // reassignment is skipped and work continues on the original path, writing
                    // output beside it.
                    GarlaZo.NetworkSecurity.FileCopy(strOriginalFileDoc, Path.Combine(msTempFolder, sFileName), true);
                    strOriginalFileDoc = Path.Combine(msTempFolder, sFileName);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }
        // UCase makes the match ignore case, so ".docx" and ".DOCX" reach the same branch.
        switch (Strings.UCase(strExtension))
        {
            // Outlook message branch: Outlook opens the .msg and saves it as RTF, then Word opens
            // that RTF and exports the PDF. The RTF path is the working path plus ".RTF", while
            // the PDF path cuts the working path at its last dot, so C:\Temp\mail.msg gives
            // C:\Temp\mail.msg.RTF and C:\Temp\mail.PDF.
            case ".MSG":
                {
                    // oWordApp holds Word for the mail path. It is declared here so the catch
                    // below can quit or release it.
                    MailItem mailItem = null;
                    _Application oWordApp = null;
                    Microsoft.Office.Interop.Outlook.Application oOutlookApp = null;
                    bool bWordHadDocuments = false;
                    try
                    {
                        // Outlook comes from the attach-first lookup, so a running Outlook is
                        // reused. It is released below but never quit. A null result leaves
                        // oOutlookApp null and the message is never opened.
                        oOutlookApp = (Microsoft.Office.Interop.Outlook.Application)GetOrCreateCOMObject("Outlook.Application");
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }
                    try
                    {
                        if (oOutlookApp != null)
                        {
                            try
                            {
                                // OpenSharedItem opens the .msg from its file path. If the open or
                                // the cast to MailItem throws, the catch leaves mailItem null and
                                // no RTF is written.
                                mailItem = (MailItem)oOutlookApp.Session.OpenSharedItem(strOriginalFileDoc);
                            }
                            catch (Exception ex2)
                            {
                                ProjectData.SetProjectError(ex2);
                                ProjectData.ClearProjectError();
                            }
                        }
                        if (mailItem != null)
                        {
                            try
                            {
                                // Saves the message as RTF beside the working file, then closes it
                                // and discards changes. If saving fails there is no RTF, the Word
                                // open below fails too, and the final existence check returns an
                                // empty string.
                                mailItem.SaveAs(strOriginalFileDoc + ".RTF", OlSaveAsType.olRTF);
                                mailItem.Close(OlInspectorClose.olDiscard);
                            }
                            catch (Exception ex3)
                            {
                                ProjectData.SetProjectError(ex3);
                                ProjectData.ClearProjectError();
                            }
                            try
                            {
                                // FinalReleaseComObject drops all of this runtime's references to
                                // the mail item before Outlook itself is released.
                                Marshal.FinalReleaseComObject(mailItem);
                            }
                            catch (Exception ex4)
                            {
                                ProjectData.SetProjectError(ex4);
                                ProjectData.ClearProjectError();
                            }
                        }
                        try
                        {
                            mailItem = null;
                        }
                        catch (Exception ex5)
                        {
                            ProjectData.SetProjectError(ex5);
                            ProjectData.ClearProjectError();
                        }
                        try
                        {
                            // ReleaseComObject drops one reference to Outlook and does not quit
                            // it. If Outlook was never obtained, the null argument makes this call
                            // throw, and the catch swallows it.
                            Marshal.ReleaseComObject(oOutlookApp);
                        }
                        catch (Exception ex6)
                        {
                            ProjectData.SetProjectError(ex6);
                            ProjectData.ClearProjectError();
                        }
                        oOutlookApp = null;
                        // Word is fetched only after Outlook has been released. A null result
                        // makes the Documents access in the open step throw inside its own try, so
                        // no document is opened or exported.
                        oWordApp = (_Application)GetOrCreateCOMObject("Word.Application");
                        // bWordHadDocuments records whether Word already had open documents when this
                        // method reached it. If so, the instance is treated as not ours and is only
                        // released. Otherwise Word is quit and bKillWord is raised so the caller
                        // knows Word was closed.
                        if (oWordApp != null && oWordApp.Documents != null && oWordApp.Documents.Count > 0)
                            bWordHadDocuments = true;
                        // bIncludeTrackChanges chooses the export form. With it, the PDF is
                        // exported with markup and optimised for print. Without it,
                        // ExportAsFixedFormat gets only the path and format, and Word's defaults
                        // apply to the rest.
                        if (bIncludeTrackChanges)
                        {
                            object oRtfPath = strOriginalFileDoc + ".RTF";
                            Document document = null;
                            try
                            {
                                Documents documents = oWordApp.Documents;
                                // Each optional Open argument is Missing.Value so Word uses its
                                // default. The interop signature takes every argument by ref,
                                // which is why each needs its own local.
                                object filename = RuntimeHelpers.GetObjectValue(oRtfPath);
                                object confirmConversions = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object readOnly = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object addToRecentFiles = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object passwordDocument = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object passwordTemplate = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object revert = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object writePasswordDocument = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object writePasswordTemplate = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object format = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object Encoding = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object visible = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object openAndRepair = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object documentDirection = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object noEncodingDialog = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object xmlTransform = RuntimeHelpers.GetObjectValue(Missing.Value);
                                document = documents.Open(ref filename, ref confirmConversions, ref readOnly, ref addToRecentFiles, ref passwordDocument, ref passwordTemplate, ref revert, ref writePasswordDocument, ref writePasswordTemplate, ref format, ref Encoding, ref visible, ref openAndRepair, ref documentDirection, ref noEncodingDialog, ref xmlTransform);
                            }
                            catch (Exception ex7)
                            {
                                ProjectData.SetProjectError(ex7);
                                ProjectData.ClearProjectError();
                            }
                            if (document != null)
                            {
                                try
                                {
                                    // Saved is set before and after the export so Word treats the
                                    // document as unchanged, and Close with wdDoNotSaveChanges
                                    // then neither saves nor asks to.
                                    document.Saved = true;
                                    // Export arguments in order: target path, PDF format, do not
                                    // open after export, optimise for print, whole document, from
                                    // and to page 1 (used only for a page range), and document
                                    // with markup.
                                    document.ExportAsFixedFormat(strOriginalFileDoc.Substring(0, strOriginalFileDoc.LastIndexOf(".")) + ".PDF", WdExportFormat.wdExportFormatPDF, false, WdExportOptimizeFor.wdExportOptimizeForPrint, WdExportRange.wdExportAllDocument, 1, 1, WdExportItem.wdExportDocumentWithMarkup);
                                    document.Saved = true;
                                    object saveChanges = WdSaveOptions.wdDoNotSaveChanges;
                                    object originalFormat = RuntimeHelpers.GetObjectValue(Missing.Value);
                                    object routeDocument = RuntimeHelpers.GetObjectValue(Missing.Value);
                                    document.Close(ref saveChanges, ref originalFormat, ref routeDocument);
                                }
                                catch (Exception ex8)
                                {
                                    ProjectData.SetProjectError(ex8);
                                    ProjectData.ClearProjectError();
                                }
                                try
                                {
                                    // The document is fully released whether or not the export and
                                    // close succeeded.
                                    Marshal.FinalReleaseComObject(document);
                                }
                                catch (Exception ex9)
                                {
                                    ProjectData.SetProjectError(ex9);
                                    ProjectData.ClearProjectError();
                                }
                                document = null;
                            }
                            // A Word that already held documents is treated as not belonging to
                            // this call. Only this method's reference is dropped, Word keeps
                            // running, and bKillWord is left unchanged.
                            if (bWordHadDocuments)
                            {
                                try
                                {
                                    Marshal.ReleaseComObject(oWordApp);
                                }
                                catch (Exception ex10)
                                {
                                    ProjectData.SetProjectError(ex10);
                                    ProjectData.ClearProjectError();
                                }
                                oWordApp = null;
                            }
                            else
                            {
                                try
                                {
                                    object routeDocument = RuntimeHelpers.GetObjectValue(Missing.Value);
                                    object originalFormat = RuntimeHelpers.GetObjectValue(Missing.Value);
                                    // 0 is passed as SaveChanges, Word's value for not saving, so
                                    // no open document is saved on quit. bKillWord becomes true
                                    // only if Quit returns without throwing.
                                    object saveChanges = 0;
                                    oWordApp.Quit(ref saveChanges, ref originalFormat, ref routeDocument);
                                    bKillWord = true;
                                }
                                catch (Exception ex11)
                                {
                                    ProjectData.SetProjectError(ex11);
                                    ProjectData.ClearProjectError();
                                }
                                try
                                {
                                    // After quitting, FinalReleaseComObject drops all of this
                                    // runtime's references to that Word instance.
                                    Marshal.FinalReleaseComObject(oWordApp);
                                }
                                catch (Exception ex12)
                                {
                                    ProjectData.SetProjectError(ex12);
                                    ProjectData.ClearProjectError();
                                }
                                oWordApp = null;
                            }
                        }
                        else
                        {
                            // Same open, close and Word disposal as the markup branch. Here the
                            // export uses Word's defaults and Saved is not set.
                            Document document3 = null;
                            try
                            {
                                Documents documents = oWordApp.Documents;
                                object filename = strOriginalFileDoc + ".RTF";
                                object confirmConversions = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object readOnly = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object addToRecentFiles = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object passwordDocument = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object passwordTemplate = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object revert = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object writePasswordDocument = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object writePasswordTemplate = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object format = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object Encoding = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object visible = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object openAndRepair = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object documentDirection = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object noEncodingDialog = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object xmlTransform = RuntimeHelpers.GetObjectValue(Missing.Value);
                                document3 = documents.Open(ref filename, ref confirmConversions, ref readOnly, ref addToRecentFiles, ref passwordDocument, ref passwordTemplate, ref revert, ref writePasswordDocument, ref writePasswordTemplate, ref format, ref Encoding, ref visible, ref openAndRepair, ref documentDirection, ref noEncodingDialog, ref xmlTransform);
                            }
                            catch (Exception ex13)
                            {
                                ProjectData.SetProjectError(ex13);
                                ProjectData.ClearProjectError();
                            }
                            if (document3 != null)
                            {
                                try
                                {
                                    // Two-argument export: the last-dot PDF path and the PDF
                                    // format. All other export options keep Word's defaults.
                                    document3.ExportAsFixedFormat(strOriginalFileDoc.Substring(0, strOriginalFileDoc.LastIndexOf(".")) + ".PDF", WdExportFormat.wdExportFormatPDF);
                                    object saveChanges = WdSaveOptions.wdDoNotSaveChanges;
                                    object originalFormat = RuntimeHelpers.GetObjectValue(Missing.Value);
                                    object routeDocument = RuntimeHelpers.GetObjectValue(Missing.Value);
                                    document3.Close(ref saveChanges, ref originalFormat, ref routeDocument);
                                }
                                catch (Exception ex16)
                                {
                                    ProjectData.SetProjectError(ex16);
                                    ProjectData.ClearProjectError();
                                }
                                try
                                {
                                    Marshal.FinalReleaseComObject(document3);
                                }
                                catch (Exception ex17)
                                {
                                    ProjectData.SetProjectError(ex17);
                                    ProjectData.ClearProjectError();
                                }
                                document3 = null;
                            }

                            if (bWordHadDocuments)
                            {
                                try
                                {
                                    Marshal.ReleaseComObject(oWordApp);
                                }
                                catch (Exception ex18)
                                {
                                    ProjectData.SetProjectError(ex18);
                                    ProjectData.ClearProjectError();
                                }
                                oWordApp = null;
                            }
                            else
                            {
                                try
                                {
                                    object saveChanges = 0;
                                    object originalFormat = RuntimeHelpers.GetObjectValue(Missing.Value);
                                    object routeDocument = RuntimeHelpers.GetObjectValue(Missing.Value);
                                    oWordApp.Quit(ref saveChanges, ref originalFormat, ref routeDocument);
                                    bKillWord = true;
                                }
                                catch (Exception ex19)
                                {
                                    ProjectData.SetProjectError(ex19);
                                    ProjectData.ClearProjectError();
                                }
                                try
                                {
                                    Marshal.FinalReleaseComObject(oWordApp);
                                }
                                catch (Exception ex20)
                                {
                                    ProjectData.SetProjectError(ex20);
                                    ProjectData.ClearProjectError();
                                }
                                oWordApp = null;
                            }
                        }

                        // The result depends on the file on disk, not on whether the export calls
                        // succeeded. The PDF path derived from the .msg path is returned only if a
                        // file exists there, and a throw from the check gives an empty string.
                        bool bPdfExists = false;
                        try
                        {
                            bPdfExists = GarlaZo.NetworkSecurity.FileExists(strOriginalFileDoc.Substring(0, strOriginalFileDoc.LastIndexOf(".")) + ".PDF");
                        }
                        catch (Exception exExists)
                        {
                            ProjectData.SetProjectError(exExists);
                            ProjectData.ClearProjectError();
                            return string.Empty;
                        }
                        return (!bPdfExists) ? string.Empty : (strOriginalFileDoc.Substring(0, strOriginalFileDoc.LastIndexOf(".")) + ".PDF");
                    }
                    catch (Exception ex21)
                    {
                        // Reached only for throws the inner handlers did not catch, for example
                        // from reading Word's document count or from the path arithmetic. Word is
                        // disposed under the same bWordHadDocuments rule, which is still false if
                        // the throw came before the count was read, and the method returns an
                        // empty string.
                        ProjectData.SetProjectError(ex21);
                        try
                        {
                            // If Word was never obtained, oWordApp is null here. Quit then
                            // throws and is caught, so bKillWord stays unchanged in that case.
                            if (!bWordHadDocuments)
                            {
                                try
                                {
                                    object saveChanges = 0;
                                    object originalFormat = RuntimeHelpers.GetObjectValue(Missing.Value);
                                    object routeDocument = RuntimeHelpers.GetObjectValue(Missing.Value);
                                    oWordApp.Quit(ref saveChanges, ref originalFormat, ref routeDocument);
                                    bKillWord = true;
                                }
                                catch (Exception ex23)
                                {
                                    ProjectData.SetProjectError(ex23);
                                    ProjectData.ClearProjectError();
                                }
                                try
                                {
                                    Marshal.FinalReleaseComObject(oWordApp);
                                }
                                catch (Exception ex24)
                                {
                                    ProjectData.SetProjectError(ex24);
                                    ProjectData.ClearProjectError();
                                }
                                oWordApp = null;
                            }
                            else
                            {
                                try
                                {
                                    Marshal.ReleaseComObject(oWordApp);
                                }
                                catch (Exception ex25)
                                {
                                    ProjectData.SetProjectError(ex25);
                                    ProjectData.ClearProjectError();
                                }
                                oWordApp = null;
                            }
                        }
                        catch (Exception ex26)
                        {
                            ProjectData.SetProjectError(ex26);
                            ProjectData.ClearProjectError();
                        }
                        // Clears the error recorded at the top of this catch before returning.
                        ProjectData.ClearProjectError();
                        return string.Empty;
                    }
                }
            // Word branch for formats Word opens directly. No intermediate file is written, and
            // the PDF lands beside the working file, so C:\Temp\page.htm gives C:\Temp\page.PDF.
            case ".DOC":
            case ".DOCX":
            case ".RTF":
            case ".TXT":
            case ".HTML":
            case ".HTM":
            case ".ODT":
            case ".MHT":
            case ".MHTML":
                {
                    // oWordApp and the flag are declared outside the try so the catch below can
                    // still quit or release Word.
                    _Application oWordApp = null;
                    bool bWordHadDocuments = false;
                    try
                    {
                        oWordApp = (_Application)GetOrCreateCOMObject("Word.Application");
                        // bWordHadDocuments has the same rule as in the .MSG case. If Word already holds
                        // documents, the instance is only released. Otherwise it is quit and bKillWord
                        // is set.
                        if (oWordApp != null && oWordApp.Documents != null && oWordApp.Documents.Count > 0)
                            bWordHadDocuments = true;
                        if (bIncludeTrackChanges)
                        {
                            // filename2 holds the path as an object, and its value reaches Open
                            // through a second local, filename.
                            object filename2 = strOriginalFileDoc;
                            Document document5 = null;
                            try
                            {
                                Documents documents2 = oWordApp.Documents;
                                object filename = RuntimeHelpers.GetObjectValue(filename2);
                                object confirmConversions = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object readOnly = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object addToRecentFiles = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object passwordDocument = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object passwordTemplate = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object revert = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object writePasswordDocument = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object writePasswordTemplate = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object format = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object Encoding = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object visible = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object openAndRepair = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object documentDirection = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object noEncodingDialog = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object xmlTransform = RuntimeHelpers.GetObjectValue(Missing.Value);
                                Document document6 = documents2.Open(ref filename, ref confirmConversions, ref readOnly, ref addToRecentFiles, ref passwordDocument, ref passwordTemplate, ref revert, ref writePasswordDocument, ref writePasswordTemplate, ref format, ref Encoding, ref visible, ref openAndRepair, ref documentDirection, ref noEncodingDialog, ref xmlTransform);
                                // After Open, the by-ref argument filename is read back into
                                // strOriginalFileDoc, so the PDF path is derived from whatever
                                // that variable holds after the call. If Open throws, this line is
                                // skipped and the path stays as it was.
                                strOriginalFileDoc = Conversions.ToString(filename);
                                document5 = document6;
                            }
                            catch (Exception ex27)
                            {
                                ProjectData.SetProjectError(ex27);
                                ProjectData.ClearProjectError();
                            }
                            if (document5 != null)
                            {
                                try
                                {
                                    // Same markup export as the message branch: print optimisation
                                    // and the whole document. Saved is set on both sides so the
                                    // close with wdDoNotSaveChanges does not save.
                                    document5.Saved = true;
                                    document5.ExportAsFixedFormat(strOriginalFileDoc.Substring(0, strOriginalFileDoc.LastIndexOf(".")) + ".PDF", WdExportFormat.wdExportFormatPDF, false, WdExportOptimizeFor.wdExportOptimizeForPrint, WdExportRange.wdExportAllDocument, 1, 1, WdExportItem.wdExportDocumentWithMarkup);
                                    document5.Saved = true;
                                    object saveChanges = WdSaveOptions.wdDoNotSaveChanges;
                                    object originalFormat = RuntimeHelpers.GetObjectValue(Missing.Value);
                                    object routeDocument = RuntimeHelpers.GetObjectValue(Missing.Value);
                                    document5.Close(ref saveChanges, ref originalFormat, ref routeDocument);
                                }
                                catch (Exception ex28)
                                {
                                    ProjectData.SetProjectError(ex28);
                                    ProjectData.ClearProjectError();
                                }
                                try
                                {
                                    Marshal.FinalReleaseComObject(document5);
                                }
                                catch (Exception ex29)
                                {
                                    ProjectData.SetProjectError(ex29);
                                    ProjectData.ClearProjectError();
                                }
                                document5 = null;
                            }
                            // Word disposal follows the rule set at the top of this case. Word is
                            // only released when it already had documents; otherwise it is quit
                            // without saving, bKillWord is raised if Quit succeeds, and Word is
                            // fully released.
                            if (bWordHadDocuments)
                            {
                                try
                                {
                                    Marshal.ReleaseComObject(oWordApp);
                                }
                                catch (Exception ex30)
                                {
                                    ProjectData.SetProjectError(ex30);
                                    ProjectData.ClearProjectError();
                                }
                                oWordApp = null;
                            }
                            else
                            {
                                try
                                {
                                    object routeDocument = RuntimeHelpers.GetObjectValue(Missing.Value);
                                    object originalFormat = RuntimeHelpers.GetObjectValue(Missing.Value);
                                    object saveChanges = 0;
                                    oWordApp.Quit(ref saveChanges, ref originalFormat, ref routeDocument);
                                    bKillWord = true;
                                }
                                catch (Exception ex31)
                                {
                                    ProjectData.SetProjectError(ex31);
                                    ProjectData.ClearProjectError();
                                }
                                try
                                {
                                    Marshal.FinalReleaseComObject(oWordApp);
                                }
                                catch (Exception ex32)
                                {
                                    ProjectData.SetProjectError(ex32);
                                    ProjectData.ClearProjectError();
                                }
                                oWordApp = null;
                            }
                        }
                        else
                        {
                            // Without track changes, the steps match the markup branch except that
                            // the export passes only the path and format, so Word's default export
                            // options apply.
                            Document document8 = null;
                            try
                            {
                                Documents documents2 = oWordApp.Documents;
                                object filename = strOriginalFileDoc;
                                object confirmConversions = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object readOnly = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object addToRecentFiles = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object passwordDocument = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object passwordTemplate = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object revert = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object writePasswordDocument = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object writePasswordTemplate = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object format = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object Encoding = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object visible = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object openAndRepair = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object documentDirection = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object noEncodingDialog = RuntimeHelpers.GetObjectValue(Missing.Value);
                                object xmlTransform = RuntimeHelpers.GetObjectValue(Missing.Value);
                                Document document9 = documents2.Open(ref filename, ref confirmConversions, ref readOnly, ref addToRecentFiles, ref passwordDocument, ref passwordTemplate, ref revert, ref writePasswordDocument, ref writePasswordTemplate, ref format, ref Encoding, ref visible, ref openAndRepair, ref documentDirection, ref noEncodingDialog, ref xmlTransform);
                                strOriginalFileDoc = Conversions.ToString(filename);
                                document8 = document9;
                            }
                            catch (Exception ex33)
                            {
                                ProjectData.SetProjectError(ex33);
                                ProjectData.ClearProjectError();
                            }
                            if (document8 != null)
                            {
                                try
                                {
                                    // Unlike the non-markup .MSG branch, this branch also sets
                                    // Saved before and after the export.
                                    document8.Saved = true;
                                    document8.ExportAsFixedFormat(strOriginalFileDoc.Substring(0, strOriginalFileDoc.LastIndexOf(".")) + ".PDF", WdExportFormat.wdExportFormatPDF);
                                    document8.Saved = true;
                                    object saveChanges = WdSaveOptions.wdDoNotSaveChanges;
                                    object originalFormat = RuntimeHelpers.GetObjectValue(Missing.Value);
                                    object routeDocument = RuntimeHelpers.GetObjectValue(Missing.Value);
                                    document8.Close(ref saveChanges, ref originalFormat, ref routeDocument);
                                }
                                catch (Exception ex34)
                                {
                                    ProjectData.SetProjectError(ex34);
                                    ProjectData.ClearProjectError();
                                }
                                try
                                {
                                    Marshal.FinalReleaseComObject(document8);
                                }
                                catch (Exception ex35)
                                {
                                    ProjectData.SetProjectError(ex35);
                                    ProjectData.ClearProjectError();
                                }
                                document8 = null;
                            }
                            if (bWordHadDocuments)
                            {
                                try
                                {
                                    Marshal.ReleaseComObject(oWordApp);
                                }
                                catch (Exception ex36)
                                {
                                    ProjectData.SetProjectError(ex36);
                                    ProjectData.ClearProjectError();
                                }
                                oWordApp = null;
                            }
                            else
                            {
                                try
                                {
                                    object saveChanges = 0;
                                    object originalFormat = RuntimeHelpers.GetObjectValue(Missing.Value);
                                    object routeDocument = RuntimeHelpers.GetObjectValue(Missing.Value);
                                    oWordApp.Quit(ref saveChanges, ref originalFormat, ref routeDocument);
                                    bKillWord = true;
                                }
                                catch (Exception ex37)
                                {
                                    ProjectData.SetProjectError(ex37);
                                    ProjectData.ClearProjectError();
                                }
                                try
                                {
                                    Marshal.FinalReleaseComObject(oWordApp);
                                }
                                catch (Exception ex38)
                                {
                                    ProjectData.SetProjectError(ex38);
                                    ProjectData.ClearProjectError();
                                }
                                oWordApp = null;
                            }
                        }
                        // As in the other branches, the PDF path is returned only if that file
                        // exists after conversion, and a throw from the check gives an empty
                        // string.
                        bool bPdfExists = false;
                        try
                        {
                            bPdfExists = GarlaZo.NetworkSecurity.FileExists(strOriginalFileDoc.Substring(0, strOriginalFileDoc.LastIndexOf(".")) + ".PDF");
                        }
                        catch (Exception exExists)
                        {
                            ProjectData.SetProjectError(exExists);
                            ProjectData.ClearProjectError();
                            return "";
                        }
                        return (!bPdfExists) ? "" : (strOriginalFileDoc.Substring(0, strOriginalFileDoc.LastIndexOf(".")) + ".PDF");
                    }
                    catch (Exception ex39)
                    {
                        // Fallback cleanup for throws outside the inner handlers, such as reading
                        // the Documents count on an unusable Word instance. It applies the same
                        // quit-or-release rule and returns an empty string.
                        ProjectData.SetProjectError(ex39);
                        try
                        {
                            // If the throw came before the document count was read, the flag is
                            // still false and Word is quit. When oWordApp is null, Quit throws,
                            // the throw is swallowed, and bKillWord keeps its value.
                            if (!bWordHadDocuments)
                            {
                                try
                                {
                                    object saveChanges = 0;
                                    object originalFormat = RuntimeHelpers.GetObjectValue(Missing.Value);
                                    object routeDocument = RuntimeHelpers.GetObjectValue(Missing.Value);
                                    oWordApp.Quit(ref saveChanges, ref originalFormat, ref routeDocument);
                                    bKillWord = true;
                                }
                                catch (Exception ex41)
                                {
                                    ProjectData.SetProjectError(ex41);
                                    ProjectData.ClearProjectError();
                                }
                                try
                                {
                                    Marshal.FinalReleaseComObject(oWordApp);
                                }
                                catch (Exception ex42)
                                {
                                    ProjectData.SetProjectError(ex42);
                                    ProjectData.ClearProjectError();
                                }
                                oWordApp = null;
                            }
                            else
                            {
                                try
                                {
                                    Marshal.ReleaseComObject(oWordApp);
                                }
                                catch (Exception ex43)
                                {
                                    ProjectData.SetProjectError(ex43);
                                    ProjectData.ClearProjectError();
                                }
                                oWordApp = null;
                            }
                        }
                        catch (Exception ex44)
                        {
                            ProjectData.SetProjectError(ex44);
                            ProjectData.ClearProjectError();
                        }
                        ProjectData.ClearProjectError();
                        return string.Empty;
                    }
                }
            // PowerPoint branch. PowerPoint is obtained by creating an instance of a fixed CLSID
            // through Activator, not through the attach-first lookup. At the end it is quit
            // without checking for presentations that were already open.
            case ".PPT":
            case ".PPTX":
                {
                    // Declared outside the try so the catch below can still quit PowerPoint.
                    Microsoft.Office.Interop.PowerPoint.Application oPowerPointApp = null;
                    Presentation presentation = null;
                    try
                    {
                        oPowerPointApp = (Microsoft.Office.Interop.PowerPoint.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("91493441-5A91-11CF-8700-00AA0060263B")));
                        // DoEvents processes pending Windows Forms messages on this thread before
                        // automation continues. The branch repeats this after each major
                        // PowerPoint call.
                        System.Windows.Forms.Application.DoEvents();
                        int nMajorVersion = 0;
                        try
                        {
                            string version = oPowerPointApp.Version;
                            // The major version is the text before the first dot, for example
                            // "16.0" gives 16. If Version has no dot or is not numeric, nMajorVersion
                            // stays 0 and the check below rejects it.
                            nMajorVersion = Conversions.ToInteger(version.Substring(0, version.IndexOf(".")));
                        }
                        catch (Exception ex45)
                        {
                            ProjectData.SetProjectError(ex45);
                            ProjectData.ClearProjectError();
                        }
                        // Any major version below 14, including the 0 left by a failed parse,
                        // makes the branch quit PowerPoint and return an empty string without
                        // opening the file.
                        if (nMajorVersion < 14)
                        {
                            try
                            {
                                if (oPowerPointApp != null)
                                {
                                    oPowerPointApp.Quit();
                                }
                                oPowerPointApp = null;
                            }
                            catch (Exception ex47)
                            {
                                ProjectData.SetProjectError(ex47);
                                ProjectData.ClearProjectError();
                            }
                            return "";
                        }
                        // Opens the working file with ReadOnly false, Untitled false and
                        // WithWindow true.
                        presentation = oPowerPointApp.Presentations.Open(strOriginalFileDoc, MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
                        System.Windows.Forms.Application.DoEvents();
                        try
                        {
                            // Exports all slides as a PDF for print, without frames, hidden slides
                            // or document properties. The target follows the last-dot rule, so
                            // deck.pptx gives deck.PDF.
                            presentation.ExportAsFixedFormat(strOriginalFileDoc.Substring(0, strOriginalFileDoc.LastIndexOf(".")) + ".PDF", PpFixedFormatType.ppFixedFormatTypePDF, PpFixedFormatIntent.ppFixedFormatIntentPrint, MsoTriState.msoFalse, PpPrintHandoutOrder.ppPrintHandoutVerticalFirst, PpPrintOutputType.ppPrintOutputSlides, MsoTriState.msoFalse, null, PpPrintRangeType.ppPrintAll, "", false, true, true, true, false, Missing.Value);
                        }
                        catch (Exception ex49)
                        {
                            ProjectData.SetProjectError(ex49);
                            Exception ex50 = ex49;
                            // An export failure is shown in a message box with the exception text
                            // and then swallowed. The close and quit still run, and the existence
                            // check at the end decides the result.
                            Interaction.MsgBox("damn you powerpoint " + ex50.ToString() + " - " + ex50.Message, MsgBoxStyle.OkOnly, null);
                            ProjectData.ClearProjectError();
                        }
                        System.Windows.Forms.Application.DoEvents();
                        // Half-second pauses follow the export and the quit, each after processing
                        // messages, before the next step touches PowerPoint or the file.
                        System.Threading.Thread.Sleep(500);
                        try
                        {
                            presentation.Close();
                        }
                        catch (Exception ex51)
                        {
                            ProjectData.SetProjectError(ex51);
                            ProjectData.ClearProjectError();
                        }
                        System.Windows.Forms.Application.DoEvents();
                        try
                        {
                            // First Quit of the instance. The code after the try calls Quit again
                            // because oPowerPointApp is still set, and any error from that second
                            // call is swallowed.
                            oPowerPointApp.Quit();
                        }
                        catch (Exception ex53)
                        {
                            ProjectData.SetProjectError(ex53);
                            ProjectData.ClearProjectError();
                        }
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(500);
                    }
                    catch (Exception ex55)
                    {
                        // Catch for anything not handled inside, such as Open failing or
                        // PowerPoint not being created. It drops the presentation reference, quits
                        // PowerPoint if it was obtained, and returns an empty string.
                        ProjectData.SetProjectError(ex55);
                        try
                        {
                            presentation = null;
                        }
                        catch (Exception ex57)
                        {
                            ProjectData.SetProjectError(ex57);
                            ProjectData.ClearProjectError();
                        }
                        try
                        {
                            if (oPowerPointApp != null)
                            {
                                try
                                {
                                    oPowerPointApp.Quit();
                                }
                                catch (Exception ex59)
                                {
                                    ProjectData.SetProjectError(ex59);
                                    ProjectData.ClearProjectError();
                                }
                            }
                            oPowerPointApp = null;
                        }
                        catch (Exception ex60)
                        {
                            ProjectData.SetProjectError(ex60);
                            ProjectData.ClearProjectError();
                        }
                        ProjectData.ClearProjectError();
                        return "";
                    }
                    try
                    {
                        // Normal exit path: clears the presentation reference and quits PowerPoint
                        // again before checking for the PDF.
                        presentation = null;
                    }
                    catch (Exception ex63)
                    {
                        ProjectData.SetProjectError(ex63);
                        ProjectData.ClearProjectError();
                    }
                    try
                    {
                        if (oPowerPointApp != null)
                        {
                            try
                            {
                                oPowerPointApp.Quit();
                            }
                            catch (Exception ex65)
                            {
                                ProjectData.SetProjectError(ex65);
                                ProjectData.ClearProjectError();
                            }
                        }
                        oPowerPointApp = null;
                    }
                    catch (Exception ex67)
                    {
                        ProjectData.SetProjectError(ex67);
                        ProjectData.ClearProjectError();
                    }
                    try
                    {
                        // Returns the PDF path when the file exists. A throw from the check falls
                        // through to the empty return below.
                        return (!GarlaZo.NetworkSecurity.FileExists(strOriginalFileDoc.Substring(0, strOriginalFileDoc.LastIndexOf(".")) + ".PDF")) ? "" : (strOriginalFileDoc.Substring(0, strOriginalFileDoc.LastIndexOf(".")) + ".PDF");
                    }
                    catch (Exception ex69)
                    {
                        ProjectData.SetProjectError(ex69);
                        ProjectData.ClearProjectError();
                    }
                    return "";
                }
            // Spreadsheet branch. Excel opens the working file with default options, exports it to
            // PDF beside the file and closes it without saving. Excel is quit and fully released
            // only when it had no workbooks open beforehand; otherwise it is left running.
            case ".XLS":
            case ".XLSX":
            case ".CSV":
            case ".ODC":
            case ".ODS":
                {
                    // Declared outside the try so the catch below can close the workbook and quit
                    // Excel.
                    Microsoft.Office.Interop.Excel.Application oExcelApp = null;
                    Workbook workbook = null;
                    try
                    {
                        bool bExcelHadWorkbooks = false;
                        // Excel uses the attach-first lookup, so a running Excel is reused.
                        // bExcelHadWorkbooks records whether it already had workbooks open.
                        oExcelApp = (Microsoft.Office.Interop.Excel.Application)GetOrCreateCOMObject("Excel.Application");
                        if (oExcelApp != null && oExcelApp.Workbooks != null && oExcelApp.Workbooks.Count > 0)
                            bExcelHadWorkbooks = true;
                        // Each optional Open argument is Missing.Value so Excel applies its
                        // defaults. If oExcelApp is null this line throws, and the outer catch
                        // returns an empty string.
                        workbook = oExcelApp.Workbooks.Open(strOriginalFileDoc, RuntimeHelpers.GetObjectValue(Missing.Value), RuntimeHelpers.GetObjectValue(Missing.Value), RuntimeHelpers.GetObjectValue(Missing.Value), RuntimeHelpers.GetObjectValue(Missing.Value), RuntimeHelpers.GetObjectValue(Missing.Value), RuntimeHelpers.GetObjectValue(Missing.Value), RuntimeHelpers.GetObjectValue(Missing.Value), RuntimeHelpers.GetObjectValue(Missing.Value), RuntimeHelpers.GetObjectValue(Missing.Value), RuntimeHelpers.GetObjectValue(Missing.Value), RuntimeHelpers.GetObjectValue(Missing.Value), RuntimeHelpers.GetObjectValue(Missing.Value), RuntimeHelpers.GetObjectValue(Missing.Value), RuntimeHelpers.GetObjectValue(Missing.Value));
                        workbook.Saved = true;
                        // Exports as PDF to the last-dot path, so C:\Temp\book.xlsx gives
                        // C:\Temp\book.PDF, with 0 as the quality argument and defaults for the
                        // rest. Saved is set on both sides and Close gets false, so the workbook
                        // is not saved.
                        workbook.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, strOriginalFileDoc.Substring(0, strOriginalFileDoc.LastIndexOf(".")) + ".PDF", 0, RuntimeHelpers.GetObjectValue(Missing.Value), RuntimeHelpers.GetObjectValue(Missing.Value), RuntimeHelpers.GetObjectValue(Missing.Value), RuntimeHelpers.GetObjectValue(Missing.Value), RuntimeHelpers.GetObjectValue(Missing.Value), RuntimeHelpers.GetObjectValue(Missing.Value));
                        workbook.Saved = true;
                        workbook.Close(false, RuntimeHelpers.GetObjectValue(Missing.Value), RuntimeHelpers.GetObjectValue(Missing.Value));
                        try
                        {
                            if (workbook != null)
                            {
                                // The closed workbook is fully released. A throw here is swallowed
                                // and does not affect the result.
                                Marshal.FinalReleaseComObject(workbook);
                            }
                            workbook = null;
                        }
                        catch (Exception ex70)
                        {
                            ProjectData.SetProjectError(ex70);
                            ProjectData.ClearProjectError();
                        }
                        // Excel is quit only if it had no workbooks before this call. This Quit
                        // has no try of its own, so a throw from it goes to the outer catch, which
                        // quits and releases Excel again. Unlike Word, no flag tells the caller
                        // that Excel was quit.
                        if (!bExcelHadWorkbooks)
                        {
                            oExcelApp.Quit();
                            try
                            {
                                if (oExcelApp != null)
                                {
                                    Marshal.FinalReleaseComObject(oExcelApp);
                                }
                                oExcelApp = null;
                            }
                            catch (Exception ex72)
                            {
                                ProjectData.SetProjectError(ex72);
                                ProjectData.ClearProjectError();
                            }
                        }
                        // The PDF's existence decides the result, as in the other branches.
                        bool bPdfExists = false;
                        try
                        {
                            bPdfExists = GarlaZo.NetworkSecurity.FileExists(strOriginalFileDoc.Substring(0, strOriginalFileDoc.LastIndexOf(".")) + ".PDF");
                        }
                        catch (Exception exExists)
                        {
                            ProjectData.SetProjectError(exExists);
                            ProjectData.ClearProjectError();
                            return "";
                        }
                        return (!bPdfExists) ? "" : (strOriginalFileDoc.Substring(0, strOriginalFileDoc.LastIndexOf(".")) + ".PDF");
                    }
                    catch (Exception ex74)
                    {
                        // Catch for any throw in the Excel steps, including Open or export
                        // failures. bExcelHadWorkbooks is declared inside the try and is not
                        // visible here, so this path quits Excel whether or not it had workbooks
                        // before. An opened workbook is marked saved, closed without saving and
                        // released with ReleaseComObject, which drops one reference.
                        ProjectData.SetProjectError(ex74);
                        try
                        {
                            if (workbook != null)
                            {
                                workbook.Saved = true;
                            }
                        }
                        catch (Exception ex76)
                        {
                            ProjectData.SetProjectError(ex76);
                            ProjectData.ClearProjectError();
                        }
                        try
                        {
                            if (workbook != null)
                            {
                                workbook.Close(false, RuntimeHelpers.GetObjectValue(Missing.Value), RuntimeHelpers.GetObjectValue(Missing.Value));
                            }
                        }
                        catch (Exception ex77)
                        {
                            ProjectData.SetProjectError(ex77);
                            ProjectData.ClearProjectError();
                        }
                        try
                        {
                            if (workbook != null)
                            {
                                Marshal.ReleaseComObject(workbook);
                            }
                            workbook = null;
                        }
                        catch (Exception ex78)
                        {
                            ProjectData.SetProjectError(ex78);
                            ProjectData.ClearProjectError();
                        }
                        try
                        {
                            if (oExcelApp != null)
                            {
                                // Quit is attempted whenever an Excel object was obtained. Each
                                // cleanup step has its own try so one failure does not skip the
                                // others.
                                oExcelApp.Quit();
                            }
                        }
                        catch (Exception ex80)
                        {
                            ProjectData.SetProjectError(ex80);
                            ProjectData.ClearProjectError();
                        }
                        try
                        {
                            if (oExcelApp != null)
                            {
                                Marshal.ReleaseComObject(oExcelApp);
                            }
                            oExcelApp = null;
                        }
                        catch (Exception ex81)
                        {
                            ProjectData.SetProjectError(ex81);
                            ProjectData.ClearProjectError();
                        }
                        ProjectData.ClearProjectError();
                        // Every failure in this branch ends with an empty result.
                        return "";
                    }
                }
            // Unsupported extensions are not converted. The working path, which is the temp copy
            // when one was made, goes back to the caller.
            default:
                return strOriginalFileDoc;
        }
    }

    /// <summary>
    /// Returns an automation object for a ProgID, preferring an instance that is already running.
    /// Where the runtime has no COM activation (Mono), the Office stand-in's application class for the
    /// ProgID is created instead. It returns null when all attempts fail, and every failure is
    /// swallowed. DebuggerHidden keeps the debugger from stepping into or stopping inside this method.
    /// </summary>
    [DebuggerHidden]
    public static object GetOrCreateCOMObject(string sTypeName)
    {
        // activeObject carries the result from one attempt to the next. bNoCOM records whether the
        // first attempt reported COM activation as not implemented.
        object activeObject = null;
        bool bNoCOM = false;
        try
        {
            // First attempt: Marshal.GetActiveObject looks up a running registered instance for
            // the ProgID. Only a NotImplementedException sets bNoCOM and enables the last
            // fallback; any other failure is swallowed.
            activeObject = RuntimeHelpers.GetObjectValue(Marshal.GetActiveObject(sTypeName));
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            bNoCOM = ex is NotImplementedException;
            ProjectData.ClearProjectError();
        }
        // A running instance is returned at once, so an application already open on the machine is
        // the one the caller automates.
        if (activeObject != null)
        {
            return activeObject;
        }
        try
        {
            // Second attempt, through the Visual Basic Interaction.GetObject helper with the same
            // ProgID.
            activeObject = RuntimeHelpers.GetObjectValue(Interaction.GetObject("", sTypeName));
        }
        catch (Exception ex2)
        {
            ProjectData.SetProjectError(ex2);
            ProjectData.ClearProjectError();
        }
        if (activeObject != null)
        {
            return activeObject;
        }
        try
        {
            // Third attempt: Interaction.CreateObject starts an instance from the ProgID. A
            // failure leaves activeObject null.
            activeObject = RuntimeHelpers.GetObjectValue(Interaction.CreateObject(sTypeName));
        }
        catch (Exception ex3)
        {
            ProjectData.SetProjectError(ex3);
            ProjectData.ClearProjectError();
        }
        // No COM activation (GetActiveObject not implemented): "Word.Application" is the stand-in's
        // Microsoft.Office.Interop.Word.Application in the assembly Microsoft.Office.Interop.Word.
        Type oStandIn = bNoCOM ? Type.GetType("Microsoft.Office.Interop." + sTypeName + ", Microsoft.Office.Interop." + sTypeName.Split('.')[0]) : null;
        // The fallback runs only when every earlier attempt left the result null and the type name
        // resolved. Type.GetType without a throw flag returns null for an unknown type, and in
        // that case the method returns null.
        if (activeObject == null && oStandIn != null)
            activeObject = Activator.CreateInstance(oStandIn);
        // Returns the first non-null object found, or null when none was obtained.
        return activeObject;
    }
}
