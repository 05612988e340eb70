/*
 * Wraps a WritableContent source with a row span, a column span and a ValueKind, and decides from
 * the kind how the source is unwrapped, sliced, compared and evaluated. Kinds 1 and 2 come from
 * the explicit flag, and kinds 3 and 4 come from the array factories at the end. Static factories
 * accept objects, byte encodings, sources or other expressions. They parse or type-check the
 * input, then either return the match, return null, or hand the result to Helper methods. Equality
 * and hashing use the spans, whether the kind is single-valued, and the opened source.
 */
using System;
using System.IO;

namespace Aspose.Cells
{
    internal abstract class CellRangeExpression : BinaryObject, OutputChunk, IStreamBase
    {
        /// <summary>
        /// 1 means explicit (also forced for IAsn1Choice sources), 2 means not explicit, and 3 or 4
        /// are set by CreateArray, CreateArrayValue and CreateBinary; IsSingleValue treats 1 and 3
        /// alike.
        /// </summary>
        internal readonly int ValueKind;
        internal readonly int RowSpan;
        internal readonly int ColumnSpan;
        internal readonly WritableContent Source;

        internal abstract Asn1Collection ConvertOperand(BinaryObject p0);

        internal abstract CellRangeExpression CreateSubrange(int p0, int p1);

        /// <summary>
        /// Uses a fixed row span of 128, the value that IsAllRows and MatchesColumn test for.
        /// </summary>
        protected CellRangeExpression(bool isExplicit, int columnSpan, WritableContent source): this(isExplicit, 128, columnSpan, source)
        {

        }

        protected CellRangeExpression(bool isExplicit, int rowSpan, int columnSpan, WritableContent source)
            : this(isExplicit ? 1 : 2, rowSpan, columnSpan, source)
        {

        }

        internal CellRangeExpression(int kind, int rowSpan, int columnSpan, WritableContent source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(StringTable.xjd(-301974856));
            }
            // The mask keeps only bits 64 and 128, so the accepted row spans are 64, 128 and 192.
            // For example, 32 & 192 is 0, which differs from 32, so 32 is rejected; 0 is rejected
            // by the first test.
            if (rowSpan == 0 || (rowSpan & 192) != rowSpan)
            {
                throw new ArgumentException(StringTable.xjd(-301974859) + rowSpan.ToString(), StringTable.xjd(-301974893));
            }
            // A choice-typed source always yields kind 1, whatever kind was requested.
            ValueKind = (source is IAsn1Choice) ? 1 : kind;
            RowSpan = rowSpan;
            ColumnSpan = columnSpan;
            Source = source;
        }

        /// <summary>
        /// Unlike ParseObject, a null argument throws here through RequireParsed. The object-taking
        /// factories below pass the parsed expression on to a Helper method.
        /// </summary>
        public static CellRangeExpression FromObject(object obj)
        {
            return Helper.axds(RequireParsed(obj));
        }

        public static CellRangeExpression FromObjectAt(object obj, int columnSpan)
        {
            return Helper.axds(RequireParsed(obj), columnSpan);
        }

        /// <summary>
        /// Returns the source itself only when it is an expression with row span 128. Other sources
        /// give null, and a null source throws in FromSourceStrict.
        /// </summary>
        public static CellRangeExpression FromSourceIfValid(WritableContent source)
        {
            CellRangeExpression expression = FromSourceStrict(source);
            if (expression != null && expression.IsAllRows())
            {
                return expression;
            }
            return null;
        }

        public static CellRangeExpression FromSourceIfMatch(WritableContent source, int columnSpan)
        {
            CellRangeExpression expression = FromSourceStrict(source);
            if (expression != null && expression.MatchesColumn(columnSpan))
            {
                return expression;
            }
            return null;
        }

