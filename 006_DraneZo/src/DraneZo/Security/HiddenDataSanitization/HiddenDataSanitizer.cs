using DraneZo.Annotations;
using DraneZo.Devices;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DraneZo.Security.HiddenDataSanitization
{
	/// <summary>
	/// Provides methods for sanitizing hidden data within a PDF document.
	/// The hidden data sanitizer removes content such as hidden text, JavaScript, attachments,
	/// metadata, and other potentially sensitive data that may exist
	/// beyond visible content.
	/// </summary>
	public sealed class HiddenDataSanitizer
	{
		/// <summary>
		/// Read on every Sanitize call; the same options object is shared with the caller, so later
		/// changes to it affect later runs.
		/// </summary>
		private readonly HiddenDataSanitizationOptions options;

		/// <summary>
		/// Initializes a new instance of the <see cref="HiddenDataSanitizer"/> class.
		/// </summary>
		/// <param name="options">
		/// The <see cref="HiddenDataSanitizationOptions"/> instance that defines
		/// which categories of hidden data should be removed.
		/// </param>
		public HiddenDataSanitizer(HiddenDataSanitizationOptions options)
		{
			this.options = options;
		}

		/// <summary>
		/// Sanitizes the specified <see cref="Document"/> using a rasterization strategy.
		/// </summary>
		/// <remarks>
		///	All embedded fonts, vector paths, and any hidden text layers are rasterized to images,
		///	ensuring that no extractable text remains in the resulting PDF.
		///	The document is then sanitized with all other options enabled.
		/// </remarks>
		/// <param name="document">
		/// The PDF <see cref="Document"/> to sanitize. All pages are rasterized to images
		/// at the specified resolution.
		/// </param>
		/// <param name="dpi">
		/// The resolution in dots per inch (DPI) used for rasterizing the pages.
		/// Higher values produce better quality images but increase file size.
		/// Defaults to 150 DPI.
		/// </param>
		public static void SanitizeAllToImages(Document document, int dpi = 150)
		{
			// Rasterizing first means the later cleanup also removes whatever the image pass left
			// at document level, such as metadata, attachments and scripts.
			RasterizeWithoutOptimization(document, dpi);

			var options = HiddenDataSanitizationOptions.All();
			// All() already leaves this false; it is set again so the pages are not rasterized a
			// second time by Sanitize.
			options.ConvertPagesToImages = false;
			var sanitizer = new HiddenDataSanitizer(options);
			sanitizer.Sanitize(document);
		}

    /// <summary>
    /// Sanitizes the specified PDF <see cref="Document"/> by removing hidden and potentially
    /// sensitive data such as annotations, metadata, embedded scripts, attachments, and invisible text,
    /// according to the configured <see cref="HiddenDataSanitizationOptions"/>.
    /// </summary>
    /// <remarks>
    /// This method performs a sequence of targeted cleanup and optional rasterization operations,
    /// including removal of embedded files, metadata, and interactive elements, as well as optional
    /// text-to-image conversion to irreversibly eliminate hidden content.
    /// <para>
    /// Afterwards, unused objects and unused streams are removed from the document.
    /// </para>
    /// <para>
    /// If image compression options are specified in <see cref="HiddenDataSanitizationOptions"/>,
    /// they will be applied to existing image streams when rasterization is not used.
    /// </para>
    /// </remarks>
    /// <param name="document">
    /// The PDF <see cref="Document"/> to sanitize.
    /// This instance is modified in place.
    /// </param>
    public void Sanitize(Document document)
		{
			// The steps run in a fixed order: annotations are removed before forms are flattened,
			// and rasterizing comes last, so it captures the page as it looks after every other
			// removal.
			if (options.RemoveMetadata)
			{
				RemoveMetadata(document);
			}

			if (options.RemoveAttachments)
			{
				RemoveAttachments(document);
			}

			if (options.RemoveAnnotations)
			{
				RemoveAnnotations(document);
			}

			if (options.FlattenLayers)
			{
				FlattenLayers(document);
			}

			if (options.FlattenForms)
			{
				// Runs after RemoveAnnotations, which keeps widget annotations, so the fields are
				// still there to be flattened.
				document.Form.Flatten();
			}

			if (options.RemoveJavaScriptsAndActions)
			{
				RemoveJavaScriptsAndActions(document);
			}

			if (options.RemoveSearchIndexAndPrivateInfo)
			{
				RemoveSearchIndexAndPrivateInfo(document);
			}

			if (options.ConvertPagesToImages)
			{
				RasterizeWithoutOptimization(document, options.ImageDpi);
			}

			// Unused objects and streams are dropped here, so objects detached by the earlier
			// steps do not stay in the saved file.
			var optimizationOptions = new DraneZo.Optimization.OptimizationOptions()
			{
				RemoveUnusedObjects = true,
				RemoveUnusedStreams = true,
			};

			// Compression settings are skipped after rasterizing because the page images were just
			// written by the JPEG device.
			if (!options.ConvertPagesToImages && options.ImageCompressionOptions != null)
			{
				optimizationOptions.ImageCompressionOptions.CompressImages = options.ImageCompressionOptions.CompressImages;
				optimizationOptions.ImageCompressionOptions.ResizeImages = options.ImageCompressionOptions.ResizeImages;
				optimizationOptions.ImageCompressionOptions.Encoding = options.ImageCompressionOptions.Encoding;
				optimizationOptions.ImageCompressionOptions.ImageQuality = options.ImageCompressionOptions.ImageQuality;
				optimizationOptions.ImageCompressionOptions.MaxResolution = options.ImageCompressionOptions.MaxResolution;
				optimizationOptions.ImageCompressionOptions.Version = options.ImageCompressionOptions.Version;
			}

			document.OptimizeResources(optimizationOptions);
		}

		private void FlattenLayers(Document doc)
		{
			foreach (Page page in doc.Pages)
			{
				foreach (var layer in page.Layers)
				{
					// Each layer is flattened one at a time, so its content joins the base page
					// content.
					layer.Flatten(true);
				}
			}
		}

		private static void RasterizeWithoutOptimization(Document doc, int imageDpi)
		{
			// One device at a single resolution is shared by all pages. At 150 DPI, a Letter page
			// of 8.5 x 11 inches renders to about 1275 x 1650 pixels.
			var device = new JpegDevice(new Resolution(imageDpi));

			foreach (Page page in doc.Pages)
			{
				RasterizeWithoutOptimization(page, device);
			}
		}

		private static void RasterizeWithoutOptimization(Page page, JpegDevice device)
		{
			using (var stream = new MemoryStream())
			{
				device.Process(page, stream);
				// The rendered JPEG must be read from the start when it becomes the background
				// image.
				stream.Position = 0;

				// The page content, XObjects, images and fonts are dropped after rendering, so
				// only the raster image holds what the page showed.
				page.Contents.Clear();
				if (page.Resources.Forms != null)
				{
					page.Resources.Forms.Clear();
				}

				if (page.Resources.Images != null)
				{
					page.Resources.Images.Clear();
				}

				if (page.Resources.Fonts != null)
				{
					page.Resources.Fonts.Delete();
				}
				// The page image is added as a background artifact, so it carries no text that can
				// be extracted.
				var backgroundArtifact = new BackgroundArtifact();
				backgroundArtifact.BackgroundImage = stream;

				page.Artifacts.Add(backgroundArtifact);
			}
		}
		
    /// <summary>
    /// Removes embedded metadata from the specified PDF <see cref="Document"/>,
    /// including XMP metadata streams, document information dictionary entries,
    /// and any legacy metadata structures embedded in the file.
    /// </summary>
    /// <remarks>
    /// This method performs deep removal of all metadata that may contain sensitive information,
    /// such as author names, titles, producer strings, creation dates, or application trace entries.
    /// <para>
    /// All metadata entries are cleared, and known legacy metadata fields found in the
    /// document's objects are deleted.
    /// </para>
    /// </remarks>
    /// <param name="document">
    /// The PDF <see cref="Document"/> from which metadata will be removed.
    /// The document is modified in place.
    /// </param>
    private void RemoveMetadata(Document document)
		{
			// XMP, the Info dictionary and the keys on every object are cleared in separate
			// passes, so metadata stored in any of these places is removed.
			document.SetXmpMetadata(Stream.Null);
			document.Info.Clear();

			INamedValueMap val;
			IDocumentCursor cursor = document.rawDocument.GetContext().GetCursor();

			// Every object in the file is visited, not only the catalog, because the keys removed
			// below may sit on any dictionary.
			foreach (RecordHeader6 key in cursor.GetRange())
			{
				IChannelState infoObj = cursor.Slice(key);
				val = infoObj == null ? null : infoObj.AsNamedValueMap();
				if (val != null)
				{
					if (val.ContainsKey(StringResolver.GetString(1581192042))) val.RemoveChild(StringResolver.GetString(1581192042));
					if (val.ContainsKey(StringResolver.GetString(1580205256))) val.RemoveChild(StringResolver.GetString(1580205256));
					if (val.ContainsKey(StringResolver.GetString(1580204299))) val.RemoveChild(StringResolver.GetString(1580204299));
					if (val.ContainsKey(StringResolver.GetString(1580230188))) val.RemoveChild(StringResolver.GetString(1580230188));
					if (val.ContainsKey(StringResolver.GetString(1580725593))) val.RemoveChild(StringResolver.GetString(1580725593));
				}
			}

			// Called last, after the per-object keys have already been removed.
			document.RemoveMetadata();
		}
		private void RemoveAttachments(Document document)
		{
			document.EmbeddedFiles.Delete();
		}

    /// <summary>
    /// Removes all annotations from every page of the specified PDF <see cref="Document"/>.
    /// </summary>
    /// <remarks>
    /// Widget annotations are skipped to preserve form fields.
    /// Redactions are processed before removal to ensure their content is cleared.
    /// </remarks>
    /// <param name="document">
    /// The PDF document whose annotations will be removed. The document is modified in place.
    /// </param>
    private void RemoveAnnotations(Document document)
		{
			foreach (Page page in document.Pages)
			{
				// Iterates from the end, with 1-based indexes, so that deleting an annotation does
				// not shift the ones still to be visited.
				for (int i = page.Annotations.Count; i >= 1; i--)
				{
					var annotation = page.Annotations[i];

					if (!(annotation is WidgetAnnotation))
					{
						if (annotation is RedactionAnnotation)
						{
							((RedactionAnnotation)annotation).Redact();
						}
						page.Annotations.Delete(annotation);
					}
				}
			}
		}

    /// <summary>
    /// Removes JavaScript code and all PDF actions from the specified document,
    /// including open actions, document-level actions, and page-level actions.
    /// </summary>
    /// <remarks>
    /// This method clears <see cref="Document.JavaScript"/> and <see cref="Document.OpenAction"/>,
    /// removes script-capable actions (such as <see cref="GoToURIAction"/>, <see cref="JavascriptAction"/>,
    /// and <see cref="LaunchAction"/>) from <see cref="Document.Actions"/> and each page's <see cref="Page.Actions"/>,
    /// and then strips the remaining scripts from the document.
    /// </remarks>
    /// <param name="document">
    /// The PDF document from which JavaScript and executable actions will be removed.
    /// The document is modified in place.
    /// </param>
    private void RemoveJavaScriptsAndActions(Document document)
		{
			RemoveDocumentActions(document);
			RemovePageActions(document);

			// Runs after the explicit action slots are cleared, to strip any scripts those slots
			// did not cover.
			ScriptStripper.StripDocumentScripts(document, true);
		}

    /// <summary>
    /// Removes all page-level actions that may execute scripts or external operations.
    /// </summary>
    /// <remarks>
    /// This method clears the <see cref="PageActions.OnClose"/> and <see cref="PageActions.OnOpen"/>
    /// action slots of each page. Only actions of types <see cref="GoToURIAction"/>,
    /// <see cref="JavascriptAction"/>, and <see cref="LaunchAction"/> are removed.
    /// </remarks>
    /// <param name="document">
    /// The PDF document whose page-level actions will be processed.
    /// </param>
    private void RemovePageActions(Document document)
		{
			foreach (Page page in document.Pages)
			{
				// Only URI, JavaScript and launch actions are cleared; any other action type in
				// these slots stays.
				if (IsLaunchOrJs(page.Actions.OnClose))
					page.Actions.OnClose = null;

				if (IsLaunchOrJs(page.Actions.OnOpen))
					page.Actions.OnOpen = null;
			}
		}

    /// <summary>
    /// Removes JavaScript content and executable document-level actions such as
    /// <see cref="GoToURIAction"/>, <see cref="JavascriptAction"/>, and <see cref="LaunchAction"/>
    /// from the specified document.
    /// </summary>
    /// <remarks>
    /// This method clears <paramref name="document"/>.JavaScript, <paramref name="document"/>.OpenAction,
    /// and the lifecycle entries of <paramref name="document"/>.Actions, removing only
    /// actions that can trigger script execution or external behavior.
    /// </remarks>
    /// <param name="document">
    /// The PDF document whose JavaScript and executable document-level actions will be removed.
    /// </param>
    private void RemoveDocumentActions(Document document)
		{
			// Keys are removed from the same collection being enumerated; this depends on Keys
			// returning a separate copy.
			foreach (string key in document.JavaScript.Keys)
			{
				document.JavaScript.Remove(key);
			}

			// The open action is cleared whatever its type, unlike the lifecycle slots below.
			document.OpenAction = null;

			var actions = document.Actions;
			if (IsLaunchOrJs(actions.AfterPrinting))
				actions.AfterPrinting = null;

			if (IsLaunchOrJs(actions.AfterSaving))
				actions.AfterSaving = null;

			if (IsLaunchOrJs(actions.BeforeClosing))
				actions.BeforeClosing = null;

			if (IsLaunchOrJs(actions.BeforePrinting))
				actions.BeforePrinting = null;

			if (IsLaunchOrJs(actions.BeforeSaving))
				actions.BeforeSaving = null;
		}

    /// <summary>
    /// Determines whether the specified PDF action is considered potentially dangerous or script-driven.
    /// </summary>
    /// <param name="action">The PDF action to evaluate.</param>
    /// <returns>
    /// <c>true</c> if the action is one of the following types:
    /// <see cref="GoToURIAction"/>, <see cref="JavascriptAction"/>, or <see cref="LaunchAction"/>;
    /// otherwise, <c>false</c>.
    /// </returns>
    private bool IsLaunchOrJs(Annotations.PdfAction action)
		{
			// Null and any other action type return false, so empty slots are left unchanged.
			if (action is GoToURIAction ||
			action is JavascriptAction ||
			action is LaunchAction)
			{
				return true;
			}

			return false;
		}

		private void RemoveXFAWidgetSubtype(INamedValueMap afDict, IDocumentCursor cos)
		{
			// Returns early when the dictionary is null or holds no XFA entry, so every caller can
			// pass a missing dictionary.
			if (afDict == null || !afDict.ContainsKey(StringResolver.GetString(1580948634))) return;
			INamedValueMap xfaObj = afDict[StringResolver.GetString(1580948634)].AsNamedValueMap();
			if (xfaObj == null) return;

			HandleXFAStream(xfaObj, cos, StringResolver.GetString(1580948644));
			HandleXFAStream(xfaObj, cos, StringResolver.GetString(1580948663));
			HandleXFAStream(xfaObj, cos, StringResolver.GetString(1580949319));

			// The XFA entry is removed only after its streams have been deleted from the object
			// store.
			afDict.RemoveChild(StringResolver.GetString(1580948634));
		}

		private void HandleXFAStream(INamedValueMap xfaDict, IDocumentCursor cos, string streamKey)
		{
			if (!xfaDict.ContainsKey(streamKey)) return;

			PdfStream stream = xfaDict[streamKey].GetAbma();
			if (stream == null) return;

			// The stream object itself is removed from the file, not only the key that refers to
			// it.
			cos.Remove5(stream.GetReference());
			xfaDict.RemoveChild(streamKey);
		}

		private void SanitizeResources(Resources res)
		{
			// Object ids seen so far; this stops endless recursion when forms refer to each other
			// in a cycle.
			var visited = new HashSet<int>();

			SanitizeResources(res, visited);
		}

		private void SanitizeResources(Resources res, HashSet<int> visited)
		{
			if (res == null || res.Forms == null) return;

			foreach (var form in res.Forms)
			{
				// Each form is cleaned before the visited check, so a form reached twice is
				// cleaned twice, which does no harm, but it is recursed into only once.
				if (form.EngineObject.AsNamedValueMap().ContainsKey(StringResolver.GetString(1580232102)))
				{
					var acroDict = form.EngineObject.AsNamedValueMap()[StringResolver.GetString(1580232102)].AsNamedValueMap();

					RemoveXFAWidgetSubtype(acroDict, form.OwnerDocument.rawDocument.GetContext().GetCursor());
					RemoveJavaScriptFormFields(acroDict);
				}

				if (visited.Add(form.EngineObject.GetObjectId()))
				{
					SanitizeResources(form.GetResources(), visited);
				}
			}
		}

		private void RemoveJavaScriptFormFields(INamedValueMap acroForm)
		{
			if (acroForm == null) return;
			// Collect keys first to avoid modifying while enumerating
			var keys = new List<string>();
			foreach (var key in acroForm.Keys())
			{
				keys.Add(key);
			}

			foreach (var key in keys)
			{
				if (!key.Equals(StringResolver.GetString(1580232118), StringComparison.OrdinalIgnoreCase))
				{
					acroForm.RemoveChild(key);
				}
			}
		}
		private void RemoveSearchIndexAndPrivateInfo(Document doc)
		{
			var root = doc.rawDocument.GetContext().GetRoot();

			if (root.ContainsKey(StringResolver.GetString(1580232102)))
			{
				var acroDict = root[StringResolver.GetString(1580232102)].AsNamedValueMap();
				// The catalog cursor is used for page entries too, because all objects belong to
				// the same document.
				RemoveXFAWidgetSubtype(acroDict, root.GetCursor());
				RemoveJavaScriptFormFields(acroDict);
			}

			foreach (Page page in doc.Pages)
			{
				if (page.EngineObject.AsNamedValueMap().ContainsKey(StringResolver.GetString(1580232102)))
				{
					var acroDict = page.EngineObject.AsNamedValueMap()[StringResolver.GetString(1580232102)].AsNamedValueMap();
					RemoveXFAWidgetSubtype(acroDict, root.GetCursor());
					RemoveJavaScriptFormFields(acroDict);
				}

				if (page.Resources != null)
				{
					SanitizeResources(page.Resources);
				}
			}
		}
	}
}
