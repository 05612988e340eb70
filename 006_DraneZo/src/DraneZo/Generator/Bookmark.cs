using System;
using System.Collections;

namespace DraneZo.Generator
{
    /// <summary>
    /// Represents a bookmarks in the pdf document.
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class Bookmark
    {
        private string linkParagraphID;
        /// <summary>
        /// Null until assigned; nested bookmarks are optional.
        /// </summary>
        private Bookmarks childBookmarks;
        private string title;
        /// <summary>
        /// Starts at -1 rather than 0 until a page number is assigned.
        /// </summary>
        private int pageNumber = -1;
        private float yPosition;
        private bool isExpanded;
        /// <summary>
        /// Created lazily by AddLinkAction, so it stays null when no action was ever added. Readers
        /// must handle null.
        /// </summary>
        internal System.Collections.ArrayList linkActions;

        /// <summary>
        /// Constructs new bookmark object
        /// </summary>
        public Bookmark()
        {
        }

        /// <summary>
        /// Gets or sets an identifier of the paragraph that will be opened when a user clicks on the bookmark.
        /// </summary>
        public string LinkParagraphID
        {
            get { return linkParagraphID; }
            set { this.linkParagraphID = value; }
        }

        /// <summary>
        /// Sets the nested bookmarks are containing in the current bookmark
        /// </summary>
        public Bookmarks ChildBookmarks
        {
            get { return childBookmarks; }
            set { this.childBookmarks = value; }
        }

        /// <summary>
        /// Gets or sets the bookmark's title.
        /// </summary>
        public string Title
        {
            get { return title; }
            set { this.title = value; }
        }

        public int PageNumber
        {
            get { return pageNumber; }
            set { this.pageNumber = value; }
        }

        /// <summary>
        /// Gets or sets the Y position of the bookmark destination.
        /// </summary>
		/// <remarks>In points</remarks>
        public float YPosition
        {
            get { return yPosition; }
            set { this.yPosition = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether bookmarks are shown expanded or collapsed.
        /// </summary>
        public bool IsExpanded
        {
            get { return isExpanded; }
            set { this.isExpanded = value; }
        }

        /// <summary>
        /// Add LinkAction to the LinkActionCollection
        /// </summary>
        /// <param name="action">Represent LinkAction</param>
        public void AddLinkAction(LinkAction action)
        {
            // A null action is ignored without error. Duplicates are kept, in insertion order.
            if (action == null)
                return;

            if (linkActions == null)
                linkActions = new System.Collections.ArrayList();

            linkActions.Add(action);
        }
    }
}
