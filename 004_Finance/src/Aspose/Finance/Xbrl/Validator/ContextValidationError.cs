using System;

namespace Aspose.Finance.Xbrl.Validator
{
	/// <summary>Represents  Context validation error</summary>
	public class ContextValidationError : ValidationError
	{
		/// <summary>
		/// Holds the context named by the error, exposed read-only through Object.
		/// </summary>
		private Context context;

		internal ContextValidationError(ValidationErrorCode code, String message, Context context) : base(code, message)
		{
			this.context = context;
		}

		/// <summary>A Context object that validation error is applied to.</summary>
		public Context Object
		{
			get { return context; }
		}
	}
}
