using System;

namespace DraneZo.Generator
{
	/// <summary>
	/// Represent custom validator.
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class CustomValidator : BaseValidator, ICloneable
	{
		/// <summary>
		/// Represent validation function.
		/// </summary>
		private string validationFunction;


		/// <summary>
		/// Constructor.
		/// </summary>
		public CustomValidator()
		{
		}


		/// <summary>
		/// Gets/sets ValidationFunction.
		/// </summary>
		public string ValidationFunction
		{
			get
			{
				return this.validationFunction;
			}
			set
			{
				this.validationFunction = value;
			}
		}


		/// <summary>
		/// Gets string value.
		/// </summary>
		/// <returns>String</returns>
		internal override string GetString()
		{
			// The function text is returned as is and is null if never set. Unlike
			// CompareValidator, ErrorMessage is not appended.
			return ValidationFunction;
		}


		/// <summary>
		/// Clone.
		/// </summary>
		/// <returns>Object</returns>
		public override object Clone()
		{
			// Only ErrorMessage and the function text are copied.
			CustomValidator validator = new CustomValidator();
			validator.ErrorMessage = this.ErrorMessage;
			validator.ValidationFunction = this.ValidationFunction;
			return validator;
		}
	}
}
