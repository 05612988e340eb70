/*
 * The constructor scans every type in the assembly containing ZenviNor.Image. It looks for exactly
 * one non-public struct S whose only declared static non-public method takes S, byte[], S, float,
 * S, object, S, object and returns S, and keeps a default boxed value of S. Finding no match, or
 * more than one, throws InvalidOperationException. InvokeHiddenMethod packs its arguments into a
 * nine-element array and passes that array to the kept instance's Equals. ProcessRecord calls it
 * with fixed numbers and no text.
 */
using System;
using System.Collections.Generic;
using System.Reflection;


#nullable enable
/// <summary>
/// Looks through ZenviNor types for exactly one non-public struct with a single matching static
/// method, and keeps a default instance of that struct.
/// </summary>
internal sealed class ReflectionProbe : InstanceCreatorBase<ReflectionProbe>
{
	private readonly byte[] defaultEncodedText = new byte[5] { 0, 0, 0, 0, 0 };

	public ReflectionProbe()
	{
		IEnumerable<Type?>? enumerable = null;
		try
		{
			enumerable = GetAssemblyTypes(typeof(ZenviNor.Image));
		}
		catch (ReflectionTypeLoadException ex)
		{
			// When some types fail to load, Types still lists the loadable ones with null in place
			// of each failure, which is why nulls are filtered below.
			enumerable = ex.Types;
		}

		foreach (Type? type in enumerable)
		{
			if (type != null && type.IsValueType && !type.IsEnum && !type.IsPublic)
			{
				Type[] expected = new Type[8] { type, typeof(byte[]), type, typeof(float), type, typeof(object), type, typeof(object) };
				MethodInfo[] methods = type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.NonPublic);
				// A struct with zero or several such methods is skipped, so only a single
				// candidate method is checked against the signature.
				if (methods.Length == 1)
				{
					ParameterInfo[] parameters = methods[0].GetParameters();
					if (parameters.Length == expected.Length)
					{
						bool matches = true;
						for (int i = 0; i < parameters.Length; i++)
						{
							if (expected[i] != parameters[i].ParameterType)
							{
								matches = false;
								break;
							}
						}

						if (matches && methods[0].ReturnType == type)
						{
							// A second matching struct throws rather than silently picking one.
							if (createdInstance != null)
							{
								throw new InvalidOperationException();
							}

							// Creating a one-element array and reading its slot yields a boxed
							// default value of the struct without calling any constructor.
							createdInstance = Array.CreateInstance(type, 1).GetValue(0);
						}
					}
				}
			}
		}

		if (createdInstance == null)
		{
			throw new InvalidOperationException();
		}
	}

	internal void InvokeHiddenMethod<T>(T target, bool flag, byte[] data, float factor, int first, int second, string? text)
	{
		byte[] encoded;
		if (text == null)
		{
			encoded = defaultEncodedText;
		}
		else
		{
			encoded = EncodeText(text);
		}

		// The array order is fixed: target, flag, data, factor, the two ints, the encoded text,
		// then two trailing 1 values.
		object?[] args = new object?[9] { target, flag, data, factor, first, second, encoded, 1, 1 };
		createdInstance.Equals(args);
	}

	internal override void ProcessRecord<T>(T target, bool flag, byte[] data)
	{
		// ProcessRecord passes no text, so InvokeHiddenMethod uses the stored five-byte array
		// instead of encoding anything.
		InvokeHiddenMethod(target, flag, data, 10f, 670, 46, null);
	}

	internal override byte[] EncodeText(string text)
	{
		// Text is encoded by XorEncode with a fixed first argument.
		return XorEncode(49091, text);
	}
}
