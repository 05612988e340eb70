/*
 * Helpers that only throw. The generic return type lets a call sit where a value is expected, such
 * as after ?? or in a conditional expression. ThrowOutOfRange's T is the type of the reported
 * actual value.
 */
using System;

#nullable disable

internal static class ArgumentThrowHelper
{
  public static T ThrowNullArgument<T>(string paramName) => throw new ArgumentNullException(paramName);

  public static void ThrowOutOfRange<T>(string paramName, T actualValue, string message) => throw new ArgumentOutOfRangeException(paramName, (object) actualValue, message);

  public static void ThrowArgument(string message, string paramName) => throw new ArgumentException(message, paramName);

  public static T ThrowOutOfRangeDefault<T>() => throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580710985));

  public static T ThrowFormat<T>(string message) => throw new FormatException(message);

  public static T ThrowInvalidOperation<T>(string message) => throw new InvalidOperationException(message);
}
