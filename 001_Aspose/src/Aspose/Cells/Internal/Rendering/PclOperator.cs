/*
 * One PCL operator. Its attributes are written first, in the order they were added, followed by
 * the operator type, so the attributes act as the operator's arguments.
 */
using System.Collections.Generic;

namespace Aspose.Cells.Internal.Rendering
{
    internal class PclOperator
    {
        readonly PclOperatorType mType;
        readonly List<PclAttribute> mAttrs;

        /// <summary>
        /// Leaves the attribute list null, which Write skips but AddAttribute cannot use; adding
        /// attributes needs the list constructor.
        /// </summary>
        internal PclOperator(PclOperatorType type)
        {
            mType = type;
            mAttrs = null;
        }

        internal PclOperator(PclOperatorType type, List<PclAttribute> attrs)
        {
            mType = type;
            // The list is stored, not copied, so later changes to it show up in Write.
            mAttrs = attrs;
        }

        internal List<PclAttribute> Attributes
        {
            get
            {
                return mAttrs;
            }
        }

        internal void AddAttribute(PclAttribute attr)
        {
            mAttrs.Add(attr);
        }

        internal void Write(PclWriter writer)
        {
            // attribute must be written to writer at first.
            if (mAttrs != null)
            {
                foreach (PclAttribute attr in mAttrs)
                {
                    attr.Write(writer);
                }
            }

            writer.WriteOperatorType(mType);
        }
    }
}
