internal sealed partial class PageLayout : LayoutBase
{
    internal sealed partial class PageLayoutFactory : LayoutBase.Factory
    {
        /// <summary>
        /// Builds a new PageLayout on each call from the given context and this factory's
        /// GetSettings result.
        /// </summary>
        protected override ILayout CreateLayout(LayoutContext context)
        {
            return (ILayout)new PageLayout(context, GetSettings());
        }
    }
}
