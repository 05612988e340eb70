using System;

namespace Aspose.Finance.Xbrl.Validator
{
	/// <summary>Represents Validation error or warning of the inline xbrl document.</summary>
	public class InlineValidationError : ValidationError
	{
		/// <summary>
		/// Holds the inline document as a whole, for errors that do not point at a single fact or
		/// relationship.
		/// </summary>
		private Aspose.Finance.Xbrl.Inline.InlineXbrlDocument document;

		internal InlineValidationError(ValidationErrorCode code, String message, Aspose.Finance.Xbrl.Inline.InlineXbrlDocument document) : base(code, message)
		{
			this.document = document;
		}

		/// <summary>Gets an <see cref="Aspose.Finance.Xbrl.Inline.InlineXbrlDocument">InlineXbrlDocument</see> object that validation error is applied to.</summary>
		public Aspose.Finance.Xbrl.Inline.InlineXbrlDocument Object
		{
			get { return document; }
		}
	}
}
