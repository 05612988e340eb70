using System;

namespace Aspose.Finance.Xbrl.Validator
{
	/// <summary>Represents Relationship validation error or warning</summary>
	public class InlineRelationshipError : ValidationError
	{
		/// <summary>
		/// Holds the inline relationship named by the error. It is fixed at construction and
		/// exposed read-only through Object.
		/// </summary>
		private Aspose.Finance.Xbrl.Inline.InlineRelationship relationship;

		internal InlineRelationshipError(ValidationErrorCode code, String message, Aspose.Finance.Xbrl.Inline.InlineRelationship relationship) : base(code, message)
		{
			this.relationship = relationship;
		}

		/// <summary>A Relationship object that validation error is applied to.</summary>
		public Aspose.Finance.Xbrl.Inline.InlineRelationship Object
		{
			get { return relationship; }
		}
	}
}
