/*
 * Named command whose validation reports an EmptyResultMarker error through
 * DocumentItem.ReportError and then returns true.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Web;

[Serializable]
internal sealed class WarningCommand : TimestampProvider
{
	 public override string GetName()
	 {
		return StringTable5.Lookup(-845005323);
	 }

	 
	 public override bool Validate(EvalStack stack)
	 {
		DocumentItem.ReportError(stack, new EmptyResultMarker());
		return true;
	 }
}
