/*
 * Talks to a remote XML API over HttpWebRequest, using the application id and key read from the
 * settings to sign outgoing bodies and URLs and to verify replies. Every call first builds a
 * request through CreateRequest and stores it in the shared request field, which AddAuthHeaders
 * then writes to, so calls on one instance must not overlap. PostRequest uploads a report list as
 * XML. GetApp, GetList and GetItems each perform a GET that sends a timestamp-and-nonce header,
 * require the server to echo that header and to sign the body, and only then parse the XML into
 * model objects through the private Parse methods. Status codes other than 200 and 201, and any
 * failed check, surface as ErrorCodeException.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

internal sealed class ApiClient
{
	/// <summary>
	/// Request of the call in progress. Each public call replaces it, and AddAuthHeaders reads it,
	/// so it must be assigned before that method runs.
	/// </summary>
	private HttpWebRequest request;
	private ConvertSettings settings;

	public ApiClient(ConvertSettings settings)
	{
		this.settings = settings;
	}

	public string GetApiVersion()
	{
		return ResourceStrings.dgc(1061109867);
	}

	/// <summary>
	/// The environment, id and key come from the settings' GetFormat, GetTitle and GetAuthor
	/// results respectively, and the id and key are read again on every use.
	/// </summary>
	public RuntimeEnvironment GetEnvironment()
	{
		return settings.GetFormat();
	}

	public string GetAppId()
	{
		return settings.GetTitle();
	}

	public string GetAppKey()
	{
		return settings.GetAuthor();
	}

	/// <summary>
	/// Adds the body signature and the application id as two headers. When either the id or the key
	/// is null or empty, the request is left without them. This must run after CreateRequest and
	/// before GetRequestStream, because HttpWebRequest rejects header changes once the request
	/// stream is open.
	/// </summary>
	protected void AddAuthHeaders(string content)
	{
		if (string.IsNullOrEmpty(GetAppId()) || string.IsNullOrEmpty(GetAppKey()))
		{
			return;
		}
		string signature = SignatureUrlHelper.ComputeSignature(content, GetAppKey());
		request.Headers[ResourceStrings.dgc(1061109779)] = signature;
		request.Headers[ResourceStrings.dgc(1061109763)] = GetAppId();
	}

	/// <summary>
	/// Without both an id and a key the URL is returned as given; otherwise SignatureUrlHelper
	/// derives a signed URL from the id and key.
	/// </summary>
	protected string SignUrl(string url)
	{
		if (string.IsNullOrEmpty(GetAppId()) || string.IsNullOrEmpty(GetAppKey()))
		{
			return url;
		}
		return SignatureUrlHelper.BuildSignedUrl(url, GetAppId(), GetAppKey());
	}

	/// <summary>
	/// Signs raw bytes with the app key for checking replies, and returns an empty string when the
	/// id or key is missing.
	/// </summary>
	protected string ComputeSignature(byte[] content)
	{
		if (string.IsNullOrEmpty(GetAppId()) || string.IsNullOrEmpty(GetAppKey()))
		{
			return string.Empty;
		}
		return SignatureUrlHelper.ComputeSignatureBytes(content, GetAppKey());
	}

	public HttpWebRequest CreateRequest(string url)
	{
		HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
		// Timeout is in milliseconds, so 3,600,000 ms allows a single call up to one hour.
		webRequest.Timeout = 3600000;
		ResponseFormat format = settings.GetEncoding();
		string contentType;
		// Only ResponseFormat.Xml gets its own media type; Json and any other value share the
		// default branch. The chosen value is sent as both Accept and Content-Type.
		switch (format)
		{
			case ResponseFormat.Xml:
				contentType = ResourceStrings.dgc(1061109811);
				break;
			case ResponseFormat.Json:
			default:
				contentType = ResourceStrings.dgc(1061109801);
				break;
		}
		webRequest.Accept = contentType;
		webRequest.ContentType = contentType;
		webRequest.UserAgent = BuildInfo.GetBuildString();
		return webRequest;
	}

	public void ValidateResponse(HttpWebResponse response, string content)
	{
		// Only 200 and 201 pass. A 204, for example, throws ErrorCodeException(204, body).
		if ((int)response.StatusCode != 200 && (int)response.StatusCode != 201)
		{
			throw new ErrorCodeException((int)response.StatusCode, content);
		}
	}

	/// <summary>
	/// Builds the request, signs the XML text from entries.BuildXml and writes that same text as
	/// UTF-8. It then reads the whole reply before checking the status, so the exception can carry
	/// the reply text.
	/// </summary>
	public void PostRequest(string url, ReportEntryList entries)
	{
		request = CreateRequest(url);
		request.Method = ResourceStrings.dgc(1061109958);
		string body = entries.BuildXml();
		// Headers go on before the request stream is opened below.
		AddAuthHeaders(body);
		using (StreamWriter writer = new StreamWriter(request.GetRequestStream(), Encoding.UTF8))
		{
			writer.Write(body);
			writer.Flush();
			writer.Close();
		}
		HttpWebResponse response = (HttpWebResponse)request.GetResponse();
		string responseText;
		using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
		{
			responseText = reader.ReadToEnd();
		}
		ValidateResponse(response, responseText);
	}

	public ConversionState2 GetApp(string url)
	{
		// The URL is signed before the request is created, so the signed form is what gets sent.
		request = CreateRequest(SignUrl(url));
		request.Method = ResourceStrings.dgc(1061109960);
		Guid nonce = Guid.NewGuid();
		DateTime now = DateTime.Now;
		// The stamp joins the current local time, formatted with a resource format, and a fresh
		// GUID, so no two calls send the same value. It goes out as a request header.
		string[] stampParts = new string[] { now.ToString(ResourceStrings.dgc(1061110002)), nonce.ToString() };
		string stamp = string.Join(ResourceStrings.dgc(1061109997), stampParts);
		request.Headers.Add(ResourceStrings.dgc(1061109909), stamp);
		string responseText = string.Empty;
		HttpWebResponse response = (HttpWebResponse)request.GetResponse();
		Stream responseStream = response.GetResponseStream();
		TextReader reader = new StreamReader(responseStream, Encoding.UTF8);
		responseText = reader.ReadToEnd();
		reader.Close();
		responseStream.Close();
		ValidateResponse(response, responseText);
		// The reply must echo the exact stamp in the same header. A missing or different value
		// fails the call with 401.
		string echoedStamp = response.GetResponseHeader(ResourceStrings.dgc(1061109909));
		if (echoedStamp == null || !echoedStamp.Equals(stamp))
		{
			throw new ErrorCodeException(401, ResourceStrings.dgc(1061109913));
		}
		// The reply must carry a signature header; without one the call fails with 401.
		string signature = response.GetResponseHeader(ResourceStrings.dgc(1061109779));
		if (signature == null)
		{
			throw new ErrorCodeException(401, ResourceStrings.dgc(1061109913));
		}
		// The bytes checked against the signature start as the UTF-8 body. Each non-empty stamp
		// part then grows the buffer by its UTF-8 length and has its bytes copied in from index 0.
		// For example, the 36-character GUID part adds 36 bytes.
		byte[] signedData = Encoding.UTF8.GetBytes(responseText);
		if (signedData == null)
		{
			throw new ErrorCodeException(401, ResourceStrings.dgc(1061109913));
		}
		byte[] partBytes = null;
		foreach (string part in stampParts)
		{
			if (!string.IsNullOrEmpty(part))
			{
				partBytes = Encoding.UTF8.GetBytes(part);
				Array.Resize(ref signedData, signedData.Length + partBytes.Length);
				Array.Copy(partBytes, signedData, partBytes.Length);
			}
		}
		// The signature computed with the app key over that buffer must match the header text
		// exactly, or the call fails with 401.
		if (!ComputeSignature(signedData).Equals(signature))
		{
			throw new ErrorCodeException(401, ResourceStrings.dgc(1061109913));
		}
		XmlDocument xml = new XmlDocument();
		// With no resolver, any external DTDs or entities named in the reply are not fetched
		// during loading.
		xml.XmlResolver = null;
		xml.LoadXml(responseText);
		XmlNode root = xml.DocumentElement;
		ConversionState2 result = null;
		// GetApp returns null when no root element is present.
		if (root != null)
		{
			result = ParseApp(root);
		}
		return result;
	}

	public ItemList GetList(string url)
	{
		// Same signed handshake as GetApp; only the parsing at the end differs.
		request = CreateRequest(SignUrl(url));
		request.Method = ResourceStrings.dgc(1061109960);
		Guid nonce = Guid.NewGuid();
		DateTime now = DateTime.Now;
		string[] stampParts = new string[] { now.ToString(ResourceStrings.dgc(1061110002)), nonce.ToString() };
		string stamp = string.Join(ResourceStrings.dgc(1061109997), stampParts);
		request.Headers.Add(ResourceStrings.dgc(1061109909), stamp);
		string responseText = string.Empty;
		HttpWebResponse response = (HttpWebResponse)request.GetResponse();
		Stream responseStream = response.GetResponseStream();
		TextReader reader = new StreamReader(responseStream, Encoding.UTF8);
		responseText = reader.ReadToEnd();
		reader.Close();
		responseStream.Close();
		ValidateResponse(response, responseText);
		string echoedStamp = response.GetResponseHeader(ResourceStrings.dgc(1061109909));
		if (echoedStamp == null || !echoedStamp.Equals(stamp))
		{
			throw new ErrorCodeException(401, ResourceStrings.dgc(1061109913));
		}
		string signature = response.GetResponseHeader(ResourceStrings.dgc(1061109779));
		if (signature == null)
		{
			throw new ErrorCodeException(401, ResourceStrings.dgc(1061109913));
		}
		byte[] signedData = Encoding.UTF8.GetBytes(responseText);
		if (signedData == null)
		{
			throw new ErrorCodeException(401, ResourceStrings.dgc(1061109913));
		}
		byte[] partBytes = null;
		foreach (string part in stampParts)
		{
			if (!string.IsNullOrEmpty(part))
			{
				partBytes = Encoding.UTF8.GetBytes(part);
				Array.Resize(ref signedData, signedData.Length + partBytes.Length);
				Array.Copy(partBytes, signedData, partBytes.Length);
			}
		}
		if (!ComputeSignature(signedData).Equals(signature))
		{
			throw new ErrorCodeException(401, ResourceStrings.dgc(1061109913));
		}
		XmlDocument xml = new XmlDocument();
		xml.XmlResolver = null;
		xml.LoadXml(responseText);
		XmlNode root = xml.DocumentElement;
		ItemList result = new ItemList();
		if (root != null)
		{
			// Each child of the root becomes one entry, in document order. A root with no children
			// yields an empty list.
			foreach (XmlNode childNode in root.ChildNodes)
			{
				result.Add(ParseFileEntry(childNode));
			}
		}
		return result;
	}

	/// <summary>
	/// Same signed handshake as GetApp, but it returns an empty list rather than null when the
	/// reply has no root element.
	/// </summary>
	public ReportEntryList GetItems(string url)
	{
		request = CreateRequest(SignUrl(url));
		request.Method = ResourceStrings.dgc(1061109960);
		Guid nonce = Guid.NewGuid();
		DateTime now = DateTime.Now;
		string[] stampParts = new string[] { now.ToString(ResourceStrings.dgc(1061110002)), nonce.ToString() };
		string stamp = string.Join(ResourceStrings.dgc(1061109997), stampParts);
		request.Headers.Add(ResourceStrings.dgc(1061109909), stamp);
		string responseText = string.Empty;
		HttpWebResponse response = (HttpWebResponse)request.GetResponse();
		Stream responseStream = response.GetResponseStream();
		TextReader reader = new StreamReader(responseStream, Encoding.UTF8);
		responseText = reader.ReadToEnd();
		reader.Close();
		responseStream.Close();
		ValidateResponse(response, responseText);
		string echoedStamp = response.GetResponseHeader(ResourceStrings.dgc(1061109909));
		if (echoedStamp == null || !echoedStamp.Equals(stamp))
		{
			throw new ErrorCodeException(401, ResourceStrings.dgc(1061109913));
		}
		string signature = response.GetResponseHeader(ResourceStrings.dgc(1061109779));
		if (signature == null)
		{
			throw new ErrorCodeException(401, ResourceStrings.dgc(1061109913));
		}
		byte[] signedData = Encoding.UTF8.GetBytes(responseText);
		if (signedData == null)
		{
			throw new ErrorCodeException(401, ResourceStrings.dgc(1061109913));
		}
		byte[] partBytes = null;
		foreach (string part in stampParts)
		{
			if (!string.IsNullOrEmpty(part))
			{
				partBytes = Encoding.UTF8.GetBytes(part);
				Array.Resize(ref signedData, signedData.Length + partBytes.Length);
				Array.Copy(partBytes, signedData, partBytes.Length);
			}
		}
		if (!ComputeSignature(signedData).Equals(signature))
		{
			throw new ErrorCodeException(401, ResourceStrings.dgc(1061109913));
		}
		XmlDocument xml = new XmlDocument();
		xml.XmlResolver = null;
		xml.LoadXml(responseText);
		XmlNode root = xml.DocumentElement;
		ReportEntryList result = null;
		if (root != null)
		{
			result = ParseReportEntries(root);
		}
		else
		{
			result = new ReportEntryList();
		}
		return result;
	}

	/// <summary>
	/// Reads one entry. The element name that sets the entry's offset here also sets each item's
	/// byte count inside the item group, and item payloads are parsed by ParseAppPart. Unrecognised
	/// elements are ignored, and numeric text that XmlConvert cannot read as Int64 throws.
	/// </summary>
	private ConversionState4 ParseFileEntry(XmlNode node)
	{
		ConversionState4 result = new ConversionState4();
		foreach (XmlNode childNode in node.ChildNodes)
		{
			if (childNode.Name == ResourceStrings.dgc(1061109899))
			{
				foreach (XmlNode itemNode in childNode.ChildNodes)
				{
					ConversionState3 item = new ConversionState3();
					// Each item is added to the entry before its fields are filled, so an item
					// with no recognised children still appears with default values.
					result.GetDocument().Add(item);
					foreach (XmlNode itemChild in itemNode.ChildNodes)
					{
						if (itemChild.Name == ResourceStrings.dgc(1061109928))
						{
							item.SetByteCount(XmlConvert.ToInt64(itemChild.InnerText));
						}
						else if (itemChild.Name == ResourceStrings.dgc(1061110099))
						{
							item.SetPayload(ParseAppPart(itemChild));
						}
					}
				}
				continue;
			}
			if (childNode.Name == ResourceStrings.dgc(1061109928))
			{
				result.SetOffset(XmlConvert.ToInt64(childNode.InnerText));
			}
			else if (childNode.Name == ResourceStrings.dgc(1061110090))
			{
				result.SetLabel(childNode.InnerText);
			}
		}
		return result;
	}

	/// <summary>
	/// Reads a length, a title and an ordered list of parts, parsing each child of the parts
	/// element with ParseAppPart.
	/// </summary>
	private ConversionState2 ParseApp(XmlNode node)
	{
		ConversionState2 result = new ConversionState2();
		foreach (XmlNode childNode in node.ChildNodes)
		{
			if (childNode.Name == ResourceStrings.dgc(1061109928))
			{
				result.SetLength(XmlConvert.ToInt64(childNode.InnerText));
			}
			else if (childNode.Name == ResourceStrings.dgc(1061110113))
			{
				result.SetTitle(childNode.InnerText);
			}
			else if (childNode.Name == ResourceStrings.dgc(1061110122))
			{
				foreach (XmlNode partNode in childNode.ChildNodes)
				{
					ConversionState5 part = ParseAppPart(partNode);
					result.GetSource().Add(part);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Reads an offset, a file name, a length and a metadata list. Each metadata element carries a
	/// size and a name, stored under the same element names used for the part's offset and file
	/// name.
	/// </summary>
	private ConversionState5 ParseAppPart(XmlNode node)
	{
		ConversionState5 result = new ConversionState5();
		foreach (XmlNode childNode in node.ChildNodes)
		{
			if (childNode.Name == ResourceStrings.dgc(1061109928))
			{
				result.SetOffset(XmlConvert.ToInt64(childNode.InnerText));
			}
			else if (childNode.Name == ResourceStrings.dgc(1061110113))
			{
				result.SetFileName(childNode.InnerText);
			}
			else if (childNode.Name == ResourceStrings.dgc(1061110023))
			{
				result.SetLength(XmlConvert.ToInt64(childNode.InnerText));
			}
			else if (childNode.Name == ResourceStrings.dgc(1061110071))
			{
				foreach (XmlNode metadataNode in childNode.ChildNodes)
				{
					EntryMetadata metadata = new EntryMetadata();
					result.GetSettings().Add(metadata);
					foreach (XmlNode metadataChild in metadataNode.ChildNodes)
					{
						if (metadataChild.Name == ResourceStrings.dgc(1061109928))
						{
							metadata.SetSize(XmlConvert.ToInt64(metadataChild.InnerText));
						}
						else if (metadataChild.Name == ResourceStrings.dgc(1061110113))
						{
							metadata.SetName(metadataChild.InnerText);
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Each child of the root becomes a row, added before its cells are read. A recognised cell
	/// name selects a conversion (Int64, Decimal, Boolean or plain text), and the converted value
	/// goes to the row overload for that type. For example, text "1" under the Boolean-mapped name
	/// becomes true. Unrecognised cells are ignored.
	/// </summary>
	private ReportEntryList ParseReportEntries(XmlNode node)
	{
		ItemRow row;
		ReportEntryList result = new ReportEntryList();
		foreach (XmlNode rowNode in node.ChildNodes)
		{
			row = new ItemRow();
			result.Add(row);
			foreach (XmlNode cellNode in rowNode.ChildNodes)
			{
				if (cellNode.Name == ResourceStrings.dgc(1061110060))
				{
					row.heq(XmlConvert.ToInt64(cellNode.InnerText));
				}
				else if (cellNode.Name == ResourceStrings.dgc(1061110235))
				{
					row.her(XmlConvert.ToInt64(cellNode.InnerText));
				}
				else if (cellNode.Name == ResourceStrings.dgc(1061110263))
				{
					row.heq(XmlConvert.ToDecimal(cellNode.InnerText));
				}
				else if (cellNode.Name == ResourceStrings.dgc(1061110244))
				{
					row.heq(cellNode.InnerText);
				}
				else if (cellNode.Name == ResourceStrings.dgc(1061110113))
				{
					row.her(cellNode.InnerText);
				}
				else if (cellNode.Name == ResourceStrings.dgc(1061110172))
				{
					row.hes(cellNode.InnerText);
				}
				else if (cellNode.Name == ResourceStrings.dgc(1061110157))
				{
					row.heq(XmlConvert.ToBoolean(cellNode.InnerText));
				}
			}
		}
		return result;
	}
}
