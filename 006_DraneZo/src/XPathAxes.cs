/*
 * Maps a combinator kind to a new axis: Child to SelfAxis, Descendant to AncestorAxis, Adjacent to
 * PreviousSiblingAxis, and Sibling to PrecedingSiblingAxis. Other kinds throw
 * ArgumentOutOfRangeException. The caller must set inner on the result.
 */
using System;

internal sealed partial class XPathAxes
{
    /// <summary>
    /// Creates the axis for a combinator kind.
    /// </summary>
    internal sealed class AxisFactory
    {
        public XPathAxes.Axis Create(pfe a)
        {
            switch (a)
            {
                case pfe.Child:
                    return new SelfAxis();
                case pfe.Descendant:
                    return new AncestorAxis();
                case pfe.Adjacent:
                    return new PreviousSiblingAxis();
                case pfe.Sibling:
                    return new PrecedingSiblingAxis();
                default: throw new ArgumentOutOfRangeException(ResourceLookup.etmo(488628797));
            }
        }
    }
}
