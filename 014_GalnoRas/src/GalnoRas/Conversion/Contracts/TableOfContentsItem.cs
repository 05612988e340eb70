/*
 * Pairs a heading title with its page number, both fixed at construction. Without ValueObject as a
 * base, instances compare by reference.
 */
namespace GalnoRas.Conversion.Contracts
{
    public class TableOfContentsItem
    {
        private readonly string _title;

        private readonly int _page;

        internal TableOfContentsItem(string title, int page)
        {
            _title = title;
            _page = page;
        }

        public string Title
        {
            get
            {
                return _title;
            }
        }

        public int Page
        {
            get
            {
                return _page;
            }
        }
    }
}
