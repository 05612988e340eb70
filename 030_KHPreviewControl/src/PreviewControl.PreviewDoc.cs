/*
 * Turns a document path into the URI that the preview surface loads. Most file types are rendered
 * into a sidecar file named after the document plus ".html", and that file's URI is returned. HTML
 * and XPS documents, and some PDFs, are returned by their own path instead. Before dispatching on
 * the upper-cased extension, it checks whether the sidecar is already displayed, deletes any stale
 * sidecar and handles missing or corrupt sources. It reads the control's fields AdobePreviewer,
 * SearchText, msPreviewDocName, msTempFolder and PreviewTempSubfolder, and sets mbIsPDF for the
 * caller. Most failures are swallowed and end in "about:blank", or in null when even that URI
 * cannot be built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace KHPreviewControl
{

	public partial class PreviewControl : UserControl,
		System.IDisposable, System.Windows.Markup.IComponentConnector
	{
		/// <summary>
		/// Returns a file URI for the sidecar ".html", a direct URI to newDoc, CurrentUri when the
		/// sidecar is already showing, "about:blank", or null. Null arises only in the catch
		/// branches where building "about:blank" itself throws, so callers should allow for it.
		/// Most paths jump to Cleanup. A switch case that ends in break falls through to the final
		/// sidecar existence check near the end.
		/// </summary>
		private Uri GetPreviewDoc(string newDoc, string originalDocLocation, Uri CurrentUri)
		{
			// Stays null until a branch assigns it. Every goto Cleanup returns whatever it holds
			// at that moment.
			Uri getPreviewDocRet = default(Uri);
			string sPreviewHtml = "";
			// Reset on every call. It becomes true only in the "PDF" switch case, so a PDF
			// diverted to "PDFNOADOBE" leaves it false.
			mbIsPDF = false;
			try {
				// A null or empty path returns "about:blank" at once, before any file work.
				if (string.IsNullOrEmpty(newDoc)) {
					getPreviewDocRet = new Uri("about:blank");
					goto Cleanup;
				}
			} catch (System.Exception ex) {
				// This pattern recurs throughout: the exception is recorded in the Visual Basic
				// Err object and cleared at once. The error is swallowed and execution carries on
				// with whatever value was set before the throw.
				ProjectData.SetProjectError(ex);
				System.Exception e = ex;
				ProjectData.ClearProjectError();
			}

			// The literal "about:blank" passed as a document is returned as that URI rather than
			// treated as a file path.
			if ((newDoc == "about:blank")) {
				try {
					getPreviewDocRet = new Uri("about:blank");
				} catch (System.Exception ex1) {
					ProjectData.SetProjectError(ex1);
					System.Exception e = ex1;
					getPreviewDocRet = null;
					ProjectData.ClearProjectError();
				}

			} else {
				bool bAlreadyShown = false;
				try {
					// With no current URI, the comparison below runs against "about:blank", which
					// a sidecar URI never matches.
					if (CurrentUri is null)
						CurrentUri = new Uri("about:blank");
					bAlreadyShown = (new Uri((newDoc + ".html")).ToString() == CurrentUri.ToString());
				} catch (System.Exception ex2) {
					ProjectData.SetProjectError(ex2);
					System.Exception e = ex2;
					ProjectData.ClearProjectError();
				}

				// From here the sidecar is rebuilt. An old copy is removed first so that the final
				// existence check reflects this call's output, as far as the delete succeeds.
				if (!bAlreadyShown) {
					bool bFileExists = false;
					try {
						// Here bFileExists refers to the sidecar, not to the source document.
						bFileExists = GarlaZo.NetworkSecurity.FileExists((newDoc + ".html"));
						if (bFileExists) {
							try {
								try {
									// Attributes are reset to Normal first, so that a read-only
									// sidecar can still be deleted. A failure here is ignored and
									// the delete is still attempted.
									GarlaZo.NetworkSecurity.FileSetAttributes((newDoc + ".html"), (FileAttributes.Normal));
								} catch (System.Exception ex5) {
									ProjectData.SetProjectError(ex5);
									ProjectData.ClearProjectError();
								}

								try {
									// A failed delete is also ignored. The old sidecar may then
									// survive and be returned at the end if no new one overwrites
									// it.
									Globals.DeleteFileHard((newDoc + ".html"));
								} catch (System.Exception ex6) {
									ProjectData.SetProjectError(ex6);
									ProjectData.ClearProjectError();
								}

								// Reached whether or not the delete worked, so the flag is false
								// on every path out of this block.
								bFileExists = false;
							} catch (System.Exception ex7) {
								ProjectData.SetProjectError(ex7);
								ProjectData.ClearProjectError();
							}

						}

					} catch (System.Exception ex8) {
						ProjectData.SetProjectError(ex8);
						System.Exception e = ex8;
						ProjectData.ClearProjectError();
					}

					// Because bFileExists is false on every path out of the block above, this
					// branch always runs.
					if (!bFileExists) {
						bFileExists = false;
						try {
							// From here bFileExists means the source file exists. When it is false, a
							// "not found" notice is written instead of dispatching on type.
							bFileExists = GarlaZo.NetworkSecurity.FileExists((newDoc));
						} catch (System.Exception ex9) {
							ProjectData.SetProjectError(ex9);
							System.Exception e = ex9;
							ProjectData.ClearProjectError();
						}

						// The source document is missing, so a "could not be found" notice page is
						// written as the sidecar and returned.
						if (!bFileExists) {
							try {
								string txt = "";
								try {
									// The notice names msPreviewDocName, not newDoc. If encoding
									// throws, txt stays empty and the name is left out of the
									// notice.
									txt = Globals.HTMLEncode(msPreviewDocName);
								} catch (System.Exception ex10) {
									ProjectData.SetProjectError(ex10);
									ProjectData.ClearProjectError();
								}

								string result = "<!DOCTYPE HTML PUBLIC \" -// W3C // DTD HTML 4.01//EN\"" + " \"http://www.w3.org/TR/html4/strict.dtd\">" + Constants.vbCrLf + 
								"<html>" + Constants.vbCrLf + "  " + "<head>" + Constants.vbCrLf + "    " + 
								"<meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">" + Constants.vbCrLf + "    " + 
								"<title>Evlavel Software &amp; Services for your Firm</title>" + Constants.vbCrLf + "  " + 
								"</head>" + Constants.vbCrLf + Constants.vbCrLf + "  " + "<body>" + Constants.vbCrLf + "    " + 
								"<div style=\"position absolute; width: 300px; border: solid; border-color: #404080; padding: 10px;\">" + Constants.vbCrLf + 
								"    " + "<table width:100%;table-layout:fixed;>" + Constants.vbCrLf + "      " + "<tr>" + 
								Constants.vbCrLf + "        " + "<td style=\"word-wrap break-word; word-break: break-all;\">" + Constants.vbCrLf + 
								"          " + 
								"<span style=\"font-weight: strong; font-size: 2em;\">Please Note:</span><br><br>File <span style=\"font-weight: strong; font-size: 1.3em; color: #804040;\">" + 
								txt + "</span> cannot be previewed.<br><br>The file could not be found." + Constants.vbCrLf + 
								"        " + "</td>" + Constants.vbCrLf + "      " + "</tr>" + Constants.vbCrLf + "    " + 
								"</table>" + Constants.vbCrLf + "    " + "</div>" + Constants.vbCrLf + "  " + "</body>" + 
								Constants.vbCrLf + "</html>";
								// Written as UTF-8 over any surviving sidecar, and its URI is
								// returned directly, skipping the final check.
								GarlaZo.NetworkSecurity.FileWriteAllText(newDoc + ".html", result, System.Text.Encoding.UTF8);
								getPreviewDocRet = new Uri((newDoc + ".html"));
								goto Cleanup;
							} catch (System.Exception ex11) {
								ProjectData.SetProjectError(ex11);
								System.Exception e = ex11;
								// When writing the notice fails, "about:blank" is returned, or
								// null if even that constructor throws.
								try {
									getPreviewDocRet = new Uri("about:blank");
									ProjectData.ClearProjectError();
									goto Cleanup;
								} catch (System.Exception ex12) {
									ProjectData.SetProjectError(ex12);
									System.Exception e1 = ex12;
									getPreviewDocRet = null;
									ProjectData.ClearProjectError();
									goto Cleanup;
								}
							}
						} else {
							string sExtension = "";
							try {
								// Everything after the last dot, upper-cased, so
								// "C:\Cases\Brief.Pdf" gives "PDF". With no dot, LastIndexOf is -1
								// and the whole path becomes sExtension, which then falls to the
								// unsupported notice.
								sExtension = newDoc.Substring((newDoc.LastIndexOf(".") + 1)).ToUpperInvariant();
							} catch (System.Exception ex13) {
								ProjectData.SetProjectError(ex13);
								System.Exception ex = ex13;
								ProjectData.ClearProjectError();
							}

							// The & operator does not short-circuit, so IsValidPDF is called for
							// every existing file, whatever its extension. The notice is produced
							// only when the extension is "PDF" and the check returns false.
							if (sExtension == "PDF" & !LanneVan.Pose.IsValidPDF(newDoc, string.Empty)) {
								string txt = "";
								try {
									txt = Globals.HTMLEncode(msPreviewDocName);
								} catch (System.Exception ex14) {
									ProjectData.SetProjectError(ex14);
									ProjectData.ClearProjectError();
								}

								string result = "<!DOCTYPE HTML PUBLIC \" -// W3C // DTD HTML 4.01//EN\"" + " \"http://www.w3.org/TR/html4/strict.dtd\">" + Constants.vbCrLf + 
								"<html>" + Constants.vbCrLf + "  " + "<head>" + Constants.vbCrLf + "    " + 
								"<meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">" + Constants.vbCrLf + "    " + 
								"<title>Evlavel Software &amp; Services for your Firm</title>" + Constants.vbCrLf + "  " + 
								"</head>" + Constants.vbCrLf + Constants.vbCrLf + "  " + "<body>" + Constants.vbCrLf + "    " + 
								"<div style=\"position absolute; width: 300px; border: solid; border-color: #404080; padding: 10px;\">" + Constants.vbCrLf + 
								"    " + "<table width:100%;table-layout:fixed;>" + Constants.vbCrLf + "      " + "<tr>" + 
								Constants.vbCrLf + "        " + "<td style=\"word-wrap break-word; word-break: break-all;\">" + Constants.vbCrLf + 
								"          " + 
								"<span style=\"font-weight: strong; font-size: 2em;\">Please Note:</span><br><br>File <span style=\"font-weight: strong; font-size: 1.3em; color: #804040;\">" + 
								txt + "</span> cannot be previewed.<br><br>The file appears to be corrupted." + Constants.vbCrLf + 
								"        " + "</td>" + Constants.vbCrLf + "      " + "</tr>" + Constants.vbCrLf + "    " + 
								"</table>" + Constants.vbCrLf + "    " + "</div>" + Constants.vbCrLf + "  " + "</body>" + 
								Constants.vbCrLf + "</html>";
								GarlaZo.NetworkSecurity.FileWriteAllText(newDoc + ".html", result, System.Text.Encoding.UTF8);
								// Reassigning the CurrentUri parameter changes only this local
								// copy. The caller's value is unaffected, and the same URI is
								// returned.
								CurrentUri = new Uri((newDoc + ".html"));
								getPreviewDocRet = CurrentUri;
								goto Cleanup;
							}

							// A PDF is diverted to the converter path ("PDFNOADOBE") when the
							// configured previewer cannot be used. For "Evlavel" that happens
							// every time. "Moon" and "DevExpress" are diverted only when
							// Ghostscript and their own viewer are both unavailable.
							if (sExtension == "PDF" & (AdobePreviewer == "Adobe" & !RegCode.IsAcrobatActive())) {
								sExtension = "PDFNOADOBE";
							} else if (sExtension == "PDF" & (AdobePreviewer == "Evlavel")) {
								sExtension = "PDFNOADOBE";
							} else if (sExtension == "PDF" & (AdobePreviewer == "Moon" & (!RegCode.IsGhostscriptActive() & !Globals.HasMoonPDF))) {
								sExtension = "PDFNOADOBE";
							} else if (sExtension == "PDF" & (AdobePreviewer == "DevExpress" & (!RegCode.IsGhostscriptActive() & !Globals.HasDevExpressViewer))) {
								sExtension = "PDFNOADOBE";
							} else if (sExtension == "PDF" & (AdobePreviewer == "GhostScript" & !RegCode.IsGhostscriptActive())) {
								sExtension = "PDFNOADOBE";
							}

							// Each case either jumps to Cleanup with a result or writes newDoc +
							// ".html" and breaks. After a break, the existence check after the
							// switch decides what is returned.
							switch (sExtension) {
								case "PDF":
							{
										mbIsPDF = true;
										if (AdobePreviewer == "Adobe") {
											// Since sExtension is "PDF", the path ends in a dot
											// plus "pdf" in some casing, so the search succeeds
											// and only the ending is normalised. For example,
											// "C:\a\Brief.PDF" becomes "C:\a\Brief.pdf".
											newDoc = newDoc.Substring(0, newDoc.LastIndexOf(".pdf", StringComparison.CurrentCultureIgnoreCase)) + ".pdf";
											try {
												if (SearchText is object) {
													if (SearchText.Count > 0) {
														// Builds one quoted phrase from all search terms.
														// Quotes and asterisks are removed, and terms left
														// empty are skipped. For example, {"smith*",
														// "\"lease\""} gives "\"smith lease\"", appended as
														// "#search=\"smith lease\"".
														string searchTerm = "\"";
														foreach (var strSearchText in SearchText) {
															string strSearch = strSearchText;
															strSearch = strSearch.Replace("\"", "").Replace("*", "");
															if (!string.IsNullOrEmpty(strSearch)) {
																if (searchTerm != "\"")
																	searchTerm = searchTerm + " ";
																searchTerm = searchTerm + strSearch.Replace("\"", "");
															}
														}

														// When every term was empty after stripping,
														// searchTerm is still a lone quote, and the plain
														// document URI below is used instead.
														if (searchTerm != "\"") {
															searchTerm = searchTerm + "\"";

															getPreviewDocRet = new Uri((newDoc + ("#search=" + searchTerm)));
															goto Cleanup;
														}
													}
												}
												getPreviewDocRet = new Uri(newDoc);
												goto Cleanup;
											} catch (System.Exception ex15) {
												ProjectData.SetProjectError(ex15);
												System.Exception e1 = ex15;
												ProjectData.ClearProjectError();
											}

											// Reached only when building the PDF URI threw. Falls
											// back to "about:blank", or to null.
											try {
												getPreviewDocRet = new Uri("about:blank");
											} catch (System.Exception ex16) {
												ProjectData.SetProjectError(ex16);
												System.Exception e2 = ex16;
												getPreviewDocRet = null;
												ProjectData.ClearProjectError();
											}

											goto Cleanup;
										}
										// Non-"Adobe" PDFs are rendered to PNG page images when
										// IsGhostscriptActive is true, and opened directly by URI
										// otherwise.
										string gsPath = "";
										if (RegCode.IsGhostscriptActive()) {
											gsPath = RegCode.GhostScriptPath();
											if (!string.IsNullOrEmpty(gsPath)) {
												BusyOrNot.SetBusy();
												// Asks PDFRendering for pages 1 to 11 at resolution
												// 150, with ColourDepth 3.
												PDFRendering ghostScriptRender = new PDFRendering();
												ghostScriptRender.PDFFile = newDoc;
												// A GUID with its dashes removed, 32 hex characters,
												// prefixes every image from this render so that
												// separate renders don't collide.
												string fileId = System.Guid.NewGuid().ToString().Replace("-", "");
												ghostScriptRender.FirstPage = 1;
												ghostScriptRender.LastPage = 11;
												ghostScriptRender.Resolution = 150;
												ghostScriptRender.ColourDepth = 3;
												// The returned string is treated as a path. An empty
												// result, or one equal to newDoc, sends the PDF
												// itself to the viewer.
												gsPath = ghostScriptRender.RenderImages(fileId);
												// The counter starts at 10000 and is incremented
												// before each test. Strings.Right(i, 4) then gives
												// zero-padded page numbers "0001", "0002" and so on,
												// matching image names like "<fileId>_0001.png".
												int i = 10000;
                                                if (!string.IsNullOrEmpty(gsPath))
                                                {
                                                    if (gsPath == newDoc)
                                                    {
                                                        getPreviewDocRet = new Uri(newDoc);
                                                        goto Cleanup;
                                                    }

                                                    sPreviewHtml = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01//EN\" \"http://www.w3.org/TR/html4/strict.dtd\">";
                                                    sPreviewHtml += "\r\n<html>";
                                                    sPreviewHtml += "\r\n  <head>";
                                                    sPreviewHtml += "\r\n    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">";
                                                    sPreviewHtml += "\r\n    <title>Evlavel Software &amp; Services for your Firm</title>";
                                                    sPreviewHtml += "\r\n  </head>";
                                                    sPreviewHtml += "\r\n";
                                                    sPreviewHtml += "\r\n  <body>";
                                                    try
                                                    {
                                                        // Keeps only the folder part, with its trailing
                                                        // backslash. For example, "C:\T\x_0001.png" becomes
                                                        // "C:\T\". The page names are then rebuilt from
                                                        // fileId.
                                                        gsPath = gsPath.Substring(0, gsPath.LastIndexOf(@"\") + 1);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // If the folder cannot be derived, the PDF itself is
                                                        // returned instead of the image page.
                                                        getPreviewDocRet = new Uri(newDoc);
                                                        goto Cleanup;
                                                    }

                                                    while (true)
                                                    {
                                                        i += 1;
                                                        try
                                                        {
                                                            // Adds one image div per page until a numbered PNG
                                                            // is missing. Once pages 0001 to 0010 are all found,
                                                            // i reaches 10011 and the warning image is appended
                                                            // in place of further pages.
                                                            if (i < 10011)
                                                            {
                                                                if (GarlaZo.NetworkSecurity.FileExists(gsPath + fileId + "_" + Strings.Right(i.ToString(), 4) + ".png"))
                                                                    sPreviewHtml += "\r\n    <div style=\"position: relative; left: 0px; width: 100%; margin: 0px; overflow-y: visible;\"><img id=\"timg\" src=\"" + new Uri(gsPath + fileId + "_" + Strings.Right(i.ToString(), 4) + ".png").AbsoluteUri.ToString() + "\" alt=\"Page\"></div>";
                                                                else
                                                                    break;
                                                            }
                                                            else
                                                            {
                                                                // The "HTMLWarningPreview" resource is saved as a
                                                                // PNG next to the page images, with fileId in its
                                                                // name, so the HTML can reference it by file URI.
                                                                var image = ResCode.GetImage("HTMLWarningPreview", "en-IE");
                                                                image.Save(gsPath + "HTMLWarningPreview" + fileId + ".png", System.Drawing.Imaging.ImageFormat.Png);
                                                                sPreviewHtml += "\r\n    <div style=\"position: relative; left: 0px; width: 100%; margin: 0px; overflow-y: visible;\"><img id=\"timg\" src=\"" + new Uri(gsPath + "HTMLWarningPreview" + fileId + ".png").AbsoluteUri.ToString() + "\" alt=\"Page\" style=\"width: 100%; height: auto;\"></div>";
                                                                break;
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // Any exception while probing or adding an image
                                                            // ends the loop and keeps the pages gathered so far.
                                                            break;
                                                        }
                                                    }

													sPreviewHtml += "\r\n    </div>";
													sPreviewHtml += "\r\n  </body>";
													sPreviewHtml += "\r\n</html>";
													// After this, the switch breaks, and the final check
													// returns the sidecar if both it and newDoc exist.
													GarlaZo.NetworkSecurity.FileWriteAllText((newDoc + ".html"), sPreviewHtml, System.Text.Encoding.UTF8);
												} else {
													getPreviewDocRet = new Uri(newDoc);
													goto Cleanup;
												}
											}
										} else {
											// When IsGhostscriptActive is false, the PDF itself is
											// returned by URI. If that throws, "about:blank" is
											// returned, or null.
											try {
												getPreviewDocRet = new Uri(newDoc);
												goto Cleanup;
											} catch (System.Exception ex17) {
												ProjectData.SetProjectError(ex17);
												System.Exception ex = ex17;
												ProjectData.ClearProjectError();
											}

											try {
												getPreviewDocRet = new Uri("about:blank");
											} catch (System.Exception ex18) {
												ProjectData.SetProjectError(ex18);
												System.Exception ex = ex18;
												getPreviewDocRet = null;
												ProjectData.ClearProjectError();
											}

											goto Cleanup;
										}

										// Reached when IsGhostscriptActive is true but
										// GhostScriptPath is empty, or after the page sidecar is
										// written. In both cases the final existence check decides
										// the result.
										break;
									}

								case "TIF":
								case "TIFF":
							{
										// TIFF pages are rendered by TiffReader into a new
										// GUID-named folder beside the document. An HTML page then
										// lists them as images.
										BusyOrNot.SetBusy();
										TiffReader.TiffReader reader = new TiffReader.TiffReader();
										string renderTo = System.Guid.NewGuid().ToString().Replace("-", "");
										reader.FileName = (newDoc);
										int i = 0;
										string renderFolder = null;
										try {
											// For "C:\Scans\f.tif" this gives "C:\Scans\" followed
											// by the GUID. A failure to create the folder is
											// ignored, and rendering is still attempted.
											renderFolder = newDoc.Substring(0, (newDoc.LastIndexOf(@"\") + 1)) + renderTo;
											try {
												System.IO.Directory.CreateDirectory(renderFolder);
											} catch (System.Exception ex20) {
												ProjectData.SetProjectError(ex20);
												System.Exception ex = ex20;
												ProjectData.ClearProjectError();
											}
										} catch (System.Exception ex21) {
											ProjectData.SetProjectError(ex21);
											System.Exception ex = ex21;
											// If building the folder path throws, a folder from
											// Globals.CreateATempFolder(false) is used instead.
											renderFolder = Globals.CreateATempFolder(false);
											ProjectData.ClearProjectError();
										}

										reader.RenderTo = renderFolder;
										try {
											// A render failure returns "about:blank" at once,
											// without writing a sidecar.
											reader.Render();
										} catch (System.Exception ex42) {
											ProjectData.SetProjectError(ex42);
											getPreviewDocRet = new Uri("about:blank");
											ProjectData.ClearProjectError();
											goto Cleanup;
										}
										sPreviewHtml = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01//EN\" \"http://www.w3.org/TR/html4/strict.dtd\">";
										sPreviewHtml += "\r\n<html>";
										sPreviewHtml += "\r\n  <head>";
										sPreviewHtml += "\r\n    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">";
										sPreviewHtml += "\r\n    <title>Evlavel Software &amp; Services for your Firm</title>";
										sPreviewHtml += "\r\n  </head>";
										sPreviewHtml += "\r\n";
										sPreviewHtml += "\r\n  <body>";
										// Page images are expected as Page001.png, Page002.png and
										// so on. A 3-page TIFF gives lay = 1003, and i runs from
										// 1001 to 1003, with Strings.Right(i, 3) giving "001" to
										// "003".
										int lay = 1000 + reader.NumberOfPages;
										for (i = 1001; i <= lay; i++)
											sPreviewHtml += "\r\n    <div style=\"position: relative; left: 0px; width: 100%; margin: 0px; overflow-y: visible;\"><img id=\"timg\" src=\"" + new Uri(renderFolder + @"\Page" + Strings.Right(i.ToString(), 3) + ".png").AbsoluteUri.ToString() + "\" alt=\"Page\" style=\"width: 100%; height: auto;\"></div>";
										reader = null;
										sPreviewHtml += "\r\n    </div>";
										sPreviewHtml += "\r\n  </body>";
										sPreviewHtml += "\r\n</html>";
										GarlaZo.NetworkSecurity.FileWriteAllText((newDoc + ".html"), sPreviewHtml, System.Text.Encoding.UTF8);
										break;
									}

								case "HTM":
								case "HTML":
							{
										// HTML documents are shown as they are, not copied to a
										// sidecar. GetFileHits is called on the document path
										// before its URI is returned.
										GetFileHits(newDoc);
										try {
											getPreviewDocRet = new Uri(newDoc);
											goto Cleanup;
										} catch (System.Exception ex22) {
											ProjectData.SetProjectError(ex22);
											System.Exception ex = ex22;
											ProjectData.ClearProjectError();
										}

										try {
											getPreviewDocRet = new Uri("about:blank");
										} catch (System.Exception ex23) {
											ProjectData.SetProjectError(ex23);
											System.Exception ex = ex23;
											getPreviewDocRet = null;
											ProjectData.ClearProjectError();
										}

										goto Cleanup;
									}

								case "MSG":
								case "OFT":
							{
										try {
											// Outlook message and template files are converted by
											// MsgReader, with headers included, and its HTMLBody
											// is written as the sidecar.
											MsgReader.MsgReader reader = new MsgReader.MsgReader();
											reader.IncludeHeader = true;
											reader.NoLDAP(true);
											// TempGuid is PreviewTempSubfolder plus the last
											// segment of msTempFolder. For example, msTempFolder
											// "C:\Temp\abc" gives PreviewTempSubfolder + "\abc".
											// An empty msTempFolder, or one with no backslash,
											// uses PreviewTempSubfolder alone.
											if (msTempFolder != "") {
												if (msTempFolder.LastIndexOf(@"\") > -1) {
													reader.TempGuid = PreviewTempSubfolder + @"\" + msTempFolder.Substring((msTempFolder.LastIndexOf(@"\") + 1));
												} else {
													reader.TempGuid = PreviewTempSubfolder;
												}
											} else {
												reader.TempGuid = PreviewTempSubfolder;
											}

											reader.LoadFile(newDoc);
											GarlaZo.NetworkSecurity.FileWriteAllText((newDoc + ".html"), reader.HTMLBody, System.Text.Encoding.UTF8);
											// GetFileHits is given the sidecar, not the message
											// file. The case then breaks so that the final check
											// returns the sidecar.
											GetFileHits(newDoc + ".html");
										} catch (System.Exception ex24) {
											// Any failure loading or writing the message returns
											// "about:blank", or null, skipping the final check.
											ProjectData.SetProjectError(ex24);
											System.Exception ex = ex24;
											try {
												getPreviewDocRet = new Uri("about:blank");
												ProjectData.ClearProjectError();
												goto Cleanup;
											} catch (System.Exception ex25) {
												ProjectData.SetProjectError(ex25);
												System.Exception ex1 = ex25;
												getPreviewDocRet = null;
												ProjectData.ClearProjectError();
												goto Cleanup;
											}
										}

										break;
									}

								case "OLF":
							{
										// The document is read as a template through OyezHandler,
										// and its fields are turned into text. That text is
										// converted to the HTML sidecar by KHDTSearch.Converter.
										bool mkill = false;
										try {
											mkill = GarlaZo.NetworkSecurity.FileExists(newDoc);
										} catch (System.Exception ex26) {
											ProjectData.SetProjectError(ex26);
											System.Exception ex = ex26;
											ProjectData.ClearProjectError();
										}

										if (mkill) {
											KHDTSearch.Converter cnv = null;
											try {
											// Each field becomes one line, such as "Page: 2\t,
											// Field: Name\t, Value: Smith", with lines separated
											// by CRLF.
											List<OyezHandler.OyezField> oFields = OyezHandler.OyezField.GetOyezFieldsFromTemplate(newDoc);
											string txt = "";
											foreach (OyezHandler.OyezField f in oFields) {
												if (!string.IsNullOrEmpty(txt))
													txt += "\r\n";
												txt = txt + "Page: " + f.OyezPageNumber;
												txt += "\t";
												txt = txt + ", Field: " + f.OyezFieldName;
												txt += "\t";
												txt = txt + ", Value: " + f.OyezFieldValue;
											}

											// The text is written to newDoc + ".txt", a second
											// sidecar, which the converter then reads.
											GarlaZo.NetworkSecurity.FileWriteAllText((newDoc + ".txt"), txt);
											cnv = new KHDTSearch.Converter();
											{
												var withBlock = cnv;
												withBlock.LogProcess = Globals.DebugLogging;
												withBlock.BeforeHit = @"<a HREF=#Hit%%PrevHit%%>&lt;&lt;</a><a NAME=Hit%%ThisHit%%><Font Color=red><b>";
												withBlock.AfterHit = @"</b></Font></a><a HREF=#Hit%%NextHit%%>&gt;&gt;</a>";
												withBlock.InputFile = newDoc + ".txt";
												withBlock.InputFields = "";
												withBlock.Hits = "";
												withBlock.AlphabetLocation = "";
												withBlock.OutputToString = false;
												withBlock.OutputFile = newDoc + ".html";
												withBlock.OutputFormat = KHDTSearch.Converter.OutputFormatEnum.Format_HTML_KH;
												// The converter run is bounded by TimeoutSeconds 10
												// and MaxSize 500000.
												withBlock.TimeoutSeconds = 10;
												withBlock.MaxSize = 500000;
												withBlock.Execute();
												// When the converter reports errors, an error text
												// with no "13 " in it produces a "too large" notice
												// in the sidecar. An error text containing "13 "
												// returns "about:blank" instead.
												if (withBlock.ErrorCount > 0) {
													string strErr = withBlock.Errors;
													if (strErr.IndexOf("13 ") < 0) {
														sPreviewHtml = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01//EN\" \"http://www.w3.org/TR/html4/strict.dtd\">";
														sPreviewHtml += "\r\n<html>";
														sPreviewHtml += "\r\n  <head>";
														sPreviewHtml += "\r\n    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">";
														sPreviewHtml += "\r\n    <title>Evlavel Software &amp; Services for your Firm</title>";
														sPreviewHtml += "\r\n  </head>";
														sPreviewHtml += "\r\n";
														sPreviewHtml += "\r\n  <body>";
														sPreviewHtml += "\r\n    <div style=\"position: absolute; width: 300px; left: 50%; margin-left: -150px; height: 200px; top: 50%; margin-top: -100px; border: solid; border-color: #404080; padding: 10px;\">";
														sPreviewHtml += "\r\n       <span style=\"font-weight: strong; font-size: 2em; word-wrap: break-word\">Please Note:</span><br><br>This file cannot be previewed. It is too large.";
														sPreviewHtml += "\r\n    </div>";
														sPreviewHtml += "\r\n  </body>";
														sPreviewHtml += "\r\n</html>";
														GarlaZo.NetworkSecurity.FileWriteAllText((newDoc + ".html"), sPreviewHtml, System.Text.Encoding.UTF8);
													} else {
														try {
															withBlock.Dispose();
														} catch (System.Exception ex27) {
															ProjectData.SetProjectError(ex27);
															ProjectData.ClearProjectError();
														}

														cnv = null;
														getPreviewDocRet = new Uri("about:blank");
														goto Cleanup;
													}
												}
												// The converter is disposed on the success path as
												// well as the error path, and cnv is cleared so the
												// outer catch does not dispose it a second time.
												try {
													withBlock.Dispose();
												} catch (System.Exception ex28) {
													ProjectData.SetProjectError(ex28);
													ProjectData.ClearProjectError();
												}

												cnv = null;
												GetFileHits(newDoc + ".html");
											}
											} catch (System.Exception ex43) {
												// Any failure in the template path disposes the
												// converter if it still exists and returns
												// "about:blank".
												ProjectData.SetProjectError(ex43);
												try {
													if (cnv != null)
														cnv.Dispose();
												} catch (System.Exception ex44) {
													ProjectData.SetProjectError(ex44);
												}
												cnv = null;
												getPreviewDocRet = new Uri("about:blank");
												ProjectData.ClearProjectError();
												goto Cleanup;
											}
										} else {
											// The template file no longer exists, so "about:blank"
											// is returned.
											try {
												getPreviewDocRet = new Uri("about:blank");
											} catch (System.Exception ex29) {
												ProjectData.SetProjectError(ex29);
												System.Exception ex = ex29;
												getPreviewDocRet = null;
												ProjectData.ClearProjectError();
											}

											goto Cleanup;
										}
										break;
									}

								case "DOC":
								case "DOCX":
								case "RTF":
								case "PPT":
								case "PPTX":
								case "XLS":
								case "XLSX":
								case "INI":
								case "TXT":
								case "LOG":
								case "PDFNOADOBE":
								case "EML":
							{
										// "PDFNOADOBE" shares the converter path and is switched
										// back to "PDF" here. After this, sExtension is used only
										// for the EML check below.
										if (sExtension == "PDFNOADOBE")
											sExtension = "PDF";
										try {
											bool mkill = false;
											try {
												mkill = GarlaZo.NetworkSecurity.FileExists(newDoc);
											} catch (System.Exception ex30) {
												ProjectData.SetProjectError(ex30);
												System.Exception ex = ex30;
												ProjectData.ClearProjectError();
											}

											if (mkill) {
												// Converts the document directly to newDoc +
												// ".html", with the same hit markers and limits as
												// the template case.
												var cnv = new KHDTSearch.Converter();
												{
													var withBlock = cnv;
													withBlock.LogProcess = Globals.DebugLogging;
													withBlock.BeforeHit = "<a HREF=#Hit%%PrevHit%%>&lt;&lt;</a><a NAME=Hit%%ThisHit%%><Font Color=red><b>";
													withBlock.AfterHit = "</b></Font></a><a HREF=#Hit%%NextHit%%>&gt;&gt;</a>";
													withBlock.InputFile = newDoc;
													withBlock.InputFields = "";
													withBlock.Hits = "";
													withBlock.AlphabetLocation = "";
													withBlock.OutputToString = false;
													withBlock.OutputFile = newDoc + ".html";
													withBlock.OutputFormat = KHDTSearch.Converter.OutputFormatEnum.Format_HTML_KH;
													withBlock.TimeoutSeconds = 10;
													withBlock.MaxSize = 500000;
													withBlock.Execute();
													// Error text is classified by substring. With
													// neither "13 " nor "17 ", a "may be too large"
													// notice is written. Text starting with "17 " gets
													// an "encrypted" notice. Any other text, for example
													// "5 x, 13 y", returns "about:blank".
													if (withBlock.ErrorCount > 0) {
														string strErr = withBlock.Errors;
														if (strErr.IndexOf("13 ") < 0 & strErr.IndexOf("17 ") < 0) {
															sPreviewHtml = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01//EN\" \"http://www.w3.org/TR/html4/strict.dtd\">";
															sPreviewHtml += "\r\n<html>";
															sPreviewHtml += "\r\n  <head>";
															sPreviewHtml += "\r\n    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">";
															sPreviewHtml += "\r\n    <title>Evlavel Software &amp; Services for your Firm</title>";
															sPreviewHtml += "\r\n  </head>";
															sPreviewHtml += "\r\n";
															sPreviewHtml += "\r\n  <body>";
															sPreviewHtml += "\r\n    <div style=\"position: absolute; width: 300px; left: 50%; margin-left: -150px; height: 200px; top: 50%; margin-top: -100px; border: solid; border-color: #404080; padding: 10px;\">";
															sPreviewHtml += "\r\n       <span style=\"font-weight: strong; font-size: 2em; word-wrap: break-word\">Please Note:</span><br><br>This file cannot be previewed. It may be too large.";
															sPreviewHtml += "\r\n    </div>";
															sPreviewHtml += "\r\n  </body>";
															sPreviewHtml += "\r\n</html>";
															GarlaZo.NetworkSecurity.FileWriteAllText((newDoc + ".html"), sPreviewHtml, System.Text.Encoding.UTF8);
														} else if (strErr.IndexOf("17 ") == 0) {
															sPreviewHtml = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01//EN\" \"http://www.w3.org/TR/html4/strict.dtd\">";
															sPreviewHtml += "\r\n<html>";
															sPreviewHtml += "\r\n  <head>";
															sPreviewHtml += "\r\n    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">";
															sPreviewHtml += "\r\n    <title>Evlavel Software &amp; Services for your Firm</title>";
															sPreviewHtml += "\r\n  </head>";
															sPreviewHtml += "\r\n";
															sPreviewHtml += "\r\n  <body>";
															sPreviewHtml += "\r\n    <div style=\"position: absolute; width: 300px; left: 50%; margin-left: -150px; height: 200px; top: 50%; margin-top: -100px; border: solid; border-color: #404080; padding: 10px;\">";
															sPreviewHtml += "\r\n       <span style=\"font-weight: strong; font-size: 2em; word-wrap: break-word\">Please Note:</span><br><br>This file cannot be previewed. It is encrypted.";
															sPreviewHtml += "\r\n    </div>";
															sPreviewHtml += "\r\n  </body>";
															sPreviewHtml += "\r\n</html>";
															GarlaZo.NetworkSecurity.FileWriteAllText((newDoc + ".html"), sPreviewHtml, System.Text.Encoding.UTF8);
														} else {
															try {
																withBlock.Dispose();
															} catch (System.Exception ex31) {
																ProjectData.SetProjectError(ex31);
																ProjectData.ClearProjectError();
															}

															cnv = null;
															getPreviewDocRet = new Uri("about:blank");
															goto Cleanup;
														}
													}
													try {
														withBlock.Dispose();
													} catch (System.Exception ex32) {
														ProjectData.SetProjectError(ex32);
														ProjectData.ClearProjectError();
													}

													cnv = null;
													// For EML output, the block running from the 8pt
													// Courier New paragraph up to the Fields marker
													// comment is removed from the sidecar. If either
													// marker is missing, the file is left as it is.
													if (sExtension == "EML") {
														string cont = System.IO.File.ReadAllText(newDoc + ".html");
														int cont1 = cont.IndexOf(@"<P><span style=""font-size: 8pt; font-family: Courier New; "">", 0, System.StringComparison.CurrentCultureIgnoreCase);
                                                        if (cont1 > -1)
                                                        {
                                                            int cont2 = cont.IndexOf("</span><P>\n<!-- [[ Fields-->", cont1, System.StringComparison.CurrentCultureIgnoreCase);
                                                            // "</span>" is 7 characters long, so cont2 + 7 keeps
                                                            // the text from the "<P>" that precedes the Fields
                                                            // marker onward.
                                                            if (cont2 > -1)
                                                                System.IO.File.WriteAllText(newDoc + ".html", cont.Substring(0, cont1) + cont.Substring(cont2 + 7));
                                                        }
                                                    }
													// GetFileHits runs on the finished sidecar after any
													// EML trimming.
													GetFileHits(newDoc + ".html");
												}
											} else {
												if (string.IsNullOrEmpty(newDoc))
													newDoc = "(no name specified)";
												try {
													getPreviewDocRet = new Uri("about:blank");
													goto Cleanup;
												} catch (System.Exception ex33) {
													ProjectData.SetProjectError(ex33);
													System.Exception ex = ex33;
													getPreviewDocRet = null;
													ProjectData.ClearProjectError();
													goto Cleanup;
												}
											}
										} catch (System.Exception ex34) {
											// An exception anywhere in this case returns
											// "about:blank", or null, without reaching the final
											// check.
											ProjectData.SetProjectError(ex34);
											System.Exception ex = ex34;
											try {
												getPreviewDocRet = new Uri("about:blank");
												ProjectData.ClearProjectError();
												goto Cleanup;
											} catch (System.Exception ex35) {
												ProjectData.SetProjectError(ex35);
												System.Exception ex1 = ex35;
												getPreviewDocRet = null;
												ProjectData.ClearProjectError();
												goto Cleanup;
											}
										}

										break;
									}

								// Image files get a sidecar holding one full-width img element
								// that points at the file's own URI. Nothing is converted.
								case "JPG":
								case "JPEG":
								case "GIF":
								case "BMP":
								case "PNG":
								case "G3N":
							{
										try {
											sPreviewHtml = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01//EN\" \"http://www.w3.org/TR/html4/strict.dtd\">";
											sPreviewHtml += "\r\n<html>";
											sPreviewHtml += "\r\n  <head>";
											sPreviewHtml += "\r\n    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">";
											sPreviewHtml += "\r\n    <title>Evlavel Software &amp; Services for your Firm</title>";
											sPreviewHtml += "\r\n  </head>";
											sPreviewHtml += "\r\n";
											sPreviewHtml += "\r\n  <body>";
											sPreviewHtml += "\r\n    <div style=\"position: relative; left: 0px; width: 100%; margin: 0px; overflow-y: visible;\"><img id=\"timg\" src=\"" + new Uri(newDoc).AbsoluteUri.ToString() + "\" alt=\"Page\" style=\"width: 100%; height: auto;\"></div>";
											sPreviewHtml += "\r\n    </div>";
											sPreviewHtml += "\r\n  </body>";
											sPreviewHtml += "\r\n</html>";
											GarlaZo.NetworkSecurity.FileWriteAllText((newDoc + ".html"), sPreviewHtml, System.Text.Encoding.UTF8);
										} catch (System.Exception ex36) {
											ProjectData.SetProjectError(ex36);
											System.Exception ex = ex36;
											try {
												getPreviewDocRet = new Uri("about:blank");
												ProjectData.ClearProjectError();
												goto Cleanup;
											} catch (System.Exception ex37) {
												ProjectData.SetProjectError(ex37);
												System.Exception ex1 = ex37;
												getPreviewDocRet = null;
												ProjectData.ClearProjectError();
												goto Cleanup;
											}
										}

										break;
									}

								case "XPS":
							{
										// XPS documents are returned by their own path, so no
										// sidecar is written.
										getPreviewDocRet = new Uri(newDoc);
										goto Cleanup;
									}

								default:
							{
										// Any other extension gets a notice naming the file's
										// absolute URI and its extension. For example,
										// "C:\a\notes.xyz" reports "XYZ" files as not supported.
										try {
											sPreviewHtml = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01//EN\" \"http://www.w3.org/TR/html4/strict.dtd\">";
											sPreviewHtml += "\r\n<html>";
											sPreviewHtml += "\r\n  <head>";
											sPreviewHtml += "\r\n    <meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">";
											sPreviewHtml += "\r\n    <title>Evlavel Software &amp; Services for your Firm</title>";
											sPreviewHtml += "\r\n  </head>";
											sPreviewHtml += "\r\n";
											sPreviewHtml += "\r\n  <body>";
											sPreviewHtml += "\r\n    <div style=\"position: absolute; width: 300px; left: 50%; margin-left: -150px; height: 200px; top: 50%; margin-top: -100px; border: solid; border-color: #404080; padding: 10px;\">";
											sPreviewHtml += "\r\n<span style=\"font-weight: strong; font-size: 2em; word-wrap: break-word\">Please Note:</span><br><br>File: " + new Uri(newDoc).AbsoluteUri.ToString() + " cannot be previewed.<br><br>\"" + sExtension + "\" files are not supported by the Previewer.";
											sPreviewHtml += "\r\n    </div>";
											sPreviewHtml += "\r\n  </body>";
											sPreviewHtml += "\r\n</html>";
											GarlaZo.NetworkSecurity.FileWriteAllText((newDoc + ".html"), sPreviewHtml, System.Text.Encoding.UTF8);
										} catch (System.Exception ex38) {
											ProjectData.SetProjectError(ex38);
											System.Exception ex = ex38;
											try {
												getPreviewDocRet = new Uri("about:blank");
												ProjectData.ClearProjectError();
												goto Cleanup;
											} catch (System.Exception ex39) {
												ProjectData.SetProjectError(ex39);
												System.Exception ex1 = ex39;
												getPreviewDocRet = null;
												ProjectData.ClearProjectError();
												goto Cleanup;
											}
										}

										break;
									}
							}
						}
					}

					// The sidecar is returned only when both newDoc and newDoc + ".html" exist.
					// Otherwise the result is "about:blank". The check uses System.IO.File.Exists
					// directly, not the GarlaZo.NetworkSecurity wrapper used elsewhere.
					try {
						if (System.IO.File.Exists(newDoc))
						if (System.IO.File.Exists(newDoc + ".html")) {
							getPreviewDocRet = new Uri(newDoc + ".html");
							goto Cleanup;
						}
						getPreviewDocRet = new Uri("about:blank");
					} catch (System.Exception ex40) {
						ProjectData.SetProjectError(ex40);
						System.Exception ex = ex40;
						try {
							getPreviewDocRet = new Uri("about:blank");
							ProjectData.ClearProjectError();
							goto Cleanup;
						} catch (System.Exception ex41) {
							ProjectData.SetProjectError(ex41);
							System.Exception ex1 = ex41;
							getPreviewDocRet = null;
							ProjectData.ClearProjectError();
							goto Cleanup;
						}
					}
				} else {
					// The sidecar is already on screen, so CurrentUri is returned unchanged and no
					// file work is done.
					getPreviewDocRet = CurrentUri;
				}
			}

			// The single exit point for every goto. It returns the value assigned by the path
			// taken.
			Cleanup:
			return getPreviewDocRet;
		}
	}
}
