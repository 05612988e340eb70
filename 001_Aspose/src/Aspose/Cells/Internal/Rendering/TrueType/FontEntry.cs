/*
 * Pairs a family name and a full name with the FontData that holds the face, plus a flag for faces
 * that come from a collection. Data and IsTtc are set through their setters after construction.
 * FontCacheImplementation keys entries by full name and matches them by family or full name.
 */
namespace Aspose.Cells.Internal.Rendering.TrueType
{
    class FontEntry
    {
        string mFamilyName;
        string mFullName;
        FontData mData;
        bool mIsTtcEntry;
        internal string FamilyName
        {
            get { return mFamilyName; }
            set { mFamilyName = value; }
        }

        internal string FullName
        {
            get { return mFullName; }
            set { mFullName = value; }
        }

        internal FontData Data
        {
            get { return mData; }
            set { mData = value; }
        }

        internal bool IsTtc
        {
            get { return mIsTtcEntry; }
            set { mIsTtcEntry = value; }
        }
        internal FontEntry(string familyName, string fullName)
        {
            mFamilyName = familyName;
            mFullName = fullName;
        }
    }
}
