/*
 * Holds 24 long values, an int total and a list of Tracker entries for one owner. Each value is
 * reached through a plain getter and setter, with no validation and no coupling between fields.
 * Every long starts at -1, so a getter returns -1 until its setter has run, and that cannot be
 * told apart from a stored -1.
 */
using System.Collections.Generic;

internal sealed class StatisticsCounters
{
  /// <summary>
  /// All 24 long fields share the -1 starting value and are independent: setting one never changes
  /// another.
  /// </summary>
  private long seed = -1;
  private long weight = -1;
  private long bias = -1;
  private long scale = -1;
  private long mask = -1;
  private long shift = -1;
  private long offset = -1;
  private long firstSeen = -1;
  private long lastSeen = -1;
  private long minValue = -1;
  private long maxValue = -1;
  private long startOffset = -1;
  private long endOffset = -1;
  private long baseValue = -1;
  private long pivot = -1;
  private long delta = -1;
  private long limit = -1;
  private long gap = -1;
  private long span = -1;
  private long stride = -1;
  private long marker = -1;
  private long anchor = -1;
  private long origin = -1;
  private long cursor = -1;
  /// <summary>
  /// The total starts at 0 and changes only through AddToTotal, while the long fields are
  /// overwritten.
  /// </summary>
  private int total;
  /// <summary>
  /// Starts empty with room for three entries and grows as needed.
  /// </summary>
  private List<Tracker> entries = new List<Tracker>(capacity: 3);

  public long GetFirstSeen() => this.firstSeen;

  public void SetFirstSeen(long value) => this.firstSeen = value;

  public long GetLastSeen() => this.lastSeen;

  public void SetLastSeen(long value) => this.lastSeen = value;

  public long GetMinValue() => this.minValue;

  public void SetMinValue(long value) => this.minValue = value;

  public long GetMaxValue() => this.maxValue;

  public void SetMaxValue(long value) => this.maxValue = value;

  public long GetStartOffset() => this.startOffset;

  public void SetStartOffset(long value) => this.startOffset = value;

  public long GetEndOffset() => this.endOffset;

  public void SetEndOffset(long value) => this.endOffset = value;

  public long GetBase() => this.baseValue;

  public void SetBase(long value) => this.baseValue = value;

  public long GetLimit() => this.limit;

  public void SetLimit(long value) => this.limit = value;

  public long GetMarker() => this.marker;

  public void SetMarker(long value) => this.marker = value;

  public long GetAnchor() => this.anchor;

  public void SetAnchor(long value) => this.anchor = value;

  public long GetGap() => this.gap;

  public void SetGap(long value) => this.gap = value;

  public long GetSpan() => this.span;

  public void SetSpan(long value) => this.span = value;

  public long GetStride() => this.stride;

  public void SetStride(long value) => this.stride = value;

  public int GetTotal() => this.total;

  /// <summary>
  /// Adds rather than assigns, so calls accumulate: AddToTotal(2) followed by AddToTotal(3) leaves
  /// 5. The sum uses default unchecked int arithmetic and can wrap past int.MaxValue.
  /// </summary>
  public void AddToTotal(int value) => this.total = this.total + value;

  public long GetOrigin() => this.origin;

  public void SetOrigin(long value) => this.origin = value;

  public long GetCursor() => this.cursor;

  public void SetCursor(long value) => this.cursor = value;

  public long GetPivot() => this.pivot;

  public void SetPivot(long value) => this.pivot = value;

  public long GetDelta() => this.delta;

  public void SetDelta(long value) => this.delta = value;

  public long GetWeight() => this.weight;

  public void SetWeight(long value) => this.weight = value;

  public long GetBias() => this.bias;

  public void SetBias(long value) => this.bias = value;

  public long GetScale() => this.scale;

  public void SetScale(long value) => this.scale = value;

  public long GetMask() => this.mask;

  public void SetMask(long value) => this.mask = value;

  public long GetShift() => this.shift;

  public void SetShift(long value) => this.shift = value;

  public long GetOffset() => this.offset;

  public void SetOffset(long value) => this.offset = value;

  public long GetSeed() => this.seed;

  public void SetSeed(long value) => this.seed = value;

  /// <summary>
  /// Returns the live list itself, so changes a caller makes are seen here and by AddEntry.
  /// </summary>
  public List<Tracker> GetEntries() => this.entries;

  public void AddEntry(Tracker value) => this.entries.Add(value);
}
