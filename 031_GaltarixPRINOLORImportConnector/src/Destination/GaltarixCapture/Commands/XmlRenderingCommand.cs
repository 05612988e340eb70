/*
 * Renders a message's input XML into document attachments. The XML is written to a temporary file
 * and transformed by an external command-line tool with an XSLT stylesheet into an RTF file. The
 * RTF file is then sent to a document conversion web service, which is asked for PDF and/or TIFF
 * as the destination config says. Each returned format is inserted as an attachment directly after
 * the attachment that holds rootXml. A missing stylesheet, missing XML, incomplete response or any
 * exception leads instead to AttachOriginal, which inserts the raw XML as "Original.xml" with the
 * error text. Execute always reports success, so failures show up only as DocConversionError on
 * that attachment. The temporary files are deleted at the end either way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Web.Services;
using System.Linq;
using System.Text;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Galtarix.PRINOLOR.ImportConnector.MessageSource;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.XmlMapping;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture.Commands
{
	/// <summary>
	/// Command for Xml Rendering based on the assigned schema
	/// </summary>
	public class XmlRenderingCommand : GaltarixCaptureCommandBase, IGaltarixCaptureCommand
	{
		/// <summary>
		/// Its InputXml is the rendering source and its BodyAttachments list is modified in place
		/// by both insert paths.
		/// </summary>
		private Message _msg;
		/// <summary>
		/// Supplies the service URL and the server user and password used to build the conversion
		/// service credentials.
		/// </summary>
		private ConnectionConfig _connectionConfig;
		/// <summary>
		/// Supplies the schema folder name and all conversion options: formats, image setting,
		/// PDF/A option and whether to attach the source.
		/// </summary>
		private DestinationConfig _config;
		private GaltarixCaptureImportWrapper _importer;
		private Logger _logger = Logger.GetLoggerInstance(typeof(XmlRenderingCommand));

		public XmlRenderingCommand(GaltarixCaptureImportWrapper importer, ConnectionConfig connectionConfig, DestinationConfig config, Message msg)
			: base()
		{
			this._msg = msg;
			this._connectionConfig = connectionConfig;
			this._config = config;
			this._importer = importer;
		}

		/// <summary>
		/// Returning true keeps BatchCommand from switching to finalize-only mode; rendering
		/// problems are recorded on the Original.xml attachment instead.
		/// </summary>
		public bool Execute()
		{
			DoXmlRendering();
			return true;
		}

		private byte[] String2ByteArray(string str)
		{
			System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
			return encoding.GetBytes(str);
		}

		private void DoXmlRendering()
		{
			// Read before the try block but checked inside it, so a null InputXml is handled by
			// the catch and AttachOriginal.
			XmlDocument inputXml = this._msg.InputXml;
			string errorText;
			DateTime startTime = DateTime.Now;
			Attachment attach;
			string schemaBasePath = string.Empty;
			// The schema folder is named by FolderID when set, else by DestinationName, under the
			// brand's schemas path.
			if (string.IsNullOrEmpty(this._config.FolderID))
			{
                schemaBasePath = Path.Combine(Config.Brand.BrandProviderRegistry.Instance().GetSchemasPath(), this._config.DestinationName);
			}
			else
			{
                schemaBasePath = Path.Combine(Config.Brand.BrandProviderRegistry.Instance().GetSchemasPath(), this._config.FolderID);
			}
			string renderXsltFile = Path.Combine(schemaBasePath, InputSchema.RENDER_XSLT);

			// One GUID-based stem is shared by both temp files, e.g. "out-{guid}." becomes
			// "out-{guid}.xml" for input and "out-{guid}.rtf" for output, keeping parallel
			// renderings apart.
			string altovaInxml = string.Format("out-{0}.", Guid.NewGuid());
			string altovaInxmlPath = Path.Combine(System.IO.Path.GetTempPath(), altovaInxml + "xml");
			string altovaOutpath = Path.Combine(System.IO.Path.GetTempPath(), altovaInxml + "rtf");
			try
			{

				// Falls back to the default stylesheet; if neither exists, the exception names
				// both paths.
				if (!File.Exists(renderXsltFile))
				{
					string missingXsltFile = renderXsltFile;
					renderXsltFile = Path.Combine(schemaBasePath, InputSchema.RENDER_XSLT_DEFAULT);
					if (!File.Exists(renderXsltFile))
					{
						throw new Exception(string.Format("Neither rendering Xslt style sheet {0} nor the default one {1} found", missingXsltFile, renderXsltFile));
					}
				}

				if (inputXml == null)
				{
					throw new Exception("Message does not contain xml data for rendering");
				}
		
				// A null encoding makes XmlTextWriter write UTF-8.
				using (XmlTextWriter writer = new XmlTextWriter(altovaInxmlPath, null))
				{
					writer.Formatting = System.Xml.Formatting.Indented;
					inputXml.Save(writer);
					writer.Flush();
					writer.Close();
					writer.Dispose();
				}

				// The external transform reads the stylesheet and input XML and is expected to
				// write the RTF to altovaOutpath.
				CmdLineExeHost xmlRendering = new CmdLineExeHost(new AltovaXmlExe(renderXsltFile, altovaInxmlPath, altovaOutpath));

				errorText = string.Empty;
				xmlRendering.Execute(out errorText);
                using (docconv.docconvService svc = new docconv.docconvService())
                {
                    docconv.ConvertToBinary svcRequest = new docconv.ConvertToBinary();
                    svcRequest.Options = new docconv.OptionsType();
                    // Enum.Parse and int.Parse inside this call throw on unknown setting text,
                    // which ends in the catch below.
                    svcRequest.Options.ConversionDetails = this.CreateConversionDetailsEx(_config.ConversionImageFormatOption, _config.PdfANormalizationOption, _config.bAttachSource);
                    // Pdf and Tif are set to 1 only when enabled; the response handling below
                    // checks exactly these values.
                    if (_config.DocumentConversionOptionPdf)
                        svcRequest.Options.Pdf = 1;

                    if (_config.DocumentConversionOptionTiff)
                        svcRequest.Options.Tif = 1;
                    
                    // Completed below with the name of the missing response part.
                    string convFailError = string.Format("Document conversion of RTF file {0} failed. Convert did not create ", altovaOutpath);

                    // The XML serializer only sends WaitTimeSec when its Specified flag is true.
                    svcRequest.Options.WaitTimeSec = 120;
                    svcRequest.Options.WaitTimeSecSpecified = true;
                    svcRequest.Content = new docconv.ConvertToBinaryContent();
                    // If the transform produced no RTF file, opening it throws here and the
                    // rendering falls back to Original.xml.
                    svcRequest.Content.FileContent = Convert.FromBase64String(FileContentToBase64(altovaOutpath));
                    svcRequest.Content.FileName = Path.GetFileName(altovaOutpath);
                    svc.credentials = MessageSource.MC.Licensing.GetDocconvLicenseElement("ConvertToBinary", _connectionConfig.GetServerUser(), _connectionConfig.GetServerPassword());
                    svc.Url = _connectionConfig.TwsUrl;
                    // A synchronous call; a null response or missing Alternatives is turned into
                    // an exception below.
                    docconv.ConvertToBinaryResponse svcResponse = svc.Convert(svcRequest);

                    if (svcResponse != null)
                    {
                        if (svcResponse.Alternatives != null)
                        {
                            // The index of the rootXml attachment, or -1 if none, so ++i inserts
                            // at 0; with rootXml at 3, PDF goes to 4 and TIF to 5, or TIF to 4 if
                            // PDF was skipped.
                            int i = this._msg.BodyAttachments.FindIndex(att => att.rootXml != null);
                            if (1 == svcRequest.Options.Pdf)
                            {
                                if (svcResponse.Alternatives.PDF != null && svcResponse.Alternatives.PDF.Content != null)
                                {
                                    // Checking by fixed file name and the rendering flag keeps a
                                    // repeated run on the same message from adding a second
                                    // xml.pdf.
                                    List<Attachment> pdfAtts = _msg.BodyAttachments.FindAll(x => x.FileName == "xml.pdf" && x.IsXmlRendering);
                                    if (pdfAtts == null || pdfAtts.Count == 0)
                                    {
                                        attach = new Attachment(_msg.QueueId);
                                        attach.IsXmlRendering = true;
                                        attach.ContentType = "application/pdf";
                                        attach.Extension = Path.GetExtension(svcResponse.Alternatives.PDF.FileName);
                                        attach.FileName = "xml.pdf"; // IMPORTANT: do not use the file name from the response

                                        string tempFile = Helper.GetTempFile(attach.FileName, _msg.QueueId);
                                        attach.ConvertByteArrayToFile(svcResponse.Alternatives.PDF.Content, tempFile);

                                        this._msg.BodyAttachments.Insert(++i, attach);
                                        _logger.Debug("Inserted xml.pdf in attachment list");
                                    }
                                    else
                                    {
                                        _logger.Debug("Skipped adding xml.pdf in attachment list as the list already contains it");
                                    }
                                    
                                }
                                else
                                {
                                    // Only attaches the original with an error; no exception is
                                    // thrown, so the TIF branch still runs.
                                    AttachOriginal(string.Format("{0}ConvertToBinaryResponse.Alternatives.PDF", convFailError));
                                }
                            }

                            if (1 == svcRequest.Options.Tif)
                            {
                                if (svcResponse.Alternatives.TIF != null && svcResponse.Alternatives.TIF.Content != null)
                                {
                                    List<Attachment> tifAtts = _msg.BodyAttachments.FindAll(x => x.FileName == "xml.tif" && x.IsXmlRendering);
                                    if (tifAtts == null || tifAtts.Count == 0)
                                    {
                                        attach = new Attachment(_msg.QueueId);
                                        attach.IsXmlRendering = true;

                                        attach.Extension = Path.GetExtension(svcResponse.Alternatives.TIF.FileName);
                                        attach.ContentType = "image/tiff";
                                        attach.FileName = "xml.tif"; // IMPORTANT: do not use the file name from the response

                                        string tempFile = Helper.GetTempFile(attach.FileName, _msg.QueueId);
                                        attach.ConvertByteArrayToFile(svcResponse.Alternatives.TIF.Content, tempFile);

                                        this._msg.BodyAttachments.Insert(++i, attach);
                                        _logger.Debug("Inserted xml.tif in attachment list");
                                    }
                                    else
                                    {
                                        _logger.Debug("Skipped adding xml.tif in attachment list as the list already contains it");
                                    }
                                }
                                else
                                {
                                    AttachOriginal(string.Format("{0}ConvertToBinaryResponse.Alternatives.TIF", convFailError));
                                }
                            }
                        }
                        else
                        {
                            throw new Exception(string.Format("{0}ConvertToBinaryResponse.Alternatives", convFailError));
                        }
                    }
                    else
                    {
                        throw new Exception(string.Format("{0}ConvertToBinaryResponse", convFailError));
                    }
                } 
			}
			catch (Exception ex )
			{
				// we should not stop if doc conversion crashed; we will not have all the attachments in PDF or TIF, but at least we'll have the Payload.xml file
				string sError = string.Format("Exception in XML rendering:{0}", ex.Message);
				// The exception is not rethrown; the message continues with the Original.xml
				// attachment holding the error text.
				_logger.Error(sError);
				AttachOriginal(sError);
			}
			finally
			{
				// Cleanup errors are swallowed so they cannot replace the rendering outcome.
				try
				{
					if (File.Exists(altovaInxmlPath))
					{
						File.Delete(altovaInxmlPath);
					}

					if (File.Exists(altovaOutpath))
					{
						File.Delete(altovaOutpath);
					}
				}
				catch
				{
					//don't care
				}
			}
		}

		private void AttachOriginal(string errorText)
		{
			// The limit i counts the enabled formats, so each failed format can add one
			// Original.xml; e.g. with both formats on, one existing copy still allows a second,
			// and with neither on i is 0 and the method returns at once.
			List<Attachment> xfdfAtts = _msg.BodyAttachments.FindAll(x => x.FileName == "Original.xml" && x.IsXmlRendering);
			int i = 0;
			if (_config.DocumentConversionOptionPdf)
				i++;
			if (_config.DocumentConversionOptionTiff)
				i++;
			if (xfdfAtts.Count >= i)
			{
				_logger.Debug("Skipped adding Original.xml in attachment list as the list already contains it");
				return;
			}

			Attachment res = new Attachment(_msg.QueueId);
			res.IsXmlRendering = true;
			res.DocConversionError = errorText;
			res.FileName = "Original.xml";
			res.Extension = "xml";
			// Uses the input XML held by the message; a null InputXml gives empty content.
			res.Content = _msg.InputXml != null ? Encoding.UTF8.GetBytes(_msg.InputXml.OuterXml) : new byte[0];
			res.ContentType = "text/xml";
			res.IsOriginal = true;
			// Inserted right after the rootXml attachment, or at 0 if there is none, which places
			// it ahead of any PDF or TIF inserted there earlier.
			int index = _msg.BodyAttachments.FindIndex(att => att.rootXml != null);
			_msg.BodyAttachments.Insert(++index, res);
			_logger.Debug("Inserted Original.xml in attachment list");
		}

		/// <summary>
		/// Converts a file content into a base64 encoded string
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		private string FileContentToBase64(string filePath)
		{
			// Reads the whole file with a single Read sized to the file length; a missing file
			// throws to the caller.
			FileStream fs;
			byte[] buff;

			try
			{
				fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
				buff = new byte[fs.Length];
				// Read the contents of the file
				fs.Read(buff, 0, (int)fs.Length);
				// Close the inbound file
				fs.Close();
			}
			catch (Exception ex)
			{
				throw ex;
			}

			// Convert the file bits to a base64 encoded string.
			try
			{
				return Convert.ToBase64String(buff, 0, buff.Length);
			}
			catch (ArgumentNullException nex)
			{
				throw nex;
			}
		}

        /// <summary>
        /// Resolution and coding come from the image setting string, and both enum values are
        /// parsed by name from config strings, so an unknown name throws ArgumentException.
        /// </summary>
        private docconv.ConversionDetailsType CreateConversionDetailsEx(string setting, string pdfNormalizationOption, bool bAttachSource)
        {
            docconv.ConversionDetailsType convDetails = new docconv.ConversionDetailsType();
            int resolution;
            string imgCoding;
            this.SplitConversionDetails(setting, out resolution, out imgCoding);
            convDetails.ImageResolution = resolution;
            convDetails.ImageCoding = (docconv.ConversionDetailsTypeImageCoding)Enum.Parse(typeof(docconv.ConversionDetailsTypeImageCoding), imgCoding);
            convDetails.PDFACompliance = (docconv.ConversionDetailsTypePDFACompliance)Enum.Parse(typeof(docconv.ConversionDetailsTypePDFACompliance), pdfNormalizationOption);
            convDetails.AttachSourceFile = bAttachSource ? 1 : 0;
            return convDetails;
        }

        private void SplitConversionDetails(string setting, out int resolution, out string coding)
        {
            // Exactly two space-separated words are needed, e.g. "300 T6" gives 300 and "T6"; a
            // single word such as "300" falls back to 200 and "T6", while a non-numeric first word
            // makes int.Parse throw.
            string[] words = setting.Split(' ');
            if (words != null && words.Length == 2)
            {
                resolution = int.Parse(words[0]);
                coding = words[1];
            }
            else
            {
                resolution = 200; // default
                coding = "T6"; // default
            }
        }

	}
}
