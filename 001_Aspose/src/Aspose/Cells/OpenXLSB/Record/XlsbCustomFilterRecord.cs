/*
 * Builds the payload of two filter records from a criterion value and a comparison operator.
 * SetCustomFilter and SetFilter each allocate a fresh data array sized for the criterion's runtime
 * type. For most value kinds they write a tag byte at offset 0, the operator code at offset 1, and
 * the value either from offset 2 or as a wide string further on. Either method replaces any
 * earlier payload, so only the result of the last call is kept.
 */
using Aspose.Cells.Internal;
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbCustomFilterRecord : XlsbRecord
    {
        internal XlsbCustomFilterRecord()
        {
            this.identifier = 0xae;
        }

        /// <summary>
        /// Starts from a 10-byte payload. Byte 0 tags the value kind, byte 1 takes the operator
        /// code from XlsbUtil, and bytes 2 to 9 hold a boolean or a double. A null criterion leaves
        /// all 10 bytes zero and writes no operator.
        /// </summary>
        internal void SetCustomFilter(CustomFilter customFilter)
        {
            int Length = 10;
            int num2 = 0;
            byte num3 = XlsbUtil.SetFilterOperatorType(customFilter.InnerFilterOperatorType);
            object objA = customFilter.InnerCriteria;
            if (objA != null)
            {
                // The switch goes by the runtime type code, so a boxed Int32 and a Double share
                // one branch. Any other type, such as Int64 or DateTime, falls to default and
                // keeps a zeroed value.
                switch (System.Type.GetTypeCode(objA.GetType()))
                {
                    case TypeCode.String:
                        string str = (string) objA;
                        // Strings grow the payload by four bytes plus two per character and are
                        // written from offset 10; for "abc" that is 10 + 6 + 4 = 20 bytes.
                        Length = Length + ((str.Length * 2) + 4);
                        this.data = new byte[Length];
                        this.data[0] = 6;
                        num2 = 10;
                        num2 = XlsbHelper.WriteXLWideString(this.data, num2, str);
                        break;

                    case TypeCode.Boolean:
                        this.data = new byte[Length];
                        this.data[0] = 8;
                        // Only true sets byte 2; false stays zero from the allocation.
                        if (((bool) objA) == true)
                        {
                            this.data[2] = 1;
                        }
                        break;

                    case TypeCode.Int32:
                    case TypeCode.Double:
                        this.data = new byte[Length];
                        this.data[0] = 4;
                        Array.Copy(BitConverter.GetBytes(Convert.ToDouble(objA)), 0, this.data, 2, 8);
                        break;

                    default:
                        this.data = new byte[Length];
                        break;
                }
                // The operator byte is written after the switch, so every non-null criterion
                // carries it, the default branch included.
                this.data[1] = num3;
            }
            else
            {
                this.data = new byte[Length];
            }
        }


        /// <summary>
        /// Works on a 12-byte base. A null criterion encodes only Equal and NotEqual, each with
        /// fixed tag and operator bytes. Every other operator leaves all 12 bytes zero, and the
        /// null path never reaches the operator switch below.
        /// </summary>
        internal void SetFilter(AutoFilter filter, FilterOperatorType operatorType, bool isSimple, object criteria)
        {
            int Length = 12;
            if (criteria == null)
            {
                this.data = new byte[Length];
                if (operatorType == FilterOperatorType.Equal)
                {
                    this.data[0] = 12;
                    this.data[1] = 2;
                }
                else if (operatorType == FilterOperatorType.NotEqual)
                {
                    this.data[0] = 14;
                    this.data[1] = 5;
                }
            }
            else
            {
                // Int32 is cast to double, so both numeric kinds share tag 4 and an 8-byte value
                // at offset 2.
                switch (System.Type.GetTypeCode(criteria.GetType()))
                {
                    case TypeCode.Int32:
                        this.data = new byte[Length];
                        this.data[0] = 4;
                        Array.Copy(BitConverter.GetBytes((double) ((int) criteria)), 0, this.data, 2, 8);
                        break;

                    case TypeCode.Double:
                        this.data = new byte[Length];
                        this.data[0] = 4;
                        Array.Copy(BitConverter.GetBytes((double) criteria), 0, this.data, 2, 8);
                        break;

                    case TypeCode.Boolean:
                        this.data = new byte[Length];
                        // Booleans leave byte 0 zero and put the value in byte 2 only when true.
                        if (((bool) criteria) == true)
                        {
                            this.data[2] = 1;
                        }
                        break;

                    case TypeCode.String:
                    {
                        string str = (string) criteria;
                        // Strings that are empty or do not start with '#' are plain text: tag 6,
                        // byte 2 set when isSimple, and the wide string from offset 4. For "abc"
                        // the size is 12 + 4 + 6 = 22 bytes.
                        if (str.Length == 0 || str[0] != '#')
                        {
                            Length += 4 + (str.Length * 2);
                            this.data = new byte[Length];
                            this.data[0] = 6;
                            if (isSimple == true)
                            {
                                this.data[2] = 1;
                            }
                            int startIndex = 4;
                            startIndex = XlsbHelper.WriteXLWideString(this.data, startIndex, str);
                        }
                        else
                        {
                            // A leading '#' is matched against the seven error literals. Each
                            // literal gets a 12-byte payload with its own code in byte 2 and byte
                            // 0 left zero. Any other '#' text, such as "#tag", is written as plain
                            // text exactly like the branch above.
                            switch (str)
                            {
                                case "#DIV/0!":
                                    this.data = new byte[Length];
                                    this.data[2] = 7;
                                    break;

                                case "#N/A":
                                    this.data = new byte[Length];
                                    this.data[2] = 0x2a;
                                    break;

                                case "#NAME?":
                                    this.data = new byte[Length];
                                    this.data[2] = 0x1d;
                                    break;

                                case "#NULL!":
                                    this.data = new byte[Length];
                                    this.data[2] = 0;
                                    break;

                                case "#NUM!":
                                    this.data = new byte[Length];
                                    this.data[2] = 0x24;
                                    break;

                                case "#REF!":
                                    this.data = new byte[Length];
                                    this.data[2] = 0x17;
                                    break;

                                case "#VALUE!":
                                    this.data = new byte[Length];
                                    this.data[2] = 15;
                                    break;

                                default:
                                    Length += 4 + (str.Length * 2);
                                    this.data = new byte[Length];
                                    this.data[0] = 6;
                                    if (isSimple == true)
                                    {
                                        this.data[2] = 1;
                                    }
                                    int offset = 4;
                                    offset = XlsbHelper.WriteXLWideString(this.data, offset, str);
                                    break;
                            }
                        }
                        break;
                    }
                }
                // Maps the six comparison operators to codes 1 to 6 in byte 1; any other operator
                // leaves that byte zero.
                switch (operatorType)
                {
                    case FilterOperatorType.LessThan:
                        this.data[1] = 1;
                        return;

                    case FilterOperatorType.Equal:
                        this.data[1] = 2;
                        return;

                    case FilterOperatorType.LessOrEqual:
                        this.data[1] = 3;
                        return;

                    case FilterOperatorType.GreaterThan:
                        this.data[1] = 4;
                        return;

                    case FilterOperatorType.NotEqual:
                        this.data[1] = 5;
                        return;

                    case FilterOperatorType.GreaterOrEqual:
                        this.data[1] = 6;
                        return;
                }
            }
        }
    }
}
