using System;
using System.IO;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
namespace Aspose.Cells
{
    /// <summary>
    /// Wraps an encoded data item.
    /// </summary>
    internal sealed class DataItemHandle
    {
        /// <summary>
        /// Represents the wrapped item.
        /// </summary>
        private readonly EncodableWrapper2 inner;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tc">The item to wrap.</param>
        public DataItemHandle(EncodableWrapper2 tc)
        {
            inner = tc;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="buffer"></param>
        public DataItemHandle(byte[] buffer) : this(Load(buffer))
        {
        }

        public DataItemHandle(System.IO.Stream stream) : this(Load(stream))
        {
        }

        private static EncodableWrapper2 Load(byte[] buffer)
        {
            try
            {
                return EncodableWrapper2.FromObject(buffer);
            }
            catch (Exception ex)
            {
                throw new System.IO.IOException(StringTable.xjd(-301833744) + ex.Message, ex);
            }
        }

        private static EncodableWrapper2 Load(System.IO.Stream stream)
        {
            try
            {
                return EncodableWrapper2.FromObject(BinaryObject.ReadFrom(stream));
            }
            catch (Exception ex)
            {
                throw new System.IO.IOException(StringTable.xjd(-301833744) + ex.Message, ex);
            }
        }

        public int GetLength()
        {
            return inner.GetPrimary().bgzh();
        }

        /// <summary>
        /// Returns the value.
        /// </summary>
        /// <returns>The value.</returns>
        public object GetValue()
        {
            SecondaryEncodable cellContent = inner.GetSecondary();
            if (cellContent == null)
            {
                return null;
            }
            else if (ija.bniv.IsSameAs(cellContent.xrj()))
            {
                try
                {
                    return new fqj(gva.betb(cellContent.xrk().annh()));
                }
                catch (Exception ex)
                {
                    throw new ReaderException(StringTable.xjd(-301833763)
                        + ex, ex);
                }
            }
            else
            {
                return cellContent.xrk();
            }
        }

        /// <summary>
        /// Returns the buffer.
        /// </summary>
        /// <returns>The buffer.</returns>
        public byte[] ToBytes()
        {
            return inner.ToBytes();
        }

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <param name="obj">The Object to compare with the current Object.</param>
        /// <returns>Returns true if the specified Object is equal to the current Object. Otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Same instance.
            if (object.ReferenceEquals(obj, this))
            {
                return true;
            }

            // If parameter cannot be cast to this type return false.
            DataItemHandle tc = obj as DataItemHandle;
            if (tc == null)
            {
                return false;
            }

            // Return true if the fields match:
            return inner.Equals(tc.inner);
        }

        /// <summary>
        /// Serves as a hash function for the object type.
        /// </summary>
        /// <returns>A hash code for the current Object.</returns>
        public override int GetHashCode()
        {
            return inner.GetHashCode();
        }

        /// <summary>
        /// Returns the wrapped item.
        /// </summary>
        public EncodableWrapper2 Inner()
        {
            return inner;
        }
    }
}
