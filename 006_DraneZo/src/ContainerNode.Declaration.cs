using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
internal abstract partial class ContainerNode : CacheItem, IEnumerable<KeyValuePair<string, CacheItem>>, IEnumerable
{
}
