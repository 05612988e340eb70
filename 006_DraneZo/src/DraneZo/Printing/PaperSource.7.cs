/*
 * Describes a paper tray as a mutable pair of a raw numeric kind and a display name. RawKind is
 * the stored value, and Kind is derived from it on each read.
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
			// Values above 255 read as Custom, so the default RawKind of 257 reports Custom, while
			// lower values cast straight to the enum.
			if (RawKind <= 255)
			{
				return (PaperSourceKind)RawKind;
			}
			return PaperSourceKind.Custom;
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
		return string.Format("[{0}: {1}]", SourceName, Kind);
	}
}
