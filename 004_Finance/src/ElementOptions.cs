/*
 * Reads option settings from the child elements of one XML node: three values are kept as raw text
 * and thirteen are parsed as booleans. The constructor compares each child's local name against
 * names fetched from StringTable2 and stores the value in the matching field, ignoring children
 * that match nothing. Each field then has a getter and a setter sharing one method name, told
 * apart by their parameters, and the setters store values without checking them.
 */
using System;
using System.Xml;

internal sealed class ElementOptions
{
	private string firstValue;

	private string secondValue;

	private string thirdValue;

	private bool optionOne;

	private bool optionTwo;

	private bool optionThree;

	private bool optionFour;

	private bool optionFive;

	private bool optionSix;

	private bool optionSeven;

	private bool optionEight;

	private bool optionNine;

	private bool optionTen;

	private bool optionEleven;

	private bool optionTwelve;

	private bool optionThirteen;

	/// <summary>
	/// Fields that no child matches keep their defaults, null for the strings and false for the
	/// flags. If two children share a matching name, the later one overwrites the earlier, since
	/// the loop never stops early.
	/// </summary>
	internal ElementOptions(XmlNode node)
	{
		// Only direct children are examined, so deeper elements are not read. LocalName drops any
		// namespace prefix, so children whose names differ only in namespace are treated the same.
		foreach (XmlNode item in node.ChildNodes)
		{
			// String.Equals with one argument compares ordinally and case-sensitively, so a child
			// whose name differs only in letter case is ignored.
			if (item.LocalName.Equals(StringTable2.fmp(1901572375)))
			{
				// InnerText joins all text below the child, so markup inside it is flattened into
				// one string.
				firstValue = item.InnerText;
			}
			else if (item.LocalName.Equals(StringTable2.fmp(1901572356)))
			{
				secondValue = item.InnerText;
			}
			else if (item.LocalName.Equals(StringTable2.fmp(1901572366)))
			{
				thirdValue = item.InnerText;
			}
			else if (item.LocalName.Equals(StringTable2.fmp(1901572386)))
			{
				// Each flag branch passes the child's whole InnerText to ParseBoolean untrimmed,
				// so surrounding whitespace reaches the parser unchanged.
				optionOne = InvariantFormatter.ParseBoolean(item.InnerText);
			}
			else if (item.LocalName.Equals(StringTable2.fmp(1901572309)))
			{
				optionTwo = InvariantFormatter.ParseBoolean(item.InnerText);
			}
			else if (item.LocalName.Equals(StringTable2.fmp(1901572292)))
			{
				optionThree = InvariantFormatter.ParseBoolean(item.InnerText);
			}
			else if (item.LocalName.Equals(StringTable2.fmp(1901572342)))
			{
				optionFour = InvariantFormatter.ParseBoolean(item.InnerText);
			}
			else if (item.LocalName.Equals(StringTable2.fmp(1901572327)))
			{
				optionFive = InvariantFormatter.ParseBoolean(item.InnerText);
			}
			else if (item.LocalName.Equals(StringTable2.fmp(1901572244)))
			{
				optionSix = InvariantFormatter.ParseBoolean(item.InnerText);
			}
			else if (item.LocalName.Equals(StringTable2.fmp(1901572227)))
			{
				optionSeven = InvariantFormatter.ParseBoolean(item.InnerText);
			}
			else if (item.LocalName.Equals(StringTable2.fmp(1901572273)))
			{
				optionEight = InvariantFormatter.ParseBoolean(item.InnerText);
			}
			else if (item.LocalName.Equals(StringTable2.fmp(1901572287)))
			{
				optionNine = InvariantFormatter.ParseBoolean(item.InnerText);
			}
			else if (item.LocalName.Equals(StringTable2.fmp(1901572271)))
			{
				optionTen = InvariantFormatter.ParseBoolean(item.InnerText);
			}
			else if (item.LocalName.Equals(StringTable2.fmp(1901572160)))
			{
				optionEleven = InvariantFormatter.ParseBoolean(item.InnerText);
			}
			else if (item.LocalName.Equals(StringTable2.fmp(1901572211)))
			{
				optionTwelve = InvariantFormatter.ParseBoolean(item.InnerText);
			}
			else if (item.LocalName.Equals(StringTable2.fmp(1901572197)))
			{
				optionThirteen = InvariantFormatter.ParseBoolean(item.InnerText);
			}
		}
	}

	/// <summary>
	/// The accessors read and write the fields directly, so a value set here replaces whatever the
	/// constructor parsed.
	/// </summary>
	public string FirstValue2()
	{
		return firstValue;
	}

	public void FirstValue2(string value)
	{
		firstValue = value;
	}

	public string SecondValue2()
	{
		return secondValue;
	}

	public void SecondValue2(string value)
	{
		secondValue = value;
	}

	public string ThirdValue2()
	{
		return thirdValue;
	}

	public void ThirdValue2(string value)
	{
		thirdValue = value;
	}

	public bool OptionOne2()
	{
		return optionOne;
	}

	public void OptionOne2(bool value)
	{
		optionOne = value;
	}

	public bool OptionTwo2()
	{
		return optionTwo;
	}

	public void OptionTwo2(bool value)
	{
		optionTwo = value;
	}

	public bool OptionThree2()
	{
		return optionThree;
	}

	public void OptionThree2(bool value)
	{
		optionThree = value;
	}

	public bool OptionFour2()
	{
		return optionFour;
	}

	public void OptionFour2(bool value)
	{
		optionFour = value;
	}

	public bool OptionFive2()
	{
		return optionFive;
	}

	public void OptionFive2(bool value)
	{
		optionFive = value;
	}

	public bool OptionSix2()
	{
		return optionSix;
	}

	public void OptionSix2(bool value)
	{
		optionSix = value;
	}

	public bool OptionSeven2()
	{
		return optionSeven;
	}

	public void OptionSeven2(bool value)
	{
		optionSeven = value;
	}

	public bool OptionEight2()
	{
		return optionEight;
	}

	public void OptionEight2(bool value)
	{
		optionEight = value;
	}

	public bool OptionNine2()
	{
		return optionNine;
	}

	public void OptionNine2(bool value)
	{
		optionNine = value;
	}

	public bool OptionTen2()
	{
		return optionTen;
	}

	public void OptionTen2(bool value)
	{
		optionTen = value;
	}

	public bool OptionEleven2()
	{
		return optionEleven;
	}

	public void OptionEleven2(bool value)
	{
		optionEleven = value;
	}

	public bool OptionTwelve2()
	{
		return optionTwelve;
	}

	public void OptionTwelve2(bool value)
	{
		optionTwelve = value;
	}

	public bool OptionThirteen2()
	{
		return optionThirteen;
	}

	public void OptionThirteen2(bool value)
	{
		optionThirteen = value;
	}
}
