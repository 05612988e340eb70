/*
 * Container node that describes an element through an owner, label, range, value, several text
 * strings and page options, with GetIndex returning int? so that a missing index can be null.
 */
namespace DraneZo
{
	internal interface IElementDescriptor : IContainerNode, ContentItem2
	{
		ContentKind3 GetOwner();

		string GetLabel();

		INamedNodeCollection GetRange();

		INamedValue GetValue();

		int? GetIndex();

		string GetTitle();

		string GetPrefix();

		string GetSuffix();

		string GetHint();

		IPageDescriptor GetOptions();

		string GetDescription();
	}
}
