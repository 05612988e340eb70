/*
 * Invokes the function it is called on with a chosen receiver and an argument list copied from an
 * array-like object. The call path checks the receiver, picks the this value, builds the argument
 * array, then passes all three to the context to perform the call.
 */
using System;

namespace Aspose.JavaScript.Aspose.JavaScript7170770
{
    [Serializable]
    internal sealed class ApplyFunction : Function
    {
        public ApplyFunction(FunctionConstructor functionConstructor) : base(functionConstructor.egie())
        {
            dknq(mxz.cfci(-1624019625), functionConstructor.dkmt().dhrs().dkrx(2d), PropertyAttributes.ReadOnly);
        }

        public override Instance afkf(hla context, DictionaryObject thisValue, Instance[] arguments)
        {
            // Only a Function receiver can be invoked; any other receiver throws
            // ArgumentException.
            Function targetFunction = thisValue as Function;
            if (targetFunction == null)
            {
                throw new System.ArgumentException(mxz.cfci(-1623907418));
            }
            DictionaryObject applyThis;
            // A first argument that is not a DictionaryObject gives a null receiver rather than an
            // error.
            if (arguments.Length >= 1)
            {
                applyThis = arguments[0] as DictionaryObject;
            }
            else
            {
                applyThis = context.bjvs() as DictionaryObject;
            }
            Instance[] callArguments;
            // A missing or Null second argument skips copying; a second argument that is not a
            // JObject throws odc.
            if (arguments.Length >= 2 && arguments[1] != Null.dkru)
            {
                JObject argumentArray = arguments[1] as JObject;
                if (argumentArray == null)
                {
                    throw new odc(context.bjvs().dhrx().dkou(mxz.cfci(-1623907344)));
                }
                // Elements are read by string index keys, so a count of 3 copies the keys "0", "1"
                // and "2".
                callArguments = new Instance[((DictionaryObject)argumentArray).aeiq()];
                for (int index = 0; index < ((DictionaryObject)argumentArray).aeiq(); index++)
                {
                    callArguments[index] = ((DictionaryObject)argumentArray).aeiq(index.ToString());
                }
            }
            else
            {
                callArguments = Aspose.JavaScript.Aspose.JavaScript7170770.Instance.dkqq;
            }
            // The result of the call is returned directly.
            return context.bjvs(targetFunction, applyThis, callArguments);
        }
    }
}
