/*
 * An exception for failed service calls that carries an error code, an HTTP status and a
 * description next to its message. One constructor copies the three values from a status entry.
 * The other takes them directly and normalises the description.
 */
using System;
using System.Net;

internal sealed class ApiException2 : DraneZo.PdfException
{
	/// <summary>
	/// Error code.
	/// </summary>
	private string code;

	/// <summary>
	/// Http status code.
	/// </summary>
	private HttpStatusCode statusCode;

	/// <summary>
	/// Error description.
	/// </summary>
	private string description;

	/// <summary>
	/// Creates an instance of the exception.
	/// </summary>
	/// <param name="message">Error message template.</param>
	/// <param name="status">Error object.</param>
	public ApiException2(string message, StatusEntry status)
		: base(message)
	{
		// A null status throws NullReferenceException here, before any property is set.
		Code = status.Code;
		HttpStatusCode = status.HttpStatusCode;
		Description = status.Description;
	}

	/// <summary>
	/// Creates an instance of the exception.
	/// </summary>
	/// <param name="message">Error message template.</param>
	/// <param name="errorCode">Error code.</param>
	/// <param name="httpStatusCode">Http status code.</param>
	/// <param name="errorDescription">Error description.</param>
	public ApiException2(string message, string errorCode, HttpStatusCode httpStatusCode, string errorDescription = null)
		: base(message)
	{
		this.Code = errorCode;
		this.HttpStatusCode = httpStatusCode;
		// The description is kept unchanged only when it is non-empty and already contains a
		// marker text. Otherwise a fixed prefix is put in front, so a null or empty description
		// becomes the prefix alone.
		this.Description = !string.IsNullOrEmpty(errorDescription) && errorDescription.Contains(StringTable5.Lookup(-843610291)) ? errorDescription : StringTable5.Lookup(-843610266) + errorDescription;
	}

	/// <summary>
	/// Gets or sets code.
	/// </summary>
	public string Code { get { return code; } set { code = value; } }

	/// <summary>
	/// Gets or sets HttpStatusCode.
	/// </summary>
	public HttpStatusCode HttpStatusCode { get { return statusCode; } set { statusCode = value; } }

	/// <summary>
	/// Gets or sets Description.
	/// </summary>
	public string Description { get { return description; } set { description = value; } }
}
