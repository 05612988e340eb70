/*
 * A plain holder of public fields with no logic; callers set and read every value directly.
 */
namespace Aspose.Cells
{
    internal sealed class SavedState
    {
        public bool IsSelected;
        public int StartIndex;

        public int LastIndex;


        public IndexList Indexes;

        public int Depth;



        public int Offset;



        public Style Style;

        public SavedState()
        {
        }
    }
}
