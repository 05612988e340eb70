/*
 * Bundles a conditional style, a Hashtable of styles and a result style into one object; the
 * constructor fills these three fields and callers read them directly.
 */
using System.Collections;





using System.IO.Compression;





namespace Aspose.Cells
{
	internal class CFResult
	{
		internal Style ConditionalStyle;

		internal Style ResultStyle;

		internal Hashtable ICFStyle;

		internal CFResult(Style ConditionalStyle, Hashtable ICFStyleList, Style ResultStyle)
		{
			this.ConditionalStyle = ConditionalStyle;
			this.ICFStyle = ICFStyleList;
			this.ResultStyle = ResultStyle;
		}
	}
}
