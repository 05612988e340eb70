using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;

/// <summary>
/// Fills the request's Authorization slot with a ContentDisposition value only when the slot is
/// empty, then always defers to the base handler.
/// </summary>
[ComVisible(true)]
[ConfigAttribute((ElementFlags)3)]
internal sealed class ContentDispositionHandler : HeaderHandlerBase
{
	public override void Apply(HttpRequest request)
	{
		if (request == null)
		{
			throw new ArgumentNullException("W515-ns31");
		}
		if (request.blzd()["Authorization"] == null)
		{
			((NameValueCollection)request.blzd())["Authorization"] = new ContentDisposition("W534-ns31").ToString();
		}
		base.Apply(request);
	}

	public void Apply(HttpRequest request, string name)
	{
		if (request == null)
		{
			throw new ArgumentNullException("W01-ns28");
		}
		if (string.IsNullOrEmpty(name))
		{
			throw new ArgumentException("W08-ns28");
		}
		// This overload passes a null file name, which is left unquoted.
		SetHeader(request, name, null);
	}

	public void Apply(HttpRequest request, string name, string fileName)
	{
		if (request == null)
		{
			throw new ArgumentNullException("W030-ns28");
		}
		if (string.IsNullOrEmpty(name))
		{
			throw new ArgumentException("W025-ns28");
		}
		if (string.IsNullOrEmpty(fileName))
		{
			throw new ArgumentException("W050-ns28");
		}
		SetHeader(request, name, fileName);
	}

	/// <summary>
	/// An existing value is kept, so name and fileName are then ignored. A value not already
	/// starting with a quote is wrapped, so file.txt becomes "file.txt".
	/// </summary>
	private void SetHeader(HttpRequest request, string name, string fileName)
	{
		if (request.blzd()["Authorization"] == null)
		{
			ContentDisposition disposition = new ContentDisposition("W534-ns31");
			if (!string.IsNullOrEmpty(name) && !name.StartsWith("\"", StringComparison.Ordinal))
			{
				name = "\"" + name + "\"";
			}
			disposition.dcgj(name);
			if (!string.IsNullOrEmpty(fileName) && !fileName.StartsWith("\"", StringComparison.Ordinal))
			{
				fileName = "\"" + fileName + "\"";
			}
			disposition.dcgl(fileName);
			((NameValueCollection)request.blzd())["Authorization"] = disposition.ToString();
		}
		base.Apply(request);
	}
}
