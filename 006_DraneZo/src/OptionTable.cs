/*
 * Parses command-line style arguments into an option kind and its value. An argument that starts
 * with '-' and is not excluded is checked against a lazily built table of option specs in list
 * order. The first spec with a matching prefix supplies the kind, and the text after the prefix
 * becomes the value. Any other argument returns false with kind None and the argument unchanged as
 * its value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
internal sealed class OptionTable
{
	internal sealed class OptionSpec
	{
		private PropertyResult kind;

		private string[] prefixes;

		public OptionSpec(PropertyResult kind, params string[] prefixes)
		{
			this.kind = kind;
			this.prefixes = prefixes;
		}

		public PropertyResult GetKind()
		{
			return kind;
		}

		public bool TryMatchPrefix(string argument, out string value)
		{
			// Index 0 is read without a length check, so an empty argument throws
			// IndexOutOfRangeException.
			if (argument[0] != '-')
			{
				value = argument;
				kind = PropertyResult.None;
				return false;
			}
			string[] array = prefixes;
			foreach (string prefix in array)
			{
				// The first matching prefix wins, so longer prefixes are listed before shorter
				// ones that share their start (-password before -p, -debug before -d, -hocr before
				// -h, -encoding before -e); e.g. '-p5' yields Pages with value '5'.
				if (argument.StartsWith(prefix))
				{
					value = argument.Substring(prefix.Length);
					return true;
				}
			}
			value = null;
			return false;
		}
	}

	private static IList<OptionSpec> options;

	private static readonly IList<string> excluded = new List<string>
	{
		StringDecoder2.GetString(1580376343),
		StringDecoder2.GetString(1580376105)
	};

	private static object syncRoot = new object();

	internal static IList<OptionSpec> GetOptions()
	{
		// Double-checked lock, so concurrent first calls still build the table only once.
		if (options == null)
		{
			lock (syncRoot)
			{
				if (options == null)
				{
					List<OptionSpec> list = new List<OptionSpec>();
					list.Add(new OptionSpec(PropertyResult.File, "-f", StringDecoder2.GetString(1580380232)));
					list.Add(new OptionSpec(PropertyResult.Password, "-password"));
					list.Add(new OptionSpec(PropertyResult.OutputFile, "-output-file", "-o"));
					list.Add(new OptionSpec(PropertyResult.Debug, "-debug"));
					list.Add(new OptionSpec(PropertyResult.Directory, "-d"));
					list.Add(new OptionSpec(PropertyResult.Mode, "-m"));
					list.Add(new OptionSpec(PropertyResult.Hocr, "-hocr"));
					list.Add(new OptionSpec(PropertyResult.Help, "-h"));
					list.Add(new OptionSpec(PropertyResult.Encoding, "-encoding"));
					list.Add(new OptionSpec(PropertyResult.Id, "-id"));
					list.Add(new OptionSpec(PropertyResult.Pages, "-p"));
					list.Add(new OptionSpec(PropertyResult.Resolution, "-r"));
					list.Add(new OptionSpec(PropertyResult.Extension, "-e"));
					options = list;
				}
			}
		}
		return options;
	}

	public static bool TryParseOption(string argument, out PropertyResult kind, out string value)
	{
		// Excluded arguments are compared whole, so they fall through to the None result even
		// though they begin with '-'.
		if (argument[0] == '-' && !excluded.Contains(argument))
		{
			foreach (OptionSpec item in GetOptions())
			{
				if (item.TryMatchPrefix(argument, out value))
				{
					kind = item.GetKind();
					return true;
				}
			}
		}
		value = argument;
		kind = PropertyResult.None;
		return false;
	}
}
