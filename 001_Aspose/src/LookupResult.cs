/// <summary>
/// Pairs a TypedValue describing an entry with the entry's raw string; GetValue converts that
/// string by DataCategory, parsing numbers and integers, turning booleans into boxed constants, and
/// leaving text, name, date, time, formula and reference values as strings.
/// </summary>
internal sealed class LookupResult
	{
		// Fields
		internal TypedValue Info;
		internal string RawValue;

		// Constructors
		public LookupResult()
		{
		}

		// Methods
		public string GetName()
		{
			return this.Info.Text;
		}

		public DataCategory GetKind()
		{
			return this.Info.agob;
		}

		public object GetValue()
		{
			switch (this.Info.agob)
			{
			case DataCategory.Number:
				return NumberFormatter.ParseDouble(this.RawValue);
			case DataCategory.Integer:
				return NumberFormatter.ParseInt(this.RawValue);
			case DataCategory.Boolean:
				// Only a raw value equal to this one string gives false; any other value, null
				// included, gives true.
				if (this.RawValue == StringTable.xjd(-301355666))
				{
					return WorkbookConstants.BoxedFalse;
				}
				return WorkbookConstants.BoxedTrue;
			case DataCategory.Text:
			case DataCategory.Name:
				return this.RawValue;
			case DataCategory.Date:
			case DataCategory.Time:
				return this.RawValue;
			case DataCategory.Formula:
			case DataCategory.Reference:
				return this.RawValue;
			default:
				return null;
			}
		}
	}
