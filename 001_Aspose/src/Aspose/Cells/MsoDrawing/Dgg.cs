/*
 * Tracks shape ids for a whole drawing group: an FDGG counter record, an ordered list of FIDCL
 * clusters and the highest drawing id handed out. Each cluster covers a block of 1024 shape ids,
 * and a drawing's first cluster index j fixes its start id at j * 1024 + 1024. AddDgContainer
 * assigns the next drawing id and its first cluster. AddShape and InitAdditionalShapeFidcl append
 * a further cluster when a drawing's count crosses a 1024 boundary, then raise FDGG.MaxShapeID
 * past the last block. RemoveShape, Clear and RemoveDg lower the counts or drop clusters.
 */
using System;
using System.Collections;
namespace Aspose.Cells.MsoDrawing
{
    using System;
    using System.Collections;
    using Aspose.Cells.Drawing;
    using Aspose.Cells.Internal.Porting;

    internal class Dgg
    {
        private FDGG m_fdgg;
        [CXXRawPointerMember]
        private DggContainer parent;
        private ArrayList m_FIDCLs;
        private ushort m_maxDgId;

        internal Dgg(DggContainer dggContainer)
        {
            parent = dggContainer;
            m_FIDCLs = new ArrayList();
            m_fdgg = new FDGG();
        }

        /// <summary>
        /// Deep copies the counters and every cluster; the parent link stays the one given to this
        /// instance's constructor.
        /// </summary>
        internal void Copy(Dgg source)
        {
            m_fdgg.Copy(source.m_fdgg);
            m_maxDgId = source.m_maxDgId;
            m_FIDCLs.Clear();
            for (int i = 0; i < source.m_FIDCLs.Count; i++)
            {
                FIDCL sfidcl = (FIDCL)source.m_FIDCLs[i];
                FIDCL tFidcl = new FIDCL();
                tFidcl.Copy(sfidcl);
                m_FIDCLs.Add(tFidcl);
            }
        }

        /// <summary>
        /// 16 bytes plus 8 per cluster; three clusters give 40.
        /// </summary>
        internal int Length
        {
            get
            {
                int len = 16;
                len += m_FIDCLs.Count * 8;
                return len;
            }
        }

        internal FDGG FDGG
        {
            get { return m_fdgg; }
            set { m_fdgg = value; }
        }

        internal ArrayList FIDCLs
        {
            get { return m_FIDCLs; }
        }

        internal ushort MaxDgId
        {
            get { return m_maxDgId; }
            set { m_maxDgId = value; }
        }

        /// <summary>
        /// Scans backwards so RemoveAt never skips an entry, removing every cluster of dgId while
        /// taking the largest id among the rest. m_maxDgId is lowered only when the removed id was
        /// the maximum. For ids {1, 2, 3}, removing 3 leaves 2, and removing the last drawing
        /// leaves 0.
        /// </summary>
        internal void RemoveDg(int dgId)
        {
            int maxDgId = 0;
            for (int j = m_FIDCLs.Count - 1; j >= 0; j--)
            {
                FIDCL fidcl = (FIDCL)m_FIDCLs[j];
                if (dgId == fidcl.DGID)
                {
                    m_FIDCLs.RemoveAt(j);
                }
                else if (fidcl.DGID > maxDgId)
                {
                    maxDgId = fidcl.DGID;
                }

            }
            if (m_maxDgId == dgId)
            {
                m_maxDgId = (ushort)maxDgId;
            }
        }

        internal int GetStartShapeIdInDgContainer(int dgId)
        {
            for (int j = 0; j < m_FIDCLs.Count; j++)
            {
                FIDCL fidcl = (FIDCL)m_FIDCLs[j];
                if (dgId == fidcl.DGID)
                {
                    // The first matching cluster j gives j * 1024 + 1024; -1 means the drawing has
                    // no cluster.
                    return j * 1024 + 1024;
                }
            }
            return -1;
        }

        internal void AddEmptyFIDCL(int dgid, int count)
        {
            // A negative count changes nothing. A count of 0 adds no cluster but still recomputes
            // MaxShapeID.
            if (count < 0) return;
            for (int i = 0; i < count; i++)
            {
                FIDCL fc = new FIDCL();
                fc.DGID = dgid;
                fc.SPIDUSED = 0;
                FIDCLs.Add(fc);
            }
            this.FDGG.MaxShapeID = GetMaxShapeId();
        }

        /// <summary>
        /// Returns clusters * 1024 + 1 unless the current MaxShapeID already lies in a block past
        /// the last cluster, in which case it rounds up past that block. With 2 clusters and
        /// MaxShapeID 5000: 2049 &lt; 5000, ceil(4999 / 1024) = 5 &gt; 2, so the result is (4 + 1)
        /// * 1024 + 1 = 5121.
        /// </summary>
        private int GetMaxShapeId()
        {
            int res = m_FIDCLs.Count * 1024 + 1;
            if (res < this.FDGG.MaxShapeID)
            {
                int tt = (int)Math.Ceiling(((this.FDGG.MaxShapeID - 1) / 1024.0));
                if (tt > m_FIDCLs.Count) res = (this.FDGG.MaxShapeID / 1024 + 1) * 1024 + 1;
            }
            return res;
        }

