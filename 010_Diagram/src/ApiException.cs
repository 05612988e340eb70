/*
 * Exception carrying an API error's code, HTTP status and description, filled either from an
 * ApiError object or from separate arguments.
 */
using System;
using System.Diagnostics;
using System.Net;

internal sealed class ApiException : System.Exception
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string code;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private System.Net.HttpStatusCode httpStatusCode;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string description;
	public ApiException() : base()
	{
	}
	public ApiException(string message, ApiError error) : base(message)
	{
			// A null error throws NullReferenceException here, after the base message is already
			// set.
			Code = error.Code;
			HttpStatusCode = error.HttpStatusCode;
			Description = error.Description;
	}

	public ApiException(string message, string code, System.Net.HttpStatusCode statusCode, string details = null) : base(message)
	{
			Code = code;
			HttpStatusCode = statusCode;
			// Non-empty details containing the marker string are kept as they are; otherwise the
			// prefix string is prepended, so null or empty details give the bare prefix.
			Description = !string.IsNullOrEmpty(details) && details.Contains(StringTable.GetString2(-231296328)) ? details : StringTable.GetString2(-231296377) + details;
	}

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

	public System.Net.HttpStatusCode HttpStatusCode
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
}
