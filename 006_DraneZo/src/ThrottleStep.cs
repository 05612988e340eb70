/*
 * Supplies only a command name from the string table; all other behaviour is inherited.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Web;

[Serializable]
internal sealed class ThrottleStep : ActionRegistry2
{
	 public override string GetName()
	 {
		return StringTable5.Lookup(-844231653);
	 }
}
