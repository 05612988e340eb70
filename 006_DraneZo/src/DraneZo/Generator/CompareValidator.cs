/*
 * Holds a form validator that compares a field with either a fixed value or another named field,
 * and emits that check as a JavaScript snippet. GetString turns Operator into a keyword through
 * GetOperationString. It uses the ValueToCompare branch when that value is non-empty, otherwise
 * the ControlToCompare branch, and in every case it appends a tail that prints ErrorMessage to the
 * console. Clone copies the error message and the three comparison settings into a new instance.
 */
using System;

namespace DraneZo.Generator
{
	/// <summary>
	/// Represents compare validator.
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class CompareValidator : BaseValidator, ICloneable
	{
		/// <summary>
		/// Represents Control to compare.
		/// </summary>
		private string controlToCompare;

		/// <summary>
		/// Comparison operator.
		/// </summary>
		private ValidationCompareOperator compareOperator;

		/// <summary>
		/// Value to compare.
		/// </summary>
		private string valueToCompare;


		/// <summary>
		/// Constructor.
		/// </summary>
		public CompareValidator()
		{
		}


		/// <summary>
		/// Gets/sets ControlToCompare.
		/// </summary>
		public string ControlToCompare
		{
			get	
			{
				return this.controlToCompare;
			}
			set
			{
				this.controlToCompare = value;
			}
		}


		/// <summary>
		/// Gets/sets Operator.
		/// </summary>
		public ValidationCompareOperator Operator
		{
			get	
			{
				return this.compareOperator;
			}
			set
			{
				this.compareOperator = value;
			}
		}


		/// <summary>
		/// Gets/sets ValueToCompare.
		/// </summary>
		public string ValueToCompare
		{
			get
			{
				return this.valueToCompare;
			}
			set
			{
				this.valueToCompare = value;
			}
		}


		/// <summary>
		/// Gets string value.
		/// </summary>
		/// <returns>String</returns>
		internal override string GetString()
		{
			string str = string.Empty;
			// An operator missing from the switch gives an empty keyword, and that empty string is
			// placed into the script as it is.
			string t = GetOperationString();
			// ValueToCompare takes priority: when it and ControlToCompare are both set, the
			// control is ignored.
			if (ValueToCompare != null && ValueToCompare.Length > 0)
			{
				// For DataTypeCheck, ValueToCompare itself is passed to exec when the field's type
				// is 'number'; no comparison is made.
				if (t == "DataTypeCheck")
				{
					str = string.Format(@"if(get_field(this.path).type == 'number')
				exec('{0}')", ValueToCompare);
				}
				else
				{
					// {0} is the operator keyword and {1} the literal value. The comparison runs
					// only when both sides are non-empty; with Equal and value 5, the script runs
					// exec('if (curValue equal compareValue)') against '5'.
					str = string.Format(@"var curValue = get_field(this.path).valueAsString;
			var compareValue = '{1}';
			if (curValue != '' && compareValue != '' && (curValue != 0 || typeof(curValue) == 'string'))
				exec('if (curValue {0} compareValue)');", t, ValueToCompare);
				}
			}
			else if (ControlToCompare != null && ControlToCompare.Length > 0)
			{
				// The argument order is reversed here: {0} is the other field's name and {1} is
				// the keyword.
				str = string.Format(@"var curvalue1 = get_field(this.path).valueAsString;
			var curvalue2 = get_field('{0}').valueAsString;
			if (curvalue1 != '' && curvalue2 != '' && (curvalue1 != 0 || typeof(curvalue1) == 'string') && (curvalue2 != 0 || typeof(curvalue2) == 'string')) exec('if (curvalue1 {1} curvalue2)');", ControlToCompare, t);
			}
			// The tail is appended even when neither a value nor a control is set, so the snippet
			// is then this line alone.
			str = str + "exec(\'console.println(\"'" + ErrorMessage + "'\")\')else return false;";
			return str;
		}

		/// <summary>
		/// Get operation string.
		/// </summary>
		/// <returns>string</returns>
		private string GetOperationString()
		{
			// Maps each enum member to the keyword placed between the two operands in the
			// generated script.
			switch (this.Operator)
			{
				case ValidationCompareOperator.DataTypeCheck:
					return "DataTypeCheck";

				case ValidationCompareOperator.Equal:
					return "equal";

				case ValidationCompareOperator.GreaterThan:
					return "GT";

				case ValidationCompareOperator.GreaterThanEqual:
					return "GE";

				case ValidationCompareOperator.LessThan:
					return "LT";

				case ValidationCompareOperator.LessThanEqual:
					return "LE";

				case ValidationCompareOperator.NotEqual:
					return "NE";
			}
			return string.Empty;
		}


		/// <summary>
		/// Clone.
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			CompareValidator validator = new CompareValidator();
			validator.ErrorMessage = this.ErrorMessage;
			validator.ControlToCompare = this.ControlToCompare;
			validator.Operator = this.Operator;
			validator.ValueToCompare = this.ValueToCompare;
			return validator;
		}
	}
}
