/*
 * Yields the personal storage load settings as four objects, the folder first and then the owner,
 * owned and depth container settings, in that order from a private iterator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// PersonalStorage load options
    /// </summary>
    [Serializable]
    public sealed partial class PersonalStorageLoadOptions : LoadOptions, IDocumentsContainerLoadOptions
    {
        IEnumerable<object> EnumerateOptionValues()
        {
            yield return this.Folder;
            yield return this.ConvertOwner;
            yield return this.ConvertOwned;
            yield return this.Depth;
        }
    }
}
