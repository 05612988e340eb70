/*
 * One shape-id cluster, holding the owning drawing id and the count of ids used in it; Copy copies
 * both fields.
 */
using System.IO;
namespace Aspose.Cells.MsoDrawing
{
    /// <summary>
    /// File Id Clusters
    /// </summary>
    internal class FIDCL
    {
        internal int DGID;
        internal int SPIDUSED;

        internal FIDCL()
        {
        }

        internal void Copy(FIDCL source)
        {
            DGID = source.DGID;
            SPIDUSED = source.SPIDUSED;
        }
    }

}
