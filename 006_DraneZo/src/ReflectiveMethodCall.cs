/*
 * Script function that calls one of several .NET methods by reflection. Invoke2 walks the
 * candidate matches from ValueConverter.crgm; ArgumentBuilder builds each candidate's argument
 * list. For each candidate, Invoke2 closes generic methods with inferred types, converts every
 * argument to its parameter type, and invokes the first candidate whose arguments all convert. If
 * none succeeds, it runs the fallback or reports an error.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
internal sealed class ReflectiveMethodCall : FunctionBase
{
	private readonly InvocableMethod[] methods;
	private readonly NativeFunction fallback;
	private static readonly global::StringValue functionName=new global::StringValue(StringTable2.GetString2(2122048786));
	public ReflectiveMethodCall(EvaluationContext2 context, InvocableMethod[] candidates)
		: base(context, context.fvnw(), functionName)
	{
		methods = candidates;
		doqz = context.fvnw().ezoz().GetRuntimeProfile().guhq();
	}
	public ReflectiveMethodCall(EvaluationContext2 context, InvocableMethod[] candidates, NativeFunction fallbackFunction)
		: this(context, candidates)
	{
		fallback = fallbackFunction;
	}
	/// <summary>
	/// Returns true only for a non-null value whose conversion score is not negative and whose
	/// target is a generic parameter or a generic type. Ordinary types return false, so their
	/// arguments go through the conversion branch in Invoke2.
	/// </summary>
	private static bool MatchesGenericType(object value, Type type)
	{
		if(value == null)
		{
			return false;
		}
		if(ValueConverter.crgo(value.GetType(), type).crgv() < 0)
		{
			return false;
		}
		if (!type.IsGenericParameter)
		{
			if (!type.IsGenericType)
			{
				return false;
			}
			return true;
		}
		return true;
	}
	/// <summary>
	/// Fills inferred[] by generic parameter position. A bare T takes the value's runtime type. For
	/// a generic type such as List&lt;T&gt;, each argument that is a parameter takes the matching
	/// argument of the type crgw() reports. Null values and negative scores infer nothing.
	/// </summary>
	private static void InferGenericArguments(object value, Type type, Type[] inferred)
	{
		if(value == null)
		{
			return;
		}
		ValueConverter.jmx match = ValueConverter.crgo(value.GetType(), type);
		if(match.crgv() < 0)
		{
			return;
		}
		if (!type.IsGenericParameter)
		{
			if (type.IsGenericType)
			{
				Type[] genericArguments = type.GetGenericArguments();
				for (int i = 0; i < genericArguments.Length; i++)
				{
					Type argument = genericArguments[i];
					if (argument.IsGenericParameter)
					{
						int position = argument.GenericParameterPosition;
						if (position >= 0)
						{
							Type[] matchedArguments = match.crgw().GetGenericArguments();
							inferred[position] = matchedArguments[i];
						}
					}
				}
			}
		}
		else
		{
			int position = type.GenericParameterPosition;
			if (position >= 0)
			{
				inferred[position] = value.GetType();
			}
		}
	}
	private static MethodBase MakeGenericMethodFor(MethodBase method, ParameterInfo[] parameters, object target, ScriptValue[] arguments)
	{
		if (!method.IsGenericMethod)
		{
			return method;
		}
		if (!method.IsGenericMethodDefinition)
		{
			return method;
		}
		MethodInfo methodInfo = method as MethodInfo;
		if (methodInfo == null)
		{
			return method;
		}
		Type[] array = new Type[method.GetGenericArguments().Length];
		for (int num = 0; num < parameters.Length; num++)
		{
			Type parameterType = parameters[num].ParameterType;
			// When a parameter has no argument, the object typeof(object) itself is passed as the
			// value.
			InferGenericArguments((num < arguments.Length) ? arguments[num].ToNativeValue() : typeof(object), parameterType, array);
		}
		// Any parameter left uninferred becomes object. For example, M<T, U>(T a) with T inferred
		// as string closes as M<string, object>.
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i] == null)
			{
				array[i] = typeof(object);
			}
		}
		return methodInfo.MakeGenericMethod(array);
	}
	public override ScriptValue Invoke2(ScriptValue thisValue, ScriptValue[] arguments)
	{
		ArgumentBuilder builder=new ArgumentBuilder();
		builder.arguments = arguments;
		builder.thisValue = thisValue;
		builder.owner = this;
		IValueConverter converter = dorc().fvns();
		object target = builder.thisValue.ToNativeValue();
		object[] array = null;
		foreach (ValueConverter.jmy match in ValueConverter.crgm(dora, methods, new Func<InvocableMethod, ScriptValue[]>(builder.BuildArguments)))
		{
			InvocableMethod method;
			ScriptValue[] inputArgs;
			int score;
			match.crhe(out method, out inputArgs, out score);
			ParameterInfo[] parameters = method.GetParameters();
			if (array == null || array.Length != parameters.Length)
			{
				array = new object[parameters.Length];
			}
			bool flag = true;
			MethodBase methodInfo = MakeGenericMethodFor(method.GetMethod(), parameters, target, inputArgs);
			// Parameters are re-read from the closed method, so the conversions below target
			// concrete types.
			parameters = methodInfo.GetParameters();
			for (int i = 0; i < array.Length; i++)
			{
				Type t = parameters[i].ParameterType;
				// Slots beyond the supplied arguments get null, which becomes Type.Missing unless
				// the parameter takes a ScriptValue.
				ScriptValue input = (inputArgs.Length > i) ? inputArgs[i] : null;
				if (typeof(ScriptValue).IsAssignableFrom(t))
				{
					array[i] = input;
				}
				else if (input == null)
				{
					array[i] = Type.Missing;
				}
				else if (MatchesGenericType(input.ToNativeValue(), t))
				{
					array[i] = input.ToNativeValue();
				}
				else if (t == typeof(ScriptValue[]) && input.__n211fbd706a1cdce2c11f9e42())
				{
					global::ArgumentBuilder arrayLike = ValueChecks.edpw(input);
					int length = ValueConverter.crfl(arrayLike.GetPropertyWithReceiver(Constant.fzpv, this));
					ScriptValue[] items = new ScriptValue[length];
					for (uint num = 0u; num < length; num++)
					{
						ScriptValue item;
						items[(int)num] = (arrayLike.gtnp(num, out item) ? item : ScriptValue.Undefined);
					}
					array[i] = items;
				}
				else
				{
					// Tries the reflection conversion first, then the converter with the invariant
					// culture. If both fail, the candidate is dropped and the next match is tried.
					if (!ReflectionExtensions.TryConvertValue(t, dora.fvoa().gjpf().cfxl(), input, out array[i]) && !converter.TryConvertValue(input.ToNativeValue(), t, CultureInfo.InvariantCulture, out array[i]))
					{
						flag = false;
						break;
					}
					// Compiles lambda expressions to delegates, so the target receives callable
					// code rather than an expression tree.
					LambdaExpression lambdaExpression = array[i] as LambdaExpression;
					if (lambdaExpression != null)
					{
						array[i] = lambdaExpression.Compile();
					}
				}
			}
			if (!flag)
			{
				continue;
			}
			try
			{
				// A generic definition must be invoked through the closed method built above,
				// since reflection cannot invoke an open definition.
				if (method.GetMethod().IsGenericMethodDefinition && method.GetMethod() is MethodInfo)
				{
					object result = methodInfo.Invoke(target, array);
					return ScriptValue.FromObject(dorc(), result);
				}
				return ScriptValue.FromObject(dorc(), method.GetMethod().Invoke(target, array));
			}
			catch (TargetInvocationException ex)
			{
				ErrorReporter.bvpy(dora, ex);
			}
		}
		// Reached only when no candidate converted and returned. The fallback gets the original
		// this and arguments.
		if (fallback != null)
		{
			return fallback.Invoke2(builder.thisValue, builder.arguments);
		}
		ErrorReporter.bvpl(dora.fvnw(), StringTable2.GetString2(2121096099));
		return null;
	}
	/// <summary>
	/// For a params method with n parameters, keeps the first n-1 arguments and gathers the rest
	/// into one script array. For example, three parameters and five arguments give two arguments
	/// plus an array of three. Argument lists shorter than n-1, or a single trailing argument that
	/// passes __n211fbd706a1cdce2c11f9e42, come back unchanged.
	/// </summary>
	private ScriptValue[] PackParamArray(ScriptValue[] arguments, InvocableMethod method)
	{
		int num = method.GetParameters().Length - 1;
		if (arguments.Length < num)
		{
			return arguments;
		}
		ScriptValue[] array = ValueArrayExtensions.Skip(arguments, num);
		if (array.Length == 1)
		{
			if (array[0].__n211fbd706a1cdce2c11f9e42())
			{
				return arguments;
			}
		}
		ScriptValue[] array2;
		ResultValue2 packed = dorc().fvnw().ezoz().GetRenderGraph().ggxy(ValueArrayExtensions.EmptyValues);
		dorc().fvnw().ezoz().GetRenderGraph().ggxs().calb(packed, array);
		array2 = new ScriptValue[num + 1];
		for (int i = 0; i < num; i++)
		{
			array2[i] = arguments[i];
		}
		array2[num] = packed;
		return array2;
	}
	private sealed class ArgumentBuilder
	{
		public ScriptValue[] arguments;
		public ScriptValue thisValue;
		public ReflectiveMethodCall owner;
				/// <summary>
				/// Extension methods take the receiver as their first argument, so thisValue is
				/// prepended before any params packing, and PackParamArray counts it among the
				/// leading n-1.
				/// </summary>
				internal ScriptValue[] BuildArguments(InvocableMethod method)
		{
			if (method.IsExtension())
			{
				ScriptValue[] array = new ScriptValue[1 + arguments.Length];
				array[0] = thisValue;
				Array.Copy(arguments, 0, array, 1, arguments.Length);
				if (!method.HasParamArray())
				{
					return array;
				}
				return owner.PackParamArray(array, method);
			}
			if (!method.HasParamArray())
			{
				return arguments;
			}
			return owner.PackParamArray(arguments, method);
		}
	}
}
