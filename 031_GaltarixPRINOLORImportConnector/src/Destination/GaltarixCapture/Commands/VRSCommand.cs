/*
 * Runs each qualifying attachment of a message through the VRS image processor and replaces it
 * with one attachment per resulting page. Execute first calls ConvertAttachmentsWithVRS. That step
 * copies each image, or each PDF when enabled, into a per-attachment temp folder, processes it,
 * may split or merge the TIFF output, and records the page files in the attachment's vrsPages.
 * ReplaceAttchments then reads vrsPages, moves each page file to a message temp file, and builds a
 * clone attachment per page that is swapped in or appended. Both steps build the same folder paths
 * from Path.GetTempPath(), the attachment Id and an output subfolder, so they must run in that
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Xml;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Messages;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands;

/// <summary>
/// Holds one message and its destination config, and the instance fields carry state between the
/// two steps of Execute.
/// </summary>
public class VRSCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
{
	/// <summary>
	/// Name of the subfolder under each attachment's work folder that receives VRS output;
	/// conversion and replacement derive the same path from it.
	/// </summary>
	private const string PROCESSEDPREFIX = "o";

	private static string IDtoFind;

	private string _sourceFile = string.Empty;

	private string _targetFile = string.Empty;

	private Message _message;

	protected static Logger _logger = Logger.GetLoggerInstance(typeof(VRSCommand));

	private DestinationConfig _destinationConfig;

	/// <summary>
	/// Set when a VRS failure rejects the message and never cleared, so once true the conversion
	/// loop stops after the current attachment.
	/// </summary>
	private bool doRejectMessage;

	public VRSCommand(Message message, DestinationConfig destinationConfig)
	{
		_message = message;
		_destinationConfig = destinationConfig;
	}

	/// <summary>
	/// Executes current command.
	/// </summary>
	public bool Execute()
	{
		// Conversion must come first because it fills vrsPages, which the replacement step reads;
		// the result is true whatever happened, and failures are reported through message and
		// attachment fields.
		ConvertAttachmentsWithVRS(ref _message.BodyAttachments);
		ReplaceAttchments(ref _message.BodyAttachments);
		return true;
	}

	/// <summary>
	/// Reads a whole file into memory and returns null for an empty file; read errors are logged
	/// instead of thrown.
	/// </summary>
	private byte[] GetContentFromFile(string filePath)
	{
		byte[] content = null;
		try
		{
			FileInfo fileInfo = new FileInfo(filePath);
			long length = fileInfo.Length;
			if (length < 1)
			{
				return null;
			}
			content = new byte[length];
			using (FileStream stream = new FileStream(filePath, FileMode.Open))
			{
				using (BinaryReader reader = new BinaryReader(stream))
				{
					content = reader.ReadBytes((int)stream.Length);
				}
			}
		}
		catch (Exception ex)
		{
			_logger.Error(ex.Message);
		}
		return content;
	}

	/// <summary>
	/// Deletes a file if it exists and logs rather than throws on failure, so cleanup never
	/// interrupts conversion.
	/// </summary>
	private void RemoveFile(string filePath)
	{
		if (File.Exists(filePath))
		{
			try
			{
				File.Delete(filePath);
			}
			catch (Exception ex)
			{
				_logger.Error(ex.Message);
			}
		}
	}

	/// <summary>
	/// Turns each attachment that has vrsPages into one new attachment per page, then puts those
	/// page attachments into the list either beside the source or in its place.
	/// </summary>
	private void ReplaceAttchments(ref List<Attachment> attachments)
	{
		List<ImagesFromVRS> list = new List<ImagesFromVRS>();
		for (int i = 0; i < attachments.Count; i++)
		{
			Attachment source = attachments[i];
			// Attachments without vrsPages, including those that conversion skipped or that
			// failed, are left as they are.
			if (source.vrsPages == null)
			{
				continue;
			}
			// Uses the same folder names as the conversion step, so the cleanup below removes that
			// step's work and output folders.
			string workDir = Path.GetTempPath() + source.Id;
			string outputDir = Path.Combine(workDir, PROCESSEDPREFIX);
			ImagesFromVRS images = new ImagesFromVRS();
			images.Id = source.Id;
			int pageIndex = 0;
			foreach (SinglePageInfo vrsPage in source.vrsPages)
			{
				Attachment pageAttachment = Clone(source, pageIndex);
				pageAttachment.IsOriginal = false;
				pageAttachment.pageInfo = vrsPage;
				pageAttachment.CreationDate = source.CreationDate;
				pageAttachment.ModificationDate = source.ModificationDate;
				pageAttachment.vrsPages = null;
				// The extension comes from the page file VRS produced, which may differ from the
				// source when the output format was changed.
				pageAttachment.Extension = Path.GetExtension(vrsPage.FilePath);
				if (pageAttachment.Extension.StartsWith("."))
				{
					pageAttachment.Extension = pageAttachment.Extension.Substring(1);
				}
				// Example: source scan.tif with three pages gives scan.tif, scan0001.tif and
				// scan0002.tif, and a single page keeps the plain name; this replaces the name
				// Clone set.
				string suffix = string.Empty;
				if (source.vrsPages.Count > 1)
				{
					if (pageIndex != 0)
					{
						suffix = pageIndex.ToString("D4");
					}
				}
				string baseName = Path.GetFileNameWithoutExtension(source.LongOrBinaryFileName) + suffix;
				pageAttachment.LongOrBinaryFileName = $"{baseName}.{pageAttachment.Extension}";
				string tempFile = Helper.GetTempFile(pageAttachment.LongOrBinaryFileName, _message.QueueId);
				// If the temp path reaches 259 characters, the name becomes Renamed plus the
				// extension; if it is still too long, only an error is logged and the move is
				// attempted anyway.
				if (tempFile.Length >= 259)
				{
					string extension = Path.GetExtension(pageAttachment.LongOrBinaryFileName);
					tempFile = Helper.GetTempFile("Renamed" + extension, _message.QueueId);
					if (tempFile.Length >= 259)
					{
						_logger.Error("File path is too long,even after renaming file.Reduce the size of temp folder path to avoid this error");
					}
					else
					{
						_logger.Info("File length is too long,renaming it to Renamed" + extension);
					}
				}
				// Moving takes the page file out of the VRS output folder, so the folder deletion
				// below does not remove it.
				File.Move(vrsPage.FilePath, tempFile);
				pageAttachment.FilePath = tempFile;
				pageAttachment.ContentType = Util.GetMimeType(pageAttachment.LongOrBinaryFileName);
				pageAttachment.ExtractFrom = source.ExtractFrom;
				images.attachments.Add(pageAttachment);
				pageIndex++;
			}
			// Failures here are only logged because the page files have already been moved out;
			// the recursive delete also removes any merge folder made during conversion.
			try
			{
				CleanUpDirectory(outputDir, "*.*");
				CleanUpDirectory(workDir, "*.*");
				Directory.Delete(outputDir, recursive: true);
				Directory.Delete(workDir, recursive: true);
			}
			catch (Exception ex)
			{
				_logger.Error("ReplaceAttchments:" + ex.Message);
			}
			list.Add(images);
		}
		// Each source is looked up again by Id in the current list, which may already hold pages
		// inserted for earlier sources.
		foreach (ImagesFromVRS converted in list)
		{
			// The static field is shared by every instance and thread, so the Find predicate
			// compares against the current item's Id directly.
			IDtoFind = converted.Id;
			Attachment original = attachments.Find((Attachment a) => a.Id == converted.Id);
			if (original != null)
			{
				int position = attachments.IndexOf(original);
				// When originals are to be imported and at least one page survived blank-page
				// deletion, the original stays and its pages go to the end of the list.
				if (_destinationConfig.DocumentImportOptionOriginal && original.IsOriginal && original.vrsPages.Count((SinglePageInfo x) => !x.IsDeleted) > 0)
				{
					attachments.AddRange(converted.attachments);
					continue;
				}
				// Otherwise the original's file is deleted and its pages take its place at the
				// same index; the finally block does the swap even if the delete fails.
				try
				{
					if (File.Exists(attachments[position].FilePath))
					{
						File.Delete(attachments[position].FilePath);
					}
				}
				catch (Exception ex)
				{
					_logger.Error("Unable to delete file: " + attachments[position].FilePath + " " + ex.Message);
				}
				finally
				{
					attachments.Remove(original);
					attachments.InsertRange(position, converted.attachments);
				}
			}
		}
	}

	/// <summary>
	/// Maps .tiff to .tif and .jpeg to .jpg regardless of case; other extensions pass through
	/// unchanged, dot included.
	/// </summary>
	private void FixVRSExtensionRestriction(ref string extension)
	{
		string value = extension;
		if (value.Equals(".tiff", StringComparison.OrdinalIgnoreCase))
		{
			value = ".tif";
		}
		if (value.Equals(".jpeg", StringComparison.OrdinalIgnoreCase))
		{
			value = ".jpg";
		}
		extension = value;
	}

	/// <summary>
	/// Returns true when any page carries a QC-later flag from the VRS result; an empty list gives
	/// false.
	/// </summary>
	private bool BOORTrapped(List<SinglePageInfo> infos)
	{
		foreach (SinglePageInfo info in infos)
		{
			if (info.IsVRSQCLater)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Deletes matching files directly in the folder, not in subfolders, and logs each failed
	/// delete before continuing; a missing folder makes Directory.GetFiles throw to the caller.
	/// </summary>
	private void CleanUpDirectory(string directory, string filemask)
	{
		string[] files = Directory.GetFiles(directory, filemask);
		foreach (string file in files)
		{
			try
			{
				File.Delete(file);
			}
			catch (Exception ex)
			{
				_logger.Error("CleanUpDirectory:" + ex.Message);
			}
		}
	}

	/// <summary>
	/// Win32 call that writes the short 8.3 form of an existing path into the buffer and returns
	/// its length, or 0 on failure.
	/// </summary>
	[DllImport("kernel32.dll", EntryPoint = "GetShortPathName", CharSet = CharSet.Auto)]
	public static extern int GetShortPathName([MarshalAs(UnmanagedType.LPTStr)] string path, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder shortPath, int shortPathLength);

	/// <summary>
	/// Converts each qualifying attachment in turn, setting vrsPages to the page files on success
	/// or recording the error on the attachment and message on failure.
	/// </summary>
	private void ConvertAttachmentsWithVRS(ref List<Attachment> attachments)
	{
		bool pagesSplit = false;
		bool mergeSingelTiffPagesAfterVRS = ConfigInfo.MergeSingelTiffPagesAfterVRS;
		if (attachments == null || attachments.Count <= 0)
		{
			return;
		}
		foreach (Attachment attachment in attachments)
		{
			// Attachments that already describe a single page are skipped; under
			// AllOriginalImages, any attachment whose original content type is not Pdf2 or Pdf4 is
			// skipped as well.
			if (attachment.pageInfo != null || (_destinationConfig.VrsProcessing == eVRSProcessing.AllOriginalImages && attachment.OriginalContentType != Attachment.eContentType.Pdf2 && attachment.OriginalContentType != Attachment.eContentType.Pdf4))
			{
				continue;
			}
			bool doVrs = false;
			// Images qualify, but only original ones under AllOriginalImages; PDFs qualify when
			// DoVRSPdfFiles is set, with the extension compared without its dot.
			doVrs = ((_destinationConfig.VrsProcessing == eVRSProcessing.AllOriginalImages) ? (attachment.IsImage && attachment.IsOriginal) : attachment.IsImage) || (_destinationConfig.DoVRSPdfFiles && attachment.Extension.ToLower() == "pdf");
			if (!doVrs)
			{
				continue;
			}
			DateTime now = DateTime.Now;
			// The output name is built from hour, minute, second and thread id, so 09:05:07 on
			// thread 12 gives 09050712.
			string timeStamp = now.Hour.ToString("D2") + now.Minute.ToString("D2") + now.Second.ToString("D2") + Thread.CurrentThread.ManagedThreadId;
			string extension = Path.GetExtension(attachment.LongOrBinaryFileName);
			FixVRSExtensionRestriction(ref extension);
			string workDir = Path.GetTempPath() + attachment.Id;
			string outputDir = Path.Combine(workDir, PROCESSEDPREFIX);
			string outputExtension = extension;
			if (!_destinationConfig.VRSParams.RetainFileFormat)
			{
				outputExtension = $".{(_destinationConfig.VRSParams.NewFileFormat)}";
			}
			// The input keeps the normalised source extension, while the output name uses the
			// timestamp with either that extension or the configured new format.
			string inputFile = Path.Combine(workDir, "in" + extension);
			string outputFile = Path.Combine(outputDir, timeStamp + outputExtension);
			if (!Directory.Exists(workDir))
			{
				Directory.CreateDirectory(workDir);
			}
			if (!Directory.Exists(outputDir))
			{
				Directory.CreateDirectory(outputDir);
			}
			// Files left from an earlier run are removed so the output listings below see only
			// this run's results.
			CleanUpDirectory(workDir, "*.*");
			CleanUpDirectory(outputDir, "*.*");
			attachment.CopyFile(inputFile);
			// Short paths are used when available, and the same buffer is reused; the output file
			// is rebuilt from the short form of its folder because the file itself does not exist
			// yet.
			StringBuilder shortPath = new StringBuilder(260);
			if (GetShortPathName(inputFile, shortPath, shortPath.Capacity) > 0)
			{
				inputFile = shortPath.ToString();
			}
			if (GetShortPathName(outputDir, shortPath, shortPath.Capacity) > 0)
			{
				outputFile = shortPath.ToString() + "\\" + timeStamp + outputExtension;
			}
			VRSProcessor processor = new VRSProcessor();
			processor.Init();
			try
			{
			string settings = _destinationConfig.VRSParameterString;
			// For an email body whose settings XML sets SkipAutoCropOfEmailBody to 1, a copy of
			// the settings with AutoCrop set to 0 is used for this run only; the configured string
			// is not changed.
			if (attachment.IsBody)
			{
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.LoadXml(settings);
				XmlNode skipNode = xmlDocument.SelectSingleNode("/propertySet/propertySetValues/shortProperty[@name='SkipAutoCropOfEmailBody']");
				if (skipNode != null && skipNode.ChildNodes != null && skipNode.ChildNodes.Count > 0 && skipNode.ChildNodes[0].InnerText == "1")
				{
					XmlNode autoCropNode = xmlDocument.SelectSingleNode("/propertySet/propertySetValues/shortProperty[@name='AutoCrop']");
					if (autoCropNode != null && autoCropNode.ChildNodes != null && autoCropNode.ChildNodes.Count > 0)
					{
						autoCropNode.ChildNodes[0].InnerText = "0";
						settings = xmlDocument.InnerXml;
					}
				}
			}
			processor.Settings = settings;
			string context = "";
			// A result of 0 means success; the per-page XML result is parsed either way, since it
			// also carries error texts on failure.
			int processResult = processor.Process(inputFile, outputFile, ref context);
			List<SinglePageInfo> pages = ExtractVRSResult(processor.Result, attachment);
			if (processResult == 0)
			{
				string[] outputFiles = Directory.GetFiles(outputDir, "*.*");
				// Sorting by name keeps output files in page order, which the blank-page handling
				// below relies on when it indexes outputFiles by page position.
				Array.Sort(outputFiles);
				// When a page needs later QC, the VRS output is discarded and the unprocessed
				// input is used instead, split into single-page TIFFs when it has several pages.
				if (_destinationConfig.VRSParams.BOORTrapEnable && BOORTrapped(pages))
				{
					CleanUpDirectory(outputDir, "*.*");
					if (pages.Count == 1)
					{
						outputFile = Path.Combine(outputDir, Path.GetFileName(inputFile));
						File.Copy(inputFile, outputFile, overwrite: true);
						outputFiles = new string[1] { outputFile };
					}
					else
					{
						pagesSplit = true;
						int splitResult = ImageProcessingUtility.ImgConvSameName(inputFile, outputDir, ImageProcessingUtility.eImgConvOutType.IC_OUT_SINGLEPAGE_TIFF, ImageProcessingUtility.eImgConvCompression.IC_COMP_AUTO_SELECT, ImageProcessingUtility.eImgConvNameType.IC_USE_INPUTFILE_NAME);
						if (splitResult == (int)ImageProcessingUtility.eImgConvReturnStatus.IC_STATUS_OK)
						{
							outputFiles = Directory.GetFiles(outputDir, "*.*");
							Array.Sort(outputFiles);
						}
						else
						{
							outputFiles = null;
							pages = null;
							attachment.VRSErrorContext = $"ImgConv failed to split multipage tiff {inputFile}";
						}
					}
				}
				else if (_destinationConfig.VRSParams.BlnkPgDeletion)
				{
					// With blank-page deletion, a multi-page VRS output is split into single-page
					// TIFFs so blank pages can be dropped one by one, and the multi-page file is
					// then removed.
					if (pages.Count == 1)
					{
						outputFiles[0] = outputFile;
					}
					else
					{
						pagesSplit = true;
						int splitResult = ImageProcessingUtility.ImgConvSameName(outputFile, outputDir, ImageProcessingUtility.eImgConvOutType.IC_OUT_SINGLEPAGE_TIFF, ImageProcessingUtility.eImgConvCompression.IC_COMP_AUTO_SELECT, ImageProcessingUtility.eImgConvNameType.IC_USE_INPUTFILE_NAME);
						if (splitResult == (int)ImageProcessingUtility.eImgConvReturnStatus.IC_STATUS_OK)
						{
							RemoveFile(outputFile);
							outputFiles = Directory.GetFiles(outputDir, "*.*");
							Array.Sort(outputFiles);
						}
						else
						{
							outputFiles = null;
							pages = null;
							attachment.VRSErrorContext = $"ImgConv failed to split multipage tiff {inputFile}";
						}
					}
				}
				// Maps each page to its file; a single output file stands for the whole
				// attachment, so extra page entries are dropped.
				if (pages != null && pages.Count > 0 && outputFiles != null && outputFiles.Length != 0)
				{
					if (outputFiles.Length == 1)
					{
						pages[0].FilePath = outputFiles[0];
						if (pages.Count > 1)
						{
							pages.RemoveRange(1, pages.Count - 1);
						}
					}
					else
					{
						string[] pageFiles;
						foreach (SinglePageInfo page in pages)
						{
							int pageNumber = 0;
							try
							{
								// Page Ids are matched against the four-digit number in file
								// names: after a split the Id is used as is, otherwise one is
								// subtracted. Id 3 finds *0003.* after a split and *0002.* without
								// one, and an Id that does not parse falls back to 0.
								int splitOffset = (pagesSplit ? 1 : 0);
								int idOffset = 1 - splitOffset;
								pageNumber = int.Parse(page.Id) - idOffset;
							}
							catch
							{
							}
							pageFiles = Directory.GetFiles(outputDir, "*" + $"{pageNumber:0000}" + ".*");
							// A missing page file discards the whole result: the outputs are
							// deleted and pages is set to null, so vrsPages ends up null.
							if (pageFiles.Length == 0)
							{
								attachment.VRSErrorContext = $"VRS did not create all files for {inputFile}";
								CleanUp(outputFiles);
								pages = null;
								continue;
							}
							page.FilePath = pageFiles[0];
							_logger.Debug(page.FilePath + " VRS File Extracted");
						}
					}
				}
				if (_destinationConfig.VRSParams.BlnkPgDeletion && pages != null && outputFiles != null)
				{
					// Blank pages are only marked deleted, not removed; with merging enabled their
					// slots in outputFiles are emptied by position so they are left out of the
					// merge.
					for (int index = pages.Count - 1; index >= 0; index--)
					{
						SinglePageInfo pageInfo = pages[index];
						if (!pageInfo.IsBlankPage)
						{
							continue;
						}
						_logger.Debug(pages[index].Id + " blank page marked as deleted");
						pageInfo.IsDeleted = true;
						if (mergeSingelTiffPagesAfterVRS)
						{
							outputFiles[index] = string.Empty;
						}
					}
					// The remaining single pages are merged into one TIFF in a random subfolder of
					// the work folder; on success, one page pointing at the merged file replaces
					// the page list.
					if (mergeSingelTiffPagesAfterVRS && outputFiles.Length > 1)
					{
						string mergeDir = Path.Combine(workDir, Path.GetRandomFileName());
						if (!Directory.Exists(mergeDir))
						{
							Directory.CreateDirectory(mergeDir);
						}
						string inputList = string.Join(";", outputFiles.Where((string s) => !string.IsNullOrEmpty(s)));
						string paramList = string.Empty;
						int convOutput = 0;
						int mergeResult = ImageProcessingUtility.ImgConvSameNameEx(inputList, mergeDir, ImageProcessingUtility.eImgConvOutType.IC_OUT_TIFF, ImageProcessingUtility.eImgConvCompression.IC_COMP_AUTO_SELECT, ImageProcessingUtility.eRotType.IC_ROT0, ref convOutput, paramList, 0, ImageProcessingUtility.eImgConvNameType.IC_USE_INPUTFILE_NAME);
						if (mergeResult == (int)ImageProcessingUtility.eImgConvReturnStatus.IC_STATUS_OK)
						{
							string[] mergedFiles = Directory.GetFiles(mergeDir);
							if (mergedFiles.Length != 0)
							{
								pages.Clear();
								SinglePageInfo mergedPage = new SinglePageInfo(attachment);
								mergedPage.FilePath = mergedFiles[0];
								pages.Add(mergedPage);
								CleanUpDirectory(outputDir, "*.*");
							}
						}
						else
						{
							outputFiles = null;
							pages = null;
							attachment.VRSErrorContext = $"ImgConv failed to merge single multipage tiff {inputFile}";
						}
					}
				}
				// An empty or discarded result leaves vrsPages null, so ReplaceAttchments keeps
				// the attachment unchanged.
				attachment.vrsPages = (pages != null && pages.Count > 0) ? pages : null;
			}
			else
			{
				// On failure the first page error text goes to the attachment, and the processor
				// context is appended to the conversion error and stored on the message.
				foreach (SinglePageInfo errorPage in pages)
				{
					if (!string.IsNullOrEmpty(errorPage.VrsErrorContext))
					{
						attachment.VRSErrorContext = errorPage.VrsErrorContext;
						break;
					}
				}
				string errorMessage = $"VRS Error:{context}";
				attachment.DocConversionError = attachment.DocConversionError + "\n" + errorMessage;
				_message.doVRSFailed = true;
				_message.VRSErrorMsg = errorMessage;
				// Rejecting sets the message status to Exception and ends the loop after this
				// attachment; otherwise only a warning is logged and processing continues.
				if (_destinationConfig.RejectOnDocConvError)
				{
					_logger.Error(errorMessage + " Rejecting message.");
					_message.SetMessageStatus(eMessageStatus.Exception, errorMessage);
					doRejectMessage = true;
				}
				else
				{
					errorMessage = $"The attachemnt {attachment.LongOrBinaryFileName} of message {_message.ViewUrl} could not be converted. The error is: {attachment.DocConversionError}.";
					_logger.Warn(errorMessage);
				}
			}
			// The input copy is removed here; the work folders remain until ReplaceAttchments
			// deletes them.
			RemoveFile(inputFile);
			}
			finally
			{
			// The processor is disposed for every attachment, including when processing throws.
			processor.Dispose();
			processor = null;
			}
			if (doRejectMessage)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Deletes each non-empty path in the list; a null list does nothing.
	/// </summary>
	private void CleanUp(string[] fileList)
	{
		if (fileList == null)
		{
			return;
		}
		foreach (string file in fileList)
		{
			if (!string.IsNullOrEmpty(file))
			{
				RemoveFile(file);
			}
		}
	}

	/// <summary>
	/// Builds one SinglePageInfo per child of the VRS_results root in the processor's XML result. A
	/// pageisblank element marks the page blank; otherwise a QCLaterContextString element marks it
	/// for later QC, and either one stores its text as context. An errinfo element becomes "Error
	/// on page" plus the Id, errno and errtext. Parse errors are logged and the pages read so far
	/// are returned.
	/// </summary>
	private List<SinglePageInfo> ExtractVRSResult(string context, Attachment att)
	{
		List<SinglePageInfo> pages = new List<SinglePageInfo>();
		try
		{
			if (string.IsNullOrEmpty(context))
			{
				return pages;
			}
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(context);
			XmlElement root = xmlDocument.SelectSingleNode("VRS_results") as XmlElement;
			if (root == null || !root.HasChildNodes)
			{
				return pages;
			}
			XmlNodeList childNodes = root.ChildNodes;
			for (int i = 0; i < childNodes.Count; i++)
			{
				SinglePageInfo page = new SinglePageInfo(att);
				XmlElement pageElement = childNodes[i] as XmlElement;
				if (pageElement.HasAttribute("id"))
				{
					page.Id = pageElement.GetAttribute("id");
				}
				XmlNodeList blankNodes = pageElement.GetElementsByTagName("pageisblank");
				if (blankNodes.Count == 0)
				{
					page.IsBlankPage = false;
					XmlNodeList qcLaterNodes = pageElement.GetElementsByTagName("QCLaterContextString");
					if (qcLaterNodes.Count == 0)
					{
						page.IsVRSQCLater = false;
					}
					else
					{
						page.IsVRSQCLater = true;
						page.VrsContext = qcLaterNodes[0].InnerText;
					}
				}
				else
				{
					page.IsBlankPage = true;
					page.VrsContext = blankNodes[0].InnerText;
				}
				XmlElement errorInfo = pageElement.SelectSingleNode("errinfo") as XmlElement;
				if (errorInfo != null)
				{
					StringBuilder error = new StringBuilder();
					error.Append($"Error on page {page.Id}:");
					if (errorInfo.HasChildNodes)
					{
						XmlElement errorNumber = errorInfo.SelectSingleNode("errno") as XmlElement;
						XmlElement errorText = errorInfo.SelectSingleNode("errtext") as XmlElement;
						if (errorNumber != null)
						{
							error.Append(errorNumber.InnerText);
							error.Append(" ");
						}
						if (errorText != null)
						{
							error.Append(errorText.InnerText);
						}
					}
					page.VrsErrorContext = error.ToString();
				}
				pages.Add(page);
			}
		}
		catch (Exception ex)
		{
			_logger.Error(ex.Message);
		}
		return pages;
	}

	/// <summary>
	/// Copies the attachment and, for an index above 0, appends an underscore and the index to its
	/// hierarchical position and file name, so position P with index 2 becomes P_2; index 0 keeps
	/// both unchanged.
	/// </summary>
	private Attachment Clone(Attachment att, int index)
	{
		Attachment clone = new Attachment(att)
		{
			Extension = att.Extension
		};
		string positionSuffix = string.Empty;
		string nameSuffix = string.Empty;
		if (index > 0)
		{
			positionSuffix = "_" + index;
			nameSuffix = "_" + index;
		}
		clone.HierarchicalPosition = att.HierarchicalPosition + positionSuffix;
		clone.LongOrBinaryFileName = att.LongOrBinaryFileName + nameSuffix;
		return clone;
	}
}
/// <summary>
/// Collects the page attachments made from one source attachment, keyed by that source's Id.
/// </summary>
internal class ImagesFromVRS
{
	public string Id;

	public List<Attachment> attachments = new List<Attachment>();
}
