using System;
using System.Runtime.CompilerServices;

using Aspose;

internal static class ArrayInitHelper
{
    private delegate void InitializeArrayDelegate(Array array, RuntimeFieldHandle fieldHandle);

    private static readonly InitializeArrayDelegate initializeArray = RuntimeHelpers.InitializeArray;
}
