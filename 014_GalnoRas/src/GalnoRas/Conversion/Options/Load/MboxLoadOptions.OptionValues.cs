/*
 * Yields only the container settings of mbox loading (owner conversion, owned conversion and
 * depth) as three objects in that order, each read lazily as the sequence is walked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Mbox load options
    /// </summary>
    [Serializable]
    public sealed partial class MboxLoadOptions : LoadOptions, IDocumentsContainerLoadOptions
    {
        IEnumerable<object> EnumerateOptionValues()
        {
            yield return this.ConvertOwner;
            yield return this.ConvertOwned;
            yield return this.Depth;
        }
    }
}
