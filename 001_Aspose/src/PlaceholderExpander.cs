/*
 * Expands format into a new string. Backslash escapes and quoted runs are copied as they are, %%
 * becomes %, and each %name% is replaced by a double-quoted argument chosen by an index parsed
 * from the name. CopyQuoted scans one quoted or placeholder run and returns the index of its last
 * consumed character.
 */
using System.Text;

internal sealed class PlaceholderExpander
{
	/// <summary>
	///  The format string.
	///  
	/// </summary>
	internal string format;

	/// <summary>
	///  Parses with the strings.
	///  
	/// </summary>
	/// <param name="strs">An array of strings.</param>
	/// <returns>The expanded string.</returns>
	internal string Expand(string[] strs)
	{
	  char[] chars = format.ToCharArray();
	  var builder = new StringBuilder();
	  for (int index = 0; index < chars.Length; ++index)
	  {
		char current = chars[index];
		switch (current)
		{
			case '\\':
			  builder.Append('\\');
			  // Copies the escaped character, if any, without treating it specially.
			  if (index + 1 < chars.Length)
			  {
				builder.Append(chars[++index]);
			  }
			  break;

			case '\'':
			  builder.Append('\'');
			  // CopyQuoted returns the closing quote's index, or the length if the run is
			  // unclosed, and the loop's ++index steps past it.
			  index = CopyQuoted(builder, chars, index, '\'');
			  break;

			case '"':
			  builder.Append('"');
			  index = CopyQuoted(builder, chars, index, '"');
			  break;

			case '%':
			  if (index + 1 < chars.Length)
			  {
				if (chars[index + 1] == '%')
				{
				  builder.Append('%');
				  ++index;
				  break;
				}
			  }
			  // The name is copied into builder only so it can be read back as key, then removed
			  // so that only the argument remains.
			  int start = builder.Length;
			  index = CopyQuoted(builder, chars, index, '%');
			  string key = builder.ToString(start, builder.Length - start);
			  builder.Remove(start, builder.Length - start);
			  AppendArgument(strs, builder, key);
			  break;

			default:
			  builder.Append(chars[index]);
			  break;
		}
	  }
	  return builder.ToString();
	}

	private static void AppendArgument(string[] args, StringBuilder builder, string key)
	{
	  int index = EnumStringConverter.ParseTrailingDigits(key, -1);
	  builder.Append('"');
	  // A name without a usable index, or with one past the end of args, is written back
	  // literally, still inside quotes.
	  if (index == (-1) || index >= args.Length)
	  {
		builder.Append(key);
	  }
	  else
	  {
		builder.Append(args[index]);
	  }
	  builder.Append('"');
	}

	private static int CopyQuoted(StringBuilder builder, char[] chars, int start, char quote)
	{
	  bool tripled = false;
	  int position = start;
	  // A run counts as tripled only when two more quote characters follow start and at least
	  // seven characters remain from start.
	  if (position + 6 < chars.Length)
	  {
		if (chars[position + 1] == quote && chars[position + 2] == quote)
		{
		  builder.Append(chars, position, 3);
		  tripled = true;
		  position += 2;
		}
	  }
	  ++position;
	  for (; position < chars.Length; ++position)
	  {
		switch (chars[position])
		{
			case '\\':
			  builder.Append(chars[position]);
			  if (position + 1 < chars.Length)
			  {
				builder.Append(chars[++position]);
			  }
			  break;

			case '"':
			case '\'':
			  if (quote == chars[position])
			  {
				if (tripled && position + 2 < chars.Length)
				{
				  if (chars[position + 1] != quote || chars[position + 2] != quote)
				  {
					break;
				  }
				  builder.Append(chars, position, 3);
				  return position + 2;
				}
				builder.Append(chars[position]);
				return position;
			  }
			  else
			  {
				builder.Append(chars[position]);
			  }
			  break;

			// For placeholders this is the closing %; inside quoted runs a %% pair is copied as a
			// single %.
			case '%':
			  if (quote == chars[position])
			  {
				return position;
			  }
			  builder.Append('%');
			  if (position + 1 >= chars.Length)
			  {
				break;
			  }
			  if (chars[position + 1] != '%')
			  {
				break;
			  }
			  ++position;
			  break;

			default:
			  if (quote == chars[position])
			  {
				return position;
			  }
			  builder.Append(chars[position]);
			  break;
		}
	  }
	  // Without a closing mark the length is returned, which also ends the loop in Expand.
	  return position;
	}
}
