using System;
using System.Text;
using DraneZo.Sanitization;

namespace DraneZo.Security
{
	/// <summary>
	/// Represents verification results of the source document.
	/// </summary>
	public sealed class VerificationResult
	{
		private readonly VerificationState state;

		private readonly bool isCompromised;

		private readonly string message;

		private readonly Exception verificationException;

		/// <summary>
		/// The verification status.
		/// </summary>
		public VerificationState State
		{
			get
			{
				VerificationResult obj = this;
				return obj.state;
			}
		}

		/// <summary>
		/// True, if at least one signature in the source document is compromised/incorrect. Otherwise false.
		/// </summary>
		public bool IsCompromised
		{
			get
			{
				VerificationResult obj = this;
				return obj.isCompromised;
			}
		}

		/// <summary>
		/// User-friendly message. Describes the result of verification.
		/// </summary>
		public string Message
		{
			get
			{
				VerificationResult obj = this;
				return obj.message;
			}
		}

		/// <summary>
		/// Exception that occurs during verification (if so).
		/// </summary>
		public Exception VerificationException
		{
			get
			{
				VerificationResult obj = this;
				return obj.verificationException;
			}
		}

		/// <summary>
		/// All fields are readonly, so a result cannot change after one of the factory methods
		/// creates it.
		/// </summary>
		private VerificationResult(VerificationState result, string message, bool isCompromised, Exception exception = null)
		{
			state = result;
			this.message = message;
			this.isCompromised = isCompromised;
			verificationException = exception;
		}

		internal static VerificationResult CreateValid()
		{
			return new VerificationResult(VerificationState.Valid, string.Empty, false);
		}

		/// <summary>
		/// An invalid result is never marked compromised. Only CreateUndefined can set that flag.
		/// </summary>
		internal static VerificationResult CreateInvalid(string message)
		{
			return new VerificationResult(VerificationState.Invalid, message, false);
		}

		internal static VerificationResult CreateUndefined(string message, Exception exception)
		{
			// Only a SanitizationException marks the document as compromised.
			bool isCompromised = exception is SanitizationException;
			StringBuilder stringBuilder = new StringBuilder(message);
			// A newline is added only when both parts exist. For example, "A" and an exception
			// message "B" give "A\nB", while an empty message with "B" gives just "B".
			if (message != string.Empty && exception != null)
			{
				stringBuilder.Append('\n');
			}
			if (exception != null)
			{
				stringBuilder.Append(exception.Message);
			}
			return new VerificationResult(VerificationState.Undefined, stringBuilder.ToString(), isCompromised, exception);
		}
	}
}
