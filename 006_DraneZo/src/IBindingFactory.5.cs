/// <summary>
/// Declares Bind overloads that each return a jyo. They pair an iwj or bnw owner with one of four
/// target types, either wwc, jll, yvk or bqd.
/// </summary>
internal interface IBindingFactory
{
    jyo Bind(iwj owner, wwc target, string name);

    jyo Bind(bnw owner, wwc target, string name);

    /// <summary>
    /// Only bnw owners have overloads that take an IStreamSource3 in place of a name.
    /// </summary>
    jyo Bind(bnw owner, wwc target, IStreamSource3 source);

    jyo Bind(iwj owner, jll target, string name);

    jyo Bind(bnw owner, jll target, string name);

    jyo Bind(bnw owner, jll target, IStreamSource3 source);

    jyo Bind(iwj owner, yvk target, string name);

    jyo Bind(bnw owner, yvk target, string name);

    jyo Bind(bnw owner, yvk target, IStreamSource3 source);

    jyo Bind(iwj owner, bqd target, string name);

    jyo Bind(bnw owner, bqd target, string name);

    jyo Bind(bnw owner, bqd target, IStreamSource3 source);
}
