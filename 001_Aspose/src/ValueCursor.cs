	/// <summary>
	/// Reads items one at a time from an AlgorithmInfo, reading the first at once as an
	/// Asn1Integer. The pending field holds one item of look-ahead, shared by all the Take methods.
	/// Each method reads from the source only when pending is empty, and clears pending once it
	/// uses the item. TakeNextObject uses the pending item only when it is an OutputChunk whose
	/// Lookup(0) holds, and otherwise leaves it pending and returns null. TakeObject calls
	/// TakeNextObject first if no call has yet been made.
	/// </summary>
	internal sealed class ValueCursor
	{
		private AlgorithmInfo source;

		private Asn1Integer first;

		private IStreamBase pending;

		private bool nextTaken;

		public ValueCursor(AlgorithmInfo record)
		{
			this.source = record;
			this.first = (Asn1Integer)(object)record.ReadNext();
		}

		public Asn1Integer GetFirstItem()
		{
			return this.first;
		}

		public PairExpression TakeNextObject()
		{
			this.nextTaken = true;
			if (this.pending == null)
			{
				this.pending = source.ReadNext();
			}
			OutputChunk chunk = (object)this.pending as OutputChunk;
			if (chunk != null && chunk.Lookup(0))
			{
				AlgorithmInfo record = (AlgorithmInfo)(object)chunk.Lookup(false, 16);
				this.pending = null;
				return PairExpression.FromObject(record.Open());
			}
			return null;
		}

		public RecordWithArray TakeObject()
		{
			if (! this.nextTaken)
			{
				this.TakeNextObject();
			}
			if (this.pending == null)
			{
				this.pending = source.ReadNext();
			}
			RecordWithArray r = (RecordWithArray)(object)this.pending;
			this.pending = null;
			return r;
		}

		public RecordReader TakeReader()
		{
			if (this.pending == null)
			{
				this.pending = source.ReadNext();
			}
			if (this.pending != null)
			{
				AlgorithmInfo r = (AlgorithmInfo)(object)this.pending;
				this.pending = null;
				return new RecordReader(r);
			}
			return null;
		}

		public RecordWithArray TakeCollection()
		{
			if (this.pending == null)
			{
				this.pending = source.ReadNext();
			}
			if (this.pending != null)
			{
				OutputChunk r = (OutputChunk)(object)this.pending;
				this.pending = null;
				return (RecordWithArray)(object)Helper.Extract(r, 1, false, 17);
			}
			return null;
		}
	}
