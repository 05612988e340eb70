/*
 * Holds one cell's column, XF style index and raw value. The RawType tag decides how Value is
 * cast: a RefString for String cells, a FormulaCell for Formula cells, a packed int for RK, a byte
 * code for Error and a CellRichValue for Meta. A FormulaCell's own RawType and Value carry the
 * formula's result. Readers such as IsBlankContent, GetDoubleValue, ToCellValue and
 * GetExportString look through a formula to that result, so a formula cell answers like a plain
 * value. ParseValue goes the other way, turning a .NET object into a RawType and Value, and the
 * Copy overloads move chosen field groups between instances.
 */
using System;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Metas;

namespace Aspose.Cells.CellsSs { 

    internal class CellData 
	{ 
        /// <summary>
        /// Bit flags for Copy(CellData, int): index is 1, XF is 2 and value is 4, so FIELD_ALL is 7
        /// and FIELD_WITHOUT_INDEX is 6.
        /// </summary>
        internal const int FIELD_INDEX = (int)1; 
        internal const int FIELD_XF = 1 << 1; 
        internal const int FIELD_VALUE = 1 << 2; 
        internal const int FIELD_ALL = FIELD_INDEX | FIELD_XF | FIELD_VALUE; 
        internal const int FIELD_WITHOUT_INDEX = FIELD_XF | FIELD_VALUE; 

		/// <summary>
		/// Column index kept as a short; the constructors and ToDefault cast the int they receive
		/// down to this size.
		/// </summary>
		internal short Column; 
		/// <summary>
		/// -1 marks a cell with no XF index of its own, which is the state the constructors and
		/// ToDefault set.
		/// </summary>
		internal int XfIndex; 
		internal RawCellValueType RawType; 
		/// <summary>
		/// Payload whose type depends on RawType; copying a CellData copies only this reference, so
		/// a RefString or FormulaCell ends up shared between the copies.
		/// </summary>
		internal object Value; 

        /// <summary>
        /// Moved together with RawType and Value as part of the FIELD_VALUE group in Copy(CellData,
        /// int).
        /// </summary>
        internal bool IsPh; 

