/*
 * Base for axes that test an element through an inner axis. ToString gives each kind a fixed
 * looked-up text, or the label text for Tag.
 */
using System;

internal sealed partial class XPathAxes
{
    internal abstract class Axis
    {
        private readonly XPathAxes.wvo kind;
        protected readonly lsp label;
        /// <summary>
        /// Public and set by callers; the Matches overrides call inner.Matches, so inner must be
        /// assigned before matching.
        /// </summary>
        public XPathAxes.Axis inner;

        public abstract bool Matches(dxb a);

        public override string ToString()
        {
            switch (this.kind)
            {
                case XPathAxes.wvo.Universal:
                    return ResourceLookup.etmo(488628747);
                case XPathAxes.wvo.Child:
                    return ResourceLookup.etmo(488631905);
                case XPathAxes.wvo.Adjacent:
                    return ResourceLookup.etmo(488191427);
                case XPathAxes.wvo.Sibling:
                    return ResourceLookup.etmo(488631919);
                case XPathAxes.wvo.Descendant:
                    return ResourceLookup.etmo(488302144);
                case XPathAxes.wvo.Tag:
                    return this.label.dbtr();
                default:
                    // Any kind not listed above throws NotSupportedException.
                    throw new NotSupportedException();
            }
        }
    }
}
