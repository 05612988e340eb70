/*
 * Load options whose constructor sets the inherited hgvs field to RTF.
 */
namespace DraneZo;

public class RtfLoadOptions : LoadOptions
{
	public RtfLoadOptions()
	{
		hgvs = DraneZo.LoadFormat.RTF;
	}
}
