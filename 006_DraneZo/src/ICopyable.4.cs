/// <summary>
/// Hides ICloneable.Clone with a Clone that returns T_a, so callers need no cast. Implementers must
/// still supply ICloneable's object version.
/// </summary>
internal interface ICopyable<T_a> : System.ICloneable
{
    new T_a Clone();
}
