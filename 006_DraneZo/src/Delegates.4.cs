/*
 * Delegate types for exception and character predicates, a no-argument callback, string matching
 * and value transforms.
 */
using System;

internal delegate bool ExceptionFilter(Exception exception);

internal delegate bool CharPredicate(string text, char character);

internal delegate void Callback2();

internal delegate bool StringMatcher(string first, string second);

internal delegate llr TransformFunction(string name, llr input, llr[] arguments);

internal delegate GlyphBase ValueTransform(Canvas canvas, object value);

/// <summary>
/// The type parameters run result first, the reverse of Func&lt;TInput, TResult&gt;.
/// </summary>
internal delegate TResult Transform<TResult, TInput>(TInput input);
