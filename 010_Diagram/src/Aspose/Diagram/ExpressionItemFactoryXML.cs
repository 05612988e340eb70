/*
 * Turns the character at a given position of a formula string into a parsed record. Function names
 * go through a lookup table of creator methods, numbers become numeric records, and whitespace or
 * control characters become one-character whitespace items. The table maps upper-case names to
 * MethodInvoker entries that name a method on this instance, which CreateExpressionItem(string)
 * calls by reflection with the name as its only argument. A name or character not in the table
 * yields null.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Globalization;

namespace Aspose.Diagram
{
	internal class ExpressionItemFactoryXML
	{
		private Hashtable m_Hashtable = new Hashtable();

		public ExpressionItemFactoryXML()
		{
            // Keys must be upper case, since GetFunction upper-cases the parsed name before the
            // lookup; LOFTEDSPLINE shares the NURBS creator.
            this.m_Hashtable.Add("POLYLINE", new MethodInvoker(this, "CreatePOLYLINE"));
            this.m_Hashtable.Add("LOFTEDSPLINE", new MethodInvoker(this, "CreateNURBS"));
            this.m_Hashtable.Add("TABS", new MethodInvoker(this, "CreateTabs"));
            this.m_Hashtable.Add("SETF", new MethodInvoker(this, "CreateSetF"));
            this.m_Hashtable.Add("SETGEOMETRY", new MethodInvoker(this, "CreateSetGeometry"));
		}

		// end ExpressionItemFactoryXML()

		public RecordBase CreateExpressionItem(string expression, int expindex)
		{
			RecordBase ei;
			// expindex must lie within expression, or the indexer throws.
			char c = expression[expindex];
			if (Char.IsLetter(c))
			{
				ei = this.GetFunction(expression, expindex);
			}
			else
			{
				if (Char.IsDigit(c) || c == '-')
				{
					ei = this.GetDigit(expression, expindex);
				}
				else if (Char.IsWhiteSpace(c) || Char.IsControl(c))
				{
					ei = new WhitespaceItem(1);
				}
				else
				{
                    // Any other character, such as a bracket or comma, is looked up as a
                    // one-character key and yields null when the table holds no such key.
                    ei = this.CreateExpressionItem(Convert.ToString(c));
				}
			}

			return ei;
		}

		// end CreateExpressionItem(string expression, int expindex)

		/// <param name="key">type:String
		/// </param>
		[ConditionalWrite(true)]
		private RecordBase CreateExpressionItem(string key)
		{
			if (this.m_Hashtable.ContainsKey(key))
			{
				MethodInvoker inv = (MethodInvoker)this.m_Hashtable[key];
                try
                {
                    object[] arr = new object[1];
                    arr[0] = key;
                    return (RecordBase)(inv.GetMethod2().Invoke(inv.GetTarget(), arr));
                }

                catch (System.Exception e)
                {
                    throw e;
                }
			}
			else
			{
				return null;
			}
		}

		// end CreateExpressionItem(string key)

		private RecordBase GetFunction(string expression, int expindex)
		{
			RecordBase result = null;
			Regex pattern = new Regex("^(\\w+)\\(");
			Match matcher;
			string expstr = expression.Substring(expindex);

			matcher = pattern.Match(expstr);
			if (matcher.Success)
			{
				// Group 0 includes the opening bracket, so for "setf(..." f is "SETF(" and the
				// trimmed key is "SETF"; a name not followed directly by a bracket yields null.
				string f = matcher.Groups[0].Value.ToUpperInvariant();
				result = this.CreateExpressionItem(f.Substring(0, (f.Length - 1) - (0)));
			}

			return result;
		}

		// end GetFunction(string expression, int expindex)

		private RecordBase GetDigit(string expression, int expindex)
		{
			RecordBase result = null;
			Regex pattern = new Regex("^-?\\d+\\.?\\d*");
			Match matcher;
			string expstr = expression.Substring(expindex);

			matcher = pattern.Match(expstr);
			if (matcher.Success)
			{
				string f = matcher.Groups[0].Value;
				// Invariant culture keeps '.' as the decimal separator in any locale. For
				// "-12.5,3" the match "-12.5" gives -12.5 with length 5, and a lone '-' does not
				// match, giving null.
				double t = System.Double.Parse(f, System.Globalization.NumberFormatInfo.InvariantInfo);
				result = new NumericRecord(t, f.Length);
			}

			return result;
		}

		// end GetDigit(string expression, int expindex)

		/// <summary> 创建多段线项的实例
		/// </summary>
		/// <param name="key">type:String
		/// </param>
		public RecordBase CreatePOLYLINE(string key)
		{
			return new GeometryElementSegment();
		}

		// end CreatePOLYLINE(string key)
		/// <summary> 创建NURBS项的实例
		/// </summary>
		/// <param name="key">type:String
		/// </param>
		public RecordBase CreateNURBS(string key)
		{
			return new NurbsItem();
		}

		// end CreateNURBS(string key)
		/// <summary> 创建左小括号项的实例
		/// </summary>
		/// <param name="key">type: String
		/// </param>
		public RecordBase CreateLeftBracket(string key)
		{
			return new RootRecord();
		}

		// end CreateLeftBracket(string key)
		/// <summary> 创建右小括号项的实例
		/// </summary>
		/// <param name="key">type: String
		/// </param>
		public RecordBase CreateRightBracket(string key)
		{
			return new RightBracketItem();
		}

		// end CreateRightBracket(string key)
		/// <summary> 创建逗号项的实例
		/// </summary>
		/// <param name="key">type: String
		/// </param>
		public RecordBase CreateComma(string key)
		{
			return new CommaItem();
		}
	}
}