        /// <summary>
        /// Resolution order: null gives null; an expression is returned as is; a stream that is not
        /// a BinaryObject is opened and accepted if it yields an expression; a byte array is
        /// decoded. Anything else, including a failed open, ends in the final ArgumentException,
        /// which names the type.
        /// </summary>
        public static CellRangeExpression ParseObject(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            CellRangeExpression expression = obj as CellRangeExpression;
            if (expression != null)
            {
                return expression;
            }
            IStreamBase stream = obj as IStreamBase;
            if (stream != null)
            {
                // A BinaryObject stream that is not already an expression is not opened, so it
                // falls through to the final throw.
                if (!(obj is BinaryObject))
                {
                    CellRangeExpression opened = stream.Open() as CellRangeExpression;
                    if (opened != null)
                    {
                        return opened;
                    }
                }
            }
            else
            {
                byte[] bytes = obj as byte[];
                if (bytes != null)
                {
                    try
                    {
                        // Decoding failures come out as ArgumentException with the IOException
                        // inside, and a decoded object of another type is rejected by CheckedCast.
                        return CheckedCast(BinaryObject.FromBytes(bytes));
                    }
                    catch (IOException ex)
                    {
                        throw new ArgumentException(StringTable.xjd(-301974904), StringTable.xjd(-301974820), ex);
                    }
                }
            }
            throw new ArgumentException(StringTable.xjd(-301979573) + StringHelpers.GetTypeName(obj), StringTable.xjd(-301974839));
        }

        public static CellRangeExpression ParseObjectAt(object obj, int columnSpan)
        {
            return Helper.axdt(RequireParsed(obj), columnSpan);
        }

        public static CellRangeExpression FromObjectRange(object obj, int rowSpan, int columnSpan)
        {
            return Helper.axds(RequireParsed(obj), rowSpan, columnSpan);
        }

        /// <summary>
        /// These three factories require isExplicit to be true and a non-null expression before
        /// calling Helper.
        /// </summary>
        public static CellRangeExpression FromExpressionChecked(CellRangeExpression expression, bool isExplicit)
        {
            return Helper.axdt(RequireExplicit(expression, isExplicit));
        }

        public static CellRangeExpression FromExpressionOffset(CellRangeExpression expression, int columnSpan, bool isExplicit)
        {
            return Helper.axdu(RequireExplicit(expression, isExplicit), columnSpan);
        }

        public static CellRangeExpression FromExpressionRange(CellRangeExpression expression, int rowSpan, int columnSpan, bool isExplicit)
        {
            return Helper.axdt(RequireExplicit(expression, isExplicit), rowSpan, columnSpan);
        }

