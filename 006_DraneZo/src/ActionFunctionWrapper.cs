/*
 * Wraps an Action<T> as a global builtin function, so a script call converts its first argument
 * and hands it to the callback, turning a script function into a plain Action when T is Action.
 */
using System;

internal sealed class ActionFunctionWrapper<T> : ActionBase4
{
    public ActionFunctionWrapper(Action<T> callback, ExecutionContext context) : base(context, context.alej(), new PooledString(StringTable5.Lookup(-845003345)), ActionFlags.Global, BuiltinType.Function)
    {
        this.callback = callback;
        this.bocb(context.alej().agqi().emim().fwjr());
    }
    public override Value2 Execute(Value2 thisValue, Value2[] arguments)
    {
        // Only the first argument is read; with none, the slot stays null and that null is cast to
        // T and passed on.
        int num = Math.Min(1, arguments.Length);
        object[] array = new object[1];
        for (int i = 0; i < num; i++)
        {
            array[i] = arguments[i].__nbad25f458777881a9093bb20();
        }
        Func<Value2, Value2[], Value2> func = array[0] as Func<Value2, Value2[], Value2>;
        // When T is Action and the argument converted to a Func, the callback gets a parameterless
        // Action that calls it with Value2.dhbw and no arguments and discards the result.
        bool flag = func != null && typeof(T) == typeof(Action);
        if (flag)
        {
            Action action = delegate ()
            {
                Value2 value = func(Value2.dhbw, new Value2[0]);
            };
            this.callback((T)((object)action));
        }
        else
        {
            this.callback((T)((object)array[0]));
        }
        return Value2.dhcg(this.bobz(), null);
    }


    private readonly Action<T> callback;
}
