/*
 * Reads a tab-stop record into a TabCollection in two steps. OnRead decodes the collection index,
 * one fixed-size block per tab and a trailing flag word from the segment bytes. OnEndRead then
 * links each tab's three cells to the matching tab inherited from a master shape or style.
 * Inherited collections are found by the collection's IX, and tabs inside them by each tab's IX,
 * which OnRead sets to the tab's position.
 */
namespace Aspose.Diagram
{
    internal class TabStopsRecord : FormulaRecordReader
    {
        private TabCollection tabs;
        private BlockSegment segment;
        private byte[] data;

        /// <summary>
        /// The short form uses size 120; the int that OnEndRead reads at offset 116 ends exactly at
        /// byte 120.
        /// </summary>
        public TabStopsRecord(DocumentContext2 context, TabCollection tabs, BlockSegment segment) : this(context, tabs, segment, 120)
        {
        }

        public TabStopsRecord(DocumentContext2 context, TabCollection tabs, BlockSegment segment, int size) : base(context, segment.GetData(), tabs.GetOwner(), size)
        {
            this.tabs = tabs;
            this.segment = segment;
            this.data = segment.GetData();
        }

        protected TabCollection Tabs()
        {
            return this.tabs;
        }

        protected BlockSegment Sheet()
        {
            return this.segment;
        }

        protected override void OnEndRead()
        {
            if (this.Tabs().Count == 0)
            {
                return;
            }
            // The word at 116, shifted right once, holds three bits per tab, and tab i uses the
            // group starting at bit 3*i. That group is passed with mask 1 for position, 2 for
            // alignment and 4 for leader. Example: tab 2 shifts by 6 and uses cell numbers 7, 6
            // and 8.
            int num = BinaryConverter.ReadInt32(this.data, 116) >> 1;
            TabCollection tabCollection = this.ResolveTabs();
            for (int i = 0; i < this.Tabs().Count; i++)
            {
                Tab item = this.Tabs()[i];
                // When nothing is inherited, or no inherited tab has the same IX, null is passed
                // in place of the inherited formula.
                Tab tab = (tabCollection == null ? null : tabCollection.GetTab(item.IX));
                this.ResolveUnitFormula(item.Position.Ufe, (tab == null ? null : tab.Position.Ufe), 1 + i * 3, num >> i * 3, 1);
                this.ResolveUnitFormula(item.Alignment.Ufe, (tab == null ? null : tab.Alignment.Ufe), i * 3, num >> i * 3, 2);
                this.ResolveUnitFormula(item.Leader.Ufe, (tab == null ? null : tab.Leader.Ufe), 2 + i * 3, num >> i * 3, 4);
            }
        }

        protected override void OnRead()
        {
            this.ReadIndex();
            // Byte 4 gives the tab count and each tab occupies 11 bytes starting at 5, so tab 1
            // reads its position formula at 16, position at 17, alignment at 25 and leader at 26.
            int num = this.data[4];
            for (int i = 0; i < num; i++)
            {
                Tab tab = new Tab(this.Tabs().GetOwner());
                tab.IX = i;
                this.Tabs().Add(tab);
                this.ReadPosition(tab, i);
                this.ReadAlignment(tab, i);
                this.ReadLeader(tab, i);
            }
            this.ReadTrailer();
        }

        /// <summary>
        /// A master shape wins: first its own tabs with this collection's IX, then its text style
        /// chain. Only when there is no master is the owner style chain searched, then the document
        /// style chain; null means nothing was found.
        /// </summary>
        protected TabCollection ResolveTabs()
        {
            TabCollection tabCollection = null;
            if (this.GetMasterShape() != null)
            {
                if (this.GetMasterShape().TabsCollection != null)
                {
                    tabCollection = this.GetMasterShape().TabsCollection.GetTabs(this.Tabs().IX);
                }
                if (tabCollection == null)
                {
                    tabCollection = this.FindTabs(this.GetMasterShape().TextStyle);
                }
            }
            else if (this.GetShapeState().GetOwnerStyle() != null)
            {
                tabCollection = this.FindTabs(this.GetShapeState().GetOwnerStyle().TextStyle);
            }
            else if (this.GetShapeState().GetDocumentStyle() != null)
            {
                tabCollection = this.FindTabs(this.GetShapeState().GetDocumentStyle().TextStyle);
            }
            return tabCollection;
        }

        /// <summary>
        /// Walks the TextStyle chain from the given style and returns the first collection with a
        /// matching IX.
        /// </summary>
        protected TabCollection FindTabs(StyleSheet style)
        {
            TabCollection tabs = null;
            while (style != null)
            {
                tabs = style.TabsCollection.GetTabs(this.Tabs().IX);
                if (tabs != null)
                {
                    break;
                }
                style = style.TextStyle;
            }
            return tabs;
        }

        private void ReadIndex()
        {
            this.Tabs().IX = this.Sheet().GetHeader().GetIndex();
        }

        private void ReadPosition(Tab tab, int index)
        {
            this.ReadValue(tab.Position.Ufe, 5 + 11 * index);
            this.ReadValue(tab.Position, 6 + 11 * index);
        }

        private void ReadAlignment(Tab tab, int index)
        {
            tab.Alignment.Value = (AlignmentValue)this.data[14 + 11 * index];
        }

        private void ReadLeader(Tab tab, int index)
        {
            StrValue leader = tab.Leader;
            int num = this.data[15 + 11 * index];
            // The leader byte is kept as its decimal text, so 2 becomes "2".
            leader.Value = num.ToString();
        }

        private void ReadTrailer()
        {
            this.Tabs().SetFlags(BinaryConverter.ReadInt32(this.data, 0));
        }
    }
}
