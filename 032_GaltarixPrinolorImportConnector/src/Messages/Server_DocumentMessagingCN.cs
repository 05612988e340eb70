/*
 * Wraps a remote document conversion service, reached through the docconv proxy, to turn message
 * attachments into PDF, TIFF, MSG or EML alternatives, to unpack archives or PDF portfolios into
 * separate attachments, and to merge several binaries into one PDF. Each operation builds a
 * request object and sets credentials from InternalLicense, using the password, username and URL
 * stored by the constructor. It then calls the service inside a using block and maps the response
 * back onto Attachment objects. Most operations report through a ConversionResult whose Code is 0
 * or 1, return data through out parameters, and catch and log exceptions instead of throwing them.
 * Settings come either from a DestinationConfig found by name or from caller-supplied
 * DocumentConversionOptions, and both paths read the image format through SplitConversionDetails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Text;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.cyroto.Licensing;
using Galtarix.PRINOLOR.ImportConnector.Scripting;
using docconv = Galtarix.PRINOLOR.ImportConnector.docconv;

namespace Galtarix.PRINOLOR.ImportConnector.Messages;

/// <summary>
/// Holds the service URL and credentials for its whole lifetime and reuses them on every call,
/// while a fresh docconv service proxy is created and disposed inside each operation.
/// </summary>
public class DocumentConverter : IDocumentConverter
{
    /// <summary>
    /// Composite format whose {0} is the input file name; it is used when the service returns no
    /// response or a response without alternatives.
    /// </summary>
    public const string ADD_INFO_DOCCONV_FAILED_s = "Failed to convert {0} to PDF/TIFF";

    /// <summary>
    /// The password, username and URL are passed to InternalLicense.GetDocconvLicenseElement and
    /// the proxy on every service call; nothing here checks them for null or empty.
    /// </summary>
    private readonly string _messageConnectorPassword;

    private readonly string _messageConnectorUsername;

    private readonly string _messageConnectorUrl;

    private readonly Message _message;

    /// <summary>
    /// The parameter order is password, then username, then URL; callers passing username first
    /// would silently swap the two credentials.
    /// </summary>
    public DocumentConverter(Message message, string messageConnectorPassword, string messageConnectorUsername, string messageConnectorUrl)
    {
        _message = message;
        _messageConnectorPassword = messageConnectorPassword;
        _messageConnectorUsername = messageConnectorUsername;
        _messageConnectorUrl = messageConnectorUrl;
    }

    /// <summary>
    /// Builds a string that starts with "0", followed by the Base64 form of each non-empty
    /// password's UTF-8 bytes plus a trailing comma, e.g. ["ab"] gives "0YWI=,". An empty list
    /// gives an empty string, a list of only null or empty entries gives "0", and a null list
    /// throws.
    /// </summary>
    private string EncodePasswordsToBase64(List<string> passwords)
    {
        if (passwords.Count <= 0)
        {
            return string.Empty;
        }

        StringBuilder stringBuilder = new StringBuilder("0");
        foreach (string password in passwords)
        {
            if (!string.IsNullOrEmpty(password))
            {
                stringBuilder.Append(System.Convert.ToBase64String(Encoding.UTF8.GetBytes(password)) + ",");
            }
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Copies the secure string into an unmanaged Unicode buffer, reads it back as a managed
    /// string, and zeroes and frees the buffer in the finally block. A zero-length value returns an
    /// empty string without allocating; a null value throws on the Length check.
    /// </summary>
    public static string SecureStringToString(SecureString value)
    {
        if (value.Length <= 0)
        {
            return string.Empty;
        }

        // Starts at zero so the finally block has a defined pointer to release even if the
        // allocation itself throws.
        IntPtr ptr = IntPtr.Zero;
        try
        {
            ptr = Marshal.SecureStringToGlobalAllocUnicode(value);
            return Marshal.PtrToStringUni(ptr);
        }
        finally
        {
            Marshal.ZeroFreeGlobalAllocUnicode(ptr);
        }
    }

    /// <summary>
    /// Joins the passwords with the control character of code 30, e.g. ["a","b"] becomes "a", char
    /// 30, "b", and returns whatever Security.Encryption.EncryptString writes to its out value
    /// under the SHORT_PREFIX flag. An empty list short-circuits to an empty string.
    /// </summary>
    public static string EncryptPasswords(List<string> passwords)
    {
        if (passwords.Count < 1)
        {
            return string.Empty;
        }
        string outValue = string.Empty;
        Security.Encryption.EncryptString(string.Join(((char)30).ToString(), passwords.ToArray()), out outValue, Security.Encryption.ConvFlags.SHORT_PREFIX);
        return outValue;
    }

    /// <summary>
    /// Converts one attachment using the options of the destination whose ToString matches
    /// destinationName. Output starts as an empty list, stays empty when the service gives nothing
    /// back, and becomes null only when an exception is caught.
    /// </summary>
    public ConversionResult Convert(out List<Attachment> output, Attachment input, string destinationName)
    {
        ConversionResult conversionResult = new ConversionResult
        {
            Code = 0,
            Message = string.Empty
        };
        output = new List<Attachment>();
        try
        {
            // Find returns null for an unknown name, and CreateConverter then dereferences it, so
            // a bad destination ends in the catch block with Code 1 and a null output.
            DestinationConfig destinationConfig = ConfigInfo.Load(true).Destinations.Find((DestinationConfig destination) => destination.ToString() == destinationName);

            using (docconv.docconvService service = new docconv.docconvService())             
            {
                // CreateConverter sets only Pdf and Tif, so the Msg and Eml branches below depend
                // on the values OptionsType holds by default.
                Galtarix.PRINOLOR.ImportConnector.docconv.ConvertToBinary converter = CreateConverter(destinationConfig);
                // The license element is built for the "ConvertToBinary" operation and must be on
                // the proxy before Convert is called.
                service.credentials = InternalLicense.GetDocconvLicenseElement("ConvertToBinary", _messageConnectorUsername, _messageConnectorPassword);
                service.Url = _messageConnectorUrl;
                converter.Content = new docconv.ConvertToBinaryContent();
                converter.Content.FileContent = input.Content;
                converter.Content.FileName = input.FileName;
                docconv.ConvertToBinaryResponse res = service.Convert(converter);

                // The failure text is also written to input.DocConversionError, so the caller can
                // see it on the attachment itself; output is still the empty list here.
                if (res == null || res.Alternatives == null)
                {
                    conversionResult.Code = 1;
                    conversionResult.Message = string.Format(ADD_INFO_DOCCONV_FAILED_s, input.FileName);
                    input.DocConversionError = conversionResult.Message;
                    return conversionResult;
                }

                // An alternative is added only when its option equals 1 and the service returned
                // content for it. The order PDF, TIFF, MSG, EML sets the order of the output list.
                if (1 == converter.Options.Pdf && res.Alternatives.PDF != null && res.Alternatives.PDF.Content != null)
                {
                    AddConversionResult(output, input, "application/pdf", res.Alternatives.PDF.FileName, res.Alternatives.PDF.Content);
                }

                if (1 == converter.Options.Tif && res.Alternatives.TIF != null && res.Alternatives.TIF.Content != null)
                {
                    AddConversionResult(output, input, "image/tiff", res.Alternatives.TIF.FileName, res.Alternatives.TIF.Content);
                }

                // The lowercased Extension is compared to the literal "msg", so an input already
                // in that format gets no MSG copy of itself; a null Extension throws and lands in
                // the catch block.
                if (1 == converter.Options.Msg && input.Extension.ToLower() != "msg" && res.Alternatives.MSG != null && res.Alternatives.MSG.Content != null)
                {
                    AddConversionResult(output, input, "application/vnd.ms-outlook", res.Alternatives.MSG.FileName, res.Alternatives.MSG.Content);
                }

                if (1 == converter.Options.Eml && input.Extension.ToLower() != "eml" && res.Alternatives.EML != null && res.Alternatives.EML.Content != null)
                {
                    AddConversionResult(output, input, "message/rfc822", res.Alternatives.EML.FileName, res.Alternatives.EML.Content);
                }
            }
        }
        catch (Exception ex)
        {
            // Any alternatives already added are discarded, because output is replaced with null.
            output = null;
            conversionResult.Code = 1;
            conversionResult.Message = ex.ToString();
            LogRegistry.GetLoggerInstance().LogError(GetType(), "DocumentConverter script FAILED with exception : ", ex);
        }
        return conversionResult;
    }

    /// <summary>
    /// Deep-copies the input through ObjectCloner so the result keeps the input's metadata in a
    /// separate object, then overwrites disposition, type, names and creation time. Extension takes
    /// Path.GetExtension's dotted form, e.g. "doc.pdf" gives ".pdf". The bytes go to a temp file
    /// keyed by file name and the input's QueueId. Attachment must be serializable or the clone
    /// throws.
    /// </summary>
    private void AddConversionResult(List<Attachment> convertedList, Attachment input, string contentType, string fileName, byte[] content)
    {
        Attachment attachment = ObjectCloner.Clone(input);
        attachment.ContentDisposition = "attachment";
        attachment.ContentType = contentType;
        attachment.Extension = Path.GetExtension(fileName);
        attachment.FileName = fileName;
        attachment.LongOrBinaryFileName = fileName;
        attachment.CreationDate = DateTime.Now;
        string tempFile = Helper.GetTempFile(attachment.FileName, input.QueueId);
        attachment.ConvertByteArrayToFile(content, tempFile);
        convertedList.Add(attachment);
    }
    /// <summary>
    /// Converts each item by destination name and gathers the outputs of items that succeeded.
    /// conversionResult is overwritten each pass, so the returned code reflects only the last item.
    /// For example, A failing then B succeeding returns Code 0 with only B's alternatives, and A's
    /// error survives only on A.DocConversionError. An empty input returns Code 0 and an empty
    /// list.
    /// </summary>
    public ConversionResult Convert(out List<Attachment> output, List<Attachment> input, string destinationName)
    {
        ConversionResult conversionResult = new ConversionResult
        {
            Code = 0,
            Message = string.Empty
        };
        List<Attachment> list = new List<Attachment>();
        try
        {
            foreach (Attachment item in input)
            {
                List<Attachment> itemOutput = null;
                conversionResult = Convert(out itemOutput, item, destinationName);
                if (conversionResult.Code == 0 && itemOutput != null)
                {
                    list.AddRange(itemOutput);
                }
            }
        }
        catch (Exception ex)
        {
            output = null;
            conversionResult.Code = 1;
            conversionResult.Message = ex.ToString();
            LogRegistry.GetLoggerInstance().LogError(GetType(), "DocumentConverter script FAILED with exception : ", ex);
        }
        // This runs after the catch block, so even after an exception output is the list collected
        // so far rather than null.
        output = list;
        return conversionResult;
    }

    /// <summary>
    /// Converts one attachment with caller-supplied options instead of a destination, copying all
    /// four format flags. Unlike the destination overload, output stays null unless at least one
    /// alternative was produced.
    /// </summary>
    public ConversionResult Convert(out List<Attachment> output, Attachment input, DocumentConversionOptions converstionOptions)
    {
        ConversionResult conversionResult = new ConversionResult
        {
            Code = 0,
            Message = string.Empty
        };
        output = null;

        List<Attachment> NewBatchSplitAttachments = new List<Attachment>();
        try
        {
            using (docconv.docconvService service = new docconv.docconvService())
            {
                docconv.ConvertToBinary converter = new docconv.ConvertToBinary();
                converter.Options = new docconv.OptionsType();
                converter.Options.Tif = converstionOptions.Tif;
                converter.Options.Pdf = converstionOptions.Pdf;
                converter.Options.Msg = converstionOptions.Msg;
                converter.Options.Eml = converstionOptions.Eml;
                if (converstionOptions.WaitTimeSecSpecified)
                {
                    converter.Options.WaitTimeSec = converstionOptions.WaitTimeSec;
                    // When WaitTimeSec comes from the caller, it is sent as specified; otherwise the
                    // 120-second fallback below is sent as specified.
                    converter.Options.WaitTimeSecSpecified = true;
                }
                else
                {
                    converter.Options.WaitTimeSec = 120;
                    converter.Options.WaitTimeSecSpecified = true;
                }
                // A null ConversionDetails on the options makes ToConversionDetails throw, which
                // ends in the catch block.
                converter.Options.ConversionDetails = ToConversionDetails(converstionOptions.ConversionDetails);
                service.credentials = InternalLicense.GetDocconvLicenseElement("ConvertToBinary", _messageConnectorUsername, _messageConnectorPassword);
                service.Url = _messageConnectorUrl;
                converter.Content = new docconv.ConvertToBinaryContent();
                converter.Content.FileContent = input.Content;
                converter.Content.FileName = input.FileName;
                docconv.ConvertToBinaryResponse res = service.Convert(converter);

                if (res == null || res.Alternatives == null)
                {
                    conversionResult.Code = 1;
                    conversionResult.Message = string.Format(ADD_INFO_DOCCONV_FAILED_s, input.FileName);
                    input.DocConversionError = conversionResult.Message;
                    return conversionResult;
                }

                if (1 == converter.Options.Pdf && res.Alternatives.PDF != null && res.Alternatives.PDF.Content != null)
                {
                    AddConversionResult(NewBatchSplitAttachments, input, "application/pdf", res.Alternatives.PDF.FileName, res.Alternatives.PDF.Content);
                }

                if (1 == converter.Options.Tif && res.Alternatives.TIF != null && res.Alternatives.TIF.Content != null)
                {
                    AddConversionResult(NewBatchSplitAttachments, input, "image/tiff", res.Alternatives.TIF.FileName, res.Alternatives.TIF.Content);
                }

                if (1 == converter.Options.Msg && input.Extension.ToLower() != "msg" && res.Alternatives.MSG != null && res.Alternatives.MSG.Content != null)
                {
                    AddConversionResult(NewBatchSplitAttachments, input, "application/vnd.ms-outlook", res.Alternatives.MSG.FileName, res.Alternatives.MSG.Content);
                }

                if (1 == converter.Options.Eml && input.Extension.ToLower() != "eml" && res.Alternatives.EML != null && res.Alternatives.EML.Content != null)
                {
                    AddConversionResult(NewBatchSplitAttachments, input, "message/rfc822", res.Alternatives.EML.FileName, res.Alternatives.EML.Content);
                }
            }
        }
        catch (Exception ex)
        {
            output = null;
            // The exception text is only logged; the result and the attachment get a fixed message
            // instead.
            input.DocConversionError = "Document Conversion failed";
            conversionResult.Code = 1;
            conversionResult.Message = "Document Conversion failed";
            LogRegistry.GetLoggerInstance().LogError(GetType(), "DocumentConverter script FAILED with exception : ", ex);
            return conversionResult;
        }
        // Output stays null when the service answered but none of its alternatives matched the
        // requested flags.
        if (NewBatchSplitAttachments.Count > 0)
        {
            output = NewBatchSplitAttachments;
        }

        return conversionResult;
    }

    /// <summary>
    /// Applies the options overload to each item with the same last-item-wins result code. Unlike
    /// the destination list overload, an exception here leaves output null instead of the partial
    /// list. Items whose conversion produced nothing return a null output and are skipped.
    /// </summary>
    public ConversionResult Convert(out List<Attachment> output, List<Attachment> input, DocumentConversionOptions converstionOptions)
    {
        ConversionResult conversionResult = new ConversionResult
        {
            Code = 0,
            Message = string.Empty
        };
        List<Attachment> list = new List<Attachment>();
        try
        {
            foreach (Attachment item in input)
            {
                List<Attachment> itemOutput = null;
                conversionResult = Convert(out itemOutput, item, converstionOptions);
                if (conversionResult.Code == 0 && itemOutput != null)
                {
                    list.AddRange(itemOutput);
                }
            }

            output = list;
        }
        catch (Exception ex)
        {
            output = null;
            conversionResult.Code = 1;
            conversionResult.Message = "Document Conversion failed";
            LogRegistry.GetLoggerInstance().LogError(GetType(), "DocumentConverter script FAILED with exception : ", ex);
        }
        return conversionResult;
    }

    /// <summary>
    /// Sends the input to the service's unzip operation and turns the reply into attachments. If
    /// the first reply item is an XML node array whose parent name contains "no-archive", the input
    /// itself is passed through. If it is contentPart items, each becomes a new attachment. Any
    /// other item type is rejected as an invalid PDF portfolio.
    /// </summary>
    public ConversionResult Extract(out List<Attachment> output, Attachment input, DocumentExtractOptions options)
    {
        ConversionResult conversionResult = new ConversionResult
        {
            Code = 0,
            Message = string.Empty
        };
        List<Attachment> list = new List<Attachment>();
        output = null;

        // The proxy is created outside the try block, so an exception while constructing it
        // reaches the caller.
        using (docconv.docconvService service = new docconv.docconvService())
        {
            try
            {
                // The license element here is requested for the "unzip" operation rather than
                // "ConvertToBinary".
                service.credentials = InternalLicense.GetDocconvLicenseElement("unzip", _messageConnectorUsername, _messageConnectorPassword);
                service.Url = _messageConnectorUrl;
                docconv.unzip unzip = new docconv.unzip();
                unzip.binary = input.Content;
                // Path.GetExtension keeps the leading dot, e.g. "pack.zip" sends ".zip".
                unzip.extension = Path.GetExtension(input.FileName);
                docconv.content content = service.unzip(unzip);
                if (content != null)
                {
                    // The check matches on the runtime type's name string. An empty Items array
                    // throws IndexOutOfRangeException, which the catch turns into Code 1.
                    if (content.Items[0].GetType().ToString().Contains("System.Xml.XmlNode[]"))
                    {
                        var xmlnodeArray = (System.Xml.XmlNode[])content.Items[0];
                        // An XML node array without the "no-archive" parent adds nothing, so the
                        // method returns Code 0 with an empty list.
                        if (xmlnodeArray[0].ParentNode.Name.Contains("no-archive"))
                            list.Add(input);
                    }
                    else
                    {
                        if (!content.Items[0].GetType().Name.Contains("contentPart"))
                        {
                            conversionResult.Code = 1;
                            conversionResult.Message = "Input PDF file is not a valid PDF Portfolio document";
                            input.DocConversionError = "Input PDF file is not a valid PDF Portfolio document";
                            LogRegistry.GetLoggerInstance().LogError(GetType(), conversionResult.Message);
                            // This early return leaves output null, because the assignment after
                            // the using block is never reached.
                            return conversionResult;
                        }
                        // Every item is cast to contentPart, so a reply mixing item types throws
                        // part way; the catch then returns Code 1 with the parts gathered so far.
                        foreach (docconv.contentPart contentPart in content.Items)
                        {
                            // Each extracted part is created with the input's queue id and gets
                            // only the name and dates the MIME header supplies.
                            Attachment attachment = new Attachment(input.GetQueueId());
                            if (!string.IsNullOrEmpty(contentPart.mimeheader.contentdisposition.filename))
                            {
                                attachment.FileName = attachment.LongOrBinaryFileName = contentPart.mimeheader.contentdisposition.filename;
                            }

                            if (!string.IsNullOrEmpty(contentPart.mimeheader.contentdisposition.creationdate))
                            {
                                // DateTime.Parse uses the current culture, so a date string in
                                // another format throws and ends the whole extraction in the catch
                                // block.
                                attachment.CreationDate = DateTime.Parse(contentPart.mimeheader.contentdisposition.creationdate);
                            }

                            if (!string.IsNullOrEmpty(contentPart.mimeheader.contentdisposition.modificationdate))
                            {
                                attachment.ModificationDate = DateTime.Parse(contentPart.mimeheader.contentdisposition.modificationdate);
                            }

                            // The part's binary is expected as an XML node array whose first node
                            // holds Base64 text; it is decoded into the new attachment's Content.
                            System.Xml.XmlNode[] value = (System.Xml.XmlNode[])contentPart.content.binary;
                            attachment.Content = System.Convert.FromBase64String(value[0].Value);
                            attachment.ContentDisposition = "attachment";
                            list.Add(attachment);
                        }
                    }
                }
                else
                {
                    input.DocConversionError = "Unzip Opearation Failed.";
                    conversionResult.Code = 1;
                    conversionResult.Message = "Unzip Opearation Failed.";
                }
            }
            catch (Exception ex)
            {
                // Only Code and the attachment's error are set here, so the returned Message stays
                // empty and the exception details appear only in the log.
                input.DocConversionError = "Unzip Opearation Failed.";
                conversionResult.Code = 1;
                LogRegistry.GetLoggerInstance().LogError(GetType(), "DocumentConversion Operation FAILED with the Exception: ", ex);
            }
        }

        output = list;
        return conversionResult;
    }

    /// <summary>
    /// Merges every input into one combined PDF in a single service call. On success, output is a
    /// new attachment flagged isConcatenatedFile. A null or empty input list returns Code 1 before
    /// any service call.
    /// </summary>
    public ConversionResult CombineBinaries(out Attachment output, List<Attachment> input, DocumentCombineOptions options)
    {
        output = null;

        ConversionResult conversionResult = new ConversionResult
        {
            Code = 0,
            Message = string.Empty
        };

        LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Running DocumentConverter script to combine binaries before message import into KC ...");
        if (input == null || input.Count == 0)
        {
            LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Cannot run the script as the message doesnot contain Body or Attachments...");
            conversionResult.Code = 1;
            conversionResult.Message = "Cannot run the script as the message doesnot contain Body or Attachments...";
            return conversionResult;
        }
        // The combined attachment takes the first input's QueueId.
        Attachment attachment = new Attachment(input[0].QueueId);

        try
        {
            using (docconv.docconvService combineService = new docconv.docconvService())
            {
                docconv.CombineBinaries combineBinaries = new docconv.CombineBinaries();
                combineBinaries.CombineOptions = ToCombineOptions(options);
                // The request array has one slot per input, and inputs without content or without
                // a usable name leave their slot null in the request.
                combineBinaries.Content = new docconv.CombineBinariesContent[input.Count];
                for (int i = 0; i < input.Count; i++)
                {
                    if (input[i].Content != null && input[i].Content.Length != 0)
                    {
                        // The ?? chain takes the first non-null name, even if it is blank. For
                        // example, FileName "" with OriginalFileName "a.pdf" picks "", fails this
                        // check, and leaves the slot empty.
                        if (!string.IsNullOrWhiteSpace(input[i].FileName ?? input[i].OriginalFileName ?? input[i].LongOrBinaryFileName))
                        {
                            combineBinaries.Content[i] = new docconv.CombineBinariesContent();
                            combineBinaries.Content[i].FileContent = input[i].Content;
                            combineBinaries.Content[i].FileName = input[i].FileName ?? input[i].OriginalFileName ?? input[i].LongOrBinaryFileName;
                        }
                    }
                }

                combineService.credentials = InternalLicense.GetDocconvLicenseElement("CombineBinaries", _messageConnectorUsername, _messageConnectorPassword);
                combineService.Url = _messageConnectorUrl;
                docconv.CombineBinariesResponse combineResult = combineService.Combine(combineBinaries);

                // A null response object throws here and is handled by the catch block with a null
                // output.
                if (combineResult.Alternatives != null && combineResult.Alternatives.PDF != null)
                {
                    if (combineResult.Alternatives.PDF.FileName != null)
                    {
                        attachment.FileName = combineResult.Alternatives.PDF.FileName;
                        attachment.Extension = Path.GetExtension(combineResult.Alternatives.PDF.FileName);
                    }

                    if (combineResult.Alternatives.PDF.Content != null)
                    {
                        attachment.Content = combineResult.Alternatives.PDF.Content;
                        attachment.ContentDisposition = "attachment";
                        attachment.isConcatenatedFile = true;
                        attachment.CreationDate = DateTime.Now;
                    }
                }
                // Success needs both content and a name. Otherwise the partially filled attachment
                // is still returned with DocConversionError set, while the exception path returns
                // null.
                if (attachment.Content != null && attachment.FileName != null)
                {
                    output = attachment;
                    conversionResult.Code = 0;
                    conversionResult.Message = "Combine operation successful";
                }
                else
                {
                    attachment.DocConversionError = "Document Combine operation Failed.";
                    output = attachment;
                    conversionResult.Code = 1;
                    conversionResult.Message = "Document Combine operation Failed.";
                }
            }
        }
        catch (Exception ex)
        {
            output = null;
            conversionResult.Code = 1;
            conversionResult.Message = "Document Combine operation Failed.";
            LogRegistry.GetLoggerInstance().LogError(GetType(), "DocumentConverter script: CombineBinaries() API FAILED with exception : ", ex);
        }
        return conversionResult;
    }

    /// <summary>
    /// Merges the body into each PDF attachment, one service call per attachment, and
    /// appendBodyFirst decides which document comes first. Body, original and non-PDF attachments
    /// pass through unchanged. Merged attachments are changed in place, with their FileName and
    /// Content replaced.
    /// </summary>
    public ConversionResult CombineBodyWithAttachments(out List<Attachment> output, Attachment body, List<Attachment> input, DocumentCombineOptions options, bool appendBodyFirst)
    {
        ConversionResult conversionResult = new ConversionResult
        {
            Code = 0,
            Message = string.Empty
        };
        List<Attachment> attachmentsWithBody = new List<Attachment>();
        output = null;
        // input.Count is read before the try block, so a null list throws to the caller instead of
        // returning Code 1.
        if (body == null || body.Content == null || body.Content.Length == 0 || input.Count == 0)
        {
            LogRegistry.GetLoggerInstance().LogInfo(GetType(), "Cannot run the script as the message doesnot contain Body or Attachments...");
            conversionResult.Code = 1;
            conversionResult.Message = "Cannot run the script as the message doesnot contain Body or Attachments...";
            return conversionResult;
        }
        try
        {
            foreach (Attachment attachment in input)
            {
                // The Extension is uppercased and compared to the literal "PDF"; a null Extension
                // throws and ends the loop in the catch block.
                if (attachment.IsBody || attachment.IsOriginal || attachment.Extension.ToUpper() != "PDF")
                {
                    attachmentsWithBody.Add(attachment);
                    continue;
                }

                using (docconv.docconvService combineService = new docconv.docconvService())
                {
                    docconv.CombineBinaries combineBinaries = new docconv.CombineBinaries();
                    combineBinaries.CombineOptions = ToCombineOptions(options);
                    // Exactly two slots are sent, one for the body and one for the current
                    // attachment.
                    combineBinaries.Content = new docconv.CombineBinariesContent[2];
                    combineBinaries.Content[0] = new docconv.CombineBinariesContent();
                    combineBinaries.Content[1] = new docconv.CombineBinariesContent();
                    // A PDF attachment without content is dropped from the output, not passed
                    // through, and the proxy is still disposed by the using block.
                    if (attachment.Content == null || attachment.Content.Length == 0)
                    {
                        continue;
                    }

                    if (appendBodyFirst)
                    {
                        combineBinaries.Content[0].FileContent = body.Content;
                        combineBinaries.Content[1].FileContent = attachment.Content;
                        combineBinaries.Content[0].FileName = body.FileName ?? body.OriginalFileName ?? body.LongOrBinaryFileName;
                        combineBinaries.Content[1].FileName = attachment.FileName ?? attachment.OriginalFileName ?? attachment.LongOrBinaryFileName;
                    }
                    else
                    {
                        combineBinaries.Content[0].FileContent = attachment.Content;
                        combineBinaries.Content[1].FileContent = body.Content;
                        combineBinaries.Content[0].FileName = attachment.FileName ?? attachment.OriginalFileName ?? attachment.LongOrBinaryFileName;
                        combineBinaries.Content[1].FileName = body.FileName ?? body.OriginalFileName ?? body.LongOrBinaryFileName;
                    }

                    // If the body has no name at all, every PDF attachment is dropped here,
                    // because its slot's name is always null.
                    if (combineBinaries.Content[0].FileName == null || combineBinaries.Content[1].FileName == null)
                    {
                        continue;
                    }

                    combineService.credentials = InternalLicense.GetDocconvLicenseElement("CombineBinaries", _messageConnectorUsername, _messageConnectorPassword);
                    combineService.Url = _messageConnectorUrl;
                    docconv.CombineBinariesResponse combineResult = combineService.Combine(combineBinaries);

                    if (combineResult.Alternatives != null && combineResult.Alternatives.PDF != null)
                    {
                        if (combineResult.Alternatives.PDF.FileName != null)
                        {
                            attachment.FileName = combineResult.Alternatives.PDF.FileName;
                        }

                        if (combineResult.Alternatives.PDF.Content != null)
                        {
                            attachment.Content = combineResult.Alternatives.PDF.Content;
                        }
                    }

                    // When the service returned no PDF, the attachment keeps its original content
                    // and is still added, as long as its FileName is set.
                    if (attachment.Content != null && attachment.FileName != null)
                    {
                        attachmentsWithBody.Add(attachment);
                    }

                    conversionResult.Code = 0;
                    conversionResult.Message = "Combine operation successful";
                }
            }
        }
        catch (Exception ex)
        {
            output = null;
            conversionResult.Code = 1;
            conversionResult.Message = ex.ToString();
            LogRegistry.GetLoggerInstance().LogError(GetType(), "DocumentConverter script: CombineBodyWithAttachments() API FAILED with exception : ", ex);
        }

        // Assigned after the catch block, so after an exception the caller still gets the
        // attachments processed before the failure.
        output = attachmentsWithBody;
        return conversionResult;
    }

    /// <summary>
    /// Loads the configuration and builds caller-facing options from the matching destination,
    /// returning Code 1 with a null result when no destination matches. It has no try block, so
    /// errors from loading the configuration or parsing its settings reach the caller.
    /// </summary>
    public ConversionResult GetConversionOptionsFromDestination(out DocumentConversionOptions conversionOptions, string destinationName)
    {
        ConversionResult conversionResult = new ConversionResult();

        DestinationConfig destinationConfig = ConfigInfo.Load(true).Destinations.Find((DestinationConfig destination) => destination.ToString() == destinationName);
        if (destinationConfig != null)
        {
            conversionOptions = CreateConversionOptions(destinationConfig);
            return conversionResult;
        }
        conversionOptions = null;
        conversionResult.Code = 1;
        conversionResult.Message = "Failed to Load the destination: " + destinationName;
        return conversionResult;
    }

    /// <summary>
    /// Maps the local settings onto the service type. The enums are cast by their numeric values,
    /// so both sides must keep matching values, and the boolean switches become 1 or 0. The
    /// password starts empty and is filled, with logelementcontent set to "0", only when
    /// GetPasswords returns text.
    /// </summary>
    private docconv.ConversionDetailsType ToConversionDetails(ConversionDetails details)
    {
        docconv.ConversionDetailsType conversionDetailsTypeObj = new docconv.ConversionDetailsType()
        {
            ImageResolution = details.imageResolution,
            ImageCoding = (docconv.ConversionDetailsTypeImageCoding)details.imageCoding,
            ScaleTo = (docconv.ScaleToType)details.scaleTo,
            ScaleToMin = (docconv.ScaleToType)details.scaleToMin,
            PDFACompliance = (docconv.ConversionDetailsTypePDFACompliance)details.PDFACompliance,
            AttachSourceFile = details.AttachSourceFile,
            NormalizePdf = details.isPdfNormalizationEnabled ? 1 : 0,
            ImageQuality = details.imageQuality,
            SmoothFlags = details.smoothFlags,
            RenderFlags = details.renderFlags,
            ScalingFlags = details.scalingFlags,
            EnableALCConversion = details.isALCFlatteningEnabled ? 1 : 0,
            Password = new docconv.ConversionDetailsTypePassword() { Value = string.Empty },
        };
        if (!string.IsNullOrEmpty(details.GetPasswords()))
        {
            conversionDetailsTypeObj.Password.Value = details.GetPasswords();
            conversionDetailsTypeObj.Password.logelementcontent = "0";
        }

        return conversionDetailsTypeObj;
    }
   
    /// <summary>
    /// Builds the service's combine options from the caller's settings, reusing
    /// ToConversionDetails, so a null conversionDetails throws. Under the XmlSerializer
    /// ...Specified convention, a zero or negative WaitTimeSec stays unmarked and is not sent.
    /// </summary>
    private docconv.CombineOptionsType ToCombineOptions(DocumentCombineOptions options)
    {
        docconv.CombineOptionsType combineOptionsTypeObj = new docconv.CombineOptionsType()
        {
            CombineTo = (docconv.CombineOptionsTypeCombineTo)options.combineTo,
            ConversionDetails = ToConversionDetails(options.conversionDetails),
            WaitTimeSec = options.WaitTimeSec            
        };
        if (combineOptionsTypeObj.WaitTimeSec > 0)
        {
            combineOptionsTypeObj.WaitTimeSecSpecified = true;
        }
        return combineOptionsTypeObj;
    }
    /// <summary>
    /// Builds the service request for the destination overloads. Pdf and Tif are set to 1 only when
    /// the matching config flag is true, and the wait time is fixed at 120 seconds.
    /// </summary>
    private docconv.ConvertToBinary CreateConverter(DestinationConfig config)
    {
        docconv.ConvertToBinary converter = new docconv.ConvertToBinary();
        converter.Options = new docconv.OptionsType();
        converter.Options.ConversionDetails = CreateConversionDetailsEx(config);

        if (config.DocumentConversionOptionPdf)
        {
            converter.Options.Pdf = 1;
        }

        if (config.DocumentConversionOptionTiff)
        {
            converter.Options.Tif = 1;
        }

        converter.Options.WaitTimeSec = 120;
        converter.Options.WaitTimeSecSpecified = true;
        return converter;
    }
    /// <summary>
    /// Mirrors CreateConverter in caller-facing types so scripts can adjust the options before
    /// calling Convert. Unlike CreateConversionDetailsEx, it sets neither PDF/A compliance nor
    /// AttachSourceFile, so those keep the ConversionDetails defaults. An image coding name that
    /// ImageCodingType lacks makes Enum.Parse throw.
    /// </summary>
    private DocumentConversionOptions CreateConversionOptions(DestinationConfig config)
    {
        DocumentConversionOptions converter = new DocumentConversionOptions();
        if (config.DocumentConversionOptionPdf)
        {
            converter.Pdf = 1;
        }

        if (config.DocumentConversionOptionTiff)
        {
            converter.Tif = 1;
        }

        converter.WaitTimeSec = 120;
        converter.WaitTimeSecSpecified = true;
        converter.ConversionDetails = new ConversionDetails();

        SplitConversionDetails(config.ConversionImageFormatOption, out var resolution, out var coding);
        converter.ConversionDetails.imageResolution = resolution;
        converter.ConversionDetails.imageCoding = (ImageCodingType)Enum.Parse(typeof(ImageCodingType), coding);
        converter.ConversionDetails.imageQuality = config.ImageQuality;
        converter.ConversionDetails.isPdfNormalizationEnabled = config.doNormalizePDF;
        converter.ConversionDetails.renderFlags = config.RenderFlagValue;
        converter.ConversionDetails.smoothFlags = config.SmoothFlagsValue;
        converter.ConversionDetails.scalingFlags = config.GetScalingFlagValue();
        converter.ConversionDetails.isALCFlatteningEnabled = config.doConvertXFAUsingALC;

        return converter;
    }
    /// <summary>
    /// Fills the service's conversion details straight from the destination config. Image coding
    /// and PDF/A compliance are parsed by enum name, so an unknown name throws ArgumentException.
    /// </summary>
    private docconv.ConversionDetailsType CreateConversionDetailsEx(DestinationConfig config)
    {
        docconv.ConversionDetailsType details = new docconv.ConversionDetailsType();
        SplitConversionDetails(config.ConversionImageFormatOption, out var resolution, out var coding);
        details.ImageResolution = resolution;
        details.ImageCoding = (docconv.ConversionDetailsTypeImageCoding)Enum.Parse(typeof(docconv.ConversionDetailsTypeImageCoding), coding);
        details.ImageQuality = config.ImageQuality;
        details.NormalizePdf = (config.doNormalizePDF ? 1 : 0);
        details.RenderFlags = config.RenderFlagValue;
        details.SmoothFlags = config.SmoothFlagsValue;
        details.ScalingFlags = config.GetScalingFlagValue();
        details.EnableALCConversion = (config.doConvertXFAUsingALC ? 1 : 0);
        details.PDFACompliance = (docconv.ConversionDetailsTypePDFACompliance)Enum.Parse(typeof(docconv.ConversionDetailsTypePDFACompliance), config.PdfANormalizationOption);
        details.AttachSourceFile = (config.bAttachSource ? 1 : 0);
        return details;
    }

    /// <summary>
    /// Splits the setting on single spaces and uses it only when there are exactly two parts, e.g.
    /// "300 T6" gives 300 and "T6". "300" alone, or a double space that yields three parts, falls
    /// back to 200 and "T6". A non-numeric first part makes int.Parse throw, and a null setting
    /// throws.
    /// </summary>
    private void SplitConversionDetails(string setting, out int resolution, out string coding)
    {
        string[] parts = setting.Split(new char[] { ' ' });
        if (parts != null && parts.Length == 2)
        {
            resolution = int.Parse(parts[0]);
            coding = parts[1];
        }
        else
        {
            resolution = 200;
            coding = "T6";
        }
    }
}

/// <summary>
/// Holds a private list that the constructor creates empty; nothing in this class exposes it.
/// </summary>
public class DocumentExtractOptions
{
    List<string> Base64Passwords;
    public DocumentExtractOptions()
    {
        Base64Passwords = new List<string>();
    }
}

/// <summary>
/// Deep-copies an object by serializing it with BinaryFormatter into memory and reading it back.
/// </summary>
public static class ObjectCloner
{
    /// <summary>
    /// The IsSerializable check looks at the static type T and runs before the null check, so even
    /// a null source of a non-serializable type throws. Any field in the object graph that can't be
    /// serialized raises during Serialize.
    /// </summary>
    public static T Clone<T>(T source)
    {
        if (!typeof(T).IsSerializable)
        {
            throw new ArgumentException("The type must be serializable.", "source");
        }
        if ((object)source == null)
        {
            return default(T);
        }
        IFormatter formatter = new BinaryFormatter();
        using Stream stream = new MemoryStream();
        formatter.Serialize(stream, source);
        // Rewinds to the start; without this, Deserialize would read from the end of the stream.
        stream.Seek(0L, SeekOrigin.Begin);
        return (T)formatter.Deserialize(stream);
    }
}
/// <summary>
/// Entry point that hands callers the concrete converter through the IDocumentConverter interface.
/// </summary>
public class DocumentConverterFactory
{
    /// <summary>
    /// Passes the arguments through in the constructor's order: password, then username, then URL.
    /// </summary>
    public static IDocumentConverter CreateDocumentConverter(Message msg, string messageConnectorPassword, string messageConnectorUsername, string messageConnectorUrl)
    {
        return new DocumentConverter(msg, messageConnectorPassword, messageConnectorUsername, messageConnectorUrl);
    }
}
