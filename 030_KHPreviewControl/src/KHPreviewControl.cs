/*
 * Hosts a WPF document preview: PreviewControl is a user control whose named XAML elements, such
 * as the PDF viewer and the not-found and timed-out panels, are loaded from previewcontrol.xaml
 * and bound to fields through Connect. It also declares the delegate types for its events.
 * PreviewValues carries the details of one preview: the document path, its source, a track
 * reference, a version and a type. A static map keyed by Thread lets each thread find its own
 * PreviewValues, and a static thread field marks one thread in particular.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using Microsoft.VisualBasic;
using KHWPFPDFViewer;

namespace KHPreviewControl
{
   public partial class PreviewControl : System.Windows.Controls.UserControl, IDisposable, System.Windows.Markup.IComponentConnector
   {
      // Evlavel Preview Control
      // 
      // This control is for document previews within our Evlavel application

      // NOTES:
      // Currently used for PDF files converted from image formats (intended originally for generic image use)
      // Also currently used for Outlook message files

      #region  FORM EVENTS & METHODS 
      public delegate void RefocusEventHandler();
      public delegate void ShowPreviousDocumentEventHandler();
      public delegate void ShowNextDocumentEventHandler();
      public delegate void CheckedPreviewDocumentEventHandler();
      public delegate void UncheckedPreviewDocumentEventHandler();
      public delegate void PDFZoomSettingChangedEventHandler();
      public delegate void DockToggleEventHandler();

      public delegate void OpenDocumentEventHandler(string sIMDocID, string sFilePath, string sType, string sDocName, int nTrackReference);
      /// <summary>
      /// The ref parameter lets a handler write back whether the control counts as visible.
      /// </summary>
      public delegate void AmIVisibleEventHandler(ref bool bVisible);
      /// <summary>
      /// The handler returns the fetched document's path through the ref msPreviewDoc argument.
      /// </summary>
      public delegate void GetIManageDocumentEventHandler(string msPreviewIMDocID, string msTempFolder, ref string msPreviewDoc);
      public delegate void PinThisEventHandler();
      public delegate void UnpinThisEventHandler();
      #endregion

      /// <summary>
      /// With MethodImplOptions.Synchronized on an instance setter, the setter locks on this
      /// control, so each assignment to these element properties is serialized per instance.
      /// </summary>
      internal virtual Border bPreviewBorder
      {
         get { return _bPreviewBorder; }
         [MethodImpl(MethodImplOptions.Synchronized)]
         set { _bPreviewBorder = value; }
      }

      internal virtual KHPDFViewer oEvlavelViewer
      {
         get { return _oEvlavelViewer; }
         [MethodImpl(MethodImplOptions.Synchronized)]
         set
         {
            // The old viewer is unhooked before the new one is stored, so a replaced viewer no
            // longer calls this control's zoom handler; a null value is accepted on either side.
            if (_oEvlavelViewer != null)
               _oEvlavelViewer.ZoomSettingChanged -= oEvlavelViewer_ZoomSettingChanged;
            _oEvlavelViewer = value;
            if (_oEvlavelViewer != null)
               _oEvlavelViewer.ZoomSettingChanged += oEvlavelViewer_ZoomSettingChanged;
         }
      }

      internal virtual Grid gNotFound
      {
         get { return _gNotFound; }
         [MethodImpl(MethodImplOptions.Synchronized)]
         set { _gNotFound = value; }
      }

      internal virtual Run rDocName
      {
         get { return _rDocName; }
         [MethodImpl(MethodImplOptions.Synchronized)]
         set { _rDocName = value; }
      }

      internal virtual Grid gTimedOut
      {
         get { return _gTimedOut; }
         [MethodImpl(MethodImplOptions.Synchronized)]
         set { _gTimedOut = value; }
      }

      internal virtual Run rDocName2
      {
         get { return _rDocName2; }
         [MethodImpl(MethodImplOptions.Synchronized)]
         set { _rDocName2 = value; }
      }

      /// <summary>
      /// The _contentLoaded flag makes repeat calls do nothing; LoadComponent parses the XAML
      /// resource and calls Connect once for each connected element.
      /// </summary>
      public void InitializeComponent()
      {
         if (_contentLoaded)
            return;
         _contentLoaded = true;
         Uri resourceLocater = new Uri("/KHPreviewControl;component/previewcontrol.xaml", UriKind.Relative);
         System.Windows.Application.LoadComponent(this, resourceLocater);
      }

      /// <summary>
      /// Each connection id from the XAML is mapped to one field, ids 1 to 28 in all; assigning
      /// through properties such as oEvlavelViewer also runs their setters, which wires up the zoom
      /// event.
      /// </summary>
      public void Connect(int connectionId, object target)
      {
         switch (connectionId)
         {
            case 1: gBackground = (Grid)target; break;
            case 2: gPreviewHeader = (Grid)target; break;
            case 3: mnuShowSearch = (MenuItem)target; break;
            case 4: gOpenDoc = (Grid)target; break;
            case 5: iOpenDoc = (System.Windows.Controls.Image)target; break;
            case 6: tbDocumentName = (TextBlock)target; break;
            case 7: gDock = (Grid)target; break;
            case 8: iDockOut = (System.Windows.Controls.Image)target; break;
            case 9: iDockRight = (System.Windows.Controls.Image)target; break;
            case 10: gNextImage = (Grid)target; break;
            case 11: iNext = (System.Windows.Controls.Image)target; break;
            case 12: gPrevImage = (Grid)target; break;
            case 13: iPrev = (System.Windows.Controls.Image)target; break;
            case 14: gPin = (Grid)target; break;
            case 15: iPinSet = (System.Windows.Controls.Image)target; break;
            case 16: iUnPin = (System.Windows.Controls.Image)target; break;
            case 17: gSearch = (Grid)target; break;
            case 18: txtSearchInDoc = (TextBox)target; break;
            case 19: btnSearchInDoc = (Button)target; break;
            case 20: spToggleCtrl = (Grid)target; break;
            case 21: ChkPreviewDocument = (CheckBox)target; break;
            case 22: gPreview = (Grid)target; break;
            case 23: bPreviewBorder = (Border)target; break;
            case 24: oEvlavelViewer = (KHPDFViewer)target; break;
            case 25: gNotFound = (Grid)target; break;
            case 26: rDocName = (Run)target; break;
            case 27: gTimedOut = (Grid)target; break;
            case 28: rDocName2 = (Run)target; break;
            default: _contentLoaded = true; break;
         }
      }

   }

   class PreviewValues
   {
      public string msPreviewDoc { get; set; }
      public string msPreviewSource { get; set; }
      public int mnTrackReference { get; set; }
      public int mnVersion { get; set; }
      public string msType { get; set; }

      /// <summary>
      /// Static, so a single map is shared by all instances and threads; it holds at most one
      /// PreviewValues per Thread key.
      /// </summary>
      private static Dictionary<Thread, PreviewValues> _ThreadPreviewDataSet = new Dictionary<Thread, PreviewValues>();
      /// <summary>
      /// The setter replaces the whole map, not single entries.
      /// </summary>
      public static Dictionary<Thread, PreviewValues> ThreadPreviewDataSet { get { return _ThreadPreviewDataSet; } set { _ThreadPreviewDataSet = value; } }

      /// <summary>
      /// Static and shared across threads; nothing here sets it, so it stays null until other code
      /// assigns a thread.
      /// </summary>
      public static Thread oCurrentThread;
      /// <summary>The copy thread whose document is still wanted: the newest one, oCurrentThread.</summary>
      public static Thread ActiveFileCopyThread { get { return oCurrentThread; } }
      /// <summary>
      /// Both counters start at 0, and the three string properties stay null until they are set.
      /// </summary>
      public PreviewValues()
      {
         mnTrackReference = 0;
         mnVersion = 0;
      }

   }
}
