/*
 * Fills an array from a field's data via RuntimeHelpers.InitializeArray, through a delegate cached
 * once.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

internal static class ArrayInitializer
{
	private static readonly InitializeArrayHandler initializeArray = new InitializeArrayHandler(RuntimeHelpers.InitializeArray);

	public static void InitializeArrayFromField(Array array, RuntimeFieldHandle fieldHandle)
	{
		// When the guard is enabled, the field is resolved from its handle first; the copy always
		// follows.
		if (IntegrityGuard.IsEnabled())
		{
			FieldInfo fieldInfo = FieldInfo.GetFieldFromHandle(fieldHandle);
			int metadataToken = fieldInfo.MetadataToken;
		}
		initializeArray(array, fieldHandle);
	}

	private delegate void InitializeArrayHandler(Array array, RuntimeFieldHandle fieldHandle);
}
