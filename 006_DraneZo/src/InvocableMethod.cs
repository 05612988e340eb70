/*
 * Wraps a reflected method or constructor together with facts used to rank and call it: whether it
 * is an extension method, whether it takes a params array, and how many optional parameters it
 * has. The Create overloads wrap a list or an array and sort the result so that non-generic,
 * non-params and shorter signatures come first. InvokeWithArguments converts script values to the
 * parameter types by position, invokes the member, and wraps the result back into a ScriptValue.
 */
using System;
using System.Collections.Generic;

internal sealed class InvocableMethod
{
    private readonly System.Reflection.MethodBase method;
    private readonly System.Reflection.ParameterInfo[] parameters;
    private readonly bool hasParamArray;
    private readonly int optionalCount;
    private readonly bool isExtension;

    internal InvocableMethod(System.Reflection.MethodBase method)
    {
        this.method = method;
        this.parameters = method.GetParameters();

        // Check for the extension methods
        this.isExtension = method.IsDefined(typeof(System.Runtime.CompilerServices.ExtensionAttribute), true);

        // Check for the params array
        foreach (var param in this.GetParameters())
        {
            if (Attribute.IsDefined(param, typeof(ParamArrayAttribute)))
            {
                this.hasParamArray = true;
                break;
            }
            else if (param.IsOptional)
            {
                int prevOpt = this.GetOptionalCount();
                this.optionalCount = prevOpt + 1;
            }
        }
    }

    /// <summary>
    /// Gets the method.
    /// </summary>
    public System.Reflection.MethodBase GetMethod()
    {
        return this.method;
    }

    /// <summary>
    /// Gets the parameters.
    /// </summary>
    public System.Reflection.ParameterInfo[] GetParameters()
    {
        return this.parameters;
    }

    /// <summary>
    /// Gets whether the method has a params array.
    /// </summary>
    public bool HasParamArray()
    {
        return this.hasParamArray;
    }

    /// <summary>
    /// Gets the number of optional parameters.
    /// </summary>
    public int GetOptionalCount()
    {
        return this.optionalCount;
    }

    /// <summary>
    /// Gets whether the method is an extension method.
    /// </summary>
    public bool IsExtension()
    {
        return this.isExtension;
    }

    public static InvocableMethod[] Create<T>(System.Collections.Generic.List<T> methods) where T : System.Reflection.MethodBase
    {
        InvocableMethod[] infos = new InvocableMethod[methods.Count];
        for (int i = 0; i < methods.Count; i++)
        {
            infos[i] = new InvocableMethod(methods[i]);
        }

        return SortMethods(infos);
    }

    public static InvocableMethod[] Create<T>(T[] methods) where T : System.Reflection.MethodBase
    {
        InvocableMethod[] infos = new InvocableMethod[methods.Length];
        for (int i = 0; i < methods.Length; i++)
        {
            infos[i] = new InvocableMethod(methods[i]);
        }

        return SortMethods(infos);
    }

    private static InvocableMethod[] SortMethods(InvocableMethod[] methods)
    {
        Array.Sort(methods, CompareMethods);
        return methods;
    }

    /// <summary>
    /// Ranks by three keys in turn: generic after non-generic, params array after none, then more
    /// parameters after fewer. For example, M(int a, int b) sorts before M(params int[] a), which
    /// sorts before M&lt;T&gt;(T a). Ties return 0, and Array.Sort is not stable, so tied methods
    /// may come out in any order.
    /// </summary>
    private static int CompareMethods(InvocableMethod a, InvocableMethod b)
    {
        if (a.GetMethod().IsGenericMethod && !b.GetMethod().IsGenericMethod)
        {
            return 1;
        }
        else if (b.GetMethod().IsGenericMethod && !a.GetMethod().IsGenericMethod)
        {
            return -1;
        }
        else if (a.HasParamArray() && !b.HasParamArray())
        {
            return 1;
        }
        else if (b.HasParamArray() && !a.HasParamArray())
        {
            return -1;
        }
        else if (a.GetParameters().Length > b.GetParameters().Length)
        {
            return 1;
        }
        else if (b.GetParameters().Length > a.GetParameters().Length)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Arguments are matched to parameters by position, so there must be no more arguments than
    /// parameters. args holds exactly as many values as were passed.
    /// </summary>
    public ScriptValue InvokeWithArguments(EvaluationContext2 engine, object obj, ScriptValue[] arguments)
    {
        object[] args = new object[arguments.Length];
        var parameters = this.GetParameters();
        var flags = engine.GetRuntime().GetOptions().GetConversionFlags();
        try
        {
            for (int i = 0; i < arguments.Length; i++)
            {
                var type = parameters[i].ParameterType;
                var argument = arguments[i];
                object arg;
                // Each argument takes the first route that applies. It is passed through when the
                // parameter accepts a ScriptValue; otherwise TryConvertValue runs with the
                // runtime's flags; failing that, the engine's type converter converts the native
                // value using the invariant culture.
                if (typeof(ScriptValue).IsAssignableFrom(type))
                {
                    // The function takes a script value.
                    arg = argument;
                }
                else if (!ReflectionExtensions.TryConvertValue(type, flags, argument, out arg))
                {
                    arg = engine.GetTypeConverter().ConvertTo(argument.ToNativeValue(), type, System.Globalization.CultureInfo.InvariantCulture);
                }

                args[i] = arg;
            }

            // Methods are invoked on obj, while constructors ignore obj and return the new
            // instance.
            if (this.GetMethod() is System.Reflection.MethodInfo method)
            {
                object rt = method.Invoke(obj, args);
                return ScriptValue.FromObject(engine, rt);
            }

            if (this.GetMethod() is System.Reflection.ConstructorInfo ctor)
            {
                object rt = ctor.Invoke(args);
                return ScriptValue.FromObject(engine, rt);
            }

            throw new Exception(StringTable2.GetString2(2121096006));
        }
        catch (System.Reflection.TargetInvocationException ex)
        {
            ErrorReporter.Report(engine, ex);
        }

        return null;
    }
}
