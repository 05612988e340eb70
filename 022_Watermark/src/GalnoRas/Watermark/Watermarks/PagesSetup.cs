/*
 * Records which pages a watermark selection names: flags for all, first, last, odd and even pages,
 * an explicit page list and a single page number. Every member is a plain field behind a settable
 * property. The constructor only assigns through these properties and checks nothing. The list is
 * kept by reference, so later changes to the caller's list show up here.
 */
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Watermark.Watermarks
{
    public class PagesSetup
    {
        private bool allPages;
        private bool firstPage;
        private bool lastPage;
        private bool oddPages;
        private bool evenPages;
        private List<int> pages;
        private int? pageNumber;

        public PagesSetup(bool allPages, bool firstPage, bool lastPage, bool oddPages, bool evenPages, List<int> pages, int? pageNumber)
        {
            AllPages = allPages;
            FirstPage = firstPage;
            LastPage = lastPage;
            OddPages = oddPages;
            EvenPages = evenPages;
            Pages = pages;
            PageNumber = pageNumber;
        }

        public bool AllPages
        {
            get => allPages;
            set => allPages = value;
        }

        public bool FirstPage
        {
            get => firstPage;
            set => firstPage = value;
        }

        public bool LastPage
        {
            get => lastPage;
            set => lastPage = value;
        }

        public bool OddPages
        {
            get => oddPages;
            set => oddPages = value;
        }

        public bool EvenPages
        {
            get => evenPages;
            set => evenPages = value;
        }

        public List<int> Pages
        {
            get => pages;
            set => pages = value;
        }

        public int? PageNumber
        {
            get => pageNumber;
            set => pageNumber = value;
        }

        /// <summary>
        /// AllPages is left out, so a setup with only AllPages true reports false. An empty Pages
        /// list also counts as unset, while PageNumber 0 counts as set because only null is treated
        /// as absent.
        /// </summary>
        public bool Specified => FirstPage || LastPage || OddPages || EvenPages
                                 || (this.Pages != null && this.Pages.Any())
                                 || (this.PageNumber != null);
    }
}
