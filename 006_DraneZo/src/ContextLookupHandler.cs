/*
 * Answers each key lookup for a render context by delegating to ecks.
 */
using System.Drawing.Drawing2D;
using System.Web;

internal sealed class ContextLookupHandler : FactoryBase3<CssCalcHelper>
{
	 protected override CssCalcHelper LookupEntry(IRenderContext3 context, string key)
	 {
		 return ecks(context, key);
	 }
}
