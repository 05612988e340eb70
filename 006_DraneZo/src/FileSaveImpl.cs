using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using DraneZo;

internal sealed class SvgExporter : PdfConversionHelper
{
	/// <summary>
	/// Builds the ImageSaver that GetSvgString hands to the exporter, rooted at the directory of
	/// the full path of fileName, or at the current directory when fileName is null, and copies the
	/// user's image-saving delegate onto it.
	/// </summary>
	private static SvgExporter.ImageSaver AddCustomSavingStrategy(string fileName, SvgSaveOptions options)
	{
		string directoryName = fileName != null ? Path.GetDirectoryName(Path.GetFullPath(fileName)) : Environment.CurrentDirectory;
		SvgExporter.ImageSaver imageSaver = new SvgExporter.ImageSaver(directoryName);
		imageSaver.CustomStrategyOfEmbeddedImagesSaving = options.CustomStrategyOfEmbeddedImagesSaving;
		return imageSaver;
	}

	/// <summary>
	/// Resolves the target path, turns the document into one SVG per root item, and writes them to
	/// disk or to the stream. Any exception is rethrown as a PdfException that keeps only the
	/// message, and font cleanup runs whether or not writing succeeded.
	/// </summary>
	internal static void SaveSvg(Document pdfDocument, string fileName, Stream stream, SvgSaveOptions options)
	{
		// When a stream is given this stays null, and that null is what the later naming steps
		// receive as the file name.
		string text = null;
		bool flag = stream == null;
		if (flag)
		{
			text = Path.GetFullPath(fileName);
			bool treatTargetFileNameAsDirectory = options.TreatTargetFileNameAsDirectory;
			// In directory mode the target name becomes a folder holding a file of the same name:
			// "out/a.svg" becomes the folder "out/a.svg" containing "a.svg". A plain file already
			// at that path is deleted first so the folder can be created.
			if (treatTargetFileNameAsDirectory)
			{
				bool flag2 = File.Exists(text);
				if (flag2)
				{
					File.Delete(text);
				}
				bool flag3 = !Directory.Exists(text);
				if (flag3)
				{
					Directory.CreateDirectory(text);
				}
				text = text + Path.DirectorySeparatorChar + Path.GetFileName(text);
			}
		}
		PageRenderer2 renderer = null;
		try
		{
			int num = 0;
			// The renderer is assigned through the ref argument here, and the finally block reads
			// it later. The last argument is true only when the document carries extended data.
			Queue<SizedItem> queue = PdfConversionHelper.ProcessToQueue(pdfDocument, ref renderer, options, ref num, pdfDocument.GetExtendedData() != null);
			List<SizedItem> list = new List<SizedItem>();
			// Each item has its page-number link placeholders rewritten to the output file names
			// before ModifyNodes sees it. The list is then turned back into a queue for the later
			// steps.
			foreach (SizedItem item in PdfConversionHelper.GetItems(queue))
			{
				SvgExporter.ProcessNextPageNumberPlaceHolders(item, Path.GetFileNameWithoutExtension(text));
				list.Add(item);
			}
			Queue<SizedItem> rootNodes = new Queue<SizedItem>(list);
			PdfConversionHelper.ModifyNodes(PdfConversionHelper.GetItems(rootNodes), options, false, null);
			// Dequeues rootNodes, so the queue is empty once this returns.
			Queue<PdfConversionHelper.OutputFile> queue2 = SvgExporter.MakeSvgData(rootNodes, text, options);
			bool flag4 = stream == null;
			if (flag4)
			{
				PdfConversionHelper.WriteQueueOutput(queue2, text, options.CompressOutputToZipArchive);
			}
			else
			{
				PdfConversionHelper.WriteQueueOutputStream(queue2, stream, options.CompressOutputToZipArchive);
			}
		}
		catch (Exception ex)
		{
			throw new PdfException(ex.Message);
		}
		finally
		{
			// Fonts are substituted only if ProcessToQueue created a renderer and marked it.
			bool flag5 = renderer != null && renderer.IsMarked();
			if (flag5)
			{
				renderer.SubstituteFonts();
			}
			FontCacheCleaner.Cleanup();
		}
	}

