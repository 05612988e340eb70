/// <summary>
/// Resolves a style from variants and a form context under inherit and strict flags, and passes an
/// error string out.
/// </summary>
internal interface IStyleResolver {
	ResolvedStyle Resolve(IVariantCollection variants, IFormContext context, bool inherit, bool strict, out string error);
}
