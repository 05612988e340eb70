/// <summary>
/// Generic conversion delegate; the constraint makes the result type equal to or derived from the
/// input type.
/// </summary>
internal delegate TResult ConvertHandler<TArg, TInput, TResult>(TInput input, TArg arg) where TResult : TInput;
