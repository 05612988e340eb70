/*
 * Fills an array from a field's static data through a delegate bound to
 * RuntimeHelpers.InitializeArray.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

internal static class ArrayInitializer
{
	/// <summary>
	/// The delegate is created once and reused for every call.
	/// </summary>
	private static readonly InitializeArrayHandler initializer = new InitializeArrayHandler(RuntimeHelpers.InitializeArray);

	public static void InitializeArray(Array array, RuntimeFieldHandle fldHandle)
	{
		if (DebugMode.efs())
		{
			FieldInfo field = FieldInfo.GetFieldFromHandle(fldHandle);
			int token = field.MetadataToken;
		}
		// The copy runs whether or not debug mode is on.
		ArrayInitializer.initializer(array, fldHandle);
	}

	private delegate void InitializeArrayHandler(Array p0, RuntimeFieldHandle p1);
}
