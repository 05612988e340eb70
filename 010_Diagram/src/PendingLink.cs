internal sealed partial class GraphParser
{
    private sealed partial class PendingLink
    {
        private StyleSnapshot link;
        /// <summary>
        /// Group chosen for this link by moveRootLinksToEnclosing; null when the two ends share no
        /// enclosing group.
        /// </summary>
        private ShapeNode owner;

        public PendingLink(StyleSnapshot link, ShapeNode owner)
        {
            this.link = link;
            this.owner = owner;
        }
    }
}
