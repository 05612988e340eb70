using DraneZo.Signatures;

namespace DraneZo.Security
{
	/// <summary>
	/// Stores signature validation results.
	/// </summary>
	public sealed class ValidationResult
	{
		private ValidationStatus status;

		private string message;

		/// <summary>
		/// <see cref="T:DraneZo.Security.ValidationStatus" /> value that reflects signature validation results.
		/// </summary>
		public ValidationStatus Status
		{
			get
			{
				ValidationResult obj = this;
				return obj.status;
			}
		}

		internal void SetStatus(ValidationStatus value)
		{
			status = value;
		}

		/// <summary>
		/// User-friendly message that reflects signature validation results. 
		/// It might contain the details of a failed certificate validation attempt.
		/// </summary>
		public string Message
		{
			get
			{
				ValidationResult obj = this;
				return obj.message;
			}
		}

		internal void SetMessage(string value)
		{
			message = value;
		}

		/// <summary>
		/// A result that was never filled in reads as Undefined with an empty message rather than
		/// null.
		/// </summary>
		internal ValidationResult()
		{
			SetStatus(ValidationStatus.Undefined);
			SetMessage(string.Empty);
		}
	}
}
