/*
 * Flattens a property-set tree. ExpandSelected yields a node itself when it is a flow container,
 * range settings or opaque. If it is a selected content writer, it recurses into the selected
 * children. Any other node yields nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;
internal sealed class ElementTreeWalker
{
	private delegate IPropertySet NodeFactory();

	private static IEnumerable<IPropertySet> ExpandSelected(IPropertySet bottomAttachment)
	{
		if (bottomAttachment is FlowContainer2 || bottomAttachment is IRangeSettings || bottomAttachment.IsOpaque())
		{
			yield return bottomAttachment;
		}
		else if (bottomAttachment is IContentWriter && bottomAttachment.IsSelected())
		{
			foreach (IPropertySet child in bottomAttachment.Extent().Where((IPropertySet c) => c.IsSelected()))
			{
				foreach (IPropertySet item in ExpandSelected(child))
				{
					yield return item;
				}
			}
		}
	}
}
