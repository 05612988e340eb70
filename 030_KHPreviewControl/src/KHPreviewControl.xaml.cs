/*
 * Holds the event wiring and per-instance state of a WPF preview user control that also implements
 * IDisposable. Eleven public events pass each subscribe and unsubscribe to a matching private
 * delegate field. Two WinForms timer properties move a fixed Tick handler from the old timer to
 * the new one whenever the timer is replaced. The remaining fields record the document being
 * previewed (path, source, name, type, tracking number, temp folder), display flags (PDF, docked,
 * pinned, which icons and boxes to show) and the last document previewed with its time.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows;
using System.Collections.Generic;
using OyezHandler;
using Microsoft.Win32;
using KHWPFPDFViewer;
using System.Windows.Documents;
using System.Threading;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
namespace KHPreviewControl
{
    [DesignerGenerated()]
    public partial class PreviewControl : System.Windows.Controls.UserControl, IDisposable
    {
        /// <summary>
        /// Each event's add and remove use += and -= on its private ...Event field. That field
        /// stays null until the first handler is added and goes back to null when the last one is
        /// removed, so any code raising it must null-check it first.
        /// </summary>
        public event ShowNextDocumentEventHandler ShowNextDocument
        {
            add { ShowNextDocumentEvent += value; }
            remove { ShowNextDocumentEvent -= value; }
        }
        public event ShowPreviousDocumentEventHandler ShowPreviousDocument
        {
            add { ShowPreviousDocumentEvent += value; }
            remove { ShowPreviousDocumentEvent -= value; }
        }
        public event CheckedPreviewDocumentEventHandler CheckedPreviewDocument
        {
            add { CheckedPreviewDocumentEvent += value; }
            remove { CheckedPreviewDocumentEvent -= value; }
        }
        public event UncheckedPreviewDocumentEventHandler UncheckedPreviewDocument
        {
            add { UncheckedPreviewDocumentEvent += value; }
            remove { UncheckedPreviewDocumentEvent -= value; }
        }
        public event DockToggleEventHandler DockToggle
        {
            add { DockToggleEvent += value; }
            remove { DockToggleEvent -= value; }
        }
        /// <summary>
        /// Like the other events, handlers are kept in subscription order. Adding the same handler
        /// twice means it runs twice until it is removed twice.
        /// </summary>
        public event RefocusEventHandler Refocus
        {
            add { RefocusEvent += value; }
            remove { RefocusEvent -= value; }
        }
        public event PinThisEventHandler PinThis
        {
            add { PinThisEvent += value; }
            remove { PinThisEvent -= value; }
        }
        public event UnpinThisEventHandler UnpinThis
        {
            add { UnpinThisEvent += value; }
            remove { UnpinThisEvent -= value; }
        }
        public event OpenDocumentEventHandler OpenDocument
        {
            add { OpenDocumentEvent += value; }
            remove { OpenDocumentEvent -= value; }
        }
        public event AmIVisibleEventHandler AmIVisible
        {
            add { AmIVisibleEvent += value; }
            remove { AmIVisibleEvent -= value; }
        }
        public event GetIManageDocumentEventHandler GetIManageDocument
        {
            add { GetIManageDocumentEvent += value; }
            remove { GetIManageDocumentEvent -= value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("mdtPreviewTimer")]
        private System.Windows.Forms.Timer _mdtPreviewTimer;

        /// <summary>
        /// The setter keeps exactly one Tick subscription on the current timer. It unhooks the
        /// handler from the old timer, stores the new one and hooks it there. Assigning null only
        /// unhooks. Assigning the same timer again removes and then re-adds, so it still ends with
        /// one subscription.
        /// </summary>
        private System.Windows.Forms.Timer mdtPreviewTimer
        {
            get
            {
                return _mdtPreviewTimer;
            }

            // Synchronized on an instance accessor locks on this object, so two threads swapping
            // the timer cannot interleave the unhook and hook steps. The getter is not locked.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A fresh delegate is built on every set. Removal still works because delegates
                // compare equal when their target and method match, not by reference.
                EventHandler oTickHandler = mdtPreviewTimer_Tick;
                System.Windows.Forms.Timer oOldTimer = _mdtPreviewTimer;
                if (oOldTimer != null)
                {
                    oOldTimer.Tick -= oTickHandler;
                }
                _mdtPreviewTimer = value;
                System.Windows.Forms.Timer oNewTimer = _mdtPreviewTimer;
                if (oNewTimer != null)
                {
                    oNewTimer.Tick += oTickHandler;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("mdtRefocusTimer")]
        private System.Windows.Forms.Timer _mdtRefocusTimer;

        /// <summary>
        /// Same swap pattern as the preview timer, wired to the refocus Tick handler.
        /// </summary>
        private System.Windows.Forms.Timer mdtRefocusTimer
        {
            get
            {
                return _mdtRefocusTimer;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler oTickHandler = mdtRefocusTimer_Tick;
                System.Windows.Forms.Timer oOldTimer = _mdtRefocusTimer;
                if (oOldTimer != null)
                {
                    oOldTimer.Tick -= oTickHandler;
                }
                _mdtRefocusTimer = value;
                System.Windows.Forms.Timer oNewTimer = _mdtRefocusTimer;
                if (oNewTimer != null)
                {
                    oNewTimer.Tick += oTickHandler;
                }
            }
        }

        #region Class Variables
        int mnRefocusCounter = 0;

        private string msPreviewDoc;
        private string msPreviewSource;
        private string msPreviewOriginal;
        private string msPreviewIMDocID;
        private string msPreviewDocName;
        private string msPreviewDocType;
        private int mnPreviewTrackReference;
        private string msTempFolder;
        /// <summary>
        /// Static, so this value is shared by every PreviewControl instance, and a change made
        /// through one control is seen by all of them.
        /// </summary>
        static string msAdobePreviewer = "Adobe";

        private bool mbIsPDF;
        private bool mbIsDocked;
        private string msLastPreviewDoc;
        /// <summary>
        /// Until assigned, this holds DateTime.MinValue, so any elapsed-time check against it on
        /// the first preview sees a very large gap.
        /// </summary>
        private DateTime mdLastPreviewTime;
        #endregion

        #region Class Custom Events
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ShowNextDocumentEventHandler ShowNextDocumentEvent;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ShowPreviousDocumentEventHandler ShowPreviousDocumentEvent;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CheckedPreviewDocumentEventHandler CheckedPreviewDocumentEvent;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UncheckedPreviewDocumentEventHandler UncheckedPreviewDocumentEvent;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DockToggleEventHandler DockToggleEvent;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RefocusEventHandler RefocusEvent;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PinThisEventHandler PinThisEvent;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UnpinThisEventHandler UnpinThisEvent;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OpenDocumentEventHandler OpenDocumentEvent;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AmIVisibleEventHandler AmIVisibleEvent;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private GetIManageDocumentEventHandler GetIManageDocumentEvent;
        /// <summary>
        /// Backing field for zoom-change subscribers. It follows the same null-until-subscribed
        /// rule as the other event fields.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PDFZoomSettingChangedEventHandler PDFZoomSettingChangedEvent;
        #endregion

        #region Class Properties
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _AutoShowNavigationButtons;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _ShowActionDetails;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showCheckPreviewDocument;

        /// <summary>
        /// No initializer, so this list is null until assigned. Readers must not assume an empty
        /// list.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> _SearchText;

        private bool mbShowSearchBox;

        private bool mbReload;


        private bool mbShowDockIcon;

        private bool mbShowOpenIcon;

        private bool mbShowPinIcon;
        /// <summary>
        /// Set to false explicitly, which matches the default for a bool field.
        /// </summary>
        bool mbPinned = false;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _PreviewTempSubfolder;

        #endregion

        #region CLass Methods
        private bool mbAlreadyForced;
        private Thread moCopyDocThread;
        /// <summary>
        /// Holds a WPF Dispatcher, which runs work only on the thread that owns it. Work coming
        /// from other threads, such as a background thread held in moCopyDocThread, has to be
        /// marshalled through it before touching the control.
        /// </summary>
        private System.Windows.Threading.Dispatcher moDispatcher;
        #endregion

        #region Control Methods

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [AccessedThroughProperty("mtEnoughAlready")]
        private System.Windows.Forms.Timer _mtEnoughAlready;

        /// <summary>
        /// Static and keyed by Thread, so all instances share one map, and each thread can hold at
        /// most one Stopwatch. Dictionary is not thread-safe for concurrent writes, so additions
        /// from several threads need outside locking.
        /// </summary>
        private static Dictionary<Thread, Stopwatch> oSWs = new Dictionary<Thread, Stopwatch>();

        #region iDisposable Support
        /// <summary>
        /// Starts false. It is the usual IDisposable guard flag that lets repeated Dispose calls be
        /// detected.
        /// </summary>
        private bool disposedValue;
        #endregion
        #endregion
    }
}
