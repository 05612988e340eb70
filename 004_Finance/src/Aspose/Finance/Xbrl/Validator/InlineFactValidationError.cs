using System;

namespace Aspose.Finance.Xbrl.Validator
{
	/// <summary>Represents Validation error or warning of the inline fact element.</summary>
	public class InlineFactValidationError : ValidationError
	{
		/// <summary>
		/// Holds the inline fact named by the error. It is fixed at construction and exposed
		/// read-only through Object.
		/// </summary>
		private Aspose.Finance.Xbrl.Inline.InlineFact inlineFact;

		internal InlineFactValidationError(ValidationErrorCode code, String message, Aspose.Finance.Xbrl.Inline.InlineFact inlineFact) : base(code, message)
		{
			this.inlineFact = inlineFact;
		}

		/// <summary>Gets an <see cref="Aspose.Finance.Xbrl.Inline.InlineFact">InlineFact</see> object that validation error is applied to.</summary>
		public Aspose.Finance.Xbrl.Inline.InlineFact Object
		{
			get { return inlineFact; }
		}
	}
}
