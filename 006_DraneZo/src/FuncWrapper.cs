/*
 * Adapts a one-argument Func<T0,T1> into a script function. InvokeFunction reads only the first
 * argument, coerces it toward T0, calls the delegate and turns its return value into a
 * ScriptValue2.
 */
using System.Linq;

internal sealed class FuncWrapper<T0, T1> : BindingResult2
{
    private readonly System.Func<T0,  T1> callback;

    public FuncWrapper(System.Func<T0,  T1>  function, Context6  context) : base(context, context.fiuc(), new InternedText("function"), Priority2.VarArgs, ScriptValueType.Property)
    {
        callback = function;
        this.fkmo(context.fiuc().dasf().glyu().havv());
    }

    public override ScriptValue2 InvokeFunction(ScriptValue2  thisValue, ScriptValue2[] arguments)
    {
        object       result;

        int index;
        // At most one argument is read. With no arguments, values[0] stays null.
        int count = System.Math.Min(1, arguments.Length);
        var values = new object[1];
        for (index = 0; index < count; index++)
        {
            values[index] = arguments[index].ToStringObject();
        }

        ScriptValue2       converted;
        if (values[0] is double && typeof(T0) == typeof(int))
        {
            object  number = System.Convert.ToInt32(values[0]);
            result = callback((T0)number);
        }
        else
        {
            if (values[0] is System.Array && cku.bfbv(AppHost, values[0], null, out converted) && converted is T0)
            {
                object  arrayValue = converted;
                values[0] = arrayValue;
            }

            if (values[0] is System.Dynamic.ExpandoObject)
            {
                // For an ExpandoObject, only its first stored value is tried for conversion to T0.
                var  first = ((System.Collections.Generic.IDictionary<string, object>)values[0]).Values.FirstOrDefault();
                if (cku.bfbv(AppHost, first, null, out converted) && converted is T0)
                {
                    object  expandoValue = converted;
                    values[0] = expandoValue;
                }
            }

            T0 argument = (T0)values[0];

            result = callback(argument);
            if (result is ScriptValue2)
            {
                return (ScriptValue2)result;
            }
            // A Guid result becomes its string form. Any other result that is not already a
            // ScriptValue2 is converted by cku.bfbv.
            if (result is System.Guid)
            {
                return new InternedText(result.ToString());
            }
        }

        cku.bfbv(AppHost, result, null, out var  output);
        return output;
    }
}