        /// <summary>
        /// A null source throws, while a non-null source of another type returns null. The other
        /// FromSource methods rely on this and add only their span test.
        /// </summary>
        public static CellRangeExpression FromSourceStrict(WritableContent source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(StringTable.xjd(-301974842));
            }
            CellRangeExpression expression = source as CellRangeExpression;
            if (expression != null)
            {
                return expression;
            }
            return null;
        }

        public static CellRangeExpression FromSourceAt(WritableContent source, int rowSpan)
        {
            CellRangeExpression expression = FromSourceStrict(source);
            if (expression != null && expression.HasRowSpan(rowSpan))
            {
                return expression;
            }
            return null;
        }

        public static CellRangeExpression FromSourceRange(WritableContent source, int rowSpan, int columnSpan)
        {
            CellRangeExpression expression = FromSourceStrict(source);
            if (expression != null && expression.MatchesSpan(rowSpan, columnSpan))
            {
                return expression;
            }
            return null;
        }

        /// <summary>
        /// Follows the explicit wrapper down to its inner expression; this throws if the wrapper is
        /// not single-valued or the inner value is not an expression.
        /// </summary>
        public static CellRangeExpression ResolveExpression(CellRangeExpression expression, bool isExplicit)
        {
            return RequireExplicit(expression, isExplicit).GetExpression();
        }

        static CellRangeExpression RequireParsed(object obj)
        {
            return ParseObject(obj ?? throw new ArgumentNullException(StringTable.xjd(-301974989)));
        }

        static CellRangeExpression RequireExplicit(CellRangeExpression expression, bool isExplicit)
        {
            // The flag is checked before null, so a false flag with a null expression gives
            // ArgumentException, not ArgumentNullException.
            if (!isExplicit)
            {
                throw new ArgumentException(StringTable.xjd(-301975000));
            }
            return expression ?? throw new ArgumentNullException(StringTable.xjd(-301974929));
        }

        /// <summary>
        /// Equal spans are required first. After that, differing kinds still pass when both are
        /// single-valued or both are not, so kinds 1 and 3 can compare equal.
        /// </summary>
        protected override bool EqualsCore(BinaryObject other)
        {
            CellRangeExpression expression = other as CellRangeExpression;
            if (expression == null || ColumnSpan != expression.ColumnSpan || RowSpan != expression.RowSpan)
            {
                return false;
            }
            if (ValueKind != expression.ValueKind && this.IsSingleValue() != expression.IsSingleValue())
            {
                return false;
            }
            BinaryObject left = Source.Open();
            BinaryObject right = expression.Source.Open();
            // The same opened object on both sides needs no further comparison.
            if (left == right)
            {
                return true;
            }
            bool equal;
            // Multi-valued pairs are compared by their full encodings, and an encoding failure
            // counts as not equal. Single-valued pairs compare only the opened values.
            if (!this.IsSingleValue())
            {
                try
                {
                    byte[] leftBytes = ToBytes();
                    byte[] rightBytes = expression.ToBytes();
                    equal = ArrayCopier.acro(leftBytes, rightBytes);
                }
                catch (IOException)
                {
                    equal = false;
                }
            }
            else
            {
                return left.IsEqualTo(right);
            }
            return equal;
        }

        protected override int GetHashCodeCore()
        {
            // The hash takes single-valuedness (15 or 240) rather than ValueKind, in line with
            // EqualsCore, which lets kinds 1 and 3 match.
            return RowSpan * 7919 ^ ColumnSpan ^ (this.IsSingleValue() ? 15 : 240) ^ Source.Open().HashValue();
        }

        public int Rows => RowSpan;

        public int Columns => ColumnSpan;

        /// <summary>
        /// Row span 128 is what the constructor without a row span sets.
        /// </summary>
        public bool IsAllRows()
        {
            return RowSpan == 128;
        }

        public bool MatchesColumn(int columnSpan)
        {
            return RowSpan == 128 && ColumnSpan == columnSpan;
        }

        public bool MatchesSpan(int rowSpan, int columnSpan)
        {
            return RowSpan == rowSpan && ColumnSpan == columnSpan;
        }

        public bool HasRowSpan(int rowSpan)
        {
            return RowSpan == rowSpan;
        }

        /// <summary>
        /// True for kinds 1 and 3 only.
        /// </summary>
        public bool IsSingleValue()
        {
            int kind = ValueKind;
            if (kind != 1)
            {
                return kind == 3;
            }
            return true;
        }

        internal bool IsMultiValue()
        {
            int kind = ValueKind;
            // Subtracting 3 and treating the result as unsigned maps 3 and 4 to 0 and 1. Kinds 1
            // and 2 wrap to huge values, so only 3 and 4 pass.
            if ((uint)(kind - 3) <= 1u)
            {
                return true;
            }
            return false;
        }

        public BinaryObject ToValue()
        {
            Helper.axds(this);
            return Source.Open();
        }

        public WritableContent GetSource()
        {
            return Source;
        }

        /// <summary>
        /// Only single-valued kinds expose their source here. Other kinds throw
        /// InvalidOperationException.
        /// </summary>
        public WritableContent GetSourceChecked()
        {
            if (!this.IsSingleValue())
            {
                throw new InvalidOperationException(StringTable.xjd(-301974940));
            }
            return Source;
        }

        public CellRangeExpression GetExpression()
        {
            if (!this.IsSingleValue())
            {
                throw new InvalidOperationException(StringTable.xjd(-301974940));
            }
            return ExpectExpression(Source.Open());
        }

        /// <summary>
        /// The span is checked against the same 64/128/192 rule as the constructor. Kind 1 cannot
        /// be re-spanned; kind 2 re-spans its inner expression through Helper; kinds 3 and 4 use
        /// the subclass's CreateSubrange.
        /// </summary>
        public CellRangeExpression WithSpan(int rowSpan, int columnSpan)
        {
            if (rowSpan == 0 || (rowSpan & 192) != rowSpan)
            {
                throw new ArgumentException(StringTable.xjd(-301974607) + rowSpan.ToString(), StringTable.xjd(-301974638));
            }
            switch (ValueKind)
            {
                case 1:
                    throw new InvalidOperationException(StringTable.xjd(-301974641));
                case 2:
                    return Helper.axds(ExpectExpression(Source.Open()), rowSpan, columnSpan);
                default:
                    return CreateSubrange(rowSpan, columnSpan);
            }
        }

        public BinaryObject Evaluate(bool isExplicit, int valueType)
        {
            // A valueType with no adapter from hcs.bguv becomes an ArgumentException that carries
            // the number.
            ValueAdapter adapter = hcs.bguv(valueType) ?? throw new ArgumentException(StringTable.xjd(-301974556) + valueType.ToString(), StringTable.xjd(-301974733));
            return EvaluateWith(isExplicit, adapter);
        }

        /// <summary>
        /// With isExplicit, only single-valued kinds are accepted and the opened source goes
        /// straight to the adapter. Without it, kind 1 throws and kinds 2, 3 and 4 are unwrapped by
        /// kind below.
        /// </summary>
        internal BinaryObject EvaluateWith(bool isExplicit, ValueAdapter adapter)
        {
            if (isExplicit)
            {
                if (!this.IsSingleValue())
                {
                    throw new InvalidOperationException(StringTable.xjd(-301974940));
                }
                return adapter.RequireValue(Source.Open());
            }
            if (1 == ValueKind)
            {
                throw new InvalidOperationException(StringTable.xjd(-301974641));
            }
            BinaryObject value = Source.Open();
            int kind = ValueKind;
            switch (kind)
            {
                case 3:
                    // Kind 3 holds a single item, which the subclass's ConvertOperand turns into a
                    // collection.
                    return adapter.Evaluate(ConvertOperand(value));
                case 4:
                    {
                        // Kind 4 holds either a collection or, as CreateBinary builds it, a
                        // BigIntegerValue. Any other object fails the cast.
                        if (value is Asn1Collection collection)
                        {
                            return adapter.Evaluate(collection);
                        }
                        return adapter.Evaluate((BigIntegerValue)value);
                    }
                default:
                    return adapter.RequireValue(value);
            }
        }

        public IStreamBase GetTypedValue(bool isExplicit, int valueType)
        {
            BinaryObject value = Evaluate(isExplicit, valueType);
            // For value types 3, 4, 16 and 17, the evaluated value is cast to the matching type
            // and converted, so an adapter returning another type gives InvalidCastException.
            // Other types return the value unchanged.
            switch (valueType)
            {
                case 3:
                    return ((ByteBuffer4)value).atmw();
                case 4:
                    return ((BodyBlock)value).annf();
                case 16:
                    return ((Asn1Collection)value).GetCursor();
                case 17:
                    return ((Chain)value).bboe();
                default:
                    return value;
            }
        }

        /// <summary>
        /// These interface members forward to the checked accessors and throw the same exceptions
        /// for multi-valued kinds.
        /// </summary>
        public IStreamBase AsReference() => GetSourceChecked();

        public OutputChunk AsExpression() => GetExpression();

        public OutputChunk Slice(int rowSpan, int columnSpan) => WithSpan(rowSpan, columnSpan);

        public override string ToString()
        {
            return Helper.axds(RowSpan, ColumnSpan) + Source?.ToString();
        }

        internal static BinaryObject CreateArray(int rowSpan, int columnSpan, Asn1Vector items)
        {
            // One item gives kind 3 holding that item. Zero or several items give kind 4 holding a
            // sequence built from them.
            if (!(items.Count == 1))
            {
                return new exi(4, rowSpan, columnSpan, ArraySequence.upx(items));
            }
            return new exi(3, rowSpan, columnSpan, items[0]);
        }

        internal static BinaryObject CreateArrayValue(int rowSpan, int columnSpan, Asn1Vector items)
        {
            if (!(items.Count == 1))
            {
                return new ExpressionFactory(4, rowSpan, columnSpan, CompositeComponent.bhaq(items));
            }
            return new ExpressionFactory(3, rowSpan, columnSpan, items[0]);
        }

        /// <summary>
        /// Raw bytes always give kind 4, which EvaluateWith reads back as a BigIntegerValue.
        /// </summary>
        internal static BinaryObject CreateBinary(int rowSpan, int columnSpan, byte[] data)
        {
            return new exi(4, rowSpan, columnSpan, BigIntegerValue.bbqz(data));
        }

        /// <summary>
        /// Used for decoded input, so a wrong type is the caller's argument error.
        /// </summary>
        static CellRangeExpression CheckedCast(BinaryObject obj)
        {
            return obj as CellRangeExpression ?? throw new ArgumentException(StringTable.xjd(-301974744) + StringHelpers.GetTypeName(obj));
        }

        /// <summary>
        /// Used on a stored source, so a wrong type is reported as invalid state rather than a bad
        /// argument.
        /// </summary>
        static CellRangeExpression ExpectExpression(BinaryObject obj)
        {
            return obj as CellRangeExpression ?? throw new InvalidOperationException(StringTable.xjd(-301974762));
        }
    }
}
