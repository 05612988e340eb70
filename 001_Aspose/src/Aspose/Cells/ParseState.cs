/*
 * A plain field bag for parse results, with no behaviour. The empty constructor leaves language
 * defaults: null references, false flags, zero for count and level, and the default NodeRef kind.
 */
using Aspose.Cells;


namespace Aspose.Cells
{
    internal sealed class ParseState
    {
        internal string[] items;

        internal string title;

        internal bool isVisible;

        internal HtmlNode primaryRef;

        internal bool isReadOnly;

        internal HtmlNode secondaryRef;

        internal bool isEnabled;

        internal AlignmentRule formatInfo;

        internal object tag;

        internal byte level;

        internal NodeRef kind;

        internal object value;

        internal bool isEmpty;

        internal int count;

        internal bool isLocked;

        public ParseState()
        {
        }
    }
}
