/*
 * Invokes script functions with arguments and applies font-style settings onto a target invoker.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using DraneZo.Text;
internal interface IScriptInvoker
{
object Invoke(ScriptFunction function, object[] arguments);
object Apply(IScriptInvoker target, float size, int style, float weight, string family, string variant, string stretch, float lineHeight, bool italic);
}
