/*
 * Builds AttributeBase layouts either from a single flag or from nested int-keyed item maps,
 * reports a dirty state and merges pairs of DocumentItem.
 */
using System.Collections.Generic;

namespace DraneZo
{
	internal interface ILayoutBuilder2
	{
		AttributeBase CreateLayout(bool p0);

		bool IsDirty();

		AttributeBase BuildLayout(OrderedMap<int, Dictionary<int, List<DocumentItem>>> p0, Dictionary<int, DocumentItem> p1, bool p2, bool p3);

		void MergeNodes(DocumentItem p0, DocumentItem p1);
	}
}
