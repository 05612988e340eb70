/*
 * Collects several text-layout helpers in one namespace: a regex wrapper, character-level font
 * substitution, a font source that scans system directories, a lazily resolved default font, and a
 * tab stop model that can be loaded from XML. RegexManager builds a new Regex on every call, using
 * the shared timeout. TabStop and TabStops share a one-way read-only flag: once it is set, the
 * property setters ignore writes. TabStops.ReadXml walks child elements and hands each tab stop
 * element to TabStop.ReadXml, which reads only its attributes.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml;

namespace DraneZo.Text
{
	public static class RegexManager
	{
		/// <summary>
		/// Shared by every helper below; the default is 1000 ms, so a pattern running longer than
		/// one second raises RegexMatchTimeoutException.
		/// </summary>
		private static TimeSpan matchTimeout = TimeSpan.FromMilliseconds(1000d);

		public static TimeSpan MatchTimeout
		{
			get
			{
				return matchTimeout;
			}
			// Only regexes built after the change pick up the new timeout, because each helper
			// builds its own instance.
			set
			{
				matchTimeout = value;
			}
		}

		internal static Regex GetRegex(string pattern)
		{
			return GetRegex(pattern, RegexOptions.None);
		}

		/// <summary>
		/// No caching: every Match, Matches, IsMatch and Replace call compiles the pattern again.
		/// </summary>
		internal static Regex GetRegex(string pattern, RegexOptions options)
		{
			return new Regex(pattern, options, matchTimeout);
		}

		internal static Match Match(string input, string pattern)
		{
			Regex regex = GetRegex(pattern);
			return regex.Match(input);
		}

		internal static Match Match(string input, string pattern, RegexOptions options)
		{
			Regex regex = GetRegex(pattern, options);
			return regex.Match(input);
		}

		internal static MatchCollection Matches(string input, string pattern)
		{
			Regex regex = GetRegex(pattern);
			return regex.Matches(input);
		}

		internal static MatchCollection Matches(string input, string pattern, RegexOptions options)
		{
			Regex regex = GetRegex(pattern, options);
			return regex.Matches(input);
		}

		internal static bool IsMatch(string input, string pattern)
		{
			Regex regex = GetRegex(pattern);
			return regex.IsMatch(input);
		}

		internal static bool IsMatch(string input, string pattern, RegexOptions options)
		{
			Regex regex = GetRegex(pattern, options);
			return regex.IsMatch(input);
		}

		internal static string Replace(string input, string pattern, string replacement)
		{
			return Replace(input, pattern, replacement, RegexOptions.None);
		}

		internal static string Replace(string input, string pattern, string replacement, RegexOptions options)
		{
			Regex regex = GetRegex(pattern, options);
			return regex.Replace(input, replacement);
		}

		/// <summary>
		/// Each match is passed to the evaluator, and its return value takes the place of the
		/// matched text.
		/// </summary>
		internal static string Replace(string input, string pattern, MatchEvaluator evaluator, RegexOptions options)
		{
			Regex regex = GetRegex(pattern, options);
			return regex.Replace(input, evaluator);
		}
	}
	public sealed class SimpleFontSubstitution: FontSubstitution
	{
		private string originalFontName;

		private string substitutionFontName;

		private bool isForcedBySaveOption;

		/// <summary>
		/// Starts as an empty array, so MapCharacter's loop does nothing and returns the character
		/// unchanged for stops built with the public constructor.
		/// </summary>
		private CharSubstitution[] charMap = new CharSubstitution[0];

		public string OriginalFontName
		{
			get
			{
				return originalFontName;
			}
		}

		public string SubstitutionFontName
		{
			get
			{
				return substitutionFontName;
			}
		}

		public SimpleFontSubstitution(string originalFontName, string substitutionFontName, bool isForcedBySaveOption = false)
		{
			this.originalFontName = originalFontName;
			this.substitutionFontName = substitutionFontName;
			this.isForcedBySaveOption = isForcedBySaveOption;
		}

		internal SimpleFontSubstitution(string originalFontName, string substitutionFontName, CharSubstitution[] charMap) : this(originalFontName, substitutionFontName, false)
		{
			this.charMap = charMap;
		}

		internal CharSubstitution[] GetSubstitutions()
		{
			return charMap;
		}

		internal bool IsForcedBySaveOption()
		{
			return isForcedBySaveOption;
		}

		/// <summary>
		/// Linear search that stops at the first entry whose fnul equals the symbol, so with
		/// duplicate keys the earliest entry wins. For example, with entries (a→b) and (a→c), 'a'
		/// maps to 'b'.
		/// </summary>
		internal override char MapCharacter(char symbol)
		{
			foreach (CharSubstitution substitution in GetSubstitutions())
			{
				if (substitution.fnul == symbol)
				{
					return substitution.fnum;
				}
			}
			return symbol;
		}
	}
	public sealed class SystemFontSource: FontSource
	{
		/// <summary>
		/// Directories from ErrorLogger.ecei() that do not exist are skipped. If any exception is
		/// thrown, the fonts gathered up to that point are still returned rather than an empty
		/// array.
		/// </summary>
		internal override FontMatch[] LoadFontSources()
		{
			List<FontMatch> list = new List<FontMatch>();
			try
			{
				foreach (string text in ErrorLogger.ecei())
				{
					if (!System.IO.Directory.Exists(text))
					{
						continue;
					}
					DirectoryFontSource directoryFontSource = new DirectoryFontSource(text);
					list.AddRange(directoryFontSource.LoadFontSources());
				}
				return list.ToArray();
			}
			catch (Exception)
			{
				return list.ToArray();
			}
		}

		/// <summary>
		/// Any two SystemFontSource instances compare equal, whatever their identity.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is SystemFontSource)
			{
				return true;
			}
			return base.Equals(obj);
		}
	}
	public sealed class SystemFontsSubstitution: FontSubstitution
	{
		private SubstitutionFontCategories fontCategories;

		private Font defaultFont;

		private object syncRoot = new object();

		public SubstitutionFontCategories FontCategories
		{
			get
			{
				return fontCategories;
			}
			set
			{
				fontCategories = value;
			}
		}

		public Font DefaultFont
		{
			get
			{
				// Double-checked lazy lookup: only a getter that finds the field null takes the
				// lock, and the second check stops a concurrent caller from looking it up again.
				if (defaultFont == null)
				{
					lock (syncRoot)
					{
						if (defaultFont == null)
						{
							defaultFont = FontRepository.FindFont(StringTable.bcuv(516019759));
						}
					}
				}
				return defaultFont;
			}
			set
			{
				// Assigning null makes the next get look the font up again.
				defaultFont = value;
			}
		}

		public SystemFontsSubstitution(SubstitutionFontCategories fontCategories)
		{
			this.fontCategories = fontCategories;
		}
	}
	public class TabStop
	{
		/// <summary>
		/// Stays at -1 until a position is assigned by a constructor, the setter or ReadXml.
		/// </summary>
		private float position = -1f;

		private bool isReadOnly;

		private TabLeaderType leaderType = TabLeaderType.None;

		private TabAlignmentType alignmentType;

		public float Position
		{
			get
			{
				return position;
			}
			// While the stop is read-only, writes are silently dropped instead of throwing.
			set
			{
				if (!isReadOnly)
				{
					position = value;
				}
			}
		}

		public TabLeaderType LeaderType
		{
			get
			{
				return leaderType;
			}
			set
			{
				if (!isReadOnly)
				{
					leaderType = value;
				}
			}
		}

		public TabAlignmentType AlignmentType
		{
			get
			{
				return alignmentType;
			}
			set
			{
				if (!isReadOnly)
				{
					alignmentType = value;
				}
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return isReadOnly;
			}
		}

		public TabStop()
		{
			alignmentType = TabAlignmentType.Left;
			leaderType = TabLeaderType.None;
		}

		/// <summary>
		/// Unlike the parameterless constructor, this one leaves alignmentType at the enum's
		/// default value rather than setting Left.
		/// </summary>
		public TabStop(float position)
		{
			this.position = position;
		}

		internal void SetReadOnly(bool isReadOnly)
		{
			// The OR makes the flag one-way: SetReadOnly(false) cannot unlock a stop that is
			// already read-only.
			this.isReadOnly |= isReadOnly;
		}

		internal void ReadXml(XmlReader reader)
		{
			// Attributes are visited by index and matched against names from StringTable. Unknown
			// attributes are ignored, and the reader is left on the last attribute.
			for (int count = reader.AttributeCount, i = 0; i < count; i++)
			{
				reader.MoveToAttribute(i);
				string name = reader.Name;
				if (name == StringTable.bcuv(516777745))
				{
					// Enum.Parse is case-sensitive and throws on an unknown name. Because the
					// value is assigned through the setter, it is dropped on a read-only stop.
					AlignmentType = (TabAlignmentType)Enum.Parse(AlignmentType.GetType(), reader.Value);
				}
				else if (name == StringTable.bcuv(516777837))
				{
					LeaderType = (TabLeaderType)Enum.Parse(LeaderType.GetType(), reader.Value);
				}
				else if (name == StringTable.bcuv(516763093))
				{
					// Convert.ToInt32 accepts only whole numbers, so "12" becomes 12f while "12.5"
					// throws FormatException.
					this.Position = System.Convert.ToInt32(reader.Value);
				}
			}
		}
	}
	public class TabStops : ICloneable
	{
		private List<TabStop> tabStops = new List<TabStop>();

		private bool isReadOnly;

		private double leftIndent;

		private double rightIndent;

		private TabAlignmentType alignmentType;

		private TabLeaderType leaderType;

		private double hangingIndent;

		public bool IsReadOnly
		{
			get
			{
				return isReadOnly;
			}
		}

		internal double GetLeftIndent()
		{
			return leftIndent;
		}

		internal void SetLeftIndent(double value)
		{
			leftIndent = value;
		}

		internal double GetRightIndent()
		{
			return rightIndent;
		}

		internal void SetRightIndent(double value)
		{
			rightIndent = value;
		}

		internal TabAlignmentType GetAlignmentType()
		{
			return alignmentType;
		}

		internal void SetAlignmentType(TabAlignmentType value)
		{
			alignmentType = value;
		}

		internal TabLeaderType GetLeaderType()
		{
			return leaderType;
		}

		internal void SetLeaderType(TabLeaderType value)
		{
			leaderType = value;
		}

		internal double GetHangingIndent()
		{
			return hangingIndent;
		}

		internal void SetHangingIndent(double value)
		{
			hangingIndent = value;
		}

		/// <summary>
		/// Once locked, this returns early. Otherwise it stores the flag and passes it to each stop
		/// present now; stops added later keep their own flag.
		/// </summary>
		internal void SetReadOnly(bool isReadOnly)
		{
			if (this.isReadOnly)
			{
				return;
			}
			this.isReadOnly = isReadOnly;
			foreach (TabStop tabStop in tabStops)
			{
				tabStop.SetReadOnly(isReadOnly);
			}
		}

		public TabStop Add()
		{
			TabStop result = new TabStop();
			tabStops.Add(result);
			return result;
		}

		/// <summary>
		/// Goes through Add(), so the new stop starts with Left alignment and no leader before the
		/// position is applied.
		/// </summary>
		public TabStop Add(float position)
		{
			TabStop tabStop = Add();
			tabStop.Position = position;
			return tabStop;
		}

		public void Add(TabStop tabStop)
		{
			tabStops.Add(tabStop);
		}

		public int Count
		{
			get
			{
				return tabStops.Count;
			}
		}

		public TabStop Add(float position, TabLeaderType leaderType)
		{
			TabStop tabStop = Add(position);
			tabStop.LeaderType = leaderType;
			return tabStop;
		}

		/// <summary>
		/// Copies only each stop's position, leader and alignment into new writable stops. The
		/// indents, collection-level alignment and leader, and the read-only flag keep their
		/// defaults in the clone.
		/// </summary>
		public object Clone()
		{
			TabStops clone = new TabStops();
			foreach (TabStop tabStop in tabStops)
			{
				TabStop tabStop2 = clone.Add();
				tabStop2.Position = tabStop.Position;
				tabStop2.LeaderType = tabStop.LeaderType;
				tabStop2.AlignmentType = tabStop.AlignmentType;
			}
			return clone;
		}

		public TabStop this[int index]
		{
			get
			{
				return tabStops[index];
			}
			set
			{
				tabStops[index] = value;
			}
		}

		internal void ReadXml(XmlReader reader)
		{
			// Reads forward node by node. Text or an end tag ends the loop, and other non-element
			// nodes such as whitespace are skipped. For example, with two tab stop elements
			// followed by the parent's end tag, two stops are added and the method returns at that
			// end tag.
			while (reader.Read())
			{
				XmlNodeType nodeType = reader.NodeType;
				if (nodeType != XmlNodeType.Element)
				{
					switch (nodeType)
					{
					case XmlNodeType.Text:
						return;
					case XmlNodeType.EndElement:
						return;
					}
					continue;
				}
				if (reader.Name == StringTable.bcuv(516777852))
				{
					TabStop tabStop = new TabStop();
					tabStop.ReadXml(reader);
					Add(tabStop);
					continue;
				}
				// Any element with a different name also ends reading, leaving the reader on that
				// element.
				return;
			}
		}
	}
}
