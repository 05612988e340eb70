/// <summary>
/// Getter and setter pair for a single PairHolder annotation.
/// </summary>
internal interface IAnnotationHolder

{

	public abstract void SetAnnotation(PairHolder annotation);

	public abstract PairHolder GetAnnotation();
}