	/// <summary>
	/// Names the output files page by page. For fileName "out/report.svg" the first page is
	/// "out/report.svg", the second "out/report_2.svg", the third "out/report_3.svg". With zip
	/// compression the extension becomes ".svgz" instead of the file's own.
	/// </summary>
	private static Queue<PdfConversionHelper.OutputFile> MakeSvgData(Queue<SizedItem> rootNodes, string fileName, SvgSaveOptions options)
	{
		Queue<PdfConversionHelper.OutputFile> queue = new Queue<PdfConversionHelper.OutputFile>();
		string format = options.CompressOutputToZipArchive ? ".svgz" : Path.GetExtension(fileName);
		int num = 0;
		string text = Path.GetDirectoryName(fileName) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(fileName) + format;
		while (rootNodes.Count > 0)
		{
			num++;
			bool flag = num >= 2;
			if (flag)
			{
				string text2 = Path.GetDirectoryName(fileName);
				char directorySeparatorChar = Path.DirectorySeparatorChar;
				text = text2 + directorySeparatorChar.ToString() + Path.GetFileNameWithoutExtension(fileName) + "_" + num.ToString() + format;
			}
			SizedItem node = rootNodes.Dequeue();
			// The base fileName, not the per-page name, is passed on, so every page saves its
			// images relative to the same directory.
			string xmlOutputString = SvgExporter.GetSvgString(ref node, fileName, options);
			byte[] bytes = Encoding.UTF8.GetBytes(xmlOutputString);
			queue.Enqueue(new PdfConversionHelper.OutputFile(text, bytes));
		}
		return queue;
	}

	/// <summary>
	/// Picks the export overload: with a custom strategy the export goes through an ImageSaver,
	/// otherwise it uses an empty rectangle and the ScaleToPixels option.
	/// </summary>
	private static string GetSvgString(ref SizedItem node, string fileName, SvgSaveOptions options)
	{
		string text = string.Empty;
		bool flag = SvgExporter.IsInternalImageSaveStrategyAvailable(options);
		if (flag)
		{
			SvgExporter.ImageSaver imageSaver = SvgExporter.AddCustomSavingStrategy(fileName, options);
			// When a custom image strategy is set, images go out through ImageSaver and the
			// page's SVG comes back as the returned text.
			text = PageDescriptor.ExportSvg(node, true, imageSaver, null);
		}
		else
		{
			text = PageDescriptor.ExportSvg(ref node, true, RectangleF.Empty, options.ScaleToPixels, null);
		}
		return text;
	}

