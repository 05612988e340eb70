using System;

namespace Aspose.Finance.Xbrl.Validator
{
	/// <summary>Represents schemaRef Validation error</summary>
	public class SchemaRefValidationError : ValidationError
	{
		/// <summary>
		/// Holds the schemaRef named by the error, exposed read-only through Object.
		/// </summary>
		private SchemaRef schemaRef;

		internal SchemaRefValidationError(ValidationErrorCode code, String message, SchemaRef schemaRef) : base(code, message)
		{
			this.schemaRef = schemaRef;
		}

		/// <summary>A SchemaRef object that validation error is applied to.</summary>
		public SchemaRef Object
		{
			get { return schemaRef; }
		}
	}
}
