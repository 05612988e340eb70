using System;

namespace Aspose.Finance.Xbrl.Validator
{
	/// <summary>Represents Arc Validation error</summary>
	public class ArcValidationError : ValidationError
	{
		/// <summary>
		/// Holds the arc that is reported. It is null if null was passed in.
		/// </summary>
		private Arc arc;

		internal ArcValidationError(ValidationErrorCode code, String message, Arc arc) : base(code, message)
		{
			this.arc = arc;
		}

		/// <summary>An Arc object that validation error is applied to.</summary>
		public Arc Object
		{
			get { return arc; }
		}
	}
}
