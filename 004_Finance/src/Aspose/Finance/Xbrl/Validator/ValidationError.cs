using System;

namespace Aspose.Finance.Xbrl.Validator
{
	/// <summary>Represents Validation error or warning</summary>
	public abstract class ValidationError
	{
		private String message;

		private ValidationErrorCode code;

		internal ValidationError(ValidationErrorCode code, String message)
		{
			this.code = code;
			this.message = message;
		}

		/// <summary>Gets error message</summary> 
		public String Message
		{
			get { return message; }
		}

		/// <summary>Gets error code</summary>
		public ValidationErrorCode Code
		{
			get { return code; }
		}
	}
}
