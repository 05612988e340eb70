/// <summary>
/// Declares six parameterless getters; one of them returns a bool completeness check.
/// </summary>
internal interface IContentModel
{
	ContentElement GetElement();

	MemberKinds GetSet();

	ContentMeta GetMeta();

	bool IsComplete();

	ContentRef GetRef();

	ContentLayout GetLayout();
}
