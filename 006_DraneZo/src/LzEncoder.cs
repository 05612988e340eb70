/*
 * Turns a pixel sequence into a token stream of literals, cache indices and (distance, length)
 * copies, and estimates what a stream costs. Three producers fill the ChunkedWriter. One is a
 * greedy matcher with one-step lookahead. One only tries the previous pixel and the previous row.
 * The third fills per-position best costs, traces the chosen step lengths back, then replays them.
 * ComputeCost builds a histogram over a finished stream, and TryApplyColorCache rewrites its
 * literals into cache indices; each producer resets the writer before writing, and those that
 * search the shared match context reset it too.
 */
using System;

internal sealed class LzEncoder : Transformer
{
	/// <summary>
	/// Walks left to right, taking at each position the longest match the context finds or else a
	/// literal. Positions are inserted into the context as they pass, so later searches can refer
	/// back to them.
	/// </summary>
	protected override bool TryEvaluateGreedy(Transformer.SearchContext context, int cacheBits, bool fastMode, ChunkedWriter writer)
	{
		bool clearCache = false;
		bool useCache = cacheBits > 0;
		int overhead = ComputeOverhead(context.Quality, fastMode);
		int budget = ClampBudget(context.Quality, context.Width);
		// Counts literals since the last match: it starts at 32 and each match resets it to 8.
		// Once it reaches zero, each literal step emits a second literal without searching.
		int literalCountdown = 32;
		ValueTable2 cache;
		if (useCache)
		{
			clearCache = true;
			cache = new ValueTable2(cacheBits);
		}
		else
		{
			cache = new ValueTable2(0);
		}
		writer.Reset();
		context.Context.Reset();
		int i = 0;
		// The last two pixels are never matched here; the tail loop below writes them as literals.
		while (i < context.Area - 2)
		{
			int offset = 0;
			int length = 0;
			int limit = ClampLimit(context.Area - i);
			context.Context.FindLongestMatch(i, context.Source, limit, budget, overhead, out offset, out length);
			// Copies shorter than 2 are rejected, and length-2 copies are kept only if their
			// offset is at most 512.
			if (length > 2 || (length == 2 && offset <= 512))
			{
				literalCountdown = 8;
				context.Context.InsertAt(context.Source, i);
				// Lazy step: for a match under a quarter of the limit, position i+1 is also tried.
				// For example, length 5 here and 7 there makes pixel i a literal and takes the
				// 7-long copy instead.
				if (length < limit >> 2 && !fastMode)
				{
					int nextOffset = 0;
					int nextLength = 0;
					context.Context.FindLongestMatch(i + 1, context.Source, limit - 1, budget, overhead, out nextOffset, out nextLength);
					if (nextLength > length + 1)
					{
						writer.WriteInt(context.Source[i], useCache, cache);
						i++;
						length = nextLength;
						offset = nextOffset;
					}
				}
				writer.Add(new TypedValue(offset, (short)length));
				if (useCache)
				{
					for (int j = 0; j < length; j++)
					{
						cache.Add(context.Source[i + j]);
					}
				}
				// Interior positions are indexed only for offsets of 3 or more that differ from
				// the row width. Every second position is indexed up to the last eight, then each
				// of those, and the clamp on end keeps the final pixel out.
				if (offset >= 3 && offset != context.Width)
				{
					int end = (length < context.Area - 1 - i) ? length : (context.Area - 1 - i);
					int j = 2;
					for (; j < end - 8; j += 2)
					{
						context.Context.InsertAt(context.Source, i + j);
					}
					for (; j < end; j++)
					{
						context.Context.InsertAt(context.Source, i + j);
					}
				}
				i += length;
			}
			else
			{
				writer.WriteInt(context.Source[i], useCache, cache);
				context.Context.InsertAt(context.Source, i);
				i++;
				literalCountdown--;
				if (literalCountdown <= 0)
				{
					writer.WriteInt(context.Source[i], useCache, cache);
					context.Context.InsertAt(context.Source, i);
					i++;
				}
			}
		}
		for (; i < context.Area; i++)
		{
			writer.WriteInt(context.Source[i], useCache, cache);
		}
		if (clearCache)
		{
			cache.Clear();
		}
		return true;
	}

