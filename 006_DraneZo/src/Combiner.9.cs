/// <summary>
/// Combines a TBase value with a TOther value into a TResult derived from TBase; the parameters run
/// value then other, the reverse of the type-parameter order.
/// </summary>
delegate TResult Combiner<TOther, TBase, TResult>(TBase value, TOther other) where TResult : TBase;