	/// <summary>
	/// Walks the node tree recursively, descending into every CompositeNode4. It rewrites the
	/// placeholders of TextBlock2 borders and EditableImage attributes that are of kind PageNum and
	/// hold a non-empty placeholder. The new value matches MakeSvgData's naming: for shortFileName
	/// "report", page 3 gives "report_3.svg", while page 1 gives "report.svg" because only numbers
	/// of 2 or more get a suffix.
	/// </summary>
	private static void ProcessNextPageNumberPlaceHolders(CompositeNode4 node, string shortFileName)
	{
		for (int i = 0; i < node.GetChildCount(); i++)
		{
			Node5 child = node[i];
			bool flag = child is CompositeNode4;
			if (flag)
			{
				SvgExporter.ProcessNextPageNumberPlaceHolders(child as CompositeNode4, shortFileName);
			}
			else
			{
				bool flag2 = child is TextBlock2;
				if (flag2)
				{
					TextBlock2 textBlock = child as TextBlock2;
					bool flag3 = textBlock.GetBorder() != null && textBlock.GetBorder().GetTextType() == PageJumpKind.PageNum && !string.IsNullOrEmpty(textBlock.GetBorder().GetPlaceHolderString());
					if (flag3)
					{
						string text = (textBlock.GetBorder().GetPageNumber() >= 2) ? ("_" + textBlock.GetBorder().GetPageNumber().ToString()) : string.Empty;
						// The ".svg" extension is fixed here and does not depend on the
						// compression option.
						textBlock.GetBorder().SetPageNumberPlaceHolderString(string.Format("{0}{1}.svg", shortFileName, text));
					}
				}
				else
				{
					bool flag4 = child is EditableImage;
					if (flag4)
					{
						EditableImage editableImage = child as EditableImage;
						bool flag5 = editableImage.GetAttributes() != null && editableImage.GetAttributes().GetTextType() == PageJumpKind.PageNum && !string.IsNullOrEmpty(editableImage.GetAttributes().GetPlaceHolderString());
						if (flag5)
						{
							string text2 = (editableImage.GetAttributes().GetPageNumber() >= 2) ? ("_" + editableImage.GetAttributes().GetPageNumber().ToString()) : string.Empty;
							editableImage.GetAttributes().SetPageNumberPlaceHolderString(string.Format("{0}{1}.svg", shortFileName, text2));
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// True only when the user supplied a delegate; the name of the option is what matters, not the
	/// word "Internal".
	/// </summary>
	private static bool IsInternalImageSaveStrategyAvailable(SvgSaveOptions options)
	{
		return options.CustomStrategyOfEmbeddedImagesSaving != null;
	}

	/// <summary>
	/// Reads the SVG into items. If the document's load/save flags allow compression, the items are
	/// only stored on the document. Otherwise they become pages, and the document info is stamped
	/// with a fixed producer string and the current time.
	/// </summary>
	internal static void ImportSvgIntoDocument(Stream stream, Document document, SvgLoadOptions importOptions)
	{
		List<SizedItem> list = SvgExporter.ReadSvgEntries(stream, importOptions);
		bool flag = PdfConversionHelper.CanCompress(document.GetLoadSaveFlags());
		if (flag)
		{
			document.SetLoadedSvgImages(list);
		}
		else
		{
			PdfConversionHelper.SaveDocumentPages(list, document, importOptions);
			PdfConversionHelper.ApplyDocumentInfo(document, "DraneZo (c)", DateTime.Now);
		}
	}

	internal static List<SizedItem> ReadSvgEntries(Stream stream, SvgLoadOptions options)
	{
		// Reads the whole stream as UTF-8 text; the base URI comes from the load options.
		string @string = PdfConversionHelper.ReadStreamToString(stream, Encoding.UTF8);
		return SvgExporter.ReadSvgEntries(options, @string, options.GetBaseUri());
	}

	internal static List<SizedItem> ReadSvgEntries(SvgLoadOptions options, string xmlInputString, string baseUriString)
	{
		DocumentLayout layout = SvgExporter.PrepareSvgProvider(options, null);
		return SvgExporter.PrepareNodes(xmlInputString, layout, baseUriString);
	}

	/// <summary>
	/// Both parameters are ignored; each call returns a fresh layout with a new ResourceResolver.
	/// </summary>
	private static DocumentLayout PrepareSvgProvider(SvgLoadOptions options, Stream stream)
	{
		return new DocumentLayout(new PdfConversionHelper.ResourceResolver());
	}

	private static List<SizedItem> PrepareNodes(string xmlInputString, DocumentLayout layout, string baseUriString)
	{
		// The base URI is resolved against the current directory, with "/" appended so that
		// directory acts as a folder. A relative baseUriString such as "assets/a.svg" lands inside
		// it, while an absolute URI is used as it is.
		SizedItem item = layout.MakeSvgObject(xmlInputString, new Uri(new Uri(Environment.CurrentDirectory + "/"), baseUriString));
		return new List<SizedItem> { item };
	}

	/// <summary>
	/// Receives image data from the SVG exporter through IHashProvider. Despite the hash-style
	/// member names, each one writes the bytes to a file in svgFileDirectoryName and returns a name
	/// for the SVG to reference.
	/// </summary>
	internal sealed class ImageSaver : PdfConversionHelper.FileWriterBase, IHashProvider
	{
		internal ImageSaver(string svgFilePath)
		{
			this.svgFileDirectoryName = svgFilePath;
		}

		string IHashProvider.ComputeKeyHash(byte[] imageData, string imageFileName)
		{
			return this.WriteImageBytesCopy(imageData, imageFileName);
		}

		string IHashProvider.ComputeHash(byte[] imageData, ImageType imageFormat, string imageFileName)
		{
			return this.SaveImageWithStrategy(imageData, imageFormat, imageFileName);
		}

		string IHashProvider.ComputeContentHash(byte[] xmlData, string imageFileName)
		{
			return this.WriteImageBytes(xmlData, imageFileName);
		}

		/// <summary>
		/// The text is encoded as UTF-8 before it is written like any other image bytes.
		/// </summary>
		string IHashProvider.ComputeContentHash(string content, string imageFileName)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(content);
			return this.WriteImageBytes(bytes, imageFileName);
		}

		public string WriteImageBytes(byte[] xmlData, string imageFileName)
		{
			this.SaveImageInternal(xmlData, imageFileName, this.svgFileDirectoryName);
			return imageFileName;
		}

		public string WriteImageBytesCopy(byte[] xmlData, string imageFileName)
		{
			this.SaveImageInternal(xmlData, imageFileName, this.svgFileDirectoryName);
			return imageFileName;
		}

		/// <summary>
		/// Without a delegate, the image is written next to the SVG under its proposed name. With a
		/// delegate, the delegate's returned path is used and this class writes nothing. If the
		/// delegate cancels, the image falls back to the default write.
		/// </summary>
		public string SaveImageWithStrategy(byte[] imageData, ImageType imageFormat, string imageFileName)
		{
			bool flag = this.CustomStrategyOfEmbeddedImagesSaving == null;
			if (flag)
			{
				this.SaveImageInternal(imageData, imageFileName, this.svgFileDirectoryName);
				return imageFileName;
			}
			SvgSaveOptions.SvgImageSavingInfo savingInfo = this.PrepareSavingContext(imageData, imageFormat, imageFileName);
			string text;
			bool flag2 = this.ApplyCustomProcess(savingInfo, out text) == PdfConversionHelper.FileWriterBase.ResourceResult.Processed;
			if (flag2)
			{
				return text;
			}
			this.SaveImageInternal(imageData, imageFileName, this.svgFileDirectoryName);
			return imageFileName;
		}

		private void SaveImageInternal(byte[] imageBytes, string imageFileName, string svgFileDirectory)
		{
			// Path.Combine returns imageFileName unchanged when it is already a rooted path.
			string text = Path.Combine(svgFileDirectory, imageFileName);
			WriteBytesToFile(imageBytes, text);
		}

		private SvgSaveOptions.SvgImageSavingInfo PrepareSavingContext(byte[] imageData, ImageType imageFormat, string imageFileName)
		{
			SvgSaveOptions.SvgImageSavingInfo svgImageSavingInfo = new SvgSaveOptions.SvgImageSavingInfo();
			// The delegate reads the image through this stream, which wraps imageData without
			// copying it.
			svgImageSavingInfo.ContentStream = new MemoryStream(imageData);
			svgImageSavingInfo.ImageType = this.ConvertToExternalImageType(imageFormat);
			svgImageSavingInfo.SupposedFileName = imageFileName;
			return svgImageSavingInfo;
		}

		private PdfConversionHelper.FileWriterBase.ResourceResult ApplyCustomProcess(SvgSaveOptions.SvgImageSavingInfo savingInfo, out string resultFilePath)
		{
			// The delegate runs first; only afterwards is its CustomProcessingCancelled flag on
			// savingInfo read. When the delegate cancels, resultFilePath keeps whatever it
			// returned, unfixed.
			resultFilePath = this.CustomStrategyOfEmbeddedImagesSaving(savingInfo);
			bool customProcessingCancelled = savingInfo.CustomProcessingCancelled;
			bool flag = customProcessingCancelled;
			PdfConversionHelper.FileWriterBase.ResourceResult customProcessResult;
			if (flag)
			{
				customProcessResult = PdfConversionHelper.FileWriterBase.ResourceResult.Cancelled;
			}
			else
			{
				PdfConversionHelper.FileWriterBase.FixPath(ref resultFilePath);
				customProcessResult = PdfConversionHelper.FileWriterBase.ResourceResult.Processed;
			}
			return customProcessResult;
		}

		/// <summary>
		/// Maps each internal ImageType to the matching external type one to one; any value outside
		/// these six throws a PdfException.
		/// </summary>
		private SvgSaveOptions.SvgExternalImageType ConvertToExternalImageType(ImageType imageFormat)
		{
			bool flag = imageFormat == ImageType.Bmp;
			bool flag2 = flag;
			SvgSaveOptions.SvgExternalImageType svgExternalImageType;
			if (flag2)
			{
				svgExternalImageType = SvgSaveOptions.SvgExternalImageType.Bmp;
			}
			else
			{
				bool flag3 = imageFormat == ImageType.Gif;
				bool flag4 = flag3;
				if (flag4)
				{
					svgExternalImageType = SvgSaveOptions.SvgExternalImageType.Gif;
				}
				else
				{
					bool flag5 = imageFormat == ImageType.Jpg;
					bool flag6 = flag5;
					if (flag6)
					{
						svgExternalImageType = SvgSaveOptions.SvgExternalImageType.Jpeg;
					}
					else
					{
						bool flag7 = imageFormat == ImageType.Png;
						bool flag8 = flag7;
						if (flag8)
						{
							svgExternalImageType = SvgSaveOptions.SvgExternalImageType.Png;
						}
						else
						{
							bool flag9 = imageFormat == ImageType.Tiff;
							bool flag10 = flag9;
							if (flag10)
							{
								svgExternalImageType = SvgSaveOptions.SvgExternalImageType.Tiff;
							}
							else
							{
								bool flag11 = imageFormat == ImageType.Unknown;
								bool flag12 = flag11;
								if (flag12)
								{
									svgExternalImageType = SvgSaveOptions.SvgExternalImageType.Unknown;
								}
								else
								{
									throw new PdfException(StringDecoder2.GetString(1580948161));
								}
							}
						}
					}
				}
			}
			return svgExternalImageType;
		}

		/// <summary>
		/// Set by AddCustomSavingStrategy; null means images are always written to disk by this
		/// class.
		/// </summary>
		internal SvgSaveOptions.EmbeddedImagesSavingStrategy CustomStrategyOfEmbeddedImagesSaving;

		/// <summary>
		/// The constructor overwrites this default, so it holds whatever directory the caller
		/// passed.
		/// </summary>
		private string svgFileDirectoryName = string.Empty;
	}
}

internal static class XmlNodeHelper
{
	public static bool IsNodeOfType<T>(Node4 entry) where T : Node4
	{
		return entry is T;
	}

	public static bool IsNodeOfType(Node4 entry, ushort entryNoteType)
	{
		// A null entry yields false instead of throwing.
		return entry != null && entry.NodeType == entryNoteType;
	}

	/// <summary>
	/// Walks up through ParentNode starting at the entry's parent, so the entry itself never counts
	/// as its own ancestor. A null parentNode is never matched, so the walk runs to the root and
	/// yields false. The entry itself must not be null.
	/// </summary>
	public static bool HasAncestor(Node4 entry, Node4 parentNode)
	{
		Node4 parentNode2 = entry.ParentNode;
		while (parentNode2 != null)
		{
			bool flag = parentNode2 == parentNode;
			if (flag)
			{
				break;
			}
			parentNode2 = parentNode2.ParentNode;
		}
		return parentNode2 != null;
	}
}