	/// <summary>
	/// Needs no match search: at each position it measures the run against the previous pixel
	/// (offset 1) and, from the second row on, against the pixel one row up (offset Width). It
	/// takes the longer run if it reaches 4, with ties going to offset 1; the first pixel is always
	/// a literal, since neither reference exists for it.
	/// </summary>
	protected override bool TryEvaluateAlternate(Transformer.SearchContext context, ChunkedWriter writer)
	{
		bool useCache = context.GetRemaining() > 0;
		ValueTable2 cache = new ValueTable2(context.GetRemaining());
		writer.Reset();
		writer.WriteInt(context.Source[0], useCache, cache);
		int num = 1;
		while (num < context.Area)
		{
			int limit = ClampLimit(context.Area - num);
			int minLength = 4;
			int previousRun = this.GetMatchLength(context.Source, num, context.Source, num - 1, 0, limit);
			int previousRow = (num < context.Width) ? 0 : this.GetMatchLength(context.Source, num, context.Source, num - context.Width, 0, limit);
			if (previousRun >= previousRow && previousRun >= minLength)
			{
				writer.Add(new TypedValue(1, (short)previousRun));
				num += previousRun;
			}
			else if (previousRow >= minLength)
			{
				writer.Add(new TypedValue(context.Width, (short)previousRow));
				if (useCache)
				{
					for (int i = 0; i < previousRow; i++)
					{
						cache.Add(context.Source[num + i]);
					}
				}
				num += previousRow;
			}
			else
			{
				writer.WriteInt(context.Source[num], useCache, cache);
				num++;
			}
		}
		if (useCache)
		{
			cache.Clear();
		}
		return true;
	}

	/// <summary>
	/// Replays the stream over a histogram while mirroring the cache state the stream implies, so
	/// hits count as cache symbols rather than colors. position walks the source in step with the
	/// tokens, so the stream must cover the source in order.
	/// </summary>
	protected override double ComputeCost(Transformer.SearchContext context, int cacheBits, ChunkedWriter writer)
	{
		bool useCache = cacheBits > 0;
		ListCursor cursor = new ListCursor(writer);
		ColorHistogram histogram = new ColorHistogram(cacheBits);
		ValueTable2 cache;
		if (useCache)
		{
			cache = new ValueTable2(cacheBits);
		}
		else
		{
			cache = new ValueTable2(0);
		}
		if (!useCache)
		{
			while (cursor.TryMoveNext())
			{
				histogram.RecordPixel(cursor.GetCurrent());
				cursor.Advance();
			}
		}
		else
		{
			int position = 0;
			while (cursor.TryMoveNext())
			{
				TypedValue current = cursor.GetCurrent();
				// Literal token: a cache hit counts in LumaCounts at 280 plus the key. A miss
				// stores the pixel and counts its four bytes, lowest byte in SatCounts up to the
				// top byte in HueCounts.
				if (current.IsLong())
				{
					int pixel = context.Source[position++];
					long key = cache.ComputeHash(pixel);
					if (cache.Get(key) == pixel)
					{
						histogram.LumaCounts[280L + key]++;
					}
					else
					{
						cache.Set(key, pixel);
						histogram.SatCounts[pixel & 255]++;
						histogram.LumaCounts[pixel >> 8 & 255]++;
						histogram.ValueCounts[pixel >> 16 & 255]++;
						histogram.HueCounts[(int)(byte)(pixel >> 24)]++;
					}
				}
				else
				{
					// Copy token: length and distance are each mapped to a prefix code, and length
					// codes sit after the 256 byte slots in LumaCounts. Every copied pixel then
					// enters the cache; the do loop takes at least one pixel, so lengths here must
					// be one or more.
					int length = current.GetFlags();
					int code;
					int extraBits;
					BitPairTables.DecodeIndex(length, out code, out extraBits);
					histogram.LumaCounts[256 + code]++;
					BitPairTables.DecodeIndex(current.ToInt(), out code, out extraBits);
					histogram.ChromaCounts[code]++;
					do
					{
						cache.Add(context.Source[position++]);
						length--;
					}
					while (length != 0);
				}
				cursor.Advance();
			}
		}
		// Each cache bit adds 4 to the cost; for example, cacheBits 10 adds 40.
		return histogram.ComputeTotalCost() + 4.0 * (double)cacheBits;
	}

