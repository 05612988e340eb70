/*
 * Carries document properties such as title, author and key dates as plain read/write properties
 * with no validation or conversion; each getter returns exactly what was last set.
 */
using System;


namespace Aspose.Cells.Internal.Rendering
{
	internal class DocumentInfo
	{
        public string GeneratorName
        {
            get { return mGeneratorName; }
            set { mGeneratorName = value; }
        }
        public string Title
        {
            get { return mTitle; }
            set { mTitle = value; }
        }
        public string Author
        {
            get { return mAuthor; }
            set { mAuthor = value; }
        }
        public string Subject
        {
            get { return mSubject; }
            set { mSubject = value; }
        }
        public string Creator
        {
            get { return mCreator; }
            set { mCreator = value; }
        }
        public string Keywords
        {
            get { return mKeywords; }
            set { mKeywords = value; }
        }
        public string Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }
        public string LastModifiedBy
        {
            get { return mLastModifiedBy; }
            set { mLastModifiedBy = value; }
        }
        /// <summary>
        /// Revision is held as a string, so any text is kept as given and never parsed as a number.
        /// </summary>
        public string Revision
        {
            get { return mRevision; }
            set { mRevision = value; }
        }
        public string Category
        {
            get { return mCategory; }
            set { mCategory = value; }
        }
        /// <summary>
        /// No check ties the three dates together, so ModifiedDate may precede CreationDate or
        /// LastPrinted.
        /// </summary>
        public DateTime LastPrinted
        {
            get { return mLastPrinted; }
            set { mLastPrinted = value; }
        }
        public DateTime CreationDate
        {
            get { return mCreationDate; }
            set { mCreationDate = value; }
        }
        public DateTime ModifiedDate
        {
            get { return mModifiedDate; }
            set { mModifiedDate = value; }
        }

        /// <summary>
        /// The string fields have no initializer, so each string property returns null, not an
        /// empty string, until assigned.
        /// </summary>
        private string mGeneratorName;
        private string mTitle;
        private string mSubject;
        private string mAuthor;
        private string mCreator;
        private string mKeywords;
        private string mDescription;
        private string mLastModifiedBy;
        private string mRevision;
        private string mCategory;
        /// <summary>
        /// The three dates start at DateTime.MinValue, which their getters return until a caller
        /// sets them; being structs, they are never null.
        /// </summary>
        private DateTime mLastPrinted = System.DateTime.MinValue;
        private DateTime mCreationDate = System.DateTime.MinValue;
        private DateTime mModifiedDate = System.DateTime.MinValue;
	}
}
