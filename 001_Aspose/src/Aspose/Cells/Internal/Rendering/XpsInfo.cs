/*
 * Plain mutable set of document properties for XPS output, where each property reads and writes
 * its own backing field with no checks. String values stay null until assigned. The three dates
 * start at DateTime.MinValue, so that value is how an unset date can be recognised.
 */
using System;

using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Internal.Rendering
{
    class XpsInfo
    {
        #region Constructors

        /// <summary>
        /// Creates an empty instance, and all values arrive later through the setters.
        /// </summary>
        public XpsInfo()
        {}

        #endregion        

        #region Properties (non-public interface)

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

        public string Revision
        {
            get { return mRevision; }
            set { mRevision = value; }
        }

        public DateTime LastPrinted
        {
            get { return mLastPrinted; }
            set { mLastPrinted = value; }
        }

        public DateTime Created
        {
            get { return mCreated; }
            set { mCreated = value; }
        }

        public DateTime Modified
        {
            get { return mModified; }
            set { mModified = value; }
        }

        public string Category
        {
            get { return mCategory; }
            set { mCategory = value; }
        }

        #endregion //Properties

        #region String fields

        /// <summary>
        /// Left null until set, since nothing here substitutes an empty string.
        /// </summary>
        string mGeneratorName, mTitle, mSubject, mCreator, mKeywords, mDescription, mLastModifiedBy, mRevision, mCategory;

        #endregion //String fields

        #region DateTime fields

        /// <summary>
        /// MinValue is the only sign that a date was never assigned. Because the setters accept any
        /// value, an explicit MinValue looks the same as an unset one.
        /// </summary>
        DateTime mLastPrinted = DateTime.MinValue, mCreated = DateTime.MinValue,
            mModified = DateTime.MinValue;

        #endregion //DateTime fields
    }
}