	/// <summary>
	/// Rewrites, in place, each literal whose value the cache already holds into a cache-index
	/// token, and adds misses to the cache. Copies feed the cache with the source pixels they
	/// cover, so the cache follows the stream's order.
	/// </summary>
	protected override bool TryApplyColorCache(Transformer.SearchContext context, ChunkedWriter writer)
	{
		int position = 0;
		ValueTable2 cache = new ValueTable2(context.GetRemaining());
		ListCursor cursor = new ListCursor(writer);
		while (cursor.TryMoveNext())
		{
			TypedValue current = cursor.GetCurrent();
			if (current.IsLong())
			{
				int key = current.GetValue();
				if (cache.Contains(key))
				{
					int index = (int)cache.ComputeHash(key);
					cursor.SetCurrent(new TypedValue(index));
				}
				else
				{
					cache.Add(key);
				}
				position++;
			}
			else
			{
				for (int i = 0; i < current.GetFlags(); i++)
				{
					cache.Add(context.Source[position++]);
				}
			}
			cursor.Advance();
		}
		cache.Clear();
		return true;
	}

	/// <summary>
	/// Either ComputeShortestPath or EmitPath can fail, and then so does this. lengths has
	/// Width*Height slots and holds, per end position, the length of the best step ending there.
	/// </summary>
	protected override bool TryEvaluateSwap(Transformer.SearchContext context, ChunkedWriter writer)
	{
		int size = context.Width * context.Height;
		LargeShortArray storage = new LargeShortArray((long)size);
		IShortIndexer lengths = storage.AsIndexer();
		if (!this.ComputeShortestPath(context, lengths, writer))
		{
			return false;
		}
		int start;
		int count;
		this.TraceBackPath(lengths, size, out start, out count);
		if (!this.EmitPath(context, lengths, start, count, writer))
		{
			return false;
		}
		return true;
	}

	private bool ComputeShortestPath(Transformer.SearchContext context, IShortIndexer lengths, ChunkedWriter writer)
	{
		bool useCache = context.GetRemaining() > 0;
		// The table has 280 slots plus 2^bits when a cache is used, e.g. 280 + 1024 = 1304 with 10
		// bits.
		SampleTable costs = new SampleTable(280 + ((context.GetRemaining() > 0) ? (1 << context.GetRemaining()) : 0));
		int longMatch = 32 + context.Quality;
		int shortCodeLimit = 2;
		int overhead = ComputeOverhead(context.Quality, false);
		int budget = ClampBudget(context.Quality, context.Width);
		costs.SetPosition(costs.GetTable().Length);
		ValueTable2 cache;
		if (useCache)
		{
			cache = new ValueTable2(context.GetRemaining());
		}
		else
		{
			cache = new ValueTable2(0);
		}
		if (!costs.Build(context.GetRemaining(), writer))
		{
			return false;
		}
		// totals[x] is the cheapest cost found so far for covering pixels 0..x; 1e38 marks a
		// position not yet reached.
		FloatBuffer buffer = new FloatBuffer((long)context.Area, 1e+38f);
		IIndexedFloatList totals = buffer.GetInner();
		lengths[0] = (short)0;
		context.Context.Reset();
		costs.RelaxEdgeWide(context.Source, context.Context, cache, 0, false, useCache, 0.0, totals, lengths);
		int i = 1;
		// previous is the cost up to pixel i-1, so a copy of length j+1 from i ends at i+j. For
		// example, i=10 with a 4-long match offers totals[11..13] with lengths 2, 3 and 4; length
		// 1 is left to RelaxEdgeWide.
		for (; i < context.Area - 1; i++)
		{
			double previous = totals[i - 1];
			int limit = ClampLimit(context.Area - i);
			int offset;
			int length;
			context.Context.FindLongestMatch(i, context.Source, limit, budget, overhead, out offset, out length);
			if (length >= 2)
			{
				int code = LookupCode(context.Width, offset);
				double distanceCost = previous + costs.GetSmallCost(code);
				for (int j = 1; j < length; j++)
				{
					double cost = distanceCost + costs.GetCost(j);
					if (totals[i + j] > cost)
					{
						totals[i + j] = (float)cost;
						lengths[i + j] = (short)(j + 1);
					}
				}
				// A long match with a small distance code is taken outright, and the covered
				// positions are not relaxed. The loop's i++ after i += length-1 lands on the first
				// pixel after the match, and the length threshold grows with Quality.
				if (length >= longMatch && code <= shortCodeLimit)
				{
					if (useCache)
					{
						for (int j = 0; j < length; j++)
						{
							cache.Add(context.Source[i + j]);
						}
					}
					int end = (length + i < context.Area - 1) ? (length + i) : (context.Area - 1);
					for (int j = i; j < end; j++)
					{
						context.Context.InsertAt(context.Source, j);
					}
					i += length - 1;
					continue;
				}
				// A match longer than 2 may not give the cheapest pair, so the best exact 2-long
				// match is priced separately for totals[i+1].
				if (length != 2)
				{
					context.Context.FindMatchWithLength(i, context.Source, 2, budget, out offset);
					int shortCode = LookupCode(context.Width, offset);
					double pairCost = previous + costs.GetSmallCost(shortCode) + costs.GetCost(1);
					if (totals[i + 1] > pairCost)
					{
						totals[i + 1] = (float)pairCost;
						lengths[i + 1] = (short)2;
					}
				}
			}
			costs.RelaxEdgeWide(context.Source, context.Context, cache, i, false, useCache, previous, totals, lengths);
		}
		// Reached only when the loop stopped exactly at the last pixel rather than a long match
		// jumping past it; the final relaxation passes true.
		if (i == context.Area - 1)
		{
			costs.RelaxEdgeWide(context.Source, context.Context, cache, i, true, useCache, totals[context.Area - 2], totals, lengths);
		}
		return true;
	}

