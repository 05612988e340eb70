/*
 * COM-visible interface with three read-only ucn properties, mapped to the DOM names
 * requiredFeatures, requiredExtensions and systemLanguage.
 */
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[ElementMarker]
[bdb]
[Config((ElementFlags)3)]
internal interface IConditionalProcessing
{
  [DomName("requiredFeatures")]
  ucn RequiredFeatures { get; }

  [DomName("requiredExtensions")]
  ucn RequiredExtensions { get; }

  [DomName("systemLanguage")]
  ucn SystemLanguage { get; }
}