        internal CellData() 
        { 
            XfIndex = -1; 
            RawType = RawCellValueType.Null; 
            IsPh = false; 
        } 
        internal CellData(int column) 
        { 
            XfIndex = -1; 
            RawType = RawCellValueType.Null; 
            IsPh = false; 
            this.Column = (short)column; 
        } 
        /// <summary>
        /// Copies every field one by one, sharing the Value reference with the source.
        /// </summary>
        internal CellData(CellData data) 
        { 
            this.Column = data.Column; 
            XfIndex = data.XfIndex; 
            RawType = data.RawType; 
            Value = data.Value; 
            IsPh = data.IsPh; 
        } 
        internal void Copy(CellData data) 
        { 
            this.Column = data.Column; 
            XfIndex = data.XfIndex; 
            RawType = data.RawType; 
            Value = data.Value; 
            IsPh = data.IsPh; 
        } 
        /// <summary>
        /// Copies only the groups whose bits are set in fields. For example, FIELD_WITHOUT_INDEX
        /// (6) takes the XF and the value but keeps this Column. A fields value of 0 copies
        /// nothing, and FIELD_ALL takes the full Copy path.
        /// </summary>
        internal void Copy(CellData data, int fields) 
        { 
            if (fields == FIELD_ALL) 
            { 
                Copy(data); 
            } 
            else 
            { 
                if ((fields & FIELD_INDEX) != 0) 
                { 
                    this.Column = data.Column; 
                } 
                if ((fields & FIELD_XF) != 0) 
                { 
                    XfIndex = data.XfIndex; 
                } 
                if ((fields & FIELD_VALUE) != 0) 
                { 
                    RawType = data.RawType; 
                    Value = data.Value; 
                    IsPh = data.IsPh; 
                } 
            } 
        } 
        /// <summary>
        /// Puts the instance back into the state of new CellData(column) so it can be reused for
        /// another column, and also drops the Value reference.
        /// </summary>
        internal void ToDefault(int column) 
        { 
            this.Column = (short)column; 
            XfIndex = -1; 
            RawType = RawCellValueType.Null; 
            Value = null; 
            IsPh = false; 
        } 
        /// <summary> 
        /// 单元格是否为Blank，即相当于IsEmpty。 
        /// </summary> 
        internal bool IsBlank 
        { 
            get 
            { 
                // Only Value is checked for null, not the RawType tag. An empty RefString also
                // counts as blank, so a String cell holding "" is blank here.
                if (Value == null) 
                { 
                    return true; 
                } 
                else if (RawType == RawCellValueType.String) 
                { 
                    return ((RefString)Value).Value == ""; 
                } 
                else 
                { 
                    return false; 
                } 
            } 
        } 
        /// <summary> 
        /// 测试单元格的内容是否为空。 
        /// </summary> 
        internal bool IsNullContent 
        { 
            get 
            { 
                // A formula counts as empty only when its result is Null. Unlike in
                // IsBlankContent, an empty string counts as content here.
                if (RawType == RawCellValueType.Null) 
                { 
                    return true; 
                } 
                else if (RawType == RawCellValueType.Formula)
                {
                    FormulaCell fc = (FormulaCell) Value;
                    if (fc.RawType == RawCellValueType.Null)
                    {
                        return true;
                    }
                }
                return false; 
            } 
        } 
        /// <summary> 
        /// 测试Cell的实质内容是否为空。 
        /// </summary> 
        internal bool IsBlankContent 
        { 
            get 
            { 
                // Goes by the tag. Null, an empty string, or a formula whose result is Null or an
                // empty string all count as blank. A String cell holds a RefString while a
                // formula's string result is a plain string, hence the two different casts.
                switch (RawType) 
                { 
                case RawCellValueType.Null: 
                    return true; 
                case RawCellValueType.String: 
                    return ((RefString)Value).Value == ""; 
                case RawCellValueType.Formula: 
                { 
                    FormulaCell fc = (FormulaCell)Value; 
                    switch (fc.RawType) 
                    { 
                    case RawCellValueType.Null: 
                        return true; 
                    case RawCellValueType.String: 
                        return (string)fc.Value == ""; 
                    } 
                    return false; 
                } 
                } 
                return false; 
            } 
        } 
        internal bool IsRichText 
        { 
            get 
            { 
                // Only String cells can be rich text; the flag is read from their RefString.
                if (RawType == RawCellValueType.String) 
                { 
                   
                    RefString rs = (RefString)Value;                     
                    return rs.IsRichText; 
                } 
                return false; 
            } 
        } 
        internal int VM
        {
            get
            {
                // Gives the VM of a rich value stored either directly or as a formula result, and
                // -1 for every other kind of content.
                if (RawType == RawCellValueType.Meta)
                {
                    return ((CellRichValue)Value).VM;
                }
                else if (RawType == RawCellValueType.Formula)
                {
                    FormulaCell fc = (FormulaCell)Value;
                    if (fc.RawType == RawCellValueType.Meta)
                    {
                        return ((CellRichValue)fc.Value).VM;
                    }
                }
                return -1;
            }

        }
        /// <summary>
        /// Builds a copy whose Value no longer needs the cell-level wrappers. A String copy keeps
        /// RawType String but holds the plain string, a Formula copy takes over its result's type
        /// and value, and RK values are unpacked by RKToPlain. Any other type returns this instance
        /// itself rather than a copy, so changing that result changes this cell.
        /// </summary>
        internal CellData ToPlainData()
        {
            switch (RawType)
            {
                case RawCellValueType.String:
                    CellData c = new CellData(this);
                    c.Value = ((RefString)this.Value).Value;
                    return c;
                case RawCellValueType.Formula:
                    FormulaCell fc = (FormulaCell)Value;
                    CellData c2 = new CellData(this);
                    if (fc.RawType == RawCellValueType.RK)
                    {
                        RKToPlain(c2, (int)fc.Value);
                        return c2;
                    }
                    else
                    {
                        c2.RawType = fc.RawType;
                        c2.Value = fc.Value;
                        return c2;
                    }
                case RawCellValueType.RK:
                    CellData c3 = new CellData(this);
                    RKToPlain(c3, (int)this.Value);
                    return c3;
                default:
                    return this;
            }
        }
        
