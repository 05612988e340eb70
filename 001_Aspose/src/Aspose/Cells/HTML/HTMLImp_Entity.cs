/*
 * Holds the data for one picture or shape read from imported HTML, a comparer that orders cell
 * areas by their start column, and a small parser that splits inline CSS text of the form
 * "name:value;..." into name/value pairs. HTMLImpPicEntity.InitStyle creates a new
 * HTMLImpStyleParser, sets Source, then calls Parse, and copies the properties it recognizes into
 * its position, size, z-order and float fields. Inside the parser, ParseAttributeName and
 * ParseAttributeValue share one cursor, _index, into the source string, so each call starts where
 * the previous one stopped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using System.IO;
using Aspose.Cells.Xml;
using Aspose.Cells.Properties;
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.HTML
{
	internal class HTMLImpPicEntity
	{
		private System.IO.Stream _stream;

		private string _picPath;

		private string _picDir;

		private string _id;

		private int _left;

		private int _top;

		private int _width;

		private int _height;

		private PlacementType _placement;

		private bool _isLocked;

		private bool _isPrintable;

		internal bool isMht;

		internal int _zIndex;

		internal Shape _shape;

		internal int _ShapeIndToDelete;

		internal string _Float;

		internal int MsoHeight;

		internal HTMLImpPicEntity(Shape shape, int _ZIndex)
		{
			_zIndex = _ZIndex;
			_shape = shape;
			// All four geometry fields start at -100000, so a field that style parsing never sets
			// can be told apart from a real 0 or negative margin.
			_left = (_top = (_height = (_width = -100000)));
			_placement = PlacementType.MoveAndSize;
			_isLocked = true;
			_isPrintable = true;
			_ShapeIndToDelete = -1;
		}

		internal HTMLImpPicEntity()
		{
			_zIndex = -1;
			_left = (_top = (_height = (_width = -100000)));
			_placement = PlacementType.MoveAndSize;
			_isLocked = true;
			_isPrintable = true;
			_ShapeIndToDelete = -1;
		}

		public string Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public System.IO.Stream PicStream
		{
			get { return _stream; }
			set { _stream = value; }
		}

		public string PicPath
		{
			get { return _picPath; }
			set { _picPath = value; }
		}

		public string PicDir
		{
			get { return _picDir; }
			set { _picDir = value; }
		}

		public int Left
		{
			get { return _left; }
			set { _left = value; }
		}

		public int Top
		{
			get { return _top; }
			set { _top = value; }
		}

		public int Width
		{
			get { return _width; }
			set { _width = value; }
		}

		public int Height
		{
			get { return _height; }
			set { _height = value; }
		}

		public PlacementType Placement
		{
			get { return _placement; }
			set { _placement = value; }
		}

		public bool IsLocked
		{
			get { return _isLocked; }
			set { _isLocked = value; }
		}

		public bool IsPrintable
		{
			get { return _isPrintable; }
			set { _isPrintable = value; }
		}

		/// <summary>
		/// Property names match case-insensitively and unknown ones are ignored. z-index is taken
		/// only as a plain unsigned integer; width and height only when the result is positive, so
		/// "width:0" leaves Width at -100000; mso-height accepts 0; margins accept any value,
		/// including negatives.
		/// </summary>
		internal void InitStyle(string styleStr, int baseSize)
		{
			int temp;
			if (string.IsNullOrEmpty(styleStr))
				return;
			HTMLImpStyleParser sp = new HTMLImpStyleParser();
			sp.Source = styleStr;
			List<HTMLImpAttribute> impAttributeList = sp.Parse();
			foreach (HTMLImpAttribute ha in impAttributeList)
			{
				switch (ha.Name.ToLower())
				{
					case "z-index":
						if (NumberHelper.IsSimpleUnsignedInt(ha.Value))
							_zIndex = PalFormatter.ParseInt(ha.Value);
						break;
					case "margin-top":
						Top = (int)HTMLUtil.ToHtmlPxSize(baseSize, ha.Value, -1);
						break;
					case "margin-left":
						Left = (int)HTMLUtil.ToHtmlPxSize(baseSize, ha.Value, -1);
						break;
					case "width":
						temp = (int)HTMLUtil.ToHtmlPxSize(baseSize, ha.Value, -1);
						if (temp > 0)
							Width = temp;
						break;
					case "height":
						temp = (int)HTMLUtil.ToHtmlPxSize(baseSize, ha.Value, -1);
						if (temp > 0)
							Height = temp;
						break;
					case "mso-height":
						temp = (int)HTMLUtil.ToHtmlPxSize(baseSize, ha.Value, -1);
						if (temp >= 0)
							MsoHeight = temp;
						break;
					case "float":
						_Float = ha.Value;
						break;
				}
			}
		}
	}
	/// <summary>
	/// Compares boxed CellArea values by StartColumn alone, so two areas in the same column compare
	/// equal whatever their rows.
	/// </summary>
	internal class HTMLImpShapeComparator : IComparer
	{
		public int Compare(object o1, object o2)
		{
			CellArea ce1 = (CellArea)o1;
			CellArea ce2 = (CellArea)o2;

			if (ce1.StartColumn > ce2.StartColumn)
				return 1;
			else if (ce1.StartColumn < ce2.StartColumn)
				return -1;
			else
				return 0;
		}
	}
	internal class HTMLImpStyleParser
	{
		private string _strSource;
		private int _index;
		/// <summary>
		/// Pairs from every Parse call on the same instance build up in this one list.
		/// </summary>
		private List<HTMLImpAttribute> _ImpAttributeList = new List<HTMLImpAttribute>();

		public List<HTMLImpAttribute> List
		{
			get
			{
				return _ImpAttributeList;
			}
		}

		/// <summary>
		/// Only tab, LF and CR are skipped here; spaces around names and values are removed later
		/// by Trim.
		/// </summary>
		private bool IsEnter(char ch)
		{
			return "\t\n\r".IndexOf(ch) != -1;
		}

		private void DelEnter()
		{
			while (!Eof())
			{
				if (!IsEnter(GetCurrentChar()))
					return;
				_index++;
			}
		}

		private bool Eof()
		{
			return _index >= _strSource.Length;
		}

		/// <summary>
		/// The inner loop adds pairs until a name or value comes back empty, and the outer loop
		/// then resumes from the cursor. For example, "a:1;b:2" yields a=1 and b=2.
		/// </summary>
		public List<HTMLImpAttribute> Parse()
		{
			// Strips the entity entirely, so font-family:&quot;Arial&quot; becomes
			// font-family:Arial.
			_strSource = _strSource.Replace("&quot;", "");
			String strName;
			String strValue;
			Regex regex = new Regex("\\n");
			while (!Eof())
			{
				strName = ParseAttributeName();
				strValue = ParseAttributeValue();
				while (!strName.Equals("") && !strValue.Equals(""))
				{
					if (regex.IsMatch(strValue))
						strValue = HTMLUtil.Join(regex.Split(strValue), ' ');

					AddAttribute(strName, strValue);
					strName = ParseAttributeName();
					strValue = ParseAttributeValue();
				}
			}
			return List;
		}

		public string ParseAttributeName()
		{
			StringBuilder temp = new StringBuilder();
			DelEnter();
			while (!Eof())
			{
				if (GetCurrentChar() == ':')
				{
					_index++;
					break;
				}
				if (GetCurrentChar() == ';')
				{
					// A ';' before any ':' rewinds over the text just read, so ParseAttributeValue
					// consumes it up to the ';'. For "foo;width:5", "foo" is dropped and width=5
					// is still read.
					_index -= temp.ToString().Trim().Length;
					return "";
				}
				temp.Append(GetCurrentChar());
				_index++;
			}
			DelEnter();
			return temp.ToString().Trim();
		}

		/// <summary>
		/// A single-quoted value is copied as it is, including ';', up to the closing quote. The
		/// text after that quote is not consumed here and is left for the next read.
		/// </summary>
		public string ParseAttributeValue()
		{
			StringBuilder temp = new StringBuilder();
			DelEnter();
			while (!Eof())
			{
				if (GetCurrentChar() == '\'')
				{
					_index++;
					char ch_temp = GetCurrentChar();
					while (ch_temp != '\'')
					{
						temp.Append(ch_temp);
						_index++;
						ch_temp = GetCurrentChar();
						// GetCurrentChar returns '\0' past the end, so an unclosed quote ends the
						// value at the end of the text.
						if (ch_temp == '\0')
							break;
					}
					_index++;
					break;
				}
				else if (GetCurrentChar() == ';')
				{
					_index++;
					break;
				}
				temp.Append(GetCurrentChar());
				_index++;
			}
			return temp.ToString().Trim();
		}

		public void AddAttribute(string strName, string strValue)
		{
			HTMLImpAttribute ia = new HTMLImpAttribute(strName, strValue);
			_ImpAttributeList.Add(ia);
		}

		private char GetCurrentChar()
		{
			return GetCurrentChar(0);
		}

		/// <summary>
		/// Returns '\0' instead of throwing when the position is past the end.
		/// </summary>
		private char GetCurrentChar(int peek)
		{
			if (_index + peek < _strSource.Length)
				return _strSource[_index + peek];
			else
				return '\0';
		}
		/// <summary>
		/// Removes one pair of surrounding single quotes, so "'a:1'" becomes "a:1". Source must be
		/// set before Parse, and setting it to null throws at value.Length.
		/// </summary>
		public string Source
		{
			get { return _strSource; }
			set
			{
				if (value.Length >= 2 && value.StartsWith("'") && value.EndsWith("'"))
				{
					_strSource = value.Substring(1, value.Length - 2);
				}
				else
				{
					_strSource = value;
				}
			}
		}
	}
}
