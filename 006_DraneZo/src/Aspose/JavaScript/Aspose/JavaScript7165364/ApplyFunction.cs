/*
 * Implements a function-apply operation: it takes a target Function, a receiver and an optional
 * list object, and turns the list into an argument array by reading its indexed properties. It
 * then invokes the target through the context and returns the result read back from that same
 * context.
 */
using System;

namespace Aspose.JavaScript.Aspose.JavaScript7165364
{

[Serializable]
internal sealed class ApplyFunction : Aspose.JavaScript.Aspose.JavaScript7165364.Function
{
    public ApplyFunction(FunctionConstructor constructor) : base(constructor.eghz())
    {
        dknp(myp.cfcr(-152234235), (Instance)constructor.dkms().dhrm().dkrw(2d), PropertyAttributes.ReadOnly);
    }

    public override Instance afkf(hko context, Aspose.JavaScript.Aspose.JavaScript7165364.DictionaryObject target, Aspose.JavaScript.Aspose.JavaScript7165364.Instance[] arguments)
    {
        Aspose.JavaScript.Aspose.JavaScript7165364.Function function;
        Aspose.JavaScript.Aspose.JavaScript7165364.DictionaryObject thisObject;
        Aspose.JavaScript.Aspose.JavaScript7165364.JObject argumentList;
        Aspose.JavaScript.Aspose.JavaScript7165364.Instance[] callArguments;

        // A target that is not a Function is rejected with ArgumentException before any argument
        // is inspected.
        function = target as Aspose.JavaScript.Aspose.JavaScript7165364.Function;
        if (function == null)
        {
            throw new System.ArgumentException(myp.cfcr(-152348172));
        }

        if (arguments.Length > 0)
        {
            // If the first argument is not a DictionaryObject, thisObject becomes null instead of
            // an error being thrown.
            thisObject = arguments[0] as Aspose.JavaScript.Aspose.JavaScript7165364.DictionaryObject;
        }
        else
        {
            thisObject = context.bjpg() as Aspose.JavaScript.Aspose.JavaScript7165364.DictionaryObject;
        }

        if (arguments.Length > 1 && arguments[1] != Aspose.JavaScript.Aspose.JavaScript7165364.Null.dkrt)
        {
            argumentList = arguments[1] as Aspose.JavaScript.Aspose.JavaScript7165364.JObject;
            if (argumentList == null)
            {
                throw new Aspose.JavaScript.Aspose.JavaScript7165364.odm(context.bjpg().dhrr().dkot(myp.cfcr(-152348254)));
            }

            // Elements are read by decimal string keys, so a list whose aeiq() is 3 yields keys
            // "0", "1" and "2".
            callArguments = new Instance[argumentList.aeiq()];
            for (int index = 0; index < argumentList.aeiq(); index++)
            {
                callArguments[index] = argumentList.aeiq(index.ToString());
            }
        }
        else
        {
            callArguments = Instance.dkqp;
        }

        // The call and the result read on the next line both go through the context, so they must
        // stay in this order.
        context.bjpg(function, thisObject, callArguments);
        return context.bjpg();
    }
}

}
