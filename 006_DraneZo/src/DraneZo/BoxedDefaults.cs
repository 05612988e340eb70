/*
 * Supplies shared boxed default values, so callers can get a type's zero or false as an object
 * without boxing it again each time, and builds zero-padded indexed names. DefaultValueOf maps a
 * type's TypeCode onto one of the cached boxes and, for enum types, rewraps the integer zero as a
 * value of that enum.
 */
using System;
using DraneZo.Text;

namespace DraneZo
{
    internal static class BoxedDefaults
    {
        public static readonly object BoxedFalse = (object)(bool)false;
        public static readonly object BoxedTrue = (object)(bool)true;
        public static readonly object BoxedInt32Zero = (object)0;
        public static readonly object BoxedSByteZero = (object)(SByte)0;
        public static readonly object BoxedCharZero = (object)'\0';
        public static readonly object BoxedInt16Zero = (object)(Int16)0;
        public static readonly object BoxedInt64Zero = (object)(Int64)0;
        public static readonly object BoxedByteZero = (object)(Byte)0;
        public static readonly object BoxedUInt16Zero = (object)(UInt16)0;
        public static readonly object BoxedUInt32Zero = (object)0U;
        public static readonly object BoxedUInt64Zero = (object)(UInt64)0;
        public static readonly object BoxedSingleZero = (object)(Single)0;
        public static readonly object BoxedDoubleZero = (object)(Double)0;
        public static readonly object BoxedDecimalZero = (object)(Decimal)0;
        public static readonly object BoxedDateTimeDefault = (object)(DateTime)default(DateTime);

        /// <summary>
        /// Types whose TypeCode has no case here, such as String, Object or a null type
        /// (TypeCode.Empty), yield null. An enum reports the TypeCode of its underlying integer, so
        /// an Int32-based enum first picks BoxedInt32Zero, and then Enum.ToObject turns it into the
        /// enum's zero value.
        /// </summary>
        internal static object DefaultValueOf(Type rt)
        {
            TypeCode tc = Type.GetTypeCode(rt);
            object v;
            switch (tc)
            {
                default:
                    return null;

                case TypeCode.Boolean:
                    v = BoxedFalse;
                    break;

                case TypeCode.SByte:
                    v = BoxedSByteZero;
                    break;

                case TypeCode.Byte:
                    v = BoxedByteZero;
                    break;

                case TypeCode.Char:
                    v = BoxedCharZero;
                    break;

                case TypeCode.Int16:
                    v = BoxedInt16Zero;
                    break;

                case TypeCode.Int32:
                    v = BoxedInt32Zero;
                    break;

                case TypeCode.Int64:
                    v = BoxedInt64Zero;
                    break;

                case TypeCode.UInt16:
                    v = BoxedUInt16Zero;
                    break;

                case TypeCode.UInt32:
                    v = BoxedUInt32Zero;
                    break;

                case TypeCode.UInt64:
                    v = BoxedUInt64Zero;
                    break;

                // These four return at once and skip the enum step, since C# enums only have
                // integral underlying types.
                case TypeCode.Single:
                    return BoxedSingleZero;

                case TypeCode.Double:
                    return BoxedDoubleZero;

                case TypeCode.DateTime:
                    return BoxedDateTimeDefault;

                case TypeCode.Decimal:
                    return BoxedDecimalZero;
            }

            if (rt.IsEnum)
                v = Enum.ToObject(rt, v);

            return v;
        }

        /// <summary>
        /// Pads the decimal form of n with leading zeros to at least four digits after a looked-up
        /// prefix: 7 gives the prefix plus 0007, while 12345 stays 12345 because PadLeft never
        /// shortens.
        /// </summary>
        public static string FormatIndexedName(int n)
        {
            return StringTable5.Lookup(-845074057) + n.ToString().PadLeft(4, '0');
        }
    }
}
