/*
 * Enumerates a scope's names: bag keys that have no descriptor come first, then the keys from
 * EnumerateProperties. Values reads each key from Keys back through the indexer.
 */
using System;
using System.Collections.Generic;

namespace Aspose.Shared.JavaScript
{
	[Serializable]
	sealed partial class Scope : DictionaryObject
	{
		public override IEnumerable<string> PropertiesKeys
		{
			get
			{
				if (bag != null)
				{
					foreach (var key in bag.Keys)
					{
						if (GetDescriptor(key) != null)
						{
							continue;
						}
						yield return key;
					}
				}
				foreach (var key in EnumerateProperties())
				{
					yield return key;
				}
			}
		}

		public override IEnumerable<Instance> Values
		{
			get
			{
				foreach (var key in Keys)
				{
					yield return this[key];
				}
			}
		}
	}
}
