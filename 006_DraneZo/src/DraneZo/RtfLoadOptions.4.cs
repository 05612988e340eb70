/*
 * Load options whose format is fixed to RTF when constructed.
 */
using DraneZo;

namespace DraneZo;

public class RtfLoadOptions : LoadOptions
{
	public RtfLoadOptions()
	{
		hhji = LoadFormat.RTF;
	}
}
