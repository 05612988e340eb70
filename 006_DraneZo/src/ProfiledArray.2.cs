/*
 * ProfiledArray is a CachedItem array that can time its own accesses. The indexer and TryGetSlot
 * bracket each access with Start and Stop calls. When debug is set, one stopwatch for reads and
 * one for writes are created on first use, and PrintStats writes the access counts, total seconds
 * and slot count to the console.
 */
using System;

internal sealed class ProfiledArray
{
	internal ProfiledArray(int length, bool debug = false)
	{
		// Allocates length+1 slots, so indices 0 through length are valid.
		this.slots = new CachedItem[length + 1];
		this.profiling = debug;
	}

	public CachedItem this[int i]
	{
		get
		{
			this.StartRead();
			CachedItem result = this.slots[i];
			this.StopRead();
			return result;
		}
		set
		{
			this.StartWrite();
			this.slots[i] = value;
			this.StopWrite();
		}
	}

	public bool TryGetSlot(int c, out CachedItem val)
	{
		this.StartRead();
		val = this.slots[c];
		this.StopRead();
		// An unset slot reads as null, so TryGetSlot reports false for it.
		return val != null;
	}

	private void StartRead()
	{
		if (!this.profiling)
		{
			return;
		}
		if (this.readTimer == null)
		{
			this.readTimer = new System.Diagnostics.Stopwatch();
		}
		// Start resumes a stopped Stopwatch, so Elapsed sums the time of every read.
		this.readTimer.Start();
	}

	private void StopRead()
	{
		if (!this.profiling)
		{
			return;
		}
		this.readTimer.Stop();
		this.readCount++;
	}

	private void StartWrite()
	{
		if (!this.profiling)
		{
			return;
		}
		if (this.writeTimer == null)
		{
			this.writeTimer = new System.Diagnostics.Stopwatch();
		}
		this.writeTimer.Start();
	}

	private void StopWrite()
	{
		if (!this.profiling)
		{
			return;
		}
		this.writeTimer.Stop();
		this.writeCount++;
	}

	private float ReadSeconds()
	{
		if (this.readTimer != null)
		{
			return (float)this.readTimer.Elapsed.TotalSeconds;
		}
		// Gives 0 when no read was ever timed.
		return 0f;
	}

	private float WriteSeconds()
	{
		if (this.writeTimer != null)
		{
			return (float)this.writeTimer.Elapsed.TotalSeconds;
		}
		return 0f;
	}

	internal void PrintStats()
	{
		if (!this.profiling)
		{
			return;
		}
		Console.WriteLine(string.Format(StringTable2.GetString2(2121217429), this.readCount, this.ReadSeconds()));
		Console.WriteLine(string.Format(StringTable2.GetString2(2121217535), this.writeCount, this.WriteSeconds()));
		// The printed length includes the extra slot added in the constructor.
		Console.WriteLine(string.Format(StringTable2.GetString2(2121217484), this.slots.Length));
	}

	private readonly CachedItem[] slots;

	private readonly bool profiling;

	private int readCount;

	private int writeCount;

	private System.Diagnostics.Stopwatch readTimer;

	private System.Diagnostics.Stopwatch writeTimer;
}
