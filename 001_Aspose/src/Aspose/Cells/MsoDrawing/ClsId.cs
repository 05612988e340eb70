/*
 * Holds the raw bytes of a class id; Length is their count, or 0 when no data is set.
 */
namespace Aspose.Cells.MsoDrawing
{
    internal class ClsId
    {
        private byte[] m_Data;

        internal byte[] Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        internal int Length
        {
            get
            {
                if (Data != null)
                {
                    return Data.Length;
                }
                return 0;
            }
        }
    }
}