        /// <summary>
        /// Reads a number from a Double, an RK or a formula with one of these results. Any other
        /// content, including a formula with a string result, yields 0, so check IsNumericValue
        /// first when a real 0 must be told apart.
        /// </summary>
        internal double GetDoubleValue() 
        { 
            switch (RawType) 
            { 
            case RawCellValueType.Double:
                return (double)(Value);
            case RawCellValueType.RK:
                return RKHelper.ToDouble((int)Value);
            case RawCellValueType.Formula: 
                FormulaCell fc = (FormulaCell)Value; 
                if (fc.RawType == RawCellValueType.Double)
                {
                    return (double)(fc.Value);
                } 
                else if (fc.RawType == RawCellValueType.RK)
                {
                    return RKHelper.ToDouble((int)fc.Value);
                }
                break;
            } 
            return 0; 
        }
        /// <summary>
        /// Accepts exactly the cases in which GetDoubleValue reads a stored number instead of
        /// falling back to 0.
        /// </summary>
        internal bool IsNumericValue()
        {
            switch (RawType)
            {
                case RawCellValueType.Double:
                case RawCellValueType.RK:
                    return true;
                case RawCellValueType.Formula:
                    RawCellValueType t = ((FormulaCell)Value).RawType;
                    return t == RawCellValueType.Double || t == RawCellValueType.RK;
                default:
                    return false;
            }
        }
        /// <summary>
        /// A double counts as integral when truncating it to int leaves it unchanged: 3.0 gives
        /// true and 3.5 gives false. RK values are judged by RKHelper.IsInteger instead.
        /// </summary>
        internal bool IsIntValue()
        {
            switch (RawType)
            {
                case RawCellValueType.Double:
                    double db = (double)Value;
                    return db == (int)db;
                case RawCellValueType.RK:
                    return RKHelper.IsInteger((int)Value);
                case RawCellValueType.Formula:
                    FormulaCell fc = (FormulaCell)Value;
                    if (fc.RawType == RawCellValueType.Double)
                    {
                        double fdb = (double)fc.Value;
                        return fdb == (int)fdb;
                    }
                    else if (fc.RawType == RawCellValueType.RK)
                    {
                        return RKHelper.IsInteger((int)fc.Value);
                    }
                    return false;
            }
            return false;
        }
        /// <summary>
        /// Fills buffer in place with the public type and value. A Meta value, stored directly or
        /// as a formula result, is reported only when it is an error. Other rich values, and
        /// formula results of any type not listed, drop to the end and are written as IsNull with a
        /// null Value. The explicit Null cases set only Type and leave buffer.Value as it was.
        /// </summary>
        internal void ToCellValue(CellValue buffer) 
        { 
            switch (RawType) 
            { 
            case RawCellValueType.String: 
                buffer.Type = CellValueType.IsString;
                buffer.Value = ((RefString) Value).Value;
                return; 
            case RawCellValueType.Formula: 
                FormulaCell fc = (FormulaCell)Value; 
                switch (fc.RawType) 
                { 
                case RawCellValueType.String:
                    buffer.Type = CellValueType.IsString;
                    buffer.Value = fc.Value;
                    return;

                case RawCellValueType.RK: 
                    RKToCellValue(buffer, (int) fc.Value); 
                    return;

                case RawCellValueType.Double: 
                    buffer.Type = CellValueType.IsNumeric;
                    buffer.Value = fc.Value;
                    return;
                case RawCellValueType.Bool: 
                    buffer.Type = CellValueType.IsBool;
                    buffer.Value = fc.Value;  
                    return; 
                case RawCellValueType.Null: 
                    buffer.Type = CellValueType.IsNull;
                    return;
                case RawCellValueType.Error: 
                    buffer.Type = CellValueType.IsError;
                    // The error byte is turned into text by GetErrorString, which reports unknown
                    // codes as "#VALUE!".
                    buffer.Value = GetErrorString((byte) fc.Value);
                    return;
                case RawCellValueType.Meta:
                    CellRichValue rv = (CellRichValue)fc.Value;
                    if (rv.Type == CellRichValueType.Error)
                    {
                        buffer.Type = CellValueType.IsError;
                        buffer.Value = FormulaNodeError.GetInstance(rv.ErrorValue).ErrorString;
                        return;
                    }
                    break;
                }
                break;
            case RawCellValueType.RK:
                this.RKToCellValue(buffer, (int)this.Value);
                return;
            case RawCellValueType.Double:
                buffer.Type = CellValueType.IsNumeric;
                buffer.Value = this.Value;
                return;
            case RawCellValueType.Bool:
                buffer.Type = CellValueType.IsBool;
                buffer.Value = this.Value;
                return;
            case RawCellValueType.Null:
                buffer.Type = CellValueType.IsNull;
                return;
            case RawCellValueType.Error: 
                buffer.Type = CellValueType.IsError;
                buffer.Value = GetErrorString((byte) Value);
                return;

            case RawCellValueType.Meta:
                CellRichValue rv2 = (CellRichValue)Value;
                if (rv2.Type == CellRichValueType.Error)
                {
                    buffer.Type = CellValueType.IsError;
                    buffer.Value = FormulaNodeError.GetInstance(rv2.ErrorValue).ErrorString;
                    return;
                }
                break;
            } 
            buffer.Type = CellValueType.IsNull;
            buffer.Value = null;
        }
        private void RKToPlain(CellData buffer, int rkValue)
        {
            if ((rkValue & 0x03) == 2)
            {
                buffer.RawType = RawCellValueType.RK;
                buffer.Value = rkValue >> 2;
            }
            else
            {
                buffer.RawType = RawCellValueType.Double;
                buffer.Value = RKHelper.ToDouble(rkValue);
            }
        }
        /// <summary>
        /// Uses the same bit test as RKToPlain, but both branches end as IsNumeric with a double
        /// Value, so the integer form 22 becomes 5.0.
        /// </summary>
        private void RKToCellValue(CellValue buffer, int rkValue) 
        { 
            buffer.Type = CellValueType.IsNumeric;
            if ((rkValue & ((int)0x3)) == 2)
            { 
                buffer.Value = (double)(rkValue >> 2); 
            } 
            else 
            { 
                buffer.Value = RKHelper.ToDouble(rkValue); 
            } 
        } 
		internal string GetExportString(bool isCell, WorkbookSettings settings)
        {
            return GetExportString(this.RawType, this.Value, isCell, settings);
        }
        /// <summary>
        /// isCell says how a String value is stored: a cell holds a RefString, while a formula
        /// result holds a plain string, which is why the Formula branch recurses with isCell false.
        /// Null exports as an empty string, and Double goes through PalFormatter.DoubleToStrG17
        /// with the workbook's SignificantDigits. Non-error rich values export as "#VALUE!", and
        /// the remaining types, such as Bool, use value.ToString().
        /// </summary>
        internal static string GetExportString(RawCellValueType type, object value, bool isCell, WorkbookSettings settings)
        {
            switch (type)
            {
                case RawCellValueType.String:
                    if (isCell)
                    {
                        return ((RefString)value).Value;
                    }
                    else
                    {
                        return (string)value;
                    }
                case RawCellValueType.Formula:
                    FormulaCell fc = (FormulaCell)value;
                    return GetExportString(fc.RawType, fc.Value, false, settings);
                case RawCellValueType.Error:
                    return GetErrorString((byte)value);
                case RawCellValueType.Null:
                    return "";
                case RawCellValueType.RK:
                    return RKHelper.ToString((int)value);
                case RawCellValueType.Double:
                    return PalFormatter.DoubleToStrG17((double)value, settings.SignificantDigits);
                case RawCellValueType.Meta:
                    CellRichValue rv = (CellRichValue)value;
                    if (rv.Type == CellRichValueType.Error)
                    {
                        return FormulaNodeError.GetInstance(rv.ErrorValue).ErrorString;
                    }
                    else
                    {
                        return "#VALUE!";
                    }
                default:
                    return value.ToString();
            }
        }
        /// <summary>
        /// Expects an Error cell or a formula whose result is an error byte; it unwraps the formula
        /// and passes the byte on to the static overload.
        /// </summary>
        internal string GetErrorString()
        {
            return GetErrorString((byte) (this.RawType == RawCellValueType.Formula ? ((FormulaCell)Value).Value : Value));
        }
        /// <summary>
        /// Error codes unknown to FormulaNodeError.GetInstance, for which it yields null, are
        /// reported as "#VALUE!".
        /// </summary>
        internal static string GetErrorString(byte errRawValue) 
        { 
            FormulaNodeError node = FormulaNodeError.GetInstance(errRawValue);
            if (node == null)
            {
                return "#VALUE!";
            }
            else
            {
                return node.ErrorString;
            }
        }
        /// <summary>
        /// Checks Value for null before looking at the tag, then looks through a formula to its
        /// result type. Meta maps to IsError whatever kind of rich value it holds.
        /// </summary>
        internal CellValueType GetExportValueType()
        {
            if (Value == null)
            {
                return CellValueType.IsNull;
            }
            else
            {
                RawCellValueType type = this.RawType;
                if (type == RawCellValueType.Formula)
                {
                    type = ((FormulaCell)Value).RawType;
                }
                switch (type)
                {
                    case RawCellValueType.Bool:
                        return CellValueType.IsBool;
                    case RawCellValueType.Double:
                    case RawCellValueType.RK:
                        return CellValueType.IsNumeric;
                    case RawCellValueType.String:
                        return CellValueType.IsString;
                    case RawCellValueType.Null:
                        return CellValueType.IsNull;
                    case RawCellValueType.Error:
                        return CellValueType.IsError;
                    case RawCellValueType.Meta:
                        return CellValueType.IsError;
                    default:
                        return CellValueType.IsUnknown;
                }
            }
        }
        /// <summary>
        /// Valid only while Value holds a CellRichValue. Error rich values give their error text
        /// and all others give "#VALUE!", the same rule the static overload and GetExportString
        /// apply.
        /// </summary>
        internal string GetMetaString()
        {
            if (((CellRichValue)Value).Type == CellRichValueType.Error)
            {
                return FormulaNodeError.GetInstance(((CellRichValue)Value).ErrorValue).ErrorString;
            }
            else
            {
                return "#VALUE!";
            }
        }
        internal static string GetMetaString(CellRichValue value)
        {
            if (value.Type == CellRichValueType.Error)
            {
                return FormulaNodeError.GetInstance(value.ErrorValue).ErrorString;
            }
            else
            {
                return "#VALUE!";
            }
        }
        /// <summary>
        /// Compares the values the two cells show, ignoring Column and XF: formulas are replaced by
        /// their results and RefStrings by their text. Null on one side equals only Null, or a
        /// formula with a Null result, on the other side.
        /// </summary>
        internal bool EqualsPlainValue(CellData another)
        {
            if (this.RawType == RawCellValueType.Null)
            {
                return another.RawType == RawCellValueType.Null || (another.RawType == RawCellValueType.Formula && ((FormulaCell)another.Value).RawType == RawCellValueType.Null);
            }
            else if (another.RawType == RawCellValueType.Null)
            {
                return this.RawType == RawCellValueType.Formula && ((FormulaCell)this.Value).RawType == RawCellValueType.Null;
            }

            else
            {
                RawCellValueType type1, type2;
                object value1, value2;
                if (this.RawType == RawCellValueType.Formula)
                {
                    FormulaCell fc = (FormulaCell)this.Value;
                    type1 = fc.RawType;
                    value1 = fc.Value;
                }
                else if (this.RawType == RawCellValueType.String)
                {
                    type1 = RawCellValueType.String;
                    value1 = ((RefString)Value).Value;
                }
                else
                {
                    type1 = this.RawType;
                    value1 = this.Value;
                }
                if (another.RawType == RawCellValueType.Formula)
                {
                    FormulaCell fc = (FormulaCell)another.Value;
                    type2 = fc.RawType;
                    value2 = fc.Value;
                }
                else if (another.RawType == RawCellValueType.String)
                {
                    type2 = RawCellValueType.String;
                    value2 = ((RefString)another.Value).Value;
                }
                else
                {
                    type2 = another.RawType;
                    value2 = another.Value;
                }
                // An RK and a Double are compared as numbers by decoding the RK. Two RKs, or two
                // Doubles, go through Equals on the boxed values. Any other pairing with a number,
                // such as a Double against a Bool, is unequal.
                if (type1 == RawCellValueType.RK)
                {
                    if (type2 == RawCellValueType.RK)
                    {
                        return value1.Equals(value2);
                    }
                    else if (type2 == RawCellValueType.Double)
                    {
                        return RKHelper.ToDouble((int)value1) == (double)value2;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (type1 == RawCellValueType.Double)
                {
                    if (type2 == RawCellValueType.RK)
                    {
                        return RKHelper.ToDouble((int)value2) == (double)value1;
                    }
                    else if (type2 == RawCellValueType.Double)
                    {
                        return value1.Equals(value2);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Non-numeric types must match exactly; reference equality skips the Equals
                    // call when both sides are the same object.
                    return type1 == type2 && (value1 == value2 || value1.Equals(value2));
                }
            }
        }
        /// <summary>
        /// A null object becomes an empty cell and returns true; every other object is dispatched
        /// by the TypeCode of its runtime type.
        /// </summary>
        internal bool ParseValue(object objectValue, bool checkRK)
        {
            if (objectValue == null)
            {
                RawType = RawCellValueType.Null;
                Value = null;
                return true;
            }
            else
            {
                return ParseValue(Type.GetTypeCode(objectValue.GetType()), objectValue, checkRK);
            }
        }
        /// <summary>
        /// Sets RawType and Value from a .NET value. The result is false when the value ends up as
        /// a string, or as a DateTime still stored under the Double tag, as the default branch's
        /// check spells out. It is true for numbers, booleans, errors and empty values. checkRK
        /// matters only for Double input and on the PalInternal path.
        /// </summary>
        internal bool ParseValue(System.TypeCode valueType, object objectValue, bool checkRK)
        {
            switch (valueType)
            {
                case System.TypeCode.Double:
                    double db = PalConvertUtil.ToDouble(objectValue);
                    // NaN and infinities are not kept as numbers; they are stored as an Error
                    // value instead.
                    if (double.IsNaN(db) || double.IsInfinity(db))
                    {
                        RawType = RawCellValueType.Error;
                        Value = PalConvertUtil.ToByte(42);
                    }
                    else
                    {
                        // Magnitudes below the smallest normal double, 0 and -0 included, are
                        // stored as the RK value 2, which RKToPlain reads as the integer 0.
                        if (db < PalMath.MIN_NORMAL_DOUBLE && db > -PalMath.MIN_NORMAL_DOUBLE)
                        {
                            RawType = RawCellValueType.RK;
                            Value = 0x02;
                        }
                        else if (checkRK)
                        {
                            // With checkRK, RKHelper decides how the number is stored, which may
                            // be the RK form; without it the double is kept as it is.
                            RKHelper.ToCellData((double)objectValue, this);
                        }
                        else
                        {
                            RawType = RawCellValueType.Double;
                            Value = db;
                        }
                    }
                    return true;
                case System.TypeCode.Single:
                    // A float is formatted with the invariant culture first, so 0.1f arrives as
                    // "0.1" rather than as the widened double 0.100000001490116.
                    RKHelper.ToCellData(((float)objectValue).ToString(System.Globalization.CultureInfo.InvariantCulture), this);
                    return true;
                case System.TypeCode.Int32:
                    // The integer types go to RKHelper with false as the third argument, except
                    // UInt64, which uses the two-argument overload.
                    RKHelper.ToCellData(PalConvertUtil.ToInt(objectValue), this, false);
                    return true;
                case System.TypeCode.UInt16:
                    RKHelper.ToCellData((ushort)objectValue, this, false);
                    return true;
                case System.TypeCode.Byte:
                    RKHelper.ToCellData((byte)objectValue, this, false);
                    return true;
                case System.TypeCode.Int16:
                    RKHelper.ToCellData((short)objectValue, this, false);
                    return true;
                case System.TypeCode.UInt32:
                    RKHelper.ToCellData((uint)objectValue, this, false);
                    return true;
                case System.TypeCode.UInt64:
                    RKHelper.ToCellData((ulong)objectValue, this);
                    return true;
                case System.TypeCode.Int64:
                    RKHelper.ToCellData((long)objectValue, this, false);
                    return true;
                case System.TypeCode.SByte:
                    RKHelper.ToCellData((sbyte)objectValue, this, false);
                    return true;
                case System.TypeCode.DateTime:
                    // The DateTime object is stored unconverted under the Double tag and false is
                    // returned; turning a date into a number is what ToNumeric does.
                    RawType = RawCellValueType.Double;
                    Value = (DateTime)objectValue;
                    return false;
                case System.TypeCode.String:
                    // Text recognized by FormulaNodeError.GetInstance becomes an Error byte and
                    // returns true. Any other text is stored as a plain string, not as a
                    // RefString.
                    FormulaNodeError dipm = FormulaNodeError.GetInstance((string)objectValue);
                    if (dipm != null)
                    {
                        RawType = RawCellValueType.Error;
                        Value = PalConvertUtil.ToByte(dipm.ErrorValue);
                        return true;
                    }
                    RawType = RawCellValueType.String;
                    Value = objectValue;
                    return false;
                case System.TypeCode.Boolean:
                    RawType = RawCellValueType.Bool;
                    // Booleans are stored as the shared Constants.True or Constants.False objects
                    // rather than as a fresh boxed bool.
                    Value = PalConvertUtil.ToBoolean(objectValue) ? Constants.True : Constants.False;
                    return true;
                case System.TypeCode.Char:
                    RawType = RawCellValueType.String;
                    Value = new string((char)objectValue, 1);
                    return false;
                case System.TypeCode.Empty:
                case System.TypeCode.DBNull:
                    RawType = RawCellValueType.Null;
                    Value = null;
                    return true;
                default:
                    // Other types are first handed to PalInternal.ToCellData. If it does not take
                    // them, their ToString text is parsed as a string, so that text can still
                    // become an error value.
                    if (PalInternal.ToCellData(this, valueType, objectValue, checkRK))
                    {
                        return this.RawType != RawCellValueType.String && (this.RawType != RawCellValueType.Double || this.Value is double);
                    }
                    else
                    {
                        return ParseValue(System.TypeCode.String, objectValue.ToString(), checkRK);
                    }
            }
        }
        /// <summary>
        /// Converts the date to a serial number in the 1900 or 1904 system and stores it through
        /// RKHelper. A negative serial is refused: the method returns false and leaves this cell
        /// unchanged.
        /// </summary>
        internal bool ToNumeric(DateTime dt, bool date1904)
        {
            double d = TransformHelper.GetDoubleFromDateTime(dt, date1904);
            if (d < 0)
            {
                return false;
            }
            else
            {
                RKHelper.ToCellData(d, this);
                return true;
            }
        }

        /// <summary>
        /// Debug text made of the column name, the index in brackets, the XF index and then a value
        /// part. RK values show both the packed int and its decoded double, and Meta shows either
        /// the error text or the rich value type.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder b = new System.Text.StringBuilder(64);
            CellsHelper.ColumnIndexToName(b, Column);
            b.Append('[');
            b.Append(PalFormatter.IntToStr(Column));
            b.Append("]: XF=");
            b.Append(PalFormatter.IntToStr(XfIndex));
            switch (RawType)
            {
                case RawCellValueType.Double:
                case RawCellValueType.Bool:
                case RawCellValueType.String:
                case RawCellValueType.Formula:
                    b.Append(';');
                    b.Append(Value);
                    break;
                case RawCellValueType.Null:
                    b.Append(";Empty");
                    break;
                case RawCellValueType.RK:
                    b.Append(";RK=");
                    b.Append(Value); b.Append(';');
                    b.Append(RKHelper.ToDouble((int)Value));
                    break;
                case RawCellValueType.Error:
                    b.Append(';').Append(FormulaNodeError.GetErrorString((byte)Value));
                    break;
                case RawCellValueType.Meta:
                    CellRichValue rv = (CellRichValue)Value;
                    if (rv.Type == CellRichValueType.Error)
                    {
                        b.Append(';').Append(FormulaNodeError.GetInstance(rv.ErrorValue).ErrorString);
                    }
                    else
                    {
                        b.Append(";RichValue[").Append(rv.Type).Append(']');
                    }
                    break;
            }
            return b.ToString();
        }
    } 

} 
