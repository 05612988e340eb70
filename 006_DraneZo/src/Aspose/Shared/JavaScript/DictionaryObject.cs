/*
 * Lists the enumerable keys and values of a dictionary-backed script object. Keys from the
 * prototype come first, skipping any this object also holds, then this object's own enumerable
 * descriptors.
 */
using System;
using System.Collections.Generic;

namespace Aspose.Shared.JavaScript
{
	[Serializable]
	abstract partial class DictionaryObject : Instance, IEnumerable<KeyValuePair<string, Instance>>
	{
		public override IEnumerable<string> PropertiesKeys
		{
			get
			{
				var prototype = this.Prototype;
				// Undefined, Null and a null reference each mean no prototype, so nothing is
				// inherited.
				if (prototype != Undefined.Value && prototype != Null.Value && prototype != null)
				{
					foreach (var key in prototype.Keys)
					{
						if (this.HasOwnProperty(key))
						{
							continue;
						}
						yield return key;
					}
				}
				foreach (var pair in this.properties)
				{
					// Descriptors owned by another object are skipped even when enumerable.
					if (!pair.Value.IsEnumerable || pair.Value.PropertyOwner != this)
					{
						continue;
					}
					yield return pair.Key;
				}
			}
		}

		public override IEnumerable<Instance> Values
		{
			get
			{
				foreach (var descriptor in properties.Values)
				{
					if (!descriptor.IsEnumerable)
					{
						continue;
					}
					yield return descriptor.GetValue(this);
				}
			}
		}
	}
}
