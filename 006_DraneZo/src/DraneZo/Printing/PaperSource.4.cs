/*
 * Stores a paper source as a raw integer kind and a name. Kind reports Custom for any raw value
 * above 255, and writing Kind stores its integer value into RawKind.
 */
namespace DraneZo.Printing;

public sealed class PaperSource
{
	private int rawKind;

	private string sourceName;

	public PaperSourceKind Kind
	{
		get
		{
			if (RawKind > 255)
			{
				return PaperSourceKind.Custom;
			}
			return (PaperSourceKind)RawKind;
		}
		set
		{
			RawKind = (int)value;
		}
	}

	public int RawKind
	{
		get
		{
			return rawKind;
		}
		set
		{
			rawKind = value;
		}
	}

	public string SourceName
	{
		get
		{
			return sourceName;
		}
		set
		{
			sourceName = value;
		}
	}

	public PaperSource()
	{
		// 257 is above 255, so a source built by this constructor reads back as Custom.
		RawKind = 257;
		SourceName = string.Empty;
	}

	public PaperSource(PaperSourceKind kind, string name)
	{
		RawKind = (int)kind;
		SourceName = name;
	}

	public override string ToString()
	{
		return string.Format(StringTable.bcuv(516769648), SourceName, Kind);
	}
}
