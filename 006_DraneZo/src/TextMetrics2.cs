/*
 * Loads a metrics resource for one font descriptor, opened through the executing assembly, and
 * answers size questions from it. The constructor builds the resource name from the descriptor,
 * opens the stream and hands it to Load. Load reads whitespace-separated tokens and stores the
 * value after each recognized keyword through a setter; one keyword hands off to ReadCharMetrics,
 * which fills a dictionary of per-glyph entries. Every setter except SetBounds is private, so
 * values change only while loading or through SetBounds. MeasureText, MeasureRange, ScaleByWidth
 * and ScaleByHeight scale stored values by fontSize / 1000.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

internal sealed class TextMetrics2
{
	public TextMetrics2(FontDescriptor4 descriptor)
	{
		this.fontDescriptor = descriptor;
		// The resource name is a decoded pattern filled with the descriptor's text form from
		// KeywordTable2.UnitToString, so each descriptor selects its own resource; name2 is passed
		// alongside it to Environment2.OpenResource.
		string name = string.Format(StringDecoder2.GetString(1581146562), KeywordTable2.UnitToString(descriptor));
		string name2 = StringDecoder2.GetString(1581210390);
		Assembly executingAssembly = Assembly.GetExecutingAssembly();
		// The stream is disposed as soon as Load returns, and every field is set during that one
		// pass; fields whose keyword never appears keep their defaults of 0, false or null.
		using (Stream stream = Environment2.OpenResource(name, name2, executingAssembly))
		{
			this.Load(stream);
		}
	}

	public int GetGeneration()
	{
		return this.generation;
	}

	private void SetGeneration(int value)
	{
		this.generation = value;
	}

	public int GetDuration()
	{
		return this.duration;
	}

	private void SetDuration(int value)
	{
		this.duration = value;
	}

	public int GetOffset()
	{
		return this.offset;
	}

	private void SetOffset(int value)
	{
		this.offset = value;
	}

	public int GetLength()
	{
		return this.length;
	}

	private void SetLength(int value)
	{
		this.length = value;
	}

	public bool GetIsEnabled()
	{
		return this.isEnabled;
	}

	private void SetIsEnabled(bool value)
	{
		this.isEnabled = value;
	}

	public int[] GetBounds()
	{
		return this.bounds;
	}

	/// <summary>
	/// Unlike the other setters this one is public, so the two-element pair read from the resource
	/// can be replaced after loading; GetBounds hands back the array itself, not a copy.
	/// </summary>
	public void SetBounds(int[] value)
	{
		this.bounds = value;
	}

	public bool GetIsLooped()
	{
		return this.isLooped;
	}

	private void SetIsLooped(bool value)
	{
		this.isLooped = value;
	}

	public int GetMode()
	{
		return this.mode;
	}

	private void SetMode(int value)
	{
		this.mode = value;
	}

	public string GetTitle()
	{
		return this.title;
	}

	private void SetTitle(string value)
	{
		this.title = value;
	}

	public int GetIndex()
	{
		return this.index;
	}

	private void SetIndex(int value)
	{
		this.index = value;
	}

	public int GetLimit()
	{
		return this.limit;
	}

	private void SetLimit(int value)
	{
		this.limit = value;
	}

	public string GetLabel()
	{
		return this.label;
	}

	private void SetLabel(string value)
	{
		this.label = value;
	}

	public string GetTag()
	{
		return this.tag;
	}

	private void SetTag(string value)
	{
		this.tag = value;
	}

	public string GetPrefix()
	{
		return this.prefix;
	}

	private void SetPrefix(string value)
	{
		this.prefix = value;
	}

	public int[] GetSteps()
	{
		return this.steps;
	}

	private void SetSteps(int[] value)
	{
		this.steps = value;
	}

	public string GetHeader()
	{
		return this.header;
	}

	private void SetHeader(string value)
	{
		this.header = value;
	}

	public string GetFooter()
	{
		return this.footer;
	}

	private void SetFooter(string value)
	{
		this.footer = value;
	}

	public string GetSuffix()
	{
		return this.suffix;
	}

	private void SetSuffix(string value)
	{
		this.suffix = value;
	}

	public string GetNote()
	{
		return this.note;
	}

	private void SetNote(string value)
	{
		this.note = value;
	}

	public bool GetIsHidden()
	{
		return this.isHidden;
	}

	private void SetIsHidden(bool value)
	{
		this.isHidden = value;
	}

	public int[] GetRanges()
	{
		return this.ranges;
	}

	private void SetRanges(int[] value)
	{
		this.ranges = value;
	}

	public double GetScale()
	{
		return this.scale;
	}

	private void SetScale(double value)
	{
		this.scale = value;
	}

	public int GetWeight()
	{
		return this.weight;
	}

	private void SetWeight(int value)
	{
		this.weight = value;
	}

	public int GetHeightValue()
	{
		return this.heightValue;
	}

	private void SetHeightValue(int value)
	{
		this.heightValue = value;
	}

	public int GetWidthValue()
	{
		return this.widthValue;
	}

	private void SetWidthValue(int value)
	{
		this.widthValue = value;
	}

	public int GetDepth()
	{
		return this.depth;
	}

	private void SetDepth(int value)
	{
		this.depth = value;
	}

	/// <summary>
	/// Dispatches on token length first, then on one character at a fixed position, and only then
	/// compares the whole token with a decoded keyword, so most tokens are rejected after a cheap
	/// check. A token that matches nothing is dropped and reading continues, so the value after an
	/// unknown keyword is itself read as a token and dropped unless it happens to match. Numeric
	/// values go through int.Parse or bool.Parse and throw on malformed text.
	/// </summary>
	private void Load(Stream stream)
	{
		using (StreamReader streamReader = new StreamReader(stream))
		{
			while (!streamReader.EndOfStream)
			{
				string text = ReadToken(streamReader);
				if (text != null)
				{
					// For example, a seven-character token whose second character is 'V' is
					// compared with one keyword and, if equal, the next two tokens are parsed into
					// the two-element bounds array.
					switch (text.Length)
					{
					case 5:
					{
						char c = text[3];
						switch (c)
						{
						case 'H':
							if (text == StringDecoder2.GetString(1580572408))
							{
								this.SetDepth(int.Parse(ReadToken(streamReader)));
							}
							break;
						case 'V':
							if (text == StringDecoder2.GetString(1580572300))
							{
								this.SetWidthValue(int.Parse(ReadToken(streamReader)));
							}
							break;
						}
						break;
					}
					case 6:
					{
						char c = text[0];
						switch (c)
						{
						case 'N':
							if (text == StringDecoder2.GetString(1580571682))
							{
								// ReadLine takes the rest of the current line after the whitespace
								// character that ended the keyword, so this value may contain
								// spaces, unlike values read with ReadToken.
								this.SetTag(streamReader.ReadLine());
							}
							break;
						case 'W':
							if (text == StringDecoder2.GetString(1580571697))
							{
								this.SetHeader(ReadToken(streamReader));
							}
							break;
						}
						break;
					}
					case 7:
					{
						char c = text[1];
						switch (c)
						{
						case 'H':
							if (text == StringDecoder2.GetString(1580473951))
							{
								this.SetOffset(int.Parse(ReadToken(streamReader)));
							}
							break;
						case 'V':
							if (text == StringDecoder2.GetString(1581146536))
							{
								int num2 = int.Parse(ReadToken(streamReader));
								int num3 = int.Parse(ReadToken(streamReader));
								this.SetBounds(new int[]
								{
									num2,
									num3
								});
							}
							break;
						case 'e':
							if (text == StringDecoder2.GetString(1581236023))
							{
								this.SetPrefix(streamReader.ReadLine());
							}
							break;
						case 's':
							if (text == StringDecoder2.GetString(1580233289))
							{
								this.SetIndex(int.Parse(ReadToken(streamReader)));
							}
							break;
						}
						break;
					}
					case 8:
					{
						char c = text[2];
						switch (c)
						{
						case 'F':
							if (text == StringDecoder2.GetString(1581146504))
							{
								this.SetIsEnabled(bool.Parse(ReadToken(streamReader)));
							}
							break;
						case 'c':
							if (text == StringDecoder2.GetString(1580474286))
							{
								this.SetDuration(int.Parse(ReadToken(streamReader)));
							}
							break;
						case 'l':
							if (text == StringDecoder2.GetString(1580571844))
							{
								this.SetSuffix(ReadToken(streamReader));
							}
							break;
						case 'n':
							if (text == StringDecoder2.GetString(1580571882))
							{
								this.SetNote(ReadToken(streamReader));
							}
							else if (text == StringDecoder2.GetString(1580571861))
							{
								// Four integer tokens follow this keyword and are kept in file
								// order as the steps array.
								int num4 = int.Parse(ReadToken(streamReader));
								int num5 = int.Parse(ReadToken(streamReader));
								int num6 = int.Parse(ReadToken(streamReader));
								int num7 = int.Parse(ReadToken(streamReader));
								this.SetSteps(new int[]
								{
									num4,
									num5,
									num6,
									num7
								});
							}
							break;
						}
						break;
					}
					case 9:
					{
						char c = text[1];
						switch (c)
						{
						case 'a':
							if (text == StringDecoder2.GetString(1580474303))
							{
								this.SetLength(int.Parse(ReadToken(streamReader)));
							}
							break;
						case 'e':
							if (text == StringDecoder2.GetString(1580473935))
							{
								this.SetGeneration(int.Parse(ReadToken(streamReader)));
							}
							break;
						case 'h':
							if (text == StringDecoder2.GetString(1581146199))
							{
								int num10 = int.Parse(ReadToken(streamReader));
								int num11 = int.Parse(ReadToken(streamReader));
								this.SetRanges(new int[]
								{
									num10,
									num11
								});
							}
							break;
						}
						break;
					}
					case 10:
					{
						char c = text[0];
						switch (c)
						{
						case 'C':
							if (text == StringDecoder2.GetString(1580717422))
							{
								this.SetMode(int.Parse(ReadToken(streamReader)));
							}
							break;
						case 'F':
							if (text == StringDecoder2.GetString(1580571839))
							{
								this.SetFooter(ReadToken(streamReader));
							}
							break;
						case 'I':
							if (text == StringDecoder2.GetString(1581146521))
							{
								this.SetIsLooped(bool.Parse(ReadToken(streamReader)));
							}
							break;
						}
						break;
					}
					case 11:
						if (text == StringDecoder2.GetString(1580572431))
						{
							// The invariant culture makes a decimal point parse the same on every
							// machine; the int.Parse calls elsewhere use the current culture.
							this.SetScale(double.Parse(ReadToken(streamReader), CultureInfo.InvariantCulture));
						}
						break;
					case 12:
					{
						char c = text[0];
						switch (c)
						{
						case 'C':
							if (text == StringDecoder2.GetString(1581146186))
							{
								this.SetTitle(streamReader.ReadLine());
							}
							break;
						case 'I':
							if (text == StringDecoder2.GetString(1580473965))
							{
								this.SetIsHidden(bool.Parse(ReadToken(streamReader)));
							}
							break;
						}
						break;
					}
					case 13:
						if (text == StringDecoder2.GetString(1581146558))
						{
							this.SetLimit(int.Parse(ReadToken(streamReader)));
						}
						break;
					case 14:
						if (text == StringDecoder2.GetString(1580474243))
						{
							this.SetLabel(streamReader.ReadLine());
						}
						break;
					case 16:
						if (text == StringDecoder2.GetString(1580470627))
						{
							// The per-glyph table is read here and replaces any table read
							// earlier.
							this.ReadCharMetrics(streamReader);
						}
						break;
					case 17:
						if (text == StringDecoder2.GetString(1580572659))
						{
							this.SetHeightValue(int.Parse(ReadToken(streamReader)));
						}
						break;
					case 18:
						if (text == StringDecoder2.GetString(1580572571))
						{
							this.SetWeight(int.Parse(ReadToken(streamReader)));
						}
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// The first token gives the number of entries; each of the next that many lines, after leading
	/// whitespace and blank lines are skipped, is parsed by MetricsParser and stored under its
	/// GetLabel value. A duplicate label makes Dictionary.Add throw ArgumentException, and a count
	/// of zero leaves an empty table.
	/// </summary>
	private void ReadCharMetrics(StreamReader reader)
	{
		int num = int.Parse(ReadToken(reader));
		this.metrics = new Dictionary<string, MetricsParser>();
		for (int i = 0; i < num; i++)
		{
			SkipWhitespace(reader);
			MetricsParser metricsParser = new MetricsParser(reader.ReadLine());
			this.metrics.Add(metricsParser.GetLabel(), metricsParser);
		}
	}

	/// <summary>
	/// Skips leading whitespace, then collects characters until a whitespace character or the end
	/// of the stream; the whitespace character that ends the token is consumed and not returned,
	/// which is why a following ReadLine starts just after it.
	/// </summary>
	private static string ReadToken(StreamReader reader)
	{
		SkipWhitespace(reader);
		char c = (char)reader.Read();
		StringBuilder stringBuilder = new StringBuilder();
		while (!PdfUtility.IsWhitespace(c) && !reader.EndOfStream)
		{
			stringBuilder.Append(c);
			c = (char)reader.Read();
		}
		return stringBuilder.ToString();
	}

	private static void SkipWhitespace(StreamReader reader)
	{
		// The EndOfStream check ends the loop at the end of the stream, where Peek has no
		// character left to report.
		while (PdfUtility.IsWhitespace((char)reader.Peek()) && !reader.EndOfStream)
		{
			reader.Read();
		}
	}

	/// <summary>
	/// Measures the whole string as the inclusive range 0 to Length - 1; an empty string gives the
	/// range 0 to -1, so the loop in MeasureRange does not run and the result is 0.
	/// </summary>
	public double MeasureText(string text, double fontSize, BaseMap map)
	{
		return this.MeasureRange(text, 0, text.Length - 1, fontSize, map, null);
	}

	/// <summary>
	/// Sums widths for characters startIndex through endIndex inclusive, mapping each character to
	/// a glyph name through map and looking that name up in the table ReadCharMetrics filled, so
	/// that table must exist before this is called. Names not in the table add nothing and leave
	/// their glyphs slot untouched. When glyphs is given it is indexed from zero relative to
	/// startIndex and needs at least endIndex - startIndex + 1 entries.
	/// </summary>
	public double MeasureRange(string text, int startIndex, int endIndex, double fontSize, BaseMap map, CoordinatePair2[] glyphs)
	{
		double num = 0.0;
		for (int i = startIndex; i <= endIndex; i++)
		{
			string name = map.GetGlyphName(text[i]);
			// One decoded glyph name is replaced by another before lookup, so that character is
			// measured with the second name's entry.
			if (name == StringDecoder2.GetString(1580668227))
			{
				name = StringDecoder2.GetString(1580719199);
			}
			if (this.metrics.ContainsKey(name))
			{
				// Table values are per 1000 units of font size: a stored 500 at fontSize 12 gives
				// 500 * 12 / 1000 = 6.0.
				double num2 = this.metrics[name].GetSecondValue() * fontSize / 1000.0;
				if (glyphs != null)
				{
					glyphs[i - startIndex].Width = num2;
				}
				num += num2;
			}
		}
		return num;
	}

	/// <summary>
	/// Scales the stored weight value the same way as glyph widths; for example 718 at fontSize 10
	/// gives 7.18.
	/// </summary>
	public double ScaleByWidth(double fontSize)
	{
		double num = this.GetWeight();
		return num * fontSize / 1000.0;
	}

	/// <summary>
	/// Same scaling applied to heightValue, which stays 0 when its keyword was absent from the
	/// resource.
	/// </summary>
	public double ScaleByHeight(double fontSize)
	{
		double num = this.GetHeightValue();
		return num * fontSize / 1000.0;
	}

	private int generation;

	private int duration;

	private int offset;

	private int length;

	private bool isEnabled;

	/// <summary>
	/// Two integers read in file order; null when its keyword is absent.
	/// </summary>
	private int[] bounds;

	private bool isLooped;

	private int mode;

	private string title;

	private int index;

	private int limit;

	private string label;

	private string tag;

	private string prefix;

	/// <summary>
	/// Four integers read in file order; null when its keyword is absent.
	/// </summary>
	private int[] steps;

	private string header;

	private string footer;

	private string suffix;

	private string note;

	private bool isHidden;

	private int[] ranges;

	private double scale;

	private int weight;

	private int heightValue;

	private int widthValue;

	private int depth;

	/// <summary>
	/// Per-glyph entries keyed by MetricsParser.GetLabel; null until ReadCharMetrics runs.
	/// </summary>
	private Dictionary<string, MetricsParser> metrics;

	/// <summary>
	/// Descriptor the constructor built the resource name from.
	/// </summary>
	private FontDescriptor4 fontDescriptor;
}
