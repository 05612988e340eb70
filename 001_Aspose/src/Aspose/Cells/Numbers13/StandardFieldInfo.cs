/*
 * Holds one scalar field of a protobuf message together with its schema definition, and serializes
 * it through ProBufOutputStream. GetSize and Write both work from defField: GetSize converts the
 * schema type name into a FieldType and asks the stream for the encoded size, while Write picks a
 * typed writer by the same type name. The boxed value must match the type that the chosen case
 * unboxes, and defField must be set before either method runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using Aspose.Cells.Protobufs;
namespace Aspose.Cells.Numbers13
{
    class StandardFieldInfo : AbstractFieldInfo
    {
        /// <summary>
        /// Schema entry that supplies the type name, field index, packed flag and message-or-enum
        /// flag for both sizing and writing; it is left null by the parameterless constructor.
        /// </summary>
        internal DefMessageField defField;
        internal StandardFieldInfo()
        {
            // Default tag is field 0 with varint wire type; Write and GetSize take the field index
            // from defField rather than from this tag.
            this.tag = new ProtobufTag(0, WireType.Varint);
        }

        internal StandardFieldInfo(DefMessageField field)
        {
            this.tag = new ProtobufTag(0, WireType.Varint);
            this.defField = field;
        }

        /// <summary>
        /// Used when the tag and value are already known, for example when a field has been decoded
        /// or built before serialization.
        /// </summary>
        internal StandardFieldInfo(DefMessageField field, ProtobufTag tag, Object value)
        {
            this.defField = field;
            this.tag = tag;
            this.value = value;
        }


        internal override Int32 GetSize()
        {
            // The schema stores the type as a name, so it is mapped to the stream's FieldType enum
            // before the size is computed, and the packed and message-or-enum flags are passed on
            // so the size matches what Write emits.
            FieldType tmpType = ConvertFieldTypeUtil.Convert(defField.Type);
            return ProBufOutputStream.ComputeFieldSize(tmpType, defField.FieldIndex, value, defField.isPacked, defField.IsMessageOrEnum);
        }

        internal override void Write(ProBufOutputStream probufStream)
        {
            // Each case unboxes value to one exact type, so a field declared int32 needs a boxed
            // Int32; a boxed Int64 in that case throws InvalidCastException.
            switch (defField.Type)
            {
                case "uint32":
                    if (defField.isPacked)
                    {
                        if (defField.isPacked)
                        {
                            List<UInt32> uintvalues = new List<UInt32>();
                            // For packed uint32 the value must be an ArrayList whose elements are
                            // all UInt32; they are copied into a typed List so that
                            // WritePackedArray can emit them under a single tag.
                            ArrayList values1 = (ArrayList)value;
                            foreach (UInt32 t in values1)
                            {
                                uintvalues.Add(t);
                            }

                            probufStream.WritePackedArray(FieldType.UInt32, defField.FieldIndex, null, uintvalues);
                        }
                    }
                    else
                    {
                        probufStream.WriteUInt32(defField.FieldIndex, null, (UInt32)value);
                    }
                    break;
                case "uint64":
                    probufStream.WriteInt64(defField.FieldIndex, null, (Int64)value);
                    break;
                case "int32":
                    probufStream.WriteInt32(defField.FieldIndex, null, (Int32)value);
                    break;
                case "fixed32":
                    probufStream.WriteFixed32(defField.FieldIndex, null, (UInt32)value);
                    break;
                case "sint32":
                    probufStream.WriteSInt32(defField.FieldIndex, null, (Int32)value);
                    break;
                case "sint64":
                    probufStream.WriteSInt64(defField.FieldIndex, null, (Int64)value);
                    break;
                case "string":
                    probufStream.WriteString(defField.FieldIndex, null, (String)value);
                    break;
                case "bool":
                    probufStream.WriteBool(defField.FieldIndex, null, (Boolean)value);
                    break;
                case "double":
                    probufStream.WriteDouble(defField.FieldIndex, null, (Double)value);
                    break;
                case "float":
                    probufStream.WriteFloat(defField.FieldIndex, null, (Single)value);
                    break;
                case "bytes":
                    // The raw array is wrapped in a ByteString because WriteBytes takes that type.
                    byte[] tmpBytes = (byte[])value;
                    probufStream.WriteBytes(defField.FieldIndex, null, ByteString.CreateBytes(tmpBytes));
                    break;
                default:
                    // Any type name not listed above is accepted only when the schema flags it as
                    // message or enum, and it is then written as an Int32 enum value; every other
                    // name raises a CellsException.
                    if (defField.IsMessageOrEnum)
                    {
                        probufStream.WriteEnum(defField.FieldIndex, null, (Int32)value, null);
                    }
                    else
                    {
                        throw new CellsException(ExceptionType.DataType, "Unsupported Field Type!");
                    }
                    break;
            }
        }

    }
}
