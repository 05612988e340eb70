/*
 * Stores a name and context in inherited fields; its SetContext and Evaluate do nothing.
 */
using System.Drawing.Drawing2D;
using System.Web;

internal sealed class FactoryProduct204 : ResourceBase
{
	 public FactoryProduct204(string name, ActionBase3 context)
	 {
		ancq = name;
		anco = context;
	 }

	 
	 public override void SetContext(ActionBase3 context)
	 {
	 }

	 
	 public override void Evaluate()
	 {
	 }
}
