using System;
using DraneZo;
using System.Drawing.Imaging;

/// <summary>
/// Each overload wraps the delegate as a callable in the host's scope and binds it under the given
/// name. The overloads differ only in the number of parameters, from none to three.
/// </summary>
internal abstract class ActionBinder : EventBinder
{
    /// <summary>
    /// Implement action as a parameterless function
    /// </summary>
    protected override void
        Subscribe(ScriptHostBase op, string name, Action actionDelegate)
    {
        op.Bind(name, op.GetScope().CreateCallable(actionDelegate));
    }

    /// <summary>
    /// Implement action as a function with one parameter
    /// </summary>
    protected override void Subscribe<T1>
        (ScriptHostBase op, string name, Action<T1> actionDelegate)
    {
        op.Bind(name, op.GetScope().CreateCallable<T1>(actionDelegate));
    }

    /// <summary>
    /// Implement action as a function with two parameters
    /// </summary>
    protected override void Subscribe<T1, T2>
        (ScriptHostBase op, string name, Action<T1, T2> actionDelegate)
    {
        op.Bind(name, op.GetScope().CreateCallable<T1, T2>(actionDelegate));
    }

    /// <summary>
    /// Implement action as a function with three parameters
    /// </summary>
    protected override void Subscribe<T1, T2, T3>
        (ScriptHostBase op, string name, Action<T1, T2, T3> actionDelegate)
    {
        op.Bind(name, op.GetScope().CreateCallable<T1, T2, T3>(actionDelegate));
    }
}
