/*
 * Shows a document preview inside the gPreview grid and manages the timers and worker thread
 * behind it. PreviewFile stops the preview and refocus timers, calls Clear to remove the previous
 * viewer controls, and builds a temp file path prefixed with the current tick count. It then
 * stores a PreviewValues record keyed by a new STA thread and starts that thread on CopyDocToTemp.
 * A fresh 5-second WinForms timer is started alongside each preview. ForceReload arms a 500 ms
 * timer at most once per preview, and the properties switch toolbar icons or normalise the static
 * PDF viewer choice.
 */
#pragma warning disable 414
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace KHPreviewControl
{
	public partial class PreviewControl : UserControl, IDisposable
	{
		#region Constructor
		/// <summary>
		/// Stops the refocus timer and drops it; a second call finds the field null and does
		/// nothing.
		/// </summary>
		public void StopGrabbing()
		{
			if (mdtRefocusTimer != null)
			{
				mdtRefocusTimer.Stop();
				mdtRefocusTimer = null;
			}
		}

		/// <summary>
		/// Sets fields rather than the Pinned or Show...Icon properties, because those setters
		/// touch named elements that exist only after InitializeComponent has run.
		/// </summary>
		public PreviewControl()
		{
			this.Loaded += new RoutedEventHandler(PreviewControl_Loaded);
			msPreviewDoc = string.Empty;
			msPreviewSource = string.Empty;
			msPreviewOriginal = string.Empty;
			msPreviewIMDocID = string.Empty;
			msPreviewDocName = string.Empty;
			msPreviewDocType = string.Empty;
			msTempFolder = string.Empty;
			msLastPreviewDoc = string.Empty;
			mdLastPreviewTime = DateTime.MinValue;
			AutoShowNavigationButtons = false;
			ShowActionDetails = false;
			showCheckPreviewDocument = false;
			mbShowDockIcon = true;
			mbShowOpenIcon = true;
			mbShowPinIcon = false;
			mbPinned = false;
			PreviewTempSubfolder = "KHPTSF";
			mbAlreadyForced = false;
			moCopyDocThread = null;
			// Captures the UI dispatcher while still on the UI thread, so later code can reach it
			// from other threads.
			moDispatcher = this.Dispatcher;
			// Creates the temp folder up front; PreviewFile creates it again if it is still empty.
			msTempFolder = Globals.CreateATempFolder(false);
			this.InitializeComponent();
		}
		#endregion

		/// <summary>
		/// Adds and removes handlers without a lock, using a compare-and-swap loop on the backing
		/// delegate.
		/// </summary>
		public event PDFZoomSettingChangedEventHandler PDFZoomSettingChanged
		{
			add
			{
				PDFZoomSettingChangedEventHandler oCurrent = PDFZoomSettingChangedEvent;
				PDFZoomSettingChangedEventHandler oOld;
				do
				{
					oOld = oCurrent;
					PDFZoomSettingChangedEventHandler oNew = (PDFZoomSettingChangedEventHandler)Delegate.Combine(oOld, value);
					// CompareExchange returns the delegate that was actually there; if another
					// thread changed it since it was read, the loop retries with that newer value.
					oCurrent = Interlocked.CompareExchange(ref PDFZoomSettingChangedEvent, oNew, oOld);
				} while (oCurrent != oOld);
			}
			remove
			{
				PDFZoomSettingChangedEventHandler oCurrent = PDFZoomSettingChangedEvent;
				PDFZoomSettingChangedEventHandler oOld;
				do
				{
					oOld = oCurrent;
					PDFZoomSettingChangedEventHandler oNew = (PDFZoomSettingChangedEventHandler)Delegate.Remove(oOld, value);
					oCurrent = Interlocked.CompareExchange(ref PDFZoomSettingChangedEvent, oNew, oOld);
				} while (oCurrent != oOld);
			}
		}

		#region Properties
		public bool AutoShowNavigationButtons
		{
			get
			{
				return _AutoShowNavigationButtons;
			}
			set
			{
				_AutoShowNavigationButtons = value;

			}
		}

		public bool ShowActionDetails
		{
			get
			{
				return _ShowActionDetails;
			}
			set
			{
				_ShowActionDetails = value;
			}
		}

		public bool showCheckPreviewDocument
		{
			get
			{
				return _showCheckPreviewDocument;
			}
			set
			{
				_showCheckPreviewDocument = value;
			}
		}

		public List<string> SearchText
		{
			get
			{
				return _SearchText;
			}
			set
			{
				_SearchText = value;
			}
		}

		public string PreviewTempSubfolder
		{
			get
			{
				return _PreviewTempSubfolder;
			}
			set
			{
				_PreviewTempSubfolder = value;
			}
		}

		/// <summary>
		/// Exactly one of iPinSet or iUnPin stays visible, matching the pinned state.
		/// </summary>
		public bool Pinned
		{
			get
			{
				return mbPinned;
			}
			set
			{
				mbPinned = value;
				if (value)
				{
					iPinSet.Visibility = Visibility.Collapsed;
					iUnPin.Visibility = Visibility.Visible;
				}
				else
				{
					iUnPin.Visibility = Visibility.Collapsed;
					iPinSet.Visibility = Visibility.Visible;
				}
			}
		}
		public bool ShowPinIcon
		{
			get
			{
				return mbShowPinIcon;
			}
			set
			{
				mbShowPinIcon = value;
				// Any error from the element is swallowed, but the backing field has already been
				// updated.
				try
				{
					if (value)
						gPin.Visibility = Visibility.Visible;
					else
						gPin.Visibility = Visibility.Collapsed;
				}
				catch (Exception ex)
				{
				}
			}
		}
		public bool ShowOpenIcon
		{
			get
			{
				return mbShowOpenIcon;
			}
			set
			{
				mbShowOpenIcon = value;
				try
				{
					if (mbShowOpenIcon)
						gOpenDoc.Visibility = Visibility.Visible;
					else
						gOpenDoc.Visibility = Visibility.Collapsed;
				}
				catch (Exception ex)
				{
				}
			}

		}

		public bool ShowDockIcon
		{
			get
			{
				return mbShowDockIcon;
			}
			set
			{
				mbShowDockIcon = value;
				try
				{
					if (mbShowDockIcon)
						gDock.Visibility = Visibility.Visible;
					else
						gDock.Visibility = Visibility.Collapsed;
				}
				catch (Exception ex)
				{
				}
			}

		}
		public bool ShowSearchBox
		{
			get
			{
				return mbShowSearchBox;
			}
			set
			{
				mbShowSearchBox = value;
				try
				{
					if (mbShowSearchBox)
						gSearch.Visibility = Visibility.Visible;
					else
						gSearch.Visibility = Visibility.Collapsed;
				}
				catch (Exception ex)
				{
				}
			}
		}
		public bool IsDocked
		{
			get
			{
				return mbIsDocked;
			}
			set
			{
				mbIsDocked = value;
			}
		}

		/// <summary>
		/// Only "Moon", "DevExpress", "Evlavel" and "GhostScript" are kept; null, empty or any
		/// other value becomes "Adobe".
		/// </summary>
		public static string AdobePreviewer
		{
			get
			{
				if (string.IsNullOrEmpty(msAdobePreviewer))
					msAdobePreviewer = "Adobe";
				// The comparison is binary and case-sensitive, so "moon" falls through to the last
				// branch and is reset to "Adobe".
				if (Operators.CompareString(msAdobePreviewer, "Moon", false) == 0)
					return "Moon";
				else if (Operators.CompareString(msAdobePreviewer, "DevExpress", false) == 0)
					return "DevExpress";
				else if (Operators.CompareString(msAdobePreviewer, "Evlavel", false) == 0)
					return "Evlavel";
				else if (Operators.CompareString(msAdobePreviewer, "GhostScript", false) == 0)
					return "GhostScript";
				else
				{
					msAdobePreviewer = "Adobe";
					return msAdobePreviewer;
				}
			}
			set
			{
				if (string.IsNullOrEmpty(value))
					msAdobePreviewer = "Adobe";
				else
				{
					if (Operators.CompareString(value, "Moon", false) == 0)
						msAdobePreviewer = "Moon";
					else if (Operators.CompareString(value, "DevExpress", false) == 0)
						msAdobePreviewer = "DevExpress";
					else if (Operators.CompareString(value, "Evlavel", false) == 0)
						msAdobePreviewer = "Evlavel";
					else if (Operators.CompareString(value, "GhostScript", false) == 0)
						msAdobePreviewer = "GhostScript";
					else
					{
						msAdobePreviewer = "Adobe";
					}
				}

			}
		}
		#endregion
	

		#region Methods

		/// <summary>
		/// this clears the Preview
		/// </summary>
		public void Clear()
		{
			tbDocumentName.Text = "";
			int k = 0;
			// The counter only advances when a child is kept; after RemoveAt, the next child
			// shifts into index k and is checked on the next pass.
			while (k < gPreview.Children.Count)
			{
				if (!(gPreview.Children[k] is WebBrowser))
				{
					object oControl = null;
					object oControl2 = null;
					// Viewer types are matched by type name against types held in Globals; if
					// either Globals type is null, that check is skipped.
					try { if (Globals.MoonPDFPanelType != null) if (Operators.CompareString(Versioned.TypeName(gPreview.Children[k]), Globals.MoonPDFPanelType.Name, false) == 0) oControl = gPreview.Children[k]; } catch (Exception ex) { }
					try { if (Globals.DevExpressViewerType != null) if (Operators.CompareString(Versioned.TypeName(gPreview.Children[k]), Globals.DevExpressViewerType.Name, false) == 0) oControl2 = gPreview.Children[k]; } catch (Exception ex) { }
					if (oControl == null & oControl2 == null)
						k = checked(k + 1);
					else if (oControl2 == null)
					{
						// A Moon panel is only removed, while a DevExpress viewer (below) is also
						// disposed through a late-bound call.
						try { gPreview.Children.RemoveAt(k); } catch (Exception ex2) { }
						oControl = null;
					}
					else
					{
						try { gPreview.Children.RemoveAt(k); } catch (Exception ex3) { }
						try { NewLateBinding.LateCall(oControl2, null, "dispose", new object[0], null, null, null, true); } catch (Exception ex4) { }
						oControl2 = null;
					}
				}
				else
				{
					WebBrowser oControl = (WebBrowser)gPreview.Children[k];
					gPreview.Children.RemoveAt(k);
					if (oControl != null)
					{
						if (oControl.Document != null)
						{
							// The Acrobat shim is unloaded by asking it to load a file name, and
							// any other document is sent to about:blank before the browser is
							// disposed.
							if (Operators.CompareString(Versioned.TypeName(RuntimeHelpers.GetObjectValue(oControl.Document)), "IAcroAXDocShim", false) == 0)
							{
								try { NewLateBinding.LateCall(oControl.Document, null, "LoadFile", new object[] { "xxxdoesnotexist.pdf" }, null, null, null, true); } catch (Exception ex5) { }
							}
							else
							{
								oControl.Navigate("about:blank");
							}
						}
					}
					try { if (oControl != null) oControl.Dispose(); } catch (Exception ex6) { }
					oControl = null;
				}

				oEvlavelViewer.Visibility = Visibility.Collapsed;
			}
		}

		System.Windows.Forms.Timer mtEnoughAlready
		{
			get
			{
				return _mtEnoughAlready;
			}

			// The setter moves the Tick handler from the old timer to the new one. A freshly
			// created delegate for the same method compares equal, so -= finds the handler that
			// was added earlier.
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler oTickHandler = new EventHandler(mtEnoughAlready_Tick);
				System.Windows.Forms.Timer argEventSource = _mtEnoughAlready;
				if (argEventSource != null)
					argEventSource.Tick -= oTickHandler;
				_mtEnoughAlready = value;
				argEventSource = _mtEnoughAlready;
				if (argEventSource != null)
					argEventSource.Tick += oTickHandler;
			}
		}

		public void PreviewFile(string sPreviewDocName, string sPreviewDoc, string sPreviewDocType, string sPreviewIMDocID, int nPreviewTrackReference)
		{
			msPreviewOriginal = string.Empty;
			mbAlreadyForced = false;
			string sNewFile;
			if (SearchText == null)
				txtSearchInDoc.Text = "";
			else
			{
				if (SearchText.Count == 0)
					txtSearchInDoc.Text = "";
				else
				{
					// Joins the non-blank terms with spaces and quotes terms that contain a space;
					// for example, ["tax", " ", "annual report"] gives tax "annual report".
					txtSearchInDoc.Text = "";
					foreach (string s in SearchText)
					{
						if (Operators.CompareString(s.Trim(), "", false) != 0)
						{
							if (Operators.CompareString(txtSearchInDoc.Text, "", false) != 0)
								txtSearchInDoc.Text = txtSearchInDoc.Text + " ";
							if (s.IndexOf(" ") > -1)
								txtSearchInDoc.Text = txtSearchInDoc.Text + "\"" + s + "\"";
							else
								txtSearchInDoc.Text = txtSearchInDoc.Text + s;
						}
					}
				}
			}

			// The timers from an earlier preview are stopped before Clear runs, so they do not act
			// on the new content.
			if (mdtPreviewTimer != null)
			{
				try { mdtPreviewTimer.Stop(); } catch (Exception ex6) { }
				try { mdtPreviewTimer.Enabled = false; } catch (Exception ex7) { }
				try { mdtPreviewTimer = null; } catch (Exception ex8) { }
			}
			if (mdtRefocusTimer != null)
			{
				mnRefocusCounter = 0;
				try { mdtRefocusTimer.Stop(); } catch (Exception ex8) { }
				try { mdtRefocusTimer.Enabled = false; } catch (Exception ex9) { }
				try { mdtRefocusTimer = null; } catch (Exception ex10) { }
			}
			Clear();
			if (string.IsNullOrEmpty(msTempFolder))
				msTempFolder = Globals.CreateATempFolder(false);

			// With neither a source path nor a document ID, the call only clears the view.
			if (string.IsNullOrEmpty(sPreviewDoc) & string.IsNullOrEmpty(sPreviewIMDocID))
			{
				Clear();
			}
			else
			{
				// With only an ID, the name is built from ticks, the sanitised display name and
				// the type. Otherwise it keeps the source's file name, and the tick prefix keeps
				// each call's path distinct.
				if (string.IsNullOrEmpty(sPreviewDoc))
					sNewFile = Path.Combine(msTempFolder, DateTime.Now.Ticks + "_" + Globals.MakeFilePathEvenSafer(sPreviewDocName) + "." + sPreviewDocType);
				else
				{
					sNewFile = Path.Combine(msTempFolder, DateTime.Now.Ticks + "_" + Path.GetFileName(sPreviewDoc));
				}
				// When the path exceeds 200 characters, it is rebuilt without the extension, cut
				// to 200 characters, and then given its extension. For example, a 230-character
				// base becomes its first 200 characters plus ".pdf".
				if (sNewFile.Length > 200)
				{
					if (string.IsNullOrEmpty(sPreviewDoc))
					{
						sNewFile = Path.Combine(msTempFolder, DateTime.Now.Ticks + "_" + Globals.MakeFilePathEvenSafer(sPreviewDocName));
						if (sNewFile.Length > 200)
							sNewFile = sNewFile.Substring(0, 200) + "." + sPreviewDocType;
						else
							sNewFile = sNewFile + "." + sPreviewDocType;
					}
					else
					{
						sNewFile = Path.Combine(msTempFolder, DateTime.Now.Ticks + "_" + Path.GetFileNameWithoutExtension(sPreviewDoc));
						if (sNewFile.Length > 200)
							sNewFile = sNewFile.Substring(0, 200) + Path.GetExtension(sPreviewDoc);
						else
							sNewFile += Path.GetExtension(sPreviewDoc);
					}
				}

				// An empty type or "fol" (any case) gets ".html" appended, even after an extension
				// already present.
				if (string.IsNullOrEmpty(sPreviewDocType))
					sNewFile += ".html";
				else if (Operators.CompareString(sPreviewDocType.ToLower(), "fol", false) == 0)
					sNewFile += ".html";

				msPreviewDoc = sNewFile;
				// Returns early when less than one second (by DateDiff) has passed since the last
				// preview and the computed path matches the last one. In that case msPreviewDoc
				// has already been updated.
				if (DateTime.Compare(mdLastPreviewTime, DateTime.MinValue)!=0)
					if(DateAndTime.DateDiff(DateInterval.Second, mdLastPreviewTime, DateTime.Now, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1)<1L)
						if (Operators.CompareString(msPreviewDoc, msLastPreviewDoc, false) == 0)
							return;
				mdLastPreviewTime = DateTime.Now;
				msLastPreviewDoc = msPreviewDoc;
				if (moCopyDocThread != null)
					moCopyDocThread = null;
				// This record carries the per-thread inputs; the worker thread looks it up by its
				// Thread key in ThreadPreviewDataSet.
				PreviewValues oTemp = new PreviewValues();
				msPreviewSource = sPreviewDoc;
				msPreviewIMDocID = sPreviewIMDocID;
				msPreviewDocName = sPreviewDocName;
				msPreviewDocType = sPreviewDocType;
				mnPreviewTrackReference = nPreviewTrackReference;
				oTemp.msPreviewSource = sPreviewDoc;
				oTemp.msPreviewDoc = msPreviewDoc;
				oTemp.mnTrackReference = nPreviewTrackReference;
				oTemp.mnVersion = 0;
				oTemp.msType = sPreviewDocType;
				if (mtEnoughAlready != null)
				{
					try { mtEnoughAlready.Stop(); } catch (Exception ex12) { }
					try { mtEnoughAlready.Dispose(); } catch (Exception ex13) { }
				}
				// Assigning through the property wires Tick to the new timer; the old one was
				// stopped and disposed first.
				mtEnoughAlready = new System.Windows.Forms.Timer();
				mtEnoughAlready.Interval = 5000;
				mtEnoughAlready.Start();

				moCopyDocThread = new Thread(CopyDocToTemp);
				try
				{
					// If this Add throws, the method returns and the thread is never started.
					PreviewValues.ThreadPreviewDataSet.Add(moCopyDocThread, oTemp);
				}
				catch (Exception ex)
				{
					return;
				}
				// Marks this thread as the latest one started.
				PreviewValues.oCurrentThread = moCopyDocThread;
				// The apartment state must be set before Start; setting it afterwards throws.
				moCopyDocThread.SetApartmentState(ApartmentState.STA);
				moCopyDocThread.Start();

			}
		}



		/// <summary>
		/// Runs at most once per PreviewFile call, because PreviewFile resets mbAlreadyForced; it
		/// replaces any running preview timer with a new one at 500 ms.
		/// </summary>
		public void ForceReload()
		{
			if (mbAlreadyForced)
				return;
			mbAlreadyForced = true;
			if (mdtPreviewTimer != null)
			{
				mdtPreviewTimer.Stop();
				mdtPreviewTimer = null;
			}
			mdtPreviewTimer = new System.Windows.Forms.Timer();
			mdtPreviewTimer.Interval = 500;
			mdtPreviewTimer.Start();
		}
		#endregion

		#region PrivateProperties
		/// <summary>
		/// Checks whether the file behind a URI exists once any '#' or '%' suffix is removed from
		/// the extension; any exception yields false.
		/// </summary>
		private bool URIFileExists(Uri oURI)
		{
			string sPath = string.Empty;
			try
			{
				sPath = oURI.LocalPath;
			}
			catch (Exception ex)
			{
				return false;
			}
			if (string.IsNullOrEmpty(sPath))
				return false;
			string sExt = string.Empty;
			try
			{
				sExt = Path.GetExtension(sPath);
			}
			catch (Exception ex)
			{
				return false;
			}
			try { sPath = sPath.Substring(0, sPath.Length - sExt.Length); } catch (Exception ex) { }
			// Cuts the extension at whichever of '#' or '%' comes first. For example,
			// "C:\t\a.pdf#page=2" has the extension ".pdf#page=2", so the file checked is
			// "C:\t\a.pdf".
			if (sExt.IndexOf("%") > -1 & sExt.IndexOf("#") > -1 & sExt.IndexOf("#") < sExt.IndexOf("%"))
				sPath = sPath + sExt.Substring(0, sExt.IndexOf("#"));
			else if (sExt.IndexOf("%") > -1)
				sPath = sPath + sExt.Substring(0, sExt.IndexOf("%"));
			else if (sExt.IndexOf("#") > -1)
				sPath = sPath + sExt.Substring(0, sExt.IndexOf("#"));
			else
				sPath = sPath + sExt;
			try { return File.Exists(sPath); } catch (Exception ex) { }
			return false;
		}
		#endregion
	}

}
