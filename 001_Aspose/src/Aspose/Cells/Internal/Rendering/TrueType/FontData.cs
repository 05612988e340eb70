/*
 * Abstract source of one font file's bytes: subclasses supply a stream, a size, an existence check
 * and a description, and IsTtc records whether parsing found a font collection.
 */
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Internal.Rendering.TrueType
{
    abstract class FontData
    {
        bool mIsTtc = false;

        public bool IsTtc
        {
            get { return mIsTtc; }
            set { mIsTtc = value; }
        }

        [JavaThrows(true)]
        public abstract System.IO.Stream OpenStream();
        public abstract int GetSize();
        public abstract bool DoesDataExist();
        public abstract override string ToString();
    }
}
