using System;

namespace Aspose.Finance.Xbrl.Validator
{
	/// <summary>Represents Fact validation error</summary>
	public class FactValidationError : ValidationError
	{
		/// <summary>
		/// Holds the fact that is reported. It is null if null was passed in.
		/// </summary>
		private Fact fact;

		internal FactValidationError(ValidationErrorCode code, String message, Fact fact) : base(code, message)
		{
			this.fact = fact;
		}

		/// <summary>A Fact object that validation error is applied to.</summary>
		public Fact Object
		{
			get { return fact; }
		}
	}
}