        internal DgContainer AddDgContainer(Aspose.Cells.Drawing.ShapeCollection shapes, DggContainer dggContainer)
        {
            // The new id is one above the stored maximum. The ushort wraps back to 0 after 65535.
            m_maxDgId++;
            FIDCL fidcl = new FIDCL();
            fidcl.DGID = m_maxDgId;
            fidcl.SPIDUSED = 1;
            FIDCLs.Add(fidcl);
            this.FDGG.MaxShapeID = GetMaxShapeId();
            // Both counters are set to 1 here, not incremented.
            this.FDGG.TotalDrawingSaved = 1;
            this.FDGG.ShapesSaved = 1;
            // For a first drawing the single cluster makes MaxShapeID 1025, so the container
            // starts with last shape id 1024.
            DgContainer dg = new DgContainer(shapes, dggContainer, m_maxDgId, this.FDGG.MaxShapeID - 1);
            return dg;
        }

        /// <summary>
        /// The backward scan adjusts only the last cluster of dgid; earlier clusters for the same
        /// drawing keep their counts.
        /// </summary>
        internal void RemoveShape(int dgid, int numOfShapes)
        {
            this.FDGG.ShapesSaved -= numOfShapes;
            for (int j = m_FIDCLs.Count - 1; j >= 0; j--)
            {
                FIDCL fidcl = (FIDCL)m_FIDCLs[j];
                if (fidcl.DGID == dgid)
                {
                    fidcl.SPIDUSED -= numOfShapes;
                    return;
                }
            }
        }

        /// <summary>
        /// Resets only the drawing's last cluster to one used id, while ShapesSaved drops by the
        /// full numOfShapes.
        /// </summary>
        internal void Clear(int dgid, int numOfShapes)
        {
            for (int j = m_FIDCLs.Count - 1; j >= 0; j--)
            {
                FIDCL fidcl = (FIDCL)m_FIDCLs[j];
                if (fidcl.DGID == dgid)
                {
                    fidcl.SPIDUSED = 1;
                    break;
                }
            }
            this.FDGG.ShapesSaved -= numOfShapes;
        }

        internal int InitAdditionalShapeFidcl(int dgid, int numOfShapes)
        {
            for (int j = m_FIDCLs.Count - 1; j >= 0; j--)
            {
                FIDCL fidcl = (FIDCL)m_FIDCLs[j];
                if (fidcl.DGID == dgid)
                {
                    // A new cluster is appended only when the used count plus numOfShapes falls in
                    // 1024..2047; the old cluster's count is not raised. MaxShapeID is then set to
                    // the GetMaxShapeId-style value minus one, which is also returned. From
                    // SPIDUSED 1000 and 30 shapes with 2 clusters afterwards, it returns 2048;
                    // otherwise it returns -1.
                    if ((fidcl.SPIDUSED + numOfShapes) / 1024 == 1)
                    {
                        fidcl = new FIDCL();
                        fidcl.DGID = dgid;
                        fidcl.SPIDUSED = 1;
                        m_FIDCLs.Add(fidcl);
                        int dgshapeId = m_FIDCLs.Count * 1024 + 1;
                        if (dgshapeId < this.FDGG.MaxShapeID)
                        {
                            int tt = (int)Math.Ceiling(((this.FDGG.MaxShapeID - 1) / 1024.0));
                            if (tt > m_FIDCLs.Count)
                            {
                                dgshapeId = (this.FDGG.MaxShapeID / 1024 + 1) * 1024 + 1;
                            }
                        }
                        dgshapeId--;
                        this.FDGG.MaxShapeID = dgshapeId;
                        return this.FDGG.MaxShapeID;
                    }
                    break;
                }
            }
            return -1;
        }

        internal int AddShape(int dgid, int numOfShapes)
        {
            this.FDGG.ShapesSaved += numOfShapes;
            for (int j = m_FIDCLs.Count - 1; j >= 0; j--)
            {
                FIDCL fidcl = (FIDCL)m_FIDCLs[j];
                if (fidcl.DGID == dgid)
                {

                    // When the drawing owns the last cluster and MaxShapeID has not yet passed the
                    // next block, it is pushed to the start of the block after it. With 1 cluster
                    // and MaxShapeID 1025 it becomes 2049.
                    if ((j == m_FIDCLs.Count - 1) &&
                        this.FDGG.MaxShapeID / 1024 <= m_FIDCLs.Count)
                    {
                        this.FDGG.MaxShapeID = (m_FIDCLs.Count + 1) * 1024 + 1;
                    }
                    fidcl.SPIDUSED += numOfShapes;

                    // A single add that lands on 1 past a multiple of 1024, for example 1024 + 1 =
                    // 1025, is undone on the old cluster, leaving it at 1024, and opens a new
                    // cluster with one used id. The new MaxShapeID is returned; every other path
                    // returns -1, including when no cluster matches.
                    if (numOfShapes == 1 &&
                        (fidcl.SPIDUSED != 1 && fidcl.SPIDUSED % 1024 == 1))
                    {
                        fidcl.SPIDUSED--;
                        fidcl = new FIDCL();
                        fidcl.DGID = dgid;
                        fidcl.SPIDUSED = 1;
                        m_FIDCLs.Add(fidcl);
                        int dgshapeId = m_FIDCLs.Count * 1024 + 1;
                        if (dgshapeId < this.FDGG.MaxShapeID)
                        {
                            int tt = (int)Math.Ceiling(((this.FDGG.MaxShapeID - 1) / 1024.0));
                            if (tt > m_FIDCLs.Count)
                            {
                                dgshapeId = (this.FDGG.MaxShapeID / 1024 + 1) * 1024 + 1;
                            }
                        }
                        this.FDGG.MaxShapeID = dgshapeId;
                        return this.FDGG.MaxShapeID;
                    }
                    break;
                }
            }
            return -1;
        }
    }

}
