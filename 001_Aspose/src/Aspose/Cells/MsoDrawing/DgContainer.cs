/*
 * Holds the per-drawing state for one ShapeCollection: a Dg record, a lazily created ColorScheme,
 * and links to the shared DggContainer and the owning collection. Adding a shape first updates the
 * Dg against the DggContainer, then copies Dg.LastShapedId into the shape's Sp id. Start ids come
 * from where this drawing's first cluster sits in the Dgg cluster list, at 1024 ids per cluster.
 * SpgrContainerLength and HeaderLength size the serialized drawing, and SetHeader writes the fixed
 * leading records into a buffer using those lengths.
 */
using System;
using System.Collections;
using Aspose.Cells.Drawing;
namespace Aspose.Cells.MsoDrawing
{
    using System.Collections;
    using Aspose.Cells.Drawing;

    internal class DgContainer
    {
        private Dg m_dg;
        private ColorScheme m_colorScheme;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private DggContainer m_dggContainer;

        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Aspose.Cells.Drawing.ShapeCollection m_parent;

        internal DgContainer(Aspose.Cells.Drawing.ShapeCollection parent, DggContainer dggContainer, int dgId)
        {
            m_dggContainer = dggContainer;
            m_parent = parent;
            m_dg = new Dg(dgId);
        }

        internal DgContainer(Aspose.Cells.Drawing.ShapeCollection parent, DggContainer dggContainer, int dgId, int lastShapeId)
        {
            m_dggContainer = dggContainer;
            m_parent = parent;
            m_dg = new Dg(dgId, lastShapeId);
        }

        internal DggContainer DggContainer
        {
            get { return m_dggContainer; }
        }

        internal WorksheetCollection Sheets
        {
            get
            {
                return m_parent.Sheets;
            }
        }

        /// <summary>
        /// Index of the first cluster in the Dgg list whose DGID equals this drawing's id, or -1
        /// when none matches.
        /// </summary>
        internal int FirstFIDCL
        {
            get
            {
                System.Collections.ArrayList fidcls = m_dggContainer.Dgg.FIDCLs;
                for (int j = 0; j < fidcls.Count; j++)
                {
                    FIDCL fidcl = (FIDCL)fidcls[j];
                    if (fidcl.DGID == this.Dg.DgId)
                    {
                        return j;
                    }
                }
                return -1;
            }
        }

        internal void ClearShape(int count)
        {
            this.Dg.Clear(this, this.DggContainer, count);
        }

        /// <summary>
        /// The Dg update must run before LastShapedId is read, because the shape's id is taken from
        /// it. With image data the result is the ImagePool.Add value plus one; with null data it
        /// returns 0 and nothing is pooled.
        /// </summary>
        internal int AddShape(Shape shape, byte[] data)
        {
            this.Dg.AddShape(this.DggContainer, 1);
            shape.SpContainer.Sp.SpId = this.Dg.LastShapedId;
            if (data != null)
            {
                return m_dggContainer.AddImage(data, null) + 1;
            }
            return 0;
        }

        internal void AddShape(Shape shape)
        {
            this.Dg.AddShape(this.DggContainer, 1);
            shape.SpContainer.Sp.SpId = this.Dg.LastShapedId;
        }

        internal Dg Dg
        {
            get { return m_dg; }
        }

        internal ColorScheme ColorScheme
        {
            get
            {
                // Created on first read, so merely reading this property makes HeaderLength
                // include the scheme's length from then on.
                if (m_colorScheme == null)
                {
                    m_colorScheme = new  ColorScheme();
                }
                return m_colorScheme;
            }
        }

        internal uint SpgrContainerLength
        {
            get
            {
                // The base 48 equals the bytes SetHeader writes after the group header: an 8-byte
                // header whose length field is 40, followed by 40 bytes of child records.
                long len = 48;
                foreach (Shape gobj in m_parent)
                {
                    // Additional shapes add 90 bytes per item rather than their own Length. An
                    // AutoFilter combo box counts each drop-down, so 3 drop-downs add 270. A
                    // pivot-table combo box counts each page field, and any other additional shape
                    // adds 90.
                    if (gobj.IsAdditional)
                    {
                        object obj;
                        switch (gobj.MsoDrawingType)
                        {
                            case MsoDrawingType.ComboBox:
                                obj = ((ComboBox)gobj).Embedded;
                                if (obj is AutoFilter)
                                {
                                    len += (((AutoFilter)obj).DropDownCount * 90);
                                }
                                else if (obj is Aspose.Cells.Pivot.PivotTable)
                                {
                                    Aspose.Cells.Pivot.PivotTable pt =
                                        (Aspose.Cells.Pivot.PivotTable)obj;
                                    len += (pt.PageFields.Count * 90);
                                }
                                else
                                {
                                    len += 90;
                                }
                                break;
                            default:
                                len += 90;
                                break;
                        }
                    }
                    else
                        len += gobj.Length;
                }
                return (uint)len;
            }
        }

