/*
 * Fills an array from a field's static data via RuntimeHelpers.InitializeArray, first reading that
 * field's metadata token whenever TypeAvailability.IsAvailable returns true.
 */
using System;
using System.Runtime.InteropServices;

internal static class ArrayInitializer
{
    public static void InitializeArrayFromField(Array array, RuntimeFieldHandle fieldHandle)
    {
        if (TypeAvailability.IsAvailable())
        {
            var _ = System.Reflection.FieldInfo.GetFieldFromHandle(fieldHandle).MetadataToken;
        }
        System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray(array, fieldHandle);
    }
}
