using System;
namespace DraneZo.Generator
{
	/// <summary>
	/// Provides formatting information on table level
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class TableFormatInfo
	{
		internal bool aeci;
        internal string aecj = "$";
		/// <summary>
		/// -1 means no zero-value style is applied; ZeroStyle also falls back to it for any value
		/// outside 0 to 3.
		/// </summary>
		internal int aeck = - 1;

		/// <summary>
		/// <para>Initializes a new instance of the DraneZo.Generator.TableFormatInfo class.</para>
		/// </summary>
		public TableFormatInfo()
		{
		}

		/// <summary>
		/// <para>Specifies whether the currency symbol appears before or after the value. By default, it is SymbolBehind = false.</para>
		/// </summary>
		public bool SymbolBehind
		{
			get
			{
				return aeci; 
			}
			set
			{
				aeci = value; 
			}
		}

		/// <summary>
		/// <para>Specifies the currency symbol for the table cell.</para>
		/// </summary>
		public string CurrencySymbol
		{
			get
			{
				return aecj; 
			}
			set
			{
				aecj = value; 
			}
		}

		/// <summary>
		/// <para>Specifies the zero value formatting. This format only applies to table cells that do not contain text.</para>
		/// </summary>
		public int ZeroStyle
		{
			get
			{
				return aeck; 
			}
			set
			{
				// Only 0 to 3 are kept. Anything else, e.g. 5 or -2, resets to -1 rather than
				// throwing, so reading the property back may not return what was set.
				if (value >= 0 && value <= 3)
				{
					aeck = value; 
				}
				else
				{
					aeck = - 1; 
				}
			}
		}
	}

}
