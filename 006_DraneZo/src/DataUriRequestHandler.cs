/// <summary>
/// Answers a request by matching its URL against a lazily built, case-insensitive regex. When the
/// match succeeds and its marker group is present, the payload group is percent-decoded, read as
/// UTF-8 and Base64-decoded into a 200 response whose content type comes from the type group. Every
/// other outcome becomes a 400 response that names the URL. Each path sets a response on the
/// request and then passes it on through Dispatch.
/// </summary>
internal sealed class DataUriRequestHandler : BindingHost
{
	private static System.Text.RegularExpressions.Regex dataUriPattern;

	private static object patternLock = new object();

	/// <summary>
	/// Double-checked lazy init: the outer null test skips the lock once the pattern exists, and
	/// the inner test stops two racing threads from both compiling it.
	/// </summary>
	private static System.Text.RegularExpressions.Regex GetPattern()
	{
		if (dataUriPattern == null)
		{
			object obj = patternLock;
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(obj, ref lockTaken);
				if (dataUriPattern == null)
				{
					dataUriPattern = new System.Text.RegularExpressions.Regex(StringDecoder2.GetString(1580270114), System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);
				}
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(obj);
				}
			}
		}
		return dataUriPattern;
	}

	private void RespondBadRequest(RequestContext2 request)
	{
		// The 400 body is the decoded format string, with the request URL's Href as its only
		// argument.
		string text = string.Format(StringDecoder2.GetString(1580272960), request.GetRequest().GetUrl().Href);
		ResponseWrapper response = new ResponseWrapper(System.Net.HttpStatusCode.BadRequest);
		response.SetContent(new TextEncodingHelper(text));
		request.SetResponse(response);
	}

	public override void Accept(RequestContext2 request)
	{
		System.Text.RegularExpressions.Match match = GetPattern().Match(request.GetRequest().GetUrl().Href);
		if (!match.Success)
		{
			RespondBadRequest(request);
			// Dispatch runs on this early-return path too, so every path ends with exactly one
			// call to it.
			Dispatch(request);
			return;
		}
		string value = match.Groups[StringDecoder2.GetString(1580482888)].Value;
		if (match.Groups[StringDecoder2.GetString(1580482909)].Success)
		{
			try
			{
				// Percent-decoding runs before Base64 decoding, so an escape such as %2B counts as
				// a literal '+'. Invalid Base64 throws FormatException, which is caught below.
				byte[] array = System.Convert.FromBase64String(EncodingLookup.Utf8NoBomEncoding().GetString(UriEscaper.PercentDecode(new System.Collections.Generic.List<byte>(EncodingLookup.Utf8NoBomEncoding().GetBytes(match.Groups[StringDecoder2.GetString(1580704294)].Value))).ToArray()));
				ResponseWrapper response = new ResponseWrapper(System.Net.HttpStatusCode.OK);
				response.SetRequest(request.GetRequest());
				response.SetContent(new ByteContent(array));
				request.SetResponse(response);
				// An empty type group falls back to Config2.Tokens.Token16; otherwise the text is
				// converted to MediaType.
				request.GetResponse().GetData().GetHeaders().SetContentType(string.IsNullOrEmpty(value) ? Config2.Tokens.Token16 : ((MediaType)value));
			}
			catch (System.Exception)
			{
				// Any exception in decoding or in building the response, not only bad Base64,
				// turns into the same 400 response.
				RespondBadRequest(request);
			}
		}
		else
		{
			// A match without the marker group also gets a 400; only the branch above produces a
			// body.
			RespondBadRequest(request);
		}
		Dispatch(request);
	}
}
