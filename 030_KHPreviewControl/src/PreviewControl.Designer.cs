using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using GarlaZo;
using Microsoft.VisualBasic.CompilerServices;
namespace KHPreviewControl
{
	public partial class PreviewControl : System.Windows.Controls.UserControl, IDisposable
	{
		#region Methods
		private void CopyDocToTemp()
		{
			PreviewValues oPreviewDataset = null;
			Thread oPreviewControlCopyToDocThread = Thread.CurrentThread;
			try
			{
				oPreviewDataset = PreviewValues.ThreadPreviewDataSet[oPreviewControlCopyToDocThread];
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}

			if (oPreviewDataset is null)
				return;
			var bFileExists = default(bool);
			try
			{
				// Make sure this still should be previewed
				if (oPreviewDataset.mnTrackReference != 0)
				{
					bool bIsCurrent = false;
					moDispatcher.Invoke(() =>
					{
						IsThreadCurrent(PreviewValues.ActiveFileCopyThread, oPreviewControlCopyToDocThread, ref bIsCurrent);
					}, DispatcherPriority.Normal);
					if (bIsCurrent)
					{
						moDispatcher.Invoke(() =>
						{
							gNotFound.Visibility = Visibility.Collapsed;
						}, DispatcherPriority.Render);
						moDispatcher.Invoke(() =>
						{
							gTimedOut.Visibility = Visibility.Collapsed;
						}, DispatcherPriority.Render);
					}

                    try
                    {
                        if (!Directory.Exists(Path.GetDirectoryName(oPreviewDataset.msPreviewDoc)))
                        {
                            if (!Directory.Exists(Path.GetDirectoryName(Path.GetDirectoryName(oPreviewDataset.msPreviewDoc))))
                                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetDirectoryName(oPreviewDataset.msPreviewDoc)));
                            Directory.CreateDirectory(Path.GetDirectoryName(oPreviewDataset.msPreviewDoc));
                        }
                        var testblobuse = NetworkSecurity.UseAzureBlobStorage;
                    }
                    catch (Exception excpt)
                    {
                        ProjectData.SetProjectError(excpt);
                        ProjectData.ClearProjectError();
                    }

					bool bMissingIgnored = false;
					try
					{
						// Cleanup temp
						bFileExists = NetworkSecurity.FileExists(oPreviewDataset.msPreviewDoc);
						bool bIsStillCurrent1 = false;
						moDispatcher.Invoke(() =>
						{
							IsThreadCurrent(PreviewValues.ActiveFileCopyThread, oPreviewControlCopyToDocThread, ref bIsStillCurrent1);
						}, DispatcherPriority.Normal);
						if (!bIsStillCurrent1)
							return;
						if (bFileExists)
						{
							try
							{
								Globals.DeleteFileHard(oPreviewDataset.msPreviewDoc);
								bFileExists = false;
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								ProjectData.ClearProjectError();
							}
						}

						bool bIsStillCurrent2 = false;
						moDispatcher.Invoke(() =>
						{
							IsThreadCurrent(PreviewValues.ActiveFileCopyThread, oPreviewControlCopyToDocThread, ref bIsStillCurrent2);
						}, DispatcherPriority.Normal);
						if (!bIsStillCurrent2)
							return;
						if (!bFileExists)
						{
							if (!Directory.Exists(Path.GetDirectoryName(oPreviewDataset.msPreviewDoc)))
							{
								try
								{
									Directory.CreateDirectory(Path.GetDirectoryName(oPreviewDataset.msPreviewDoc));
								}
								catch (Exception ex)
								{
									ProjectData.SetProjectError(ex);
									ProjectData.ClearProjectError();
								}
							}

							FastChecks.Timeout = 5000;
							NetworkSecurity.StartStopwatch += StartStopwatch;
							NetworkSecurity.GetStopwatchMilliseconds += GetStopwatchMilliseconds;
							FastChecks.FastFileCopy(oPreviewDataset.mnTrackReference, oPreviewDataset.mnVersion, oPreviewDataset.msPreviewDoc);
							NetworkSecurity.StartStopwatch -= StartStopwatch;
							NetworkSecurity.GetStopwatchMilliseconds -= GetStopwatchMilliseconds;
						}

						bool bIsStillCurrent3 = false;
						moDispatcher.Invoke(() =>
						{
							IsThreadCurrent(PreviewValues.ActiveFileCopyThread, oPreviewControlCopyToDocThread, ref bIsStillCurrent3);
						}, DispatcherPriority.Normal);
						if (!bIsStillCurrent3)
							return;
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						ProjectData.ClearProjectError();
					}

					bool bIsStillCurrent = false;
					moDispatcher.Invoke(() =>
					{
						IsThreadCurrent(PreviewValues.ActiveFileCopyThread, oPreviewControlCopyToDocThread, ref bIsStillCurrent);
					}, DispatcherPriority.Normal);
					if (!bIsStillCurrent)
						return;
					if (bIsStillCurrent)
					{
						bFileExists = false;
						bFileExists = NetworkSecurity.FileExists(oPreviewDataset.msPreviewDoc);
						if (bFileExists)
							if (NetworkSecurity.FileLength(oPreviewDataset.msPreviewDoc) == 0L)
							{
								bFileExists = false;
								bMissingIgnored = true;
							}
					}

					// SECOND CURRENCY CHECK
					if (bFileExists)
					{
						bIsStillCurrent = false;
						moDispatcher.Invoke(() =>
						{
							IsThreadCurrent(PreviewValues.ActiveFileCopyThread, oPreviewControlCopyToDocThread, ref bIsStillCurrent);
						}, DispatcherPriority.Normal);
						if (!bIsStillCurrent)
							return;
						bool bFileAccess = false;
						long dBegunTicks = DateTime.Now.Ticks;
						while (!bFileAccess & TimeSpan.FromTicks(checked(DateTime.Now.Ticks - dBegunTicks)).TotalMilliseconds < 1000d)
						{
							// Now check that the file is good to go
							bFileAccess = NetworkSecurity.TryFileAccess(oPreviewDataset.msPreviewDoc);
							if (!bFileAccess)
								Thread.Sleep(50);
						}
						if (!bFileAccess)
							bFileExists = false;
					}

					// Check that the copy process didn't get tanked due to timeout or crash
					// Meaning that there is no real file to preview
					if (!bFileExists)
					{
						bool bIsStillCurrent2 = false;
						moDispatcher.Invoke(() =>
						{
							IsThreadCurrent(PreviewValues.ActiveFileCopyThread, oPreviewControlCopyToDocThread, ref bIsStillCurrent2);
						}, DispatcherPriority.Normal);
						if (!bIsStillCurrent2)
							return;
						if (bIsStillCurrent2)
						{
							msPreviewIMDocID = string.Empty;
							msPreviewDocName = string.Empty;
							msPreviewDocType = string.Empty;
							mnPreviewTrackReference = 0;
							if (Operators.CompareString(oPreviewDataset.msPreviewSource, "about:blank", false) != 0)
							{
								moDispatcher.Invoke(() =>
								{
								}, DispatcherPriority.Render);
								moDispatcher.Invoke(() =>
								{
									gTimedOut.Visibility = Visibility.Visible;
								}, DispatcherPriority.Render);
							}
							moDispatcher.Invoke(PreviewEmptyDoc, DispatcherPriority.Render);
							try
							{
								if (oPreviewDataset is object)
									PreviewValues.ThreadPreviewDataSet.Remove(oPreviewControlCopyToDocThread);
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								ProjectData.ClearProjectError();
							}
						}
						return;
					}
				}
				else if (!string.IsNullOrEmpty(oPreviewDataset.msPreviewSource))
				{
					bool bIsCurrent = false;
					moDispatcher.Invoke(() =>
					{
						IsThreadCurrent(PreviewValues.ActiveFileCopyThread, oPreviewControlCopyToDocThread, ref bIsCurrent);
					}, DispatcherPriority.Normal);
					if (bIsCurrent)
					{
						moDispatcher.Invoke(() =>
						{
							gNotFound.Visibility = Visibility.Collapsed;
						}, DispatcherPriority.Render);
						moDispatcher.Invoke(() =>
						{
							gTimedOut.Visibility = Visibility.Collapsed;
						}, DispatcherPriority.Render);

						// Only need to copy the file again if the source is different from the doc
						if (Operators.CompareString(oPreviewDataset.msPreviewSource, oPreviewDataset.msPreviewDoc, false) != 0)
						{
							bool bMissingIgnored = false;
							try
							{
								// Cleanup temp
								bFileExists = NetworkSecurity.FileExists(oPreviewDataset.msPreviewDoc);
								bool bIsStillCurrent2 = false;
								moDispatcher.Invoke(() =>
								{
									IsThreadCurrent(PreviewValues.ActiveFileCopyThread, oPreviewControlCopyToDocThread, ref bIsStillCurrent2);
								}, DispatcherPriority.Normal);
								if (!bIsStillCurrent2)
									return;
								if (bFileExists)
								{
									try
									{
										Globals.DeleteFileHard(oPreviewDataset.msPreviewDoc);
										bFileExists = false;
									}
									catch (Exception ex)
									{
										ProjectData.SetProjectError(ex);
										ProjectData.ClearProjectError();
									}
								}

								bool bIsStillCurrent4 = false;
								moDispatcher.Invoke(() =>
								{
									IsThreadCurrent(PreviewValues.ActiveFileCopyThread, oPreviewControlCopyToDocThread, ref bIsStillCurrent4);
								}, DispatcherPriority.Normal);
								if (!bIsStillCurrent4)
									return;
								if (!bFileExists)
								{
									if (!Directory.Exists(Path.GetDirectoryName(oPreviewDataset.msPreviewDoc)))
									{
										try
										{
											Directory.CreateDirectory(Path.GetDirectoryName(oPreviewDataset.msPreviewDoc));
										}
										catch (Exception ex)
										{
											ProjectData.SetProjectError(ex);
											ProjectData.ClearProjectError();
										}
									}

									FastChecks.Timeout = 5000;
									NetworkSecurity.StartStopwatch += StartStopwatch;
									NetworkSecurity.GetStopwatchMilliseconds += GetStopwatchMilliseconds;
									FastChecks.FastFileCopy(oPreviewDataset.msPreviewSource, oPreviewDataset.msPreviewDoc);
									NetworkSecurity.StartStopwatch -= StartStopwatch;
									NetworkSecurity.GetStopwatchMilliseconds -= GetStopwatchMilliseconds;
								}

								bool bIsStillCurrent3 = false;
								moDispatcher.Invoke(() =>
								{
									IsThreadCurrent(PreviewValues.ActiveFileCopyThread, oPreviewControlCopyToDocThread, ref bIsStillCurrent3);
								}, DispatcherPriority.Normal);
								if (!bIsStillCurrent3)
									return;
							}
							catch (Exception ex)
							{
								ProjectData.SetProjectError(ex);
								ProjectData.ClearProjectError();
							}

							bool bIsStillCurrent = false;
							moDispatcher.Invoke(() =>
							{
								IsThreadCurrent(PreviewValues.ActiveFileCopyThread, oPreviewControlCopyToDocThread, ref bIsStillCurrent);
							}, DispatcherPriority.Normal);
							if (!bIsStillCurrent)
								return;
							if (bIsStillCurrent)
							{
								bFileExists = false;
								bFileExists = NetworkSecurity.FileExists(oPreviewDataset.msPreviewDoc);
								if (bFileExists)
									if (NetworkSecurity.FileLength(oPreviewDataset.msPreviewDoc) == 0L)
									{
										bFileExists = false;
										bMissingIgnored = true;
									}
							}

							// SECOND CURRENCY CHECK
							if (bFileExists)
							{
								bIsStillCurrent = false;
								moDispatcher.Invoke(() =>
								{
									IsThreadCurrent(PreviewValues.ActiveFileCopyThread, oPreviewControlCopyToDocThread, ref bIsStillCurrent);
								}, DispatcherPriority.Normal);
								if (!bIsStillCurrent)
									return;
								bool bFileAccess = false;
								long dBegunTicks = DateTime.Now.Ticks;
								while (!bFileAccess & TimeSpan.FromTicks(checked(DateTime.Now.Ticks - dBegunTicks)).TotalMilliseconds < 1000d)
								{
									// Now check that the file is good to go
									bFileAccess = NetworkSecurity.TryFileAccess(oPreviewDataset.msPreviewDoc);
									if (!bFileAccess)
										Thread.Sleep(50);
								}
								if (!bFileAccess)
									bFileExists = false;
							}

							// Check that the copy process didn't get tanked due to timeout or crash
							// Meaning that there is no real file to preview
							if (!bFileExists)
							{
								bool bIsStillCurrent2 = false;
								moDispatcher.Invoke(() =>
								{
									IsThreadCurrent(PreviewValues.ActiveFileCopyThread, oPreviewControlCopyToDocThread, ref bIsStillCurrent2);
								}, DispatcherPriority.Normal);
								if (!bIsStillCurrent2)
									return;
								if (bIsStillCurrent2)
								{
									msPreviewIMDocID = string.Empty;
									msPreviewDocName = string.Empty;
									msPreviewDocType = string.Empty;
									mnPreviewTrackReference = 0;
									if (Operators.CompareString(oPreviewDataset.msPreviewSource, "about:blank", false) != 0)
									{
										moDispatcher.Invoke(() =>
										{
										}, DispatcherPriority.Render);
										moDispatcher.Invoke(() =>
										{
											gTimedOut.Visibility = Visibility.Visible;
										}, DispatcherPriority.Render);
									}
									moDispatcher.Invoke(PreviewEmptyDoc, DispatcherPriority.Render);
									try
									{
										if (oPreviewDataset is object)
											PreviewValues.ThreadPreviewDataSet.Remove(oPreviewControlCopyToDocThread);
									}
									catch (Exception ex)
									{
										ProjectData.SetProjectError(ex);
										ProjectData.ClearProjectError();
									}
								}
								return;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				var ex2 = ex;
				if (ex2 is ThreadAbortException)
				{
					try
					{
						if (oPreviewDataset is object)
							PreviewValues.ThreadPreviewDataSet.Remove(oPreviewControlCopyToDocThread);
					}
					catch (Exception exRemove)
					{
						ProjectData.SetProjectError(exRemove);
						ProjectData.ClearProjectError();
					}
					ProjectData.ClearProjectError();
					return;
				}
				bool bIsCurrent = false;
				if (moDispatcher.HasShutdownStarted)
				{
					bIsCurrent = false;
				}
				else if (moDispatcher.HasShutdownFinished)
				{
					bIsCurrent = false;
				}
				else
				{
					moDispatcher.Invoke(() =>
					{
						IsThreadCurrent(PreviewValues.ActiveFileCopyThread, oPreviewControlCopyToDocThread, ref bIsCurrent);
					}, DispatcherPriority.Normal);
				}
				if (!bIsCurrent)
				{
					ProjectData.ClearProjectError();
					return;
				}
				if (bIsCurrent)
				{
					msPreviewIMDocID = string.Empty;
					msPreviewDocName = string.Empty;
					msPreviewDocType = string.Empty;
					mnPreviewTrackReference = 0;
					moDispatcher.Invoke(() =>
					{
						PreviewEmptyDoc();
					}, DispatcherPriority.Render);
					try
					{
						if (oPreviewDataset is object)
							PreviewValues.ThreadPreviewDataSet.Remove(oPreviewControlCopyToDocThread);
					}
					catch (Exception exRemove2)
					{
						ProjectData.SetProjectError(exRemove2);
						ProjectData.ClearProjectError();
					}
				}
				ProjectData.ClearProjectError();
				return;
			}

			try
			{
				bool bIsCurrent = false;
				moDispatcher.Invoke(() =>
				{
					IsThreadCurrent(PreviewValues.ActiveFileCopyThread, oPreviewControlCopyToDocThread, ref bIsCurrent);
				}, DispatcherPriority.Normal);
				if (!bIsCurrent)
					return;
				if (bIsCurrent)
				{
					msPreviewOriginal = oPreviewDataset.msPreviewSource;
					moDispatcher.Invoke(() =>
					{
						StartPreviewTimer();
					}, DispatcherPriority.Render);
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			try
			{
				if (oPreviewDataset is object)
					PreviewValues.ThreadPreviewDataSet.Remove(oPreviewControlCopyToDocThread);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}

		private void IsThreadCurrent(Thread oActiveThread, Thread oCurrentThread, ref bool bIsCurrent)
		{
			bIsCurrent = false;
			try
			{
				if (oActiveThread == oCurrentThread) bIsCurrent = true;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
		}

		private void PreviewEmptyDoc()
		{
			PreviewFile(string.Empty, string.Empty, string.Empty, string.Empty, 0);
		}

		private void StartPreviewTimer()
		{
			// Try to cancel any existing detection
			if (mdtPreviewTimer is object)
			{
				mdtPreviewTimer.Stop();
				mdtPreviewTimer.Dispose();
				mdtPreviewTimer = null;
			}
			bool CanWePreview = true;
			AmIVisibleEvent?.Invoke(ref CanWePreview);
			if (!CanWePreview)
				return;
			mdtPreviewTimer = new System.Windows.Forms.Timer();
			mdtPreviewTimer.Interval = 500;
			mdtPreviewTimer.Start();
		}

		private void oEvlavelViewer_ZoomSettingChanged()
		{
			PDFZoomSettingChangedEvent?.Invoke();
		}

		public bool PDFFitToWidth
		{
			get
			{
				return oEvlavelViewer.FitToWidth;
			}

			set
			{
				oEvlavelViewer.FitToWidth = value;
			}
		}

		public double PDFZoomFactor
		{
			get
			{
				if (oEvlavelViewer.FitToWidth)
				{
					return 0d;
				}
				else
				{
					return oEvlavelViewer.ZoomFactor;
				}
			}

			set
			{
				oEvlavelViewer.ZoomFactor = value;
			}
		}

		private void mtEnoughAlready_Tick(object sender, EventArgs e)
		{
			if (mtEnoughAlready is object)
			{
				mtEnoughAlready.Stop();
				mtEnoughAlready.Dispose();
				mtEnoughAlready = null;
			}
			NetworkSecurity.FastCopyThread = null;
		}
		#endregion

		#region Fields
		internal virtual Grid gBackground
		{
			get
			{
				return _gBackground;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_gBackground = value;
			}
		}

		internal virtual Grid gPreviewHeader
		{
			get
			{
				return _gPreviewHeader;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				var evnMouseEnter = new System.Windows.Input.MouseEventHandler(gPreviewHeader_MouseEnter);
				var evnMouseLeave = new System.Windows.Input.MouseEventHandler(gPreviewHeader_MouseLeave);
				if (_gPreviewHeader != null)
				{
					_gPreviewHeader.MouseEnter -= evnMouseEnter;
					_gPreviewHeader.MouseLeave -= evnMouseLeave;
				}

				_gPreviewHeader = value;
				if (_gPreviewHeader != null)
				{
					_gPreviewHeader.MouseEnter += evnMouseEnter;
					_gPreviewHeader.MouseLeave += evnMouseLeave;
				}
			}
		}

		internal virtual MenuItem mnuShowSearch
		{
			get
			{
				return _mnuShowSearch;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				var evnClick = new System.Windows.RoutedEventHandler(mnuShowSearch_Click);
				if (_mnuShowSearch != null)
				{
					_mnuShowSearch.Click -= evnClick;
				}

				_mnuShowSearch = value;
				if (_mnuShowSearch != null)
				{
					_mnuShowSearch.Click += evnClick;
				}
			}
		}

		internal virtual Grid gOpenDoc
		{
			get
			{
				return _gOpenDoc;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				var evnMouseUp = new MouseButtonEventHandler(gOpenDoc_MouseUp);
				if (_gOpenDoc != null)
				{
					_gOpenDoc.MouseUp -= evnMouseUp;
				}

				_gOpenDoc = value;
				if (_gOpenDoc != null)
				{
					_gOpenDoc.MouseUp += evnMouseUp;
				}
			}
		}

		internal virtual System.Windows.Controls.Image iOpenDoc
		{
			get
			{
				return _iOpenDoc;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_iOpenDoc = value;
			}
		}

		internal virtual TextBlock tbDocumentName
		{
			get
			{
				return _tbDocumentName;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_tbDocumentName = value;
			}
		}

		internal virtual Grid gDock
		{
			get
			{
				return _gDock;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				var evnMouseUp = new MouseButtonEventHandler(gDock_MouseUp);
				if (_gDock != null)
				{
					_gDock.MouseUp -= evnMouseUp;
				}

				_gDock = value;
				if (_gDock != null)
				{
					_gDock.MouseUp += evnMouseUp;
				}
			}
		}

		internal virtual System.Windows.Controls.Image iDockOut
		{
			get
			{
				return _iDockOut;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_iDockOut = value;
			}
		}

		internal virtual System.Windows.Controls.Image iDockRight
		{
			get
			{
				return _iDockRight;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_iDockRight = value;
			}
		}

		internal virtual Grid gNextImage
		{
			get
			{
				return _gNextImage;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				var evnMouseUp = new MouseButtonEventHandler(gNextImage_MouseUp);
				if (_gNextImage != null)
				{
					_gNextImage.MouseUp -= evnMouseUp;
				}

				_gNextImage = value;
				if (_gNextImage != null)
				{
					_gNextImage.MouseUp += evnMouseUp;
				}
			}
		}

		internal virtual System.Windows.Controls.Image iNext
		{
			get
			{
				return _iNext;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_iNext = value;
			}
		}

		internal virtual Grid gPrevImage
		{
			get
			{
				return _gPrevImage;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				var evnMouseUp = new MouseButtonEventHandler(gPrevImage_MouseUp);
				if (_gPrevImage != null)
				{
					_gPrevImage.MouseUp -= evnMouseUp;
				}

				_gPrevImage = value;
				if (_gPrevImage != null)
				{
					_gPrevImage.MouseUp += evnMouseUp;
				}
			}
		}

		internal virtual System.Windows.Controls.Image iPrev
		{
			get
			{
				return _iPrev;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_iPrev = value;
			}
		}

		internal virtual Grid gPin
		{
			get
			{
				return _gPin;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_gPin = value;
			}
		}

		internal virtual System.Windows.Controls.Image iPinSet
		{
			get
			{
				return _iPinSet;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				var evnMouseUp = new MouseButtonEventHandler(iPinSet_MouseUp);
				if (_iPinSet != null)
				{
					_iPinSet.MouseUp -= evnMouseUp;
				}

				_iPinSet = value;
				if (_iPinSet != null)
				{
					_iPinSet.MouseUp += evnMouseUp;
				}
			}
		}

		internal virtual System.Windows.Controls.Image iUnPin
		{
			get
			{
				return _iUnPin;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				var evnMouseUp = new MouseButtonEventHandler(iUnPin_MouseUp);
				if (_iUnPin != null)
				{
					_iUnPin.MouseUp -= evnMouseUp;
				}

				_iUnPin = value;
				if (_iUnPin != null)
				{
					_iUnPin.MouseUp += evnMouseUp;
				}
			}
		}

		internal virtual Grid gSearch
		{
			get
			{
				return _gSearch;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_gSearch = value;
			}
		}

		internal virtual TextBox txtSearchInDoc
		{
			get
			{
				return _txtSearchInDoc;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				var evnKeyUp = new System.Windows.Input.KeyEventHandler(txtSearchInDoc_KeyUp);
				if (_txtSearchInDoc != null)
				{
					_txtSearchInDoc.KeyUp -= evnKeyUp;
				}

				_txtSearchInDoc = value;
				if (_txtSearchInDoc != null)
				{
					_txtSearchInDoc.KeyUp += evnKeyUp;
				}
			}
		}

		internal virtual System.Windows.Controls.Button btnSearchInDoc
		{
			get
			{
				return _btnSearchInDoc;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				var evnClick = new System.Windows.RoutedEventHandler(btnSearchInDoc_Click);
				if (_btnSearchInDoc != null)
				{
					_btnSearchInDoc.Click -= evnClick;
				}

				_btnSearchInDoc = value;
				if (_btnSearchInDoc != null)
				{
					_btnSearchInDoc.Click += evnClick;
				}
			}
		}

		internal virtual Grid spToggleCtrl
		{
			get
			{
				return _spToggleCtrl;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_spToggleCtrl = value;
			}
		}

		internal virtual System.Windows.Controls.CheckBox ChkPreviewDocument
		{
			get
			{
				return _ChkPreviewDocument;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				var evnChecked = new System.Windows.RoutedEventHandler(ChkPreviewDocument_Checked);
				var evnUnchecked = new System.Windows.RoutedEventHandler(ChkPreviewDocument_Unchecked);
				if (_ChkPreviewDocument != null)
				{
					_ChkPreviewDocument.Checked -= evnChecked;
					_ChkPreviewDocument.Unchecked -= evnUnchecked;
				}

				_ChkPreviewDocument = value;
				if (_ChkPreviewDocument != null)
				{
					_ChkPreviewDocument.Checked += evnChecked;
					_ChkPreviewDocument.Unchecked += evnUnchecked;
				}
			}
		}

		internal virtual Grid gPreview
		{
			get
			{
				return _gPreview;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_gPreview = value;
			}
		}
		#endregion
	}
}
