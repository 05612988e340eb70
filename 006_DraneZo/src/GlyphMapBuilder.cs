/*
 * Groups values decoded from a source into a dictionary keyed by the result of a merger function.
 * BuildMap creates the merger, opens a sequential cursor and runs a PairCollector to the end. For
 * each decoded pair, the collector calls the merger with the value and its zero-based position,
 * turns the result into a key, and appends the value under that key.
 */
using System.Collections.Generic;

internal static class GlyphMapBuilder
{
    internal static Dictionary<Value2, ElementCollection3> BuildMap(ExecutionContext context, ConverterContext converter, Value2 source, Value2 function, bool collapseWholeNumbers)
    {
        IPathMerger merger = BigIntegerHelper.CreateMerger(function, converter);
        Dictionary<Value2, ElementCollection3> map = new Dictionary<Value2, ElementCollection3>();
        Cursor cursor = source.OpenCursor(converter, CursorMode.Sequential, null);
        new PairCollector(context, map, cursor, merger, collapseWholeNumbers).Run();
        return map;
    }

    private sealed class PairCollector : PairDecoderBase
    {
        private readonly ExecutionContext _context;
        private readonly Dictionary<Value2, ElementCollection3> _map;
        private readonly IPathMerger _merger;
        private readonly bool _collapseWholeNumbers;
        private ulong _index;
        /// <summary>
        /// One argument array is reused for every merger call, refilled before each one.
        /// </summary>
        private readonly Value2[] _arguments = new Value2[2];

        public PairCollector(ExecutionContext context, Dictionary<Value2, ElementCollection3> map, Cursor cursor, IPathMerger merger, bool collapseWholeNumbers)
            : base(context, cursor, 0)
        {
            _context = context;
            _map = map;
            _merger = merger;
            _collapseWholeNumbers = collapseWholeNumbers;
        }

        protected override void OnPairDecoded(Value2[] codes, Value2 value)
        {
            // Once the position counter reaches uint.MaxValue, a limit is reported to the context
            // log before the pair is processed.
            if (_index >= uint.MaxValue)
                Diagnostics2.ReportLimitExceeded(_context.GetLog(), null);

            _arguments[0] = value;
            _arguments[1] = (Value2)_index;
            Value2 result = _merger.Apply(Value2.Null, _arguments);

            Value2 key;
            // With collapsing on, every whole-number result, such as 2.0 or 7.0, shares the single
            // key DoubleNumber.Default.
            if (_collapseWholeNumbers)
            {
                DoubleNumber number = (object)result as DoubleNumber;
                key = number != null && number.IsWhole() ? DoubleNumber.Default : result;
            }
            else
            {
                key = NameFormatter2.Normalize(result);
            }

            ElementCollection3 items;
            // The first value for a key creates its collection, and later values with an equal key
            // are appended in decode order.
            if (!_map.TryGetValue(key, out items))
                _map[key] = items = new ElementCollection3(_context, 0u, 0u);
            items.Add(value);
            _index++;
        }
    }
}
