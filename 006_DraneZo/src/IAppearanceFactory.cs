/// <summary>
/// Builds a LabelledItemGroup from a text range and a refresh flag; a second overload also takes a
/// RenderCacheSet.
/// </summary>
internal interface IAppearanceFactory
{
	LabelledItemGroup Create(ITextRange range, bool refresh);

	LabelledItemGroup Create(ITextRange range, bool refresh, RenderCacheSet cache);
}