        internal int HeaderLength
        {
            get
            {
                // Dg.Length plus a fixed 16 bytes, plus the color scheme length only when the
                // scheme has already been created.
                int len = this.Dg.Length + 8 + 8;
                if (m_colorScheme != null)
                {
                    len += m_colorScheme.Length;
                }
                return len;
            }
        }

        internal int StartShapeId
        {
            get
            {
                ArrayList fidcls = m_dggContainer.Dgg.FIDCLs;
                for (int j = 0; j < fidcls.Count; j++)
                {
                    FIDCL fidcl = (FIDCL)fidcls[j];
                    if (fidcl.DGID == this.Dg.DgId)
                    {
                        // Cluster index j gives (j + 1) * 1024, so j = 2 gives 3072. When no
                        // cluster matches, the result falls back to 1024 rather than -1.
                        return (j + 1) * 1024;
                    }
                }
                return 1024;
            }
        }

        internal int LastStartShapeId
        {
            get
            {
                // Same formula as StartShapeId through Dgg.GetStartShapeIdInDgContainer, except
                // that it returns -1 when no cluster matches.
                return m_dggContainer.GetStartShapeIdInDgContainer(this.Dg.DgId);
            }
        }

        /// <summary>
        /// Writes a chain of 8-byte headers, each with a two-byte type word at bytes 2-3 and a
        /// length at bytes 4-7, and returns the offset just past them. Starting at O the result is
        /// O + 80. Only nonzero bytes are stored, so the bytes it skips must already be zero in
        /// data.
        /// </summary>
        internal int SetHeader(byte[] data, int offset, int dgContainerLength, int spgrContainerLength)
        {
            data[offset] = 0x0F;
            data[offset + 0x02] = 0x02;
            data[offset + 0x03] = 0xF0;
            Array.Copy(BitConverter.GetBytes(dgContainerLength), 0, data, offset + 0x04, 0x04);

            offset += 0x08;
            ushort id = 0;
            // Shifted left by 4 into a 16-bit word, so only the low 12 bits of DgId survive.
            id |= (ushort)(this.Dg.DgId << 0x04);
            Array.Copy(BitConverter.GetBytes(id), 0, data, offset, 2);
            data[offset + 0x02] = 0x08;
            data[offset + 0x03] = 0xF0;
            data[offset + 0x04] = 0x08;
            offset += 0x08;
            Array.Copy(BitConverter.GetBytes(Dg.NumOfShapes), 0, data, offset, 0x04);
            Array.Copy(BitConverter.GetBytes(Dg.LastShapedId), 0, data, offset + 0x04, 4);
            offset += 0x08;
            data[offset] = 0x0F;
            data[offset + 0x02] = 0x03;
            data[offset + 0x03] = 0xF0;
            Array.Copy(BitConverter.GetBytes(spgrContainerLength), 0, data, offset + 0x04, 0x04);
            offset += 0x08;
            data[offset] = 0x0F;
            data[offset + 0x02] = 0x04;
            data[offset + 0x03] = 0xF0;
            // 0x28 = 40 covers the two records that follow: 8 + 16 bytes and 8 + 8 bytes.
            data[offset + 0x04] = 0x28;
            offset += 0x08;
            data[offset] = 0x01;
            data[offset + 0x02] = 0x09;
            data[offset + 0x03] = 0xF0;
            data[offset + 0x04] = 0x10;
            // Skips this 8-byte header plus its 16-byte body, which is left as zeros.
            offset += 0x18;
            data[offset] = 0x02;
            data[offset + 0x02] = 0x0A;
            data[offset + 0x03] = 0xF0;
            data[offset + 0x04] = 0x08;
            offset += 0x08;
            // Writes the cluster-based start id, then the value 5 in the next four-byte field.
            Array.Copy(BitConverter.GetBytes(this.StartShapeId), 0, data, offset, 4); //StartShapeId
            data[offset + 0x04] = 0x05;
            offset += 0x08;
            return offset;
        }
    }
}
