/*
 * Holds the drawing-group data shared by the sheets' drawings: the Dgg id bookkeeping, a lazily
 * created ImagePool, a list of raw byte blocks kept as-is and a container type. DgContainer
 * reaches it for image adds and start-id lookups, which are forwarded to Dgg and ImagePool.
 * HeaderLength sizes the group header from Dgg and the raw blocks.
 */
using Aspose.Cells.Drawing;
using System;
using System.Collections;
namespace Aspose.Cells.MsoDrawing
{
    using System.Collections;
    using Aspose.Cells.Drawing;
    using Aspose.Cells.Internal.Porting;

    internal class DggContainer
    {
        [CXXRawPointerMember]
        private WorksheetCollection sheets;
        internal ImagePool m_ImagePool;
        private Dgg m_dgg;
        private ArrayList m_unknown;
        private DggContainerType m_type;

        internal DggContainer(WorksheetCollection sheets, DggContainerType type)
        {
            this.sheets = sheets;
            m_dgg = new Dgg(this);
            m_type = type;
        }

        /// <summary>
        /// Copies the raw blocks and the image pool as new objects, with null staying null; the
        /// Dgg, type and sheets are not copied.
        /// </summary>
        internal void Copy(DggContainer source)
        {
            if (source.m_unknown != null)
            {
                m_unknown = new ArrayList();
                foreach (byte[] tmp in source.m_unknown)
                {
                    byte[] buff = new byte[tmp.Length];
                    Array.Copy(tmp, 0, buff, 0, tmp.Length);
                    m_unknown.Add(buff);
                }
            }
            else
            {
                m_unknown = null;
            }
            if (source.m_ImagePool != null)
            {
                m_ImagePool = new ImagePool();
                m_ImagePool.Copy(source.m_ImagePool);
            }
            else
            {
                m_ImagePool = null;
            }
        }

        internal DggContainerType Type
        {
            get { return m_type; }
        }

        internal Aspose.Cells.Drawing.ImagePool ImagePool
        {
            get
            {
                if (m_ImagePool == null)
                {
                    m_ImagePool = new Aspose.Cells.Drawing.ImagePool();
                }
                return m_ImagePool;
            }
        }

        internal Dgg Dgg
        {
            get { return m_dgg; }
        }

        internal DgContainer AddDgContainer(Aspose.Cells.Drawing.ShapeCollection shapes, DggContainer dggContainer)
        {
            // Passes along the given dggContainer, which the new DgContainer keeps instead of this
            // instance.
            return this.Dgg.AddDgContainer(shapes, dggContainer);
        }

        internal int GetStartShapeIdInDgContainer(int dgId)
        {
            return this.Dgg.GetStartShapeIdInDgContainer(dgId);
        }

        internal ArrayList UnknownList
        {
            get
            {
                if (m_unknown == null)
                {
                    m_unknown = new ArrayList();
                }
                return m_unknown;
            }
        }
        /// <summary>
        /// Returns the list without creating it, unlike UnknownList, so a caller can test for null
        /// without side effects.
        /// </summary>
        internal  ArrayList GetInternalUnknownList()
        {
            return m_unknown;
        }
        internal int HeaderLength
        {
            get
            {
                // 8 plus Dgg.Length, then 50 bytes when there are no raw blocks, or else the sum
                // of their sizes. With one cluster and no blocks: 8 + 24 + 50 = 82. An empty list
                // counts the same as a null one.
                int len = 8 + Dgg.Length;
                if (m_unknown == null || m_unknown.Count == 0)
                {
                    len += 50;
                }
                else
                {
                    foreach (byte[] data in m_unknown)
                    {
                        len += data.Length;
                    }
                }
                return len;
            }

        }

        internal int AddImage(byte[] data, string target)
        {
            return ImagePool.Add(data, target);
        }

        internal WorksheetCollection Sheets
        {
            get
            {
                return sheets;
            }
        }
    }
}
