/*
 * Implements the preview control's event handlers and helpers. Header buttons and icons raise the
 * control's events (next, previous, dock, pin, unpin, open, checkbox). The search box splits its
 * text into search strings and reloads the current preview. GetFileHits rewrites a preview HTML
 * file so that matches in the body's text are shown in red inside numbered anchors, each linked to
 * the hits before and after it. A Windows Forms refocus timer raises RefocusEvent on each tick
 * until its counter runs out, the mouse is over a hosted WebBrowser, or that browser leaves the
 * visual tree. Per-thread stopwatches kept in oSWs are started through the control's dispatcher
 * and read back by GetStopwatchMilliseconds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using GarlaZo;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using KHWPFPDFViewer;
using Path = System.IO.Path;
using Timer = System.Windows.Forms.Timer;
using Clipboard = System.Windows.Clipboard;
using Color = System.Windows.Media.Color;
using Colors = System.Windows.Media.Colors;
using DataFormats = System.Windows.DataFormats;
using DataObject = System.Windows.DataObject;
using Point = System.Windows.Point;


namespace KHPreviewControl
{
    public partial class PreviewControl : System.Windows.Controls.UserControl, IDisposable
    {
        
        //UserControl overrides dispose to clean up the component list.
        protected virtual void Dispose(bool disposing)
        {
            // disposedValue makes a second call a no-op, so the timers and Clear are released only
            // once.
            if (!disposedValue)
            {
                // Only an explicit Dispose releases the timers and content; disposing == false
                // does nothing here beyond setting disposedValue.
                if (disposing)
                {
                    // Each step on the preview timer has its own try block, so a failure in Stop
                    // does not skip disabling the timer or dropping the reference.
                    if ((mdtPreviewTimer != null))
                    {
                        try
                        {
                            mdtPreviewTimer.Stop();
                        }
                        catch (Exception ex)
                        {
                            // SetProjectError followed by ClearProjectError records and then
                            // discards the exception, so the error is swallowed and disposal
                            // continues.
                            ProjectData.SetProjectError(ex);
                            ProjectData.ClearProjectError();
                        }
                        try
                        {
                            mdtPreviewTimer.Enabled = false;
                        }
                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            ProjectData.ClearProjectError();
                        }
                        try
                        {
                            mdtPreviewTimer = null;
                        }
                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            ProjectData.ClearProjectError();
                        }
                    }
                    if ((mdtRefocusTimer != null))
                    {
                        // Resetting the counter means a refocus tick that is already queued sees
                        // zero and shuts the timer down instead of raising more RefocusEvent
                        // calls.
                        mnRefocusCounter = 0;
                        try
                        {
                            mdtRefocusTimer.Stop();
                        }
                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            ProjectData.ClearProjectError();
                        }
                        try
                        {
                            mdtRefocusTimer.Enabled = false;
                        }
                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            ProjectData.ClearProjectError();
                        }
                        try
                        {
                            mdtRefocusTimer = null;
                        }
                        catch (Exception ex)
                        {
                            ProjectData.SetProjectError(ex);
                            ProjectData.ClearProjectError();
                        }
                    }
                    // Clear runs after both timers are stopped, so no tick can work on the preview
                    // while it is being cleared.
                    Clear();
                }
            }
            // Set outside the disposing branch so that a call with disposing == false also marks
            // the object as disposed.
            disposedValue = true;
        }

        public void Dispose()
        {
            // Calls the disposing overload and then tells the garbage collector not to run a
            // finalizer for this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Marks every string in SearchText in the given HTML file, one string after another; each
        /// pass rereads and rewrites the file, so the marks accumulate.
        /// </summary>
        private void GetFileHits(string sFile)
        {
            // The hit counter starts at 1 and is shared by all search strings, so anchor numbers
            // keep rising across strings instead of restarting.
            int i = 1;
            // A null or empty SearchText leaves the file untouched, which is how hiding the search
            // panel turns the marking off.
            if (SearchText == null) return;
            if (SearchText.Count == 0) return;
            foreach (string sSearchString in SearchText)
            {
                GetFileHits(sFile, sSearchString, ref i);
            }
        }
        
        /// <summary>
        /// Reads the file as UTF-8, finds the body, splits it into text runs and tags, marks
        /// matches only in the text runs, and writes the file back. nCurrentHit is the next anchor
        /// number and is advanced past the hits added here.
        /// </summary>
        private void GetFileHits(string sFile, string sSearchString, ref int nCurrentHit)
        {
            string sHTML = NetworkSecurity.FileReadAllText(sFile, Encoding.UTF8);
            string sHTMLBody = "";
            int nPos = -1;
            int nPos2 = -1;
            int nPos_Open = -1;
            int nPos_Close = -1;
            // A wildcard cuts the search string at its first '*': "inv*" searches for "inv". A
            // leading '*' leaves an empty string, and the method then returns without changes.
            if (sSearchString.IndexOf("*") > -1)
            {
                sSearchString = sSearchString.Substring(0, sSearchString.IndexOf("*"));
                if (Operators.CompareString(sSearchString, "", false) == 0) return;
            }
            try
            {
                // The body starts after the '>' that closes the first "<body" tag; attributes
                // inside that tag are skipped by the next IndexOf.
                nPos = sHTML.IndexOf("<body", 0, StringComparison.CurrentCultureIgnoreCase);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            if (nPos < 0) return;
            nPos = sHTML.IndexOf(">", nPos);
            if (nPos < 0) return;
            try
            {
                nPos2 = sHTML.IndexOf("</body", 0, StringComparison.CurrentCultureIgnoreCase);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
            // Without a closing "</body" after the opening tag there is no body to mark, so the
            // file is left as it is.
            if (!(nPos2 > nPos)) return;
            // Moves nPos2 to the last "</body" in the file, so an earlier stray closing tag does
            // not cut the body short.
            while (sHTML.IndexOf("</body", checked(nPos2 + 1), StringComparison.CurrentCultureIgnoreCase) > nPos2)
            {
                nPos2 = sHTML.IndexOf("</body", checked(nPos2 + 1), StringComparison.CurrentCultureIgnoreCase);
            }
            sHTMLBody = checked(sHTML.Substring(nPos + 1, nPos2 - nPos - 1));
            int nCurrentHitOrg = nCurrentHit;
            var hitList = new List<string>();

            // nPos_Close = -1 lets the first text run start at index 0 of the body.
            nPos_Close = -1;
            nPos_Open = sHTMLBody.IndexOf("<", checked(nPos_Close + 1));
            // A body with no '<' at all is one text run reaching its end.
            if (nPos_Open == -1) nPos_Open = sHTMLBody.Length;
            string sToAdd;
            // Alternates text runs and tags. Text between the previous '>' and the next '<' goes
            // through SetHit. Each tag from '<' to '>' is copied unchanged, so matches inside tag
            // names or attributes are never marked.
            while (nPos_Open > nPos_Close)
            {
                sToAdd = checked(sHTMLBody.Substring(nPos_Close + 1, nPos_Open - nPos_Close - 1));
                if (!string.IsNullOrEmpty(sToAdd))
                {
                    sToAdd = SetHit(sToAdd, sSearchString, ref nCurrentHit);
                    hitList.Add(sToAdd);
                }
                // nPos_Open already points at a '<', so this search finds that same position and
                // makes nPos_Close the start of the tag.
                nPos_Close = sHTMLBody.IndexOf("<", nPos_Open);
                if (nPos_Close < 0)
                {
                    break;
                }
                nPos_Open = sHTMLBody.IndexOf(">", checked(nPos_Close + 1));
                if ((nPos_Open < 0))
                {
                    break;
                }
                else
                {
                    hitList.Add(sHTMLBody.Substring(nPos_Close, checked(nPos_Open - nPos_Close + 1)));
                }
                nPos_Close = nPos_Open;
                nPos_Open = sHTMLBody.IndexOf("<", checked(nPos_Close + 1));
                // Once no '<' remains, the end of the body marks the final text run. On the next
                // pass IndexOf from Length returns -1, which ends the loop.
                if (nPos_Open == -1) nPos_Open = sHTMLBody.Length;
            }
            StringBuilder sReturn = new StringBuilder();
            foreach (string s in hitList)
            {
                sReturn.Append(s);
            }
            sHTMLBody = sReturn.ToString();
            // Closes the chain of hits for this search string into a ring. With nCurrentHitOrg = 1
            // and three hits, nCurrentHit is 4. The first hit's back link, "Hit000" (999+1),
            // becomes "Hit003", the last hit. The last hit's forward link, "Hit004" (1001+3),
            // becomes "Hit001", the first hit.
            if ((nCurrentHit > nCurrentHitOrg))
            {
                sHTMLBody = sHTMLBody.Replace("HREF=#Hit" + checked(999 + nCurrentHitOrg).ToString().Substring(1), "HREF=#Hit" + checked(999 + nCurrentHit).ToString().Substring(1));
                sHTMLBody = sHTMLBody.Replace("HREF=#Hit" + checked(1000 + nCurrentHit).ToString().Substring(1), "HREF=#Hit" + checked(1000 + nCurrentHitOrg).ToString().Substring(1));
                // Skipping one number makes the next string's first back-link placeholder
                // "Hit004", which no longer appears in the body. Starting at 4 instead would look
                // for "Hit003", which the first hit's rewritten back link now holds.
                nCurrentHit = checked(nCurrentHit + 1);
            }

            // Rebuilds the file from the original text up to and including the body tag's '>', the
            // marked body, and everything from the last "</body" on.
            sHTML = sHTML.Substring(0, checked(nPos + 1)) + sHTMLBody + sHTML.Substring(nPos2);
            NetworkSecurity.FileWriteAllText(sFile, sHTML
                , Encoding.UTF8
                );

        }
        
        /// <summary>
        /// Wraps every case-insensitive occurrence of sSearchString in one text run in a back link,
        /// a named red bold anchor and a forward link. The number n of a hit gives three-digit
        /// labels by dropping the first digit: with n = 1 the back link is "Hit000", the name is
        /// "Hit001" and the forward link is "Hit002".
        /// </summary>
        private string SetHit(string sOriginal, string sSearchString, ref int nCurrentHit)
        {
            int nHitPos = sOriginal.IndexOf(sSearchString, 0, StringComparison.CurrentCultureIgnoreCase);
            while (!(nHitPos < 0))
            {
                string sHit = sOriginal.Substring(0, nHitPos);
                sHit = sHit + "<a HREF=#Hit" + checked(999 + nCurrentHit).ToString().Substring(1) + ">&lt;&lt;</a><a NAME=Hit" + checked(1000 + nCurrentHit).ToString().Substring(1) + "><Font Color=red><b>";
                // The matched text is copied from the original, so its case is kept even though
                // the search ignores case.
                sHit += sOriginal.Substring(nHitPos, sSearchString.Length);
                sHit = sHit + "</b></Font></a><a HREF=#Hit" + checked(1001 + nCurrentHit).ToString().Substring(1) + ">&gt;&gt;</a>";
                nCurrentHit = checked(nCurrentHit + 1);

                if (checked(nHitPos + sSearchString.Length) < sOriginal.Length)
                {
                    // Resumes the search right after the inserted markup, so the new anchor text
                    // is never searched again and the loop cannot match its own output.
                    sOriginal = sHit + sOriginal.Substring(checked(nHitPos + sSearchString.Length));
                    nHitPos = sHit.Length;
                    nHitPos = sOriginal.IndexOf(sSearchString, nHitPos, StringComparison.CurrentCultureIgnoreCase);
                }
                else
                {

                    // A match at the very end of the run leaves nothing to search after it, so the
                    // loop ends.
                    sOriginal = sHit;
                    nHitPos = -1;
                }
            }
            return sOriginal;
        }
        
        private void gNextImage_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Copies the delegate into a local first so that a handler removed between the null
            // check and the call cannot cause a null call.
            ShowNextDocumentEventHandler ShowNextDocumentEventEvent = ShowNextDocumentEvent;
            if (ShowNextDocumentEventEvent != null)
            {
                ShowNextDocumentEventEvent();
            }
        }
        
        private void gPrevImage_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ShowPreviousDocumentEventHandler ShowPreviousDocumentEventEvent = ShowPreviousDocumentEvent;
            if (ShowPreviousDocumentEventEvent != null)
            {
                ShowPreviousDocumentEventEvent();
            }
        }
        
        /// <summary>
        /// Applies the control's display settings once it is loaded. Hidden keeps an element's
        /// layout space, while Collapsed removes it.
        /// </summary>
        private void PreviewControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The docked state shows the undock icon and hides the dock-right icon; the undocked
            // state does the opposite.
            if (mbIsDocked)
            {
                this.iDockRight.Visibility = System.Windows.Visibility.Hidden;
                this.iDockOut.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.iDockOut.Visibility = System.Windows.Visibility.Hidden;
                this.iDockRight.Visibility = System.Windows.Visibility.Visible;
            }
            // With auto-show on, the navigation buttons and open icon start hidden and appear only
            // while the mouse is over the header (see the header MouseEnter and MouseLeave
            // handlers).
            if (this.AutoShowNavigationButtons)
            {
                this.gNextImage.Visibility = System.Windows.Visibility.Hidden;
                this.gPrevImage.Visibility = System.Windows.Visibility.Hidden;
                this.ShowOpenIcon = false;
            }
            if (this.ShowActionDetails)
                this.spToggleCtrl.Visibility = System.Windows.Visibility.Visible;
            else
            {
                this.spToggleCtrl.Visibility = System.Windows.Visibility.Collapsed;
            }

            if (showCheckPreviewDocument)
                ChkPreviewDocument.Visibility = System.Windows.Visibility.Visible;
            else
            {
                ChkPreviewDocument.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void gDock_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DockToggleEventHandler DockToggleEventEvent = DockToggleEvent;
            if (DockToggleEventEvent != null)
            {
                DockToggleEventEvent();
            }
        }
        
        /// <summary>
        /// Runs on each tick of the refocus timer. It stops and drops the timer when a hosted
        /// WebBrowser has left the visual tree, when the mouse is over a WebBrowser, when an error
        /// occurs, or when the counter reaches zero. It still raises RefocusEvent on the tick that
        /// stops it.
        /// </summary>
        private void mdtRefocusTimer_Tick(object sender, EventArgs e)
        {
            if ((mdtRefocusTimer != null))
            {
                System.Windows.Controls.WebBrowser wbControl;
                int nIdx = 0;
                // Only children that are WPF WebBrowser controls are checked; other children of
                // gPreview are skipped.
                for (; nIdx < gPreview.Children.Count; nIdx = checked(nIdx + 1))
                {
                    wbControl = gPreview.Children[nIdx] as System.Windows.Controls.WebBrowser;
                    if (!(wbControl == null))
                    {
                        try
                        {
                            // No PresentationSource means the browser is not in a displayed
                            // window, so refocusing it is pointless and the timer is shut down.
                            if (System.Windows.PresentationSource.FromVisual(gPreview.Children[nIdx]) == null)
                            {
                                try
                                {
                                    mdtRefocusTimer.Stop();
                                }
                                catch (Exception ex)
                                {
                                    ProjectData.SetProjectError(ex);
                                    ProjectData.ClearProjectError();
                                }
                                try
                                {
                                    mdtRefocusTimer.Enabled = false;
                                }
                                catch (Exception ex)
                                {
                                    ProjectData.SetProjectError(ex);
                                    ProjectData.ClearProjectError();
                                }
                                try
                                {
                                    mdtRefocusTimer = null;
                                }
                                catch (Exception ex)
                                {
                                    ProjectData.SetProjectError(ex);
                                    ProjectData.ClearProjectError();
                                }
                            }
                            else
                            {
                                // Compares the screen mouse position with the browser's rectangle,
                                // given by its top-left corner in screen coordinates plus its
                                // ActualWidth and ActualHeight. Refocusing stops once the pointer
                                // is over the browser.
                                Point pParentOfIFrame = gPreview.Children[nIdx].PointToScreen(new Point(0, 0));
                                if (System.Windows.Forms.Control.MousePosition.X >= pParentOfIFrame.X)
                                    if (System.Windows.Forms.Control.MousePosition.X <= pParentOfIFrame.X + wbControl.ActualWidth)
                                        if (System.Windows.Forms.Control.MousePosition.Y >= pParentOfIFrame.Y)
                                            if (System.Windows.Forms.Control.MousePosition.Y <= pParentOfIFrame.Y + wbControl.ActualHeight)
                                {
                                    try
                                    {
                                        mdtRefocusTimer.Stop();
                                    }
                                    catch (Exception ex)
                                    {
                                        ProjectData.SetProjectError(ex);
                                        ProjectData.ClearProjectError();
                                    }
                                    try
                                    {
                                        mdtRefocusTimer.Enabled = false;
                                    }
                                    catch (Exception ex)
                                    {
                                        ProjectData.SetProjectError(ex);
                                        ProjectData.ClearProjectError();
                                    }
                                    try
                                    {
                                        mdtRefocusTimer = null;
                                    }
                                    catch (Exception ex)
                                    {
                                        ProjectData.SetProjectError(ex);
                                        ProjectData.ClearProjectError();
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure while checking a browser shuts the timer down by the
                            // same three steps, each guarded on its own.
                            ProjectData.SetProjectError(ex);
                            try
                            {
                                mdtRefocusTimer.Stop();
                            }
                            catch (Exception ex1)
                            {
                                ProjectData.SetProjectError(ex1);
                                ProjectData.ClearProjectError();
                            }
                            try
                            {
                                mdtRefocusTimer.Enabled = false;
                            }
                            catch (Exception ex1)
                            {
                                ProjectData.SetProjectError(ex1);
                                ProjectData.ClearProjectError();
                            }
                            try
                            {
                                mdtRefocusTimer = null;
                            }
                            catch (Exception ex1)
                            {
                                ProjectData.SetProjectError(ex1);
                                ProjectData.ClearProjectError();
                            }
                            ProjectData.ClearProjectError();
                        }
                    }
                }
                // The zero check comes before the decrement. A counter of 2 therefore gives three
                // ticks that raise RefocusEvent, and the third tick also stops the timer.
                if (mnRefocusCounter == 0)
                {
                    try
                    {
                        if (mdtRefocusTimer != null) mdtRefocusTimer.Stop();
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }
                    try
                    {
                        if (mdtRefocusTimer != null) mdtRefocusTimer.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }
                    try
                    {
                        mdtRefocusTimer = null;
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }
                }
                mnRefocusCounter = checked(mnRefocusCounter - 1);
                RefocusEventHandler RefocusEventEvent = RefocusEvent;
                if (RefocusEventEvent != null)
                {
                    RefocusEventEvent();
                }
            }
        }
        
        private void btnSearchInDoc_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SearchInDoc();
        }
        
        private void txtSearchInDoc_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return | e.Key == System.Windows.Input.Key.Return) SearchInDoc();
        }
        
        /// <summary>
        /// Replaces the search strings with those split from the search box and reloads the current
        /// document with mbReload set, using the stored name, path, type, document ID and track
        /// reference.
        /// </summary>
        private void SearchInDoc()
        {
            SearchText = new List<string>();
            mbReload = true;
            string sSearch = txtSearchInDoc.Text;
            SearchText = Globals.SplitSearchStrings(sSearch);
            PreviewFile(msPreviewDocName, msPreviewDoc, msPreviewDocType, msPreviewIMDocID, mnPreviewTrackReference);
        }
        
        /// <summary>
        /// Toggles the search panel. Hiding it clears SearchText and reloads the document, so no
        /// hits are marked. Showing it only moves focus to the search box.
        /// </summary>
        private void mnuShowSearch_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (gSearch.Visibility == System.Windows.Visibility.Visible)
            {
                SearchText = null;
                gSearch.Visibility = System.Windows.Visibility.Collapsed;
                mbReload = true;
                PreviewFile(msPreviewDocName, msPreviewDoc, msPreviewDocType, msPreviewIMDocID, mnPreviewTrackReference);
            }
            else
            {
                gSearch.Visibility = System.Windows.Visibility.Visible;
                try
                {
                    // A failed Focus call is swallowed, so the panel still opens.
                    txtSearchInDoc.Focus();
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }
        }
        
        private void gPreviewHeader_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this.AutoShowNavigationButtons)
            {
                this.gNextImage.Visibility = System.Windows.Visibility.Visible;
                this.gPrevImage.Visibility = System.Windows.Visibility.Visible;
                this.ShowOpenIcon = true;
            }
        }
        
        private void gPreviewHeader_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this.AutoShowNavigationButtons)
            {
                this.gNextImage.Visibility = System.Windows.Visibility.Hidden;
                this.gPrevImage.Visibility = System.Windows.Visibility.Hidden;
                this.ShowOpenIcon = false;
            }
        }
        
        private void gOpenDoc_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

            // Only a left-button release opens the document, and only when a source path is stored
            // in msPreviewOriginal.
            if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
            {
                if (!string.IsNullOrEmpty(msPreviewOriginal))
                {
                    OpenDocumentEventHandler OpenDocumentEventEvent = OpenDocumentEvent;
                    if (OpenDocumentEventEvent != null)
                    {
                        OpenDocumentEventEvent(msPreviewIMDocID, msPreviewOriginal, msPreviewDocType
                            , msPreviewDocName, mnPreviewTrackReference);
                    }
                }
            }
        }
        
        private void iPinSet_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            PinThisEventHandler PinThisEventEvent = PinThisEvent;
            if (PinThisEventEvent != null)
            {
                PinThisEventEvent();
            }
        }
        
        private void iUnPin_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            UnpinThisEventHandler UnpinThisEventEvent = UnpinThisEvent;
            if (UnpinThisEventEvent != null)
            {
                UnpinThisEventEvent();
            }
        }
        
        /// <summary>
        /// True only while the header's context menu is open.
        /// </summary>
        public bool IsShowingContextMenu
        {
            get
            {
                if (gPreviewHeader.ContextMenu.IsOpen) return true;
                else
                {
                    return false;
                }
            }
        }
        
        /// <summary>
        /// Writes the text, HTML-encoded, to a new file in msTempFolder and returns its full path.
        /// The name is a GUID in "N" format (32 hex digits, no hyphens), so each call gets its own
        /// file. The folder is created first if it does not exist.
        /// </summary>
        public string CreatePreviewFileForText(string sText)
        {
            string sNewDoc = Guid.NewGuid().ToString("N");
            if (!Directory.Exists(msTempFolder)) Directory.CreateDirectory(msTempFolder);
            // Null or empty text becomes a single space, so the file always has content.
            if (String.IsNullOrEmpty(sText))
                sText = " ";
            sText = Globals.HTMLEncode(sText);
            NetworkSecurity.FileWriteAllText(msTempFolder + @"\" + sNewDoc + ".html", sText);
            return msTempFolder + @"\" + sNewDoc + ".html";
        }
        
        //control the visibility of the next button
        public System.Windows.Visibility NextButtonVisibility
        {
            get { return this.gNextImage.Visibility; }
            set { this.gNextImage.Visibility = value; }
        }

        //control the visibility of the previous button
        public System.Windows.Visibility PreviousButtonVisibility
        {
            get { return this.gPrevImage.Visibility; }
            set { this.gPrevImage.Visibility = value; }
        }

        //control the visibility of the toggle control button
        public System.Windows.Visibility ToggleButtonVisibility
        {
            get { return this.spToggleCtrl.Visibility; }
            set { this.spToggleCtrl.Visibility = value; }
        }

        //returns the state of preview checkbox
        public bool PreviewDocumentChecked
        {
            // Reading assumes the checkbox holds true or false; an indeterminate (null) state
            // makes Nullable.Value throw.
            get { return this.ChkPreviewDocument.IsChecked.Value; }
            set { this.ChkPreviewDocument.IsChecked = new Nullable<bool>(value); }
        }
        /// <summary>
        /// Passes the checkbox's checked state on to subscribers of CheckedPreviewDocumentEvent.
        /// </summary>
        private void ChkPreviewDocument_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            var handler = CheckedPreviewDocumentEvent;
            if (handler != null)
            {
                handler();
            }
        }

        private void ChkPreviewDocument_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            var handler = UncheckedPreviewDocumentEvent;
            if (handler != null)
            {
                handler();
            }
        }
        public bool ShowPreviewHeader
        {
            get
            {
                // Only Visible counts as shown. Reading the property when the header is Hidden
                // also switches it to Collapsed.
                if (gPreviewHeader.Visibility == System.Windows.Visibility.Visible) return true;
                else
                {
                    gPreviewHeader.Visibility = System.Windows.Visibility.Collapsed;
                    return false;
                }
            }
            set
            {
                if (value)
                    gPreviewHeader.Visibility = System.Windows.Visibility.Visible;
                else
                {
                    gPreviewHeader.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        public System.Windows.Media.Brush PreviewBorderBrush
        {
            get
            {
                return this.bPreviewBorder.BorderBrush;
            }
            set
            {
                this.bPreviewBorder.BorderBrush = value;
            }
        }

        /// <summary>
        /// Runs on the dispatcher thread (see StartStopwatch). It first removes entries in oSWs
        /// whose thread has ended, then restarts the given thread's stopwatch or adds a new running
        /// one.
        /// </summary>
        private void DoStartStopwatch(Thread oCurrentThread)
        {
            Stopwatch oSW;
            List<Thread> lKeys = null;

            try
            {
                // Works on a snapshot of the keys, so removing dead threads does not change the
                // collection being looped over.
                lKeys = oSWs.Keys.ToList();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                // possible thread exception, reinit as the least impact route
                oSWs = new Dictionary<Thread, Stopwatch>();
                //delete thread stop watch entries that are not longer active
                ProjectData.ClearProjectError();
                // When the dictionary cannot be read, it is replaced with an empty one and no
                // stopwatch is started on this call.
                return;
            }
            int nIdx = 0;
            int nCount = 0;
            if (lKeys == null) return;
            try
            {
                nCount = lKeys.Count;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                // possible thread exception, reinit as the least impact route
                oSWs = new Dictionary<Thread, Stopwatch>();
                //delete thread stop watch entries that are not longer active
                ProjectData.ClearProjectError();
                return;
            }
            for (; nIdx < nCount; nIdx = checked(nIdx + 1))
            {
                Thread oThread = null;
                try
                {
                    oThread = lKeys[nIdx];
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    // possible thread exception, reinit as the least impact route
                    oSWs = new Dictionary<Thread, Stopwatch>();
                    //delete thread stop watch entries that are not longer active
                    ProjectData.ClearProjectError();
                    return;
                }
                if (oThread != null)
                {
                    try
                    {
                        // Threads that are no longer alive are removed, so the dictionary does not
                        // grow with every thread that ever started a preview.
                        if (!oThread.IsAlive)
                        {
                            try
                            {
                                oSWs.Remove(oThread);
                            }
                            catch (Exception ex)
                            {
                                ProjectData.SetProjectError(ex);
                                // possible thread exception, reinit as the least impact route
                                oSWs = new Dictionary<Thread, Stopwatch>();
                                //delete thread stop watch entries that are not longer active
                                ProjectData.ClearProjectError();
                                return;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }
                }
                else
                {
                    // A null key empties the whole dictionary. The loop still continues over the
                    // snapshot, where further removals find nothing.
                    oSWs = new Dictionary<Thread, Stopwatch>();
                }
            }


            if (oSWs.ContainsKey(oCurrentThread))
            {
                oSW = null;
                try
                {
                    oSW = oSWs[oCurrentThread];
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }

                // An existing stopwatch is reset to zero and kept running, so elapsed time counts
                // from the latest start.
                if (oSW != null) oSW.Restart();
            }
            else
            {

                try
                {
                    // If the add fails, the dictionary is replaced with an empty one and the add
                    // is tried once more; a second failure is swallowed.
                    oSWs.Add(oCurrentThread, Stopwatch.StartNew());
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    try
                    {
                        // possible thread exception, reinit as the least impact route
                        oSWs = new Dictionary<Thread, Stopwatch>();
                        //delete thread stop watch entries that are not longer active
                    }
                    catch (Exception ex1)
                    {
                        ProjectData.SetProjectError(ex1);
                        ProjectData.ClearProjectError();

                    }
                    try
                    {
                        oSWs.Add(oCurrentThread, Stopwatch.StartNew());
                    }
                    catch(Exception ex1)
                    {
                        ProjectData.SetProjectError(ex1);
                        ProjectData.ClearProjectError();
                    }
                    ProjectData.ClearProjectError();

                }
            }
        }

        /// <summary>
        /// Dispatcher.Invoke runs the update synchronously on the dispatcher's thread, so oSWs is
        /// changed only from that thread. The lambda reads Thread.CurrentThread when it runs, so
        /// the key passed is the dispatcher's thread. Nothing happens while moDispatcher is null.
        /// </summary>
        private void StartStopwatch()
        {
            if (moDispatcher != null)
            {
                moDispatcher.Invoke(
                    new Action(
                    (() => DoStartStopwatch(Thread.CurrentThread))
                    ), DispatcherPriority.Normal);
            }
        }

        /// <summary>
        /// Returns through nMilliseconds the time since the stopwatch of the calling thread was
        /// last started. That thread must be PreviewValues.oCurrentThread; any other thread gets
        /// 5000. A matching thread without a stopwatch gets 0.
        /// </summary>
        private void GetStopwatchMilliseconds(ref int nMilliseconds)
        {
            if (Thread.CurrentThread == PreviewValues.oCurrentThread)
                if (oSWs.ContainsKey(Thread.CurrentThread))
                {

                    Stopwatch oSW = oSWs[Thread.CurrentThread];
                    // The checked cast throws OverflowException once the elapsed time passes
                    // int.MaxValue milliseconds, about 24.8 days.
                    nMilliseconds = checked((int)oSW.ElapsedMilliseconds);
                }
                else
                {
                    nMilliseconds = 0;
                }
            else
            {
                nMilliseconds = 5000;
            }
        }
    }
}
