/*
 * Base string record holding a value, an occurrence count and an index, with virtual type flags
 * and copy methods that subclasses such as PhoneticString override. Replace and InsertText leave
 * this object unchanged and return a new RefString with count 0. Replace returns null when nothing
 * changed.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Aspose.Cells
{
	//Class to store string information
	internal class RefString
	{
		// The string value itself
		internal string Value;	// just a string
		private int count = 0; // cell occurances

		internal int Count    // property to access count variable
		{
			get { return count; }
			set { count = value; }
		}

		private int index;

		internal int Index    // property to access index variable
		{
			get { return index; }
			set { index = value; }
		}

		// No param constructor 
	internal RefString()
		{}
	internal RefString(string value, int count){Value = value; Count = count;}

		internal virtual bool IsString
		{
			get
			{
				return true;
			}
		}

		internal virtual bool IsRichText
		{
			get
			{
				return false;
			}
		}

		internal virtual bool IsPhoneticText
		{
			get
			{
				return false;
			}
		}

		internal virtual RefString GetCopy()
		{
			RefString str = new RefString(Value, Count);
			str.Index = Index;
			return str;
		}

		internal virtual void Copy(RefString source)
		{
			Value = source.Value;
			Count = source.Count;
			Index = source.Index;
		}

		internal virtual RefString Replace(string placeHolder, string newValue, ReplaceOptions m_ReplaceOption, Regex regex0, Cell cell)
		{
			string newString=null;
			if(m_ReplaceOption.RegexKey)
			{
				// A supplied regex is used as is, and the case option is applied only when one is
				// built from placeHolder.
				Regex reg = regex0;
				if(reg==null)
				{
					RegexOptions options = RegexOptions.None;
					if(!m_ReplaceOption.CaseSensitive)
					{
						options |= RegexOptions.IgnoreCase;
					}
					reg = new Regex(placeHolder, options);
				}
				newString=reg.Replace(Value, newValue);
				// An unchanged result becomes null, so callers can tell that no match occurred.
				if(newString==Value)
				{
					newString=null;
				}

			}
			else 
			{
				if(m_ReplaceOption.MatchEntireCellContents)
				{
					// Whole-cell matching replaces the entire value, not just the matched text.
					if(Aspose.Cells.Internal.Porting.PalString.Equals(Value, placeHolder, !m_ReplaceOption.CaseSensitive))
					{
						newString = newValue;
					}
				}
				else
				{
					if(m_ReplaceOption.CaseSensitive)
					{
						newString= Value.Replace(placeHolder, newValue);
						if(newString==Value)
						{
							newString=null;
						}
					}
					else
					{
						string strTmp = Value;
						// Only the value is uppercased, so placeHolder is expected in upper case
						// for this search.
						string strTmpUpper = strTmp.ToUpper();
						int pos = strTmpUpper.IndexOf(placeHolder);
						if(pos>-1)
						{
							StringBuilder builder = new StringBuilder(strTmp.Length+(newValue.Length <=strTmp.Length ? (newValue.Length-strTmp.Length) :(newValue.Length-strTmp.Length)<<2));
							int startIndex =0;
							while(true)
							{
								
								// The original-case text between matches is copied before each
								// replacement.
								if(pos > startIndex)
								{
									builder.Append(strTmp, startIndex, pos-startIndex);
								}
								builder.Append(newValue);
								startIndex = pos+placeHolder.Length;
								// When a match ends at the string's end, the loop stops with
								// nothing left to append. For "aXbx" with placeholder "X" and "-",
								// the result is "a-b-".
								if(startIndex>=strTmp.Length)
									break;
								pos = strTmpUpper.IndexOf(placeHolder, startIndex);
								if(pos <0)
								{
									builder.Append(strTmp, startIndex,strTmp.Length-startIndex);
									break;
								}
								
							}

							newString = builder.ToString();
						}

					}
				}
			}

			
			if(newString!=null)
			{
				return new RefString(newString,0);
			}
			return null;
		}

		internal virtual RefString InsertText(int index, string a, Cell cell)
		{
			// String.Insert throws when index is negative or greater than the value's length.
			string strvalue = this.Value.Insert(index,a);
			return new RefString(strvalue,0);
		
		}
		public override string ToString()
		{
			return Value;
		}
	}

	
}
