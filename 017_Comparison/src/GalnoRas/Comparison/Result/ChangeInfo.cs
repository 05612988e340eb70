using GalnoRas.Comparison.Options;
using System;
using System.Collections.Generic;

namespace GalnoRas.Comparison.Result
{
    /// <summary>
    /// This class represents changes item.
    /// </summary>
    public class ChangeInfo
    {
        /// <summary>
        /// No uniqueness is enforced here; callers assign identifiers.
        /// </summary>
        private int id;

        private ComparisonAction comparisonAction;

        private PageInfo pageInfo;

        private Rectangle box;

        private String text;

        private StyleChangeInfo[] styleChanges;

        private List<String> authors;
        private ChangeType type;
        private string targetText;
        private string sourceText;
        private string componentType;
        private string tag;

        /// <summary>
        /// All members start at defaults, so Text, Authors, StyleChanges, PageInfo and the text
        /// fields are null until assigned.
        /// </summary>
        public ChangeInfo()
        { }

        /// <summary>
        /// Gets or sets a value indicating the change identifier.
        /// </summary>
        /// <value>The change identifier.</value>
        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating the reviewer action.
        /// </summary>
        /// <value>The reviewer action.</value>
        public ComparisonAction ComparisonAction
        {
            get { return this.comparisonAction; }
            set { this.comparisonAction = value; }
        }

        /// <summary>
        /// Gets or sets the page information.
        /// </summary>
        /// <value>The page information.</value>
        public PageInfo PageInfo
        {
            get { return this.pageInfo; }
            set { this.pageInfo = value; }
        }

        /// <summary>
        /// Gets or sets the bounding box.
        /// </summary>
        /// <value>The bounding box.</value>
        public Rectangle Box
        {
            get { return this.box; }
            set { this.box = value; }
        }

        /// <summary>
        /// Gets or sets the changed text.
        /// </summary>
        /// <value>The text.</value>
        public String Text
        {
            get { return this.text; }
            set { this.text = value; }
        }

        /// <summary>
        /// Gets or sets the changed style information summary.
        /// </summary>
        /// <value>The style changes summary.</value>
        public StyleChangeInfo[] StyleChanges
        {
            get { return this.styleChanges; }
            set { this.styleChanges = value; }
        }

        /// <summary>
        /// Gets or sets the list of authors of a change.
        /// </summary>
        /// <value>The authors.</value>
        public List<string> Authors
        {
            // Returns the stored list itself, so callers adding authors change this object.
            get { return this.authors; }
            set { this.authors = value; }
        }

        /// <summary>
        /// Read-only to callers outside the assembly; only SetChangeType changes it.
        /// </summary>
        public ChangeType Type => type;

        /// <summary>
        /// Can be called repeatedly; the last value wins.
        /// </summary>
        internal void SetChangeType(ChangeType parType)
        {
            type = parType;
        }

        /// <summary>
        /// TargetText, SourceText and Text are independent fields; nothing here keeps them
        /// consistent.
        /// </summary>
        public string TargetText
        {
            get { return targetText; }
            set { targetText = value; }
        }

        public string SourceText
        {
            get { return sourceText; }
            set { sourceText = value; }
        }
        public string ComponentType
        {
            get { return componentType; }
            set { componentType = value; }
        }
        /// <summary>
        /// The component key lives in the tag field and is visible only inside the assembly; null
        /// until SetComponentKey is called.
        /// </summary>
        internal string GetComponentKey() { return tag; }

        internal void SetComponentKey(string v)
        {
            tag = v;
        }
    }
}
