/*
 * Exposes a .NET delegate as a script function that takes a variable number of arguments. The
 * constructor records whether any delegate parameter has ParamArrayAttribute. Invoke then matches
 * script arguments to the delegate's parameters: it skips a leading Closure parameter, passes
 * ScriptValue parameters through unchanged, converts the others and fills in missing ones. Surplus
 * arguments are packed into the params array before DynamicInvoke runs, and its result is wrapped
 * as a ScriptValue.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;

internal sealed class DelegateInvoker : FunctionBase
{
	private static readonly StringValue FunctionName = new StringValue(StringTable2.GetString2(2122048083));

	private readonly Delegate target;

	private readonly bool hasParamArray;

	public DelegateInvoker(EvaluationContext2 context, Delegate callback)
		: base(context, context.fvnw(), FunctionName, Arity.Variable, JsValueKind.Function)
	{
		target = callback;
		doqz = context.fvnw().ezoz().feyq()
			.guhq();
		ParameterInfo[] parameters = target.Method.GetParameters();
		hasParamArray = false;
		// The scan stops at the first params parameter; Invoke treats the last parameter as that
		// one.
		foreach (ParameterInfo parameter in parameters)
		{
			if (Attribute.IsDefined(parameter, typeof(ParamArrayAttribute)))
			{
				hasParamArray = true;
				break;
			}
		}
	}

	public override ScriptValue Invoke(ScriptValue thisObject, ScriptValue[] arguments)
	{
		ParameterInfo[] parameters = target.Method.GetParameters();
		// A leading Closure parameter is dropped from the list that arguments are matched against,
		// so the first script argument binds to the next parameter.
		if (parameters.Length > 0 && parameters[0].ParameterType == typeof(Closure))
		{
			ParameterInfo[] withoutClosure = new ParameterInfo[parameters.Length - 1];
			Array.Copy(parameters, 1, withoutClosure, 0, withoutClosure.Length);
			parameters = withoutClosure;
		}
		int parameterCount = parameters.Length;
		// For example, with parameters (int, string, params object[]) and four arguments,
		// fixedCount is 2 and boundCount is 2, and the last two arguments go into the params
		// array.
		int fixedCount = hasParamArray ? (parameterCount - 1) : parameterCount;
		int argumentCount = arguments.Length;
		int boundCount = Math.Min(argumentCount, fixedCount);
		object[] values = new object[parameterCount];
		IValueConverter converter = dorc().fvns();
		ConversionFlags flags = dorc().fvoa().gjpf()
			.cfxl();
		for (int index = 0; index < boundCount; index++)
		{
			Type parameterType = parameters[index].ParameterType;
			ScriptValue argument = arguments[index];
			object converted;
			if (parameterType == typeof(ScriptValue))
			{
				converted = argument;
			}
			else if (!ReflectionExtensions.TryConvertValue(parameterType, flags, argument, out converted))
			{
				// This is the fallback when TryConvertValue fails. The argument's native value
				// goes through the context's converter using the invariant culture.
				converted = converter.ConvertValue(argument.ToNativeValue(), parameterType, CultureInfo.InvariantCulture);
			}
			values[index] = converted;
		}
		// Fixed parameters with no argument get defaults: a zero-initialised instance for value
		// types and null otherwise. With one argument for (int, string), the string gets null.
		for (int index = boundCount; index < fixedCount; index++)
		{
			Type parameterType = parameters[index].ParameterType;
			values[index] = parameterType.IsValueType ? Activator.CreateInstance(parameterType) : null;
		}
		if (hasParamArray)
		{
			int paramArrayIndex = parameterCount - 1;
			// This is clamped at zero, so with fewer arguments than fixed parameters the params
			// array is empty.
			int extraCount = Math.Max(0, argumentCount - fixedCount);
			Type elementType = parameters[paramArrayIndex].ParameterType.GetElementType();
			// GetElementType is null when the last parameter is not an array; that slot in values
			// then stays null.
			if (elementType != null)
			{
				Array extraValues = Array.CreateInstance(elementType, extraCount);
				for (int index = paramArrayIndex; index < argumentCount; index++)
				{
					ScriptValue argument = arguments[index];
					object converted;
					if (elementType == typeof(ScriptValue))
					{
						converted = argument;
					}
					else if (!ReflectionExtensions.TryConvertValue(elementType, flags, argument, out converted))
					{
						converted = dorc().fvns().ConvertValue(argument.ToNativeValue(), elementType, CultureInfo.InvariantCulture);
					}
					extraValues.SetValue(converted, index - paramArrayIndex);
				}
				values[paramArrayIndex] = extraValues;
			}
		}
		try
		{
			return ScriptValue.FromObject(dorc(), target.DynamicInvoke(values));
		}
		catch (TargetInvocationException exception)
		{
			// The failure is passed to ErrorReporter.bvpy, then the same exception is rethrown
			// with its stack trace intact.
			ErrorReporter.bvpy(dora, exception);
			throw;
		}
	}
}
