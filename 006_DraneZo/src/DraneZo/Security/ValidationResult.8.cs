/*
 * Carries a validation status and message that are read-only to the public and set through
 * internal methods. A new result starts as Undefined with an empty, not null, message.
 */
using System.Diagnostics.CodeAnalysis;
namespace DraneZo.Security;

public sealed class ValidationResult
{
	private ValidationStatus status;

	private string message;

	public ValidationStatus Status
	{
		get
		{
			return status;
		}
	}

	public string Message
	{
		get
		{
			return message;
		}
	}

	internal ValidationResult()
	{
		SetStatus(ValidationStatus.Undefined);
		SetMessage(string.Empty);
	}

	internal void SetStatus(ValidationStatus value)
	{
		status = value;
	}

	internal void SetMessage(string value)
	{
		message = value;
	}
}
