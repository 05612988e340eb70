/*
 * Configurable child collection enumerable as IConfigurable, with a string indexer emitted under
 * the name ItemByName, a list of rules and deletion of a rule by string.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace DraneZo
{
	internal interface IStyleSheetList2 : IConfigurable, IXmlNodeAccess, IChildCollection, IEnumerable<IConfigurable>, System.Collections.IEnumerable
	{
		[IndexerName("ItemByName")]
		IConfigurable this[string p0]
		{
			get;
		}

		AttributeEntry[] Rules();

		void DeleteRule(string p0);
	}
}
