/// <summary>
/// Delegate from TInput to TResult; it has the same shape as Func but is a separate type, so the
/// two do not convert implicitly.
/// </summary>
internal delegate TResult ValueConverter2<TInput, TResult>(TInput value);