	/// <summary>
	/// Replays the traced step lengths in order. Length 1 becomes a literal, or a cache index when
	/// the cache already holds the pixel. Any other length is searched again as an exact-length
	/// match at the current position, and context insertions stop before the last pixel.
	/// </summary>
	private bool EmitPath(Transformer.SearchContext context, IShortIndexer lengths, int start, int count, ChunkedWriter writer)
	{
		bool useCache = context.GetRemaining() > 0;
		int position = 0;
		int budget = ClampBudget(context.Quality, context.Width);
		ValueTable2 cache = null;
		if (useCache)
		{
			cache = new ValueTable2(context.GetRemaining());
		}
		writer.Reset();
		context.Context.Reset();
		for (int k = 0; k < count; k++)
		{
			int offset = 0;
			int length = lengths[start + k];
			if (length != 1)
			{
				context.Context.FindMatchWithLength(position, context.Source, length, budget, out offset);
				writer.Add(new TypedValue(offset, (short)length));
				if (useCache)
				{
					for (int j = 0; j < length; j++)
					{
						cache.Add(context.Source[position + j]);
					}
				}
				int end = (length < context.Area - 1 - position) ? length : (context.Area - 1 - position);
				for (int j = 0; j < end; j++)
				{
					context.Context.InsertAt(context.Source, position + j);
				}
				position += length;
			}
			else
			{
				TypedValue literal;
				if (useCache && cache.Contains(context.Source[position]))
				{
					literal = new TypedValue((int)cache.ComputeHash(context.Source[position]));
				}
				else
				{
					if (useCache)
					{
						cache.Add(context.Source[position]);
					}
					literal = new TypedValue((long)context.Source[position]);
				}
				writer.Add(literal);
				if (position + 1 < context.Area)
				{
					context.Context.InsertAt(context.Source, position);
				}
				position++;
			}
		}
		return true;
	}

	/// <summary>
	/// Rejects at once when the elements at offset differ, then counts equal elements from both
	/// starts up to limit. Callers pass 0, so 5,5,5,7 against 5,5,5,9 gives 3.
	/// </summary>
	private int GetMatchLength(IIndexedValues first, int firstStart, IIndexedValues second, int secondStart, int offset, int limit)
	{
		int length = 0;
		if (first[firstStart + offset] != second[secondStart + offset])
		{
			return 0;
		}
		while (length < limit && first[firstStart + length] == second[secondStart + length])
		{
			length++;
		}
		return length;
	}

	/// <summary>
	/// Walks back from the last index by each stored step length and packs those lengths into the
	/// array's tail, so lengths[start..start+count-1] reads front to back. For example, size 10
	/// with lengths[9]=3, [6]=1 and [5]=6 visits 9, 6 and 5 and leaves 6, 1, 3 at indices 7 to 9.
	/// Each write lands at or above the index just read, so no unread entry is overwritten; every
	/// visited length must be at least 1.
	/// </summary>
	private void TraceBackPath(IShortIndexer lengths, int size, out int start, out int count)
	{
		int write = size;
		int read = size - 1;
		while (read >= 0)
		{
			short length = lengths[read];
			write--;
			lengths[write] = length;
			read -= length;
		}
		start = write;
		count = size - write;
	}
}
