/// <summary>
/// Delegate mapping a TInput to a TResult; the result type comes first in the parameter list.
/// </summary>
internal delegate TResult Projector3<TResult, TInput>(TInput input);
