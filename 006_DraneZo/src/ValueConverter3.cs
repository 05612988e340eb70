using System;


// <summary>
// Represents an alternative of Func&lt;T, TResult&gt;.
// </summary>
internal delegate TOutput ValueConverter3<TInput, TOutput>(TInput input) where TOutput : TInput;
