/// <summary>
/// Builds an annotation builder from a CSS rule and a page.
/// </summary>
internal interface IAnnotationFactory
{
	AnnotationBuilder Create(ICssRule rule, DraneZo.Page page);
}
