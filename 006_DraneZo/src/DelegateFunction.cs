using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

/// <summary>Wraps a delegate so that it can be called as a function with one argument.</summary>
internal sealed class DelegateFunction<T0, T1> : ActionBase4
{
    private readonly Func<T0, T1> function;

    public DelegateFunction(Func<T0, T1> method, ExecutionContext data) : base(data, data.alej(), new PooledString(StringTable5.Lookup(-845003345)), ActionFlags.Global, BuiltinType.Function)
    {
        function = method;
        this.bocb(data.alej().agqi().emim().fwjr());
    }

    public override Value2 ApplyArguments(Value2 s, Value2[] list)
    {
        object obj;
        // Only the first argument is passed on. Extra arguments are ignored, and with none,
        // array[0] stays null.
        int num = Math.Min(1, list.Length);
        object[] array = new object[1];
        for (int i = 0; i < num; i++)
        {
            array[i] = list[i].__nbad25f458777881a9093bb20();
        }
        // A double for an int parameter goes through Convert.ToInt32, which rounds half to even:
        // 2.5 becomes 2 and 3.5 becomes 4.
        if (array[0] is double && typeof(T0) == typeof(int))
        {
            object value = Convert.ToInt32(array[0]);
            obj = function((T0)value);
        }
        else
        {
            Value2 result;
            Value2 result2;
            // Array and ExpandoObject arguments are converted first, and only the first value of
            // an ExpandoObject is used. In both cases the converted value is passed on when it
            // fits the parameter type, and the result is handled as below.
            if (array[0] is Array && ValueResolver.amqs(bobv, array[0], default(Type), out result) && result is T0)
            {
                object value2 = result;
                array[0] = value2;
            }
            if (array[0] is ExpandoObject)
            {
                object value3 = Enumerable.FirstOrDefault(((IDictionary<string, object>)array[0]).Values);
                if (ValueResolver.amqs(bobv, value3, default(Type), out result2) && result2 is T0)
                {
                    object value4 = result2;
                    array[0] = value4;
                }
            }
            T0 val = (T0)array[0];
            obj = function(val);
            if (obj is Value2)
            {
                return (Value2)obj;
            }
            // Guid results are returned as their string form.
            if (obj is Guid)
            {
                return new PooledString(obj.ToString());
            }
        }
        Value2 result3;
        // Other results go through the same conversion, and its out value is returned whatever the
        // call reports.
        ValueResolver.amqs(bobv, obj, default(Type), out result3);
        return result3;
    }
}
