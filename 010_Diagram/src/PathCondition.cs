/*
 * Selector condition testing whether a path or a content source is a directory ('D') or a file
 * ('F'); the result is inverted when Comparison is anything other than EqualTo.
 */
using System;

internal sealed class PathCondition : SelectorBase
{
	private char targetKind;
	internal ComparisonOperator Comparison;
	public PathCondition() : base()
	{
	}

	internal string GetTargetKind()
	{
			return targetKind.ToString();
	}

	internal void SetTargetKind(string kind)
	{
			// Only the single characters D or F are accepted; a null kind throws at kind.Length,
			// and anything else throws ArgumentException.
			if (kind.Length != 1 || kind[0] != 'D' && kind[0] != 'F')
			{
				throw new System.ArgumentException(StringTable.GetString2(-231380721));
			}

			targetKind = kind[0];
	}
	public override string ToString()
	{
			System.Text.StringBuilder builder = new System.Text.StringBuilder(StringTable.GetString2(-231380481));
			builder.Append(EnumFormatter.Format((Enum)Comparison)).Append(' ').Append(GetTargetKind());
			return builder.ToString();
	}
	internal override bool IsMatch(string path)
	{
			// Any kind other than 'D', including the unset '\0', falls through to File.Exists.
			bool result = targetKind == 'D' ? System.IO.Directory.Exists(path) : System.IO.File.Exists(path);
			if (Comparison != ComparisonOperator.EqualTo)
			{
				result = !result;
			}
			return result;
	}
	internal override bool IsMatch(ContentSource source)
	{
			// For sources, 'F' means "not a directory", so anything that is not a directory counts
			// as a file.
			bool result = targetKind == 'D' ? source.IsDirectory() : !source.IsDirectory();
			if (Comparison != ComparisonOperator.EqualTo)
			{
				result = !result;
			}
			return result;
	}
}
