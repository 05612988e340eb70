/*
 * Builds record type 679 from a Protection: a 12-byte header followed by the protection's data
 * block. The header holds the block's bits in 4 bytes, then one 4-byte slot each for the
 * content-editing and object-editing flags.
 */
using System;
using System.Text;

namespace Aspose.Cells
{
    internal sealed class ProtectionRecord : RecordBase
    {
        internal ProtectionRecord(Protection protection)
        {
            this.RecordType = 679;
            DataBlock properties = protection.InnerObjectProtection;

            int length = 12;
            length += ShapeDataPacket.MeasureBlock(properties);
            this.Data = new byte[length];

            int index = 0;
            Array.Copy(BitConverter.GetBytes(properties.bits), 0, this.Data, index, 4); index += 4;

            // Only the first byte of each slot becomes 1 when editing is not allowed, and the rest
            // stay 0 from array creation; for example, disallowing both sets bytes 4 and 8.
            if (!protection.AllowEditingContent)
                this.Data[index] = 1;

            index += 4;

            if (!protection.AllowEditingObject)
                this.Data[index] = 1;

            index += 4;

            // The data block starts at offset 12, right after the header.
            index = ShapeDataPacket.WriteBlock(properties, this.Data, index);
        }
    }
}
