/*
 * Named stack command that calls one method on the object the stack's accessor returns, then
 * returns true.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Web;

[Serializable]
internal sealed class FlushCommand2 : ActionRegistry
{
	 public override string GetName()
	 {
		return StringTable5.Lookup(-845128949);
	 }

	 
	 public override bool Execute(EvalStack stack)
	 {
		stack.__n9ceaa4ac80af10b144b7e2f3().__ndfd7455fce05054c31bf9752();
		return true;
	 }
}
