/*
 * Pairs a ReferenceTarget with a ValueWrapper context and encodes the pair as a DER sequence in
 * Open. The target is a choice that holds either a sheet target or a chart target, and each
 * constructor fills exactly one of them. Factories accept an existing instance, an arbitrary
 * object or an expression, and convert the latter two into an Asn1Collection first.
 */
using System;

namespace Aspose.Cells
{
    internal sealed partial class CellReference4 : WritableContent
    {
        readonly ReferenceTarget target;
        readonly ValueWrapper context;

        public CellReference4(ReferenceTarget target, ValueWrapper context)
        {
            // Both parts are mandatory; a null in either throws ArgumentNullException.
            this.target = target ?? throw new ArgumentNullException(StringTable.xjd(-301988536));
            this.context = context ?? throw new ArgumentNullException(StringTable.xjd(-301988539));
        }

        public CellReference4(ByteBuffer7 sheetTarget, ValueWrapper context)
        {
            // A null sheet target throws from the ReferenceTarget constructor before the context
            // is checked.
            target = new ReferenceTarget(sheetTarget);
            this.context = context ?? throw new ArgumentNullException(StringTable.xjd(-301983054));
        }

        public CellReference4(QueryResult chartTarget, ValueWrapper context)
        {
            target = new ReferenceTarget(chartTarget);
            this.context = context ?? throw new ArgumentNullException(StringTable.xjd(-301983057));
        }

        /// <summary>
        /// Null maps to null rather than throwing. Other objects are converted to a collection and
        /// passed to the collection constructor.
        /// </summary>
        public static CellReference4 FromObject(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            CellReference4 reference = obj as CellReference4;
            if (reference != null)
            {
                return reference;
            }
            return new CellReference4(Asn1Collection.FromObject(obj));
        }

        public static CellReference4 FromExpression(CellRangeExpression expression, bool isExplicit)
        {
            return new CellReference4(Asn1Collection.FromStream(expression, isExplicit));
        }

        /// <summary>
        /// Differs from FromExpression only in using FromStreamOptional for the conversion.
        /// </summary>
        public static CellReference4 FromExpressionBinding(CellRangeExpression expression, bool isExplicit)
        {
            return new CellReference4(Asn1Collection.FromStreamOptional(expression, isExplicit));
        }

        public ReferenceTarget GetTarget()
        {
            return target;
        }

        public ByteBuffer7 GetSheetTarget()
        {
            return target.btkv();
        }

        public QueryResult GetChartTarget()
        {
            return target.btku();
        }

        public ValueWrapper GetContext()
        {
            return context;
        }

        public override BinaryObject Open()
        {
            // A new sequence is built on each call, with the target first and the context second.
            return new DerSequence(target, context);
        }

        public sealed partial class ReferenceTarget : WritableContent, IAsn1Choice
        {
            /// <summary>
            /// After either constructor, exactly one of these two fields is non-null. Because the
            /// class is an IAsn1Choice, a CellRangeExpression built over it always gets ValueKind
            /// 1.
            /// </summary>
            readonly ByteBuffer7 sheetTarget;
            readonly QueryResult chartTarget;

            public ReferenceTarget(ByteBuffer7 sheetTarget)
            {
                this.sheetTarget = sheetTarget ?? throw new ArgumentNullException(StringTable.xjd(-301988601));
                chartTarget = null;
            }

            public ReferenceTarget(QueryResult chartTarget)
            {
                sheetTarget = null;
                this.chartTarget = chartTarget ?? throw new ArgumentNullException(StringTable.xjd(-301988484));
            }
        }
    }
}
