using System;
using System.Collections.Generic;

internal interface IMetadataSource
{
    MetadataInfo GetMetadata();
    /// <summary>
    /// The selector maps any object to a sequence of string keys.
    /// </summary>
    Func<object, IEnumerable<string>> GetKeySelector();
}
