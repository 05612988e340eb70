/*
 * Named stack command whose execution reports a FinalizeStep error through
 * DocumentItem.ReportError and then returns true.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Web;

[Serializable]
internal sealed class FailureCommand : ActionRegistry3
{
	 public override string GetName()
	 {
		return StringTable5.Lookup(-845031773);
	 }

	 
	 public override bool Execute(EvalStack stack)
	 {
		DocumentItem.ReportError(stack, new FinalizeStep());
		return true;
	 }
}
