/// <summary>
/// Iterates a ValueList, or a ValueTable when no list is set, by integer position. Each call yields
/// a position record, a value record or a position/value pair according to the iteration mode, and
/// an end record once the source is exhausted.
/// </summary>
internal sealed class RecordCursor : RecordSourceBase {
    private sealed class RecordEnumerator : RecordIteratorBase {
        /// <summary>
        /// Keys yields the position, Values yields the stored value, and any other mode yields a
        /// pair of both.
        /// </summary>
        private readonly IterationMode mode;
        private readonly ValueList values;
        private readonly ValueTable table;
        private uint position;
        /// <summary>
        /// Latches exhaustion: once it is set, every later call returns false even if the source
        /// has since grown.
        /// </summary>
        private bool finished;
        public override bool TryGetNext(out Record record) {
            record = null;
            // The count is read again on every call, so entries added before exhaustion are still
            // visited. With neither source set, the count stays 0 and the first call ends the
            // iteration.
            uint count = 0u;
            if (this.values != null)
            {
                this.values.Owner.EnsureLoaded();
                count = this.values.GetCount();
            }
            else if (this.table != null)
            {
                count = this.table.GetCount();
            }
            if (!this.finished && this.position < count)
            {
                if (this.values != null)
                {
                    IterationMode current = this.mode;
                    if (current != IterationMode.Keys)
                    {
                        if (current != IterationMode.Values)
                        {
                            record = new RecordIteratorBase.PairRecord(this.Context, (DataValue)this.position, this.values[(int)this.position]);
                        }
                        else
                        {
                            record = new RecordIteratorBase.SingleRecord(this.Context, this.values[(int)this.position], default(bool?));
                        }
                    }
                    else
                    {
                        record = new RecordIteratorBase.SingleRecord(this.Context, (DataValue)this.position, default(bool?));
                    }
                }
                else
                {
                    if (this.table != null)
                    {
                        DataValue value;
                        // The boolean result of TryGetValue is not checked, so a position missing
                        // from the table is still reported, with whatever value TryGetValue sets.
                        this.table.TryGetValue(this.position, out value);
                        if (this.mode == IterationMode.Keys)
                        {
                            record = new RecordIteratorBase.SingleRecord(this.Context, (DataValue)this.position, default(bool?));
                        }
                        else
                        {
                            if (this.mode == IterationMode.Values)
                            {
                                record = new RecordIteratorBase.SingleRecord(this.Context, value, default(bool?));
                            }
                            else
                            {
                                record = new RecordIteratorBase.PairRecord(this.Context, (DataValue)this.position, value);
                            }
                        }
                    }
                    if (this.mode == IterationMode.Keys)
                    {
                        record = new RecordIteratorBase.SingleRecord(this.Context, (DataValue)this.position, default(bool?));
                    }
                }
                this.position += 1u;
                return true;
            }
            this.finished = true;
            // Every exhausted call produces the end record. For example, with a two-entry list in
            // Values mode, calls one and two return values[0] and values[1], and call three
            // returns false with the end record.
            record = RecordIteratorBase.PairRecord.CreateEnd(this.Context);
            return false;
        }
    }
}
