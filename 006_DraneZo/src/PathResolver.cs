/*
 * Splits an input string into its first parsed element and the remaining text. ResolveFirst skips
 * leading spaces and parses only the first remaining character through a TextFlowBuilder that
 * shares this resolver's namespace. It aligns the results and stores everything after that
 * character as the current path.
 */
using System.Collections.Generic;

internal sealed class PathResolver
{
	private string currentPath;

	private readonly AttributeNamespace attributeNamespace;

	public PathResolver(AttributeNamespace motivation)
	{
		ValidationHelpers.ThrowIfNull(motivation, StringDecoder2.GetString(1580720089));
		attributeNamespace = motivation;
	}

	public ParseResult ResolveFirst(string id)
	{
		ParseResult spell = null;
		ValidationHelpers.ThrowIfNull(id, StringDecoder2.GetString(1580436853));
		string trimmed = LayoutUtils.TrimStartSpaces(id);
		// Escape sequences and blank input are not parsed: the whole input becomes the current
		// path and null is returned.
		if (LayoutUtils.IsEscapeSequence(id) || trimmed.Length == 0)
		{
			SetCurrentPath(id);
			return spell;
		}
		TextFlowBuilder element = new TextFlowBuilder(attributeNamespace);
		List<ParseResult> elements = element.ParseElements(trimmed[0].ToString(), false);
		attributeNamespace.AlignObjects(elements);
		if (elements.Count > 0)
		{
			spell = elements[0];
		}
		// If id has 4 characters and trimmed has 2, the substring starts at 4-2+1=3, which keeps
		// only the last character.
		SetCurrentPath(id.Substring(id.Length - trimmed.Length + 1));
		return spell;
	}

	public string GetCurrentPath()
	{
		return currentPath;
	}

	public void SetCurrentPath(string path)
	{
		currentPath = path;
	}
}
