/// <summary>
/// Abstract pair: test one TagKind, and combine a double with two TagKinds.
/// </summary>
internal abstract class Evaluator2
{
public abstract bool Evaluate(TagKind tag);
public abstract double Combine(double value, TagKind left, TagKind right);
}
