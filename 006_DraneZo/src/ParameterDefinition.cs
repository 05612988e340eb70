/*
 * Holds the definition of one parameter for a target: its formatter kind, an arity that starts at
 * 1, unescaped entry strings, a label, a unit, a numeric range that starts unbounded, indexed
 * options and a default value name. Callers fill it through the setters and the Add methods.
 * ResolveDescriptor then looks the default name up in the CounterCollection given to SetResolver,
 * and GetKind wraps the whole definition through RenderBase2.Create.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class ParameterDefinition : ILinkInfo
{
	/// <summary>
	/// Pairs an option's integer index with its unescaped text.
	/// </summary>
	internal sealed class ParameterOption
	{
		private int index;

		private string text;

		public ParameterOption(int index, string text)
		{
			this.index = index;
			this.text = text;
		}

		public int GetIndex()
		{
			return index;
		}

		public string GetText()
		{
			return text;
		}
	}

	private string target;

	private EntryKind2 formatter;

	private int arity;

	private List<string> entries;

	private string label;

	private string unit;

	private float minimum;

	private float maximum;

	private List<ParameterOption> options;

	private string defaultValue;

	private CounterCollection resolver;

	/// <summary>
	/// Compiled once and shared by all instances; Unescape builds its output only from this
	/// pattern's matches.
	/// </summary>
	private static Regex escapePattern = new Regex(StringDecoder2.GetString(1580411134), RegexOptions.Compiled);

	public ParameterDefinition(string target)
	{
		this.target = target;
		arity = 1;
		entries = new List<string>();
		minimum = float.NegativeInfinity;
		maximum = float.PositiveInfinity;
		options = new List<ParameterOption>();
	}

	internal void SetResolver(CounterCollection value)
	{
		resolver = value;
	}

	[SpecialName]
	public string GetTarget()
	{
		return target;
	}

	internal CounterCollection GetResolver()
	{
		return resolver;
	}

	[SpecialName]
	public EntryKind2 GetSource()
	{
		return formatter;
	}

	internal void SetFormatter(EntryKind2 value)
	{
		formatter = value;
	}

	internal int GetArity()
	{
		return arity;
	}

	internal void SetArity(int value)
	{
		arity = value;
	}

	internal void AddUnescapedEntries(string[] values)
	{
		foreach (string text in values)
		{
			entries.Add(Unescape(text));
		}
	}

	/// <summary>
	/// Each match adds one char: its text minus the first character is read as hex, so a match made
	/// of one leading character followed by 41 yields 'A'. Text between matches is dropped, and a
	/// non-hex remainder makes int.Parse throw.
	/// </summary>
	private string Unescape(string value)
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (Match item in escapePattern.Matches(value))
		{
			stringBuilder.Append((char)int.Parse(item.Value.Substring(1), NumberStyles.HexNumber));
		}
		return stringBuilder.ToString();
	}

	internal List<string> GetEntries()
	{
		return entries;
	}

	internal string GetLabel()
	{
		return label;
	}

	internal void SetLabel(string value)
	{
		label = value;
	}

	internal string GetUnit()
	{
		return unit;
	}

	internal void SetUnit(string value)
	{
		unit = value;
	}

	internal float GetMinimum()
	{
		return minimum;
	}

	internal void SetMinimum(float value)
	{
		minimum = value;
	}

	internal float GetMaximum()
	{
		return maximum;
	}

	internal void SetMaximum(float value)
	{
		maximum = value;
	}

	/// <summary>
	/// The array is read as pairs, each an int index followed by a string text, so the values must
	/// come in pairs; an element of the wrong type throws at its cast.
	/// </summary>
	internal void AddOptions(object[] values)
	{
		IEnumerator enumerator = values.GetEnumerator();
		while (enumerator.MoveNext())
		{
			int index = (int)enumerator.Current;
			enumerator.MoveNext();
			string text = Unescape((string)enumerator.Current);
			options.Add(new ParameterOption(index, text));
		}
	}

	internal List<ParameterOption> GetOptions()
	{
		return options;
	}

	internal string GetDefaultValue()
	{
		return defaultValue;
	}

	internal void SetDefaultValue(string value)
	{
		defaultValue = value;
	}

	[SpecialName]
	public IMessageCatalog GetKind()
	{
		return RenderBase2.Create(this);
	}

	/// <summary>
	/// A null or empty default name falls back to a fixed key. Either way, the lookup needs
	/// SetResolver to have been called first.
	/// </summary>
	internal IMessageCatalog ResolveDescriptor()
	{
		if (string.IsNullOrEmpty(defaultValue))
		{
			return resolver[StringDecoder2.GetString(1580449328)].GetKind();
		}
		return resolver[defaultValue].GetKind();
	}
}
