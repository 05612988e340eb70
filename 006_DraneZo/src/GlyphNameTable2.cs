using System;

internal abstract class GlyphNameTable2 : IStringFormatter2
{
	public abstract string GetEncodingName();

	public abstract string GetGlyphPrefix();

	public abstract char LookupChar(string name);

	public abstract int LookupCode(string name);

	public abstract string NameForCode(int code);

	public abstract string NameForCode(char? code);

	/// <summary>
	/// Returns 0 when the character has no name, the name maps above 255, or any lookup throws, so
	/// the result always fits one byte.
	/// </summary>
	public virtual int LookupCode(char character)
	{
		try
		{
			string name = NameForCode(character);
			if (name == null)
			{
				return 0;
			}
			int code = LookupCode(name);
			if (code > 255)
			{
				return 0;
			}
			return code;
		}
		catch (Exception)
		{
			return 0;
		}
	}

	public virtual string NameForCode(char character)
	{
		return NameForCode(new char?(character));
	}

	public virtual string NameForCode(int? code)
	{
		// A null code makes Value throw InvalidOperationException.
		return NameForCode(code.Value);
	}
}
