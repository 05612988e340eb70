/*
 * Exception that carries an error code, an HTTP status and a description, taken either from an
 * ErrorResponse or passed in directly, while the message goes to the base Exception.
 */
using System;
using System.Net;

internal sealed class ApiException : Exception
{
	private string code;

	private HttpStatusCode httpStatusCode;

	private string description;

	public string Code
	{
		get
		{
			return code;
		}
		set
		{
			code = value;
		}
	}

	public HttpStatusCode HttpStatusCode
	{
		get
		{
			return httpStatusCode;
		}
		set
		{
			httpStatusCode = value;
		}
	}

	public string Description
	{
		get
		{
			return description;
		}
		set
		{
			description = value;
		}
	}

	public ApiException(string message, ErrorResponse response)
		: base(message)
	{
		// The three fields are copied from response, so a null response throws
		// NullReferenceException here.
		Code = response.Code;
		HttpStatusCode = response.HttpStatusCode;
		Description = response.Description;
	}

	public ApiException(string message, string code, HttpStatusCode statusCode, string description)
		: base(message)
	{
		Code = code;
		HttpStatusCode = statusCode;
		// The description is kept as-is only when it is non-empty and contains a looked-up marker
		// string. Otherwise a looked-up prefix is prepended, so null or empty input yields the
		// prefix alone.
		Description = ((!string.IsNullOrEmpty(description) && description.Contains(StringTable5.Lookup(-843610291))) ? description : (StringTable5.Lookup(-843610266) + description));
	}
}
