/*
 * Placeholder converter for commands that have no implementation: every call fails at once,
 * returning false with the "no impliment." message.
 */
using Newtonsoft.Json.Linq;
using Dorronix.Src.NetworkPool;

namespace Dorronix.Src.Convert.NotImpl
{
    class KNotImpl : KConvertWorkBase
    {
        public KNotImpl(IDispatcher dispatcher) : base(dispatcher)
        {
        }
        protected override bool ProcessImpl(int nTaskId, JObject json, out string strError)
        {
            strError = "no impliment.";
            return false;
        }
    }
}
