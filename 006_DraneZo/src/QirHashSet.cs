/*
 * A set of RecordHeader6 records indexed directly by GetSequence(): buckets[i] holds null, a
 * single record, or a List of records with sequence i. Records that RecordHeaderComparer finds
 * equal are stored once. Add grows buckets to cover the index and promotes a single record to a
 * list when a second distinct record arrives. Remove collapses a list back to one record when only
 * one remains. The nested enumerator visits records by ascending sequence and, within a bucket, in
 * insertion order; ToArray and CopyTo depend on it, while Count scans buckets itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
internal sealed class QirHashSet : ICollection<RecordHeader6>
{
  /// <summary>
  /// Highest sequence ever passed to Add; Remove never lowers it.
  /// </summary>
  private int maxIndex;
  /// <summary>
  /// Slots are typed object because each holds null, a RecordHeader6 or a
  /// List&lt;RecordHeader6&gt;.
  /// </summary>
  private List<object> buckets = new List<object>();
  public QirHashSet()
  {
  }

  /// <summary>
  /// Shared by all instances; two records are treated as the same when Compare returns 0.
  /// </summary>
  private static RecordHeader6.RecordHeaderComparer comparer = new RecordHeader6.RecordHeaderComparer();
  public void AddRange(ICollection<RecordHeader6> items)
  {
    foreach (RecordHeader6 item in items)
    {
      if (item == null)
        continue;
      Add(item);
    }
  }

  public void Add(RecordHeader6 item)
  {
    if (item == null)
      return;
    int index = item.GetSequence();
    if (maxIndex < index)
      maxIndex = index;
    // Adds index - Count + 1 null slots, so Count becomes index + 1: on an empty set, index 3
    // gives missing 3, 2, 1, 0 and four slots. When index is already covered, missing starts
    // negative and nothing is added.
    for (int missing = index - buckets.Count; missing >= 0; --missing)
      buckets.Add(null);
    if (buckets[index] == null)
      buckets[index] = item;
    else
    {
      // A null result here means the slot holds a single record.
      List<RecordHeader6> list = buckets[index] as List<RecordHeader6>;
      if (list == null)
      {
        RecordHeader6 existing = buckets[index] as RecordHeader6;
        // A duplicate of the single record is ignored and the slot is not promoted.
        if (comparer.Compare(existing, item) == 0)
          return;
        list = new List<RecordHeader6>();
        list.Add(existing);
        buckets[index] = list;
      }
      else
      {
        foreach (RecordHeader6 existing in list)
        {
          if (comparer.Compare(existing, item) == 0)
            return;
        }
      }
      // Appending keeps insertion order within a bucket, which the enumerator follows.
      list.Add(item);
    }
  }

  public bool Contains(RecordHeader6 item)
  {
    if (item == null)
      return false;
    int index = item.GetSequence();
    // A sequence past the last slot was never added.
    if (buckets.Count > index)
    {
      object bucket = buckets[index];
      List<RecordHeader6> list = bucket as List<RecordHeader6>;
      if (list != null)
      {
        foreach (RecordHeader6 existing in list)
        {
          if (comparer.Compare(existing, item) == 0)
            return true;
        }
        return false;
      }
      else
      {
        return bucket != null && comparer.Compare((RecordHeader6) bucket, item) == 0;
      }
    }
    return false;
  }

  /// <summary>
  /// Recomputed on each call by walking every slot, including empty ones.
  /// </summary>
  public int Count
  {
    get
    {
      int total = 0;
      foreach (object bucket in buckets)
      {
        List<RecordHeader6> list = bucket as List<RecordHeader6>;
        if (list != null)
          total += list.Count;
        else if (bucket != null)
          ++total;
      }
      return total;
    }
  }

  public bool IsReadOnly
  {
    get
    {
      return false;
    }
  }

  public IEnumerator<RecordHeader6> GetEnumerator()
  {
    return new QirHashSetEnumerator(this);
  }
  IEnumerator IEnumerable.GetEnumerator()
  {
    return GetEnumerator();
  }

  public bool Remove(RecordHeader6 item)
  {
    // Returns true only when a matching record was found and removed.
    List<RecordHeader6> list = null;
    int index = item.GetSequence();
    if (index < buckets.Count)
    {
      if (buckets[index] is List<RecordHeader6>)
      {
        list = buckets[index] as List<RecordHeader6>;
        for (int i = 0; i < list.Count; ++i)
        {
          if (comparer.Compare(list[i], item) == 0)
          {
            list.RemoveAt(i);
            // Two records minus one collapses back to a plain record; a list of three stays a list
            // of two.
            if (list.Count == 1)
              buckets[index] = list[0];
            return true;
          }
        }
      }
      else if (buckets[index] != null && comparer.Compare((RecordHeader6) buckets[index], item) == 0)
      {
        // The slot becomes null but stays in place, so buckets.Count never shrinks.
        buckets[index] = null;
        return true;
      }
      return false;
    }
    return false;
  }

  public RecordHeader6[] ToArray()
  {
    // Sized from Count, which counts records the same way the enumerator visits them.
    RecordHeader6[] result = new RecordHeader6[Count];
    int position = 0;
    foreach (RecordHeader6 item in this)
      result[position++] = item;
    return result;
  }

  private void RemoveItems(List<RecordHeader6> target, List<RecordHeader6> toRemove)
  {
    foreach (RecordHeader6 item in toRemove)
      target.Remove(item);
  }

  /// <summary>
  /// Only buckets holding lists are touched. The first pass drops records whose GetValueKind() is
  /// (CertificateStatus)1, but keeps the first record if every record matches. If more than one
  /// record remains, the second pass drops those whose eoks() returns 0. Lists are not collapsed
  /// afterwards.
  /// </summary>
  public void PruneBuckets()
  {
    List<RecordHeader6> list = null, toRemove = null;
    foreach (object bucket in buckets)
    {
      if (bucket is List<RecordHeader6>)
      {
        list = bucket as List<RecordHeader6>;
        toRemove = new List<RecordHeader6>();
        foreach (RecordHeader6 item in list)
        {
          if (item.GetValueKind() == (CertificateStatus) 1)
            toRemove.Add(item);
        }
        // With three matching records, toRemove loses its first entry, so list[0] survives and two
        // are removed.
        if (list.Count == toRemove.Count)
          toRemove.RemoveAt(0);
        RemoveItems(list, toRemove);
        if (list.Count > 1)
        {
          foreach (RecordHeader6 item in list)
          {
            if (item.eoks() == 0)
              toRemove.Add(item);
          }
          RemoveItems(list, toRemove);
        }
      }
    }
  }

  /// <summary>
  /// Matches on GetSequence and GetSecondary rather than the comparer; the slot is chosen by
  /// sequence.
  /// </summary>
  public RecordHeader6 Find(int sequence, int secondary)
  {
    RecordHeader6 item = null;
    if (sequence < buckets.Count)
    {
      object bucket = buckets[sequence];
      if (bucket == null)
        return null;
      item = bucket as RecordHeader6;
      if (item != null)
      {
        if (item.GetSequence() == sequence && item.GetSecondary() == secondary)
          return item;
        return null;
      }
      List<RecordHeader6> list = bucket as List<RecordHeader6>;
      if (list != null)
      {
        int i, count = list.Count;
        for (i = 0; i < count; ++i)
        {
          item = list[i];
          if (item != null && item.GetSequence() == sequence && item.GetSecondary() == secondary)
            return item;
        }
      }
    }
    return null;
  }

  public void Clear()
  {
    buckets.Clear();
  }

  public void CopyTo(RecordHeader6[] array, int arrayIndex)
  {
    foreach (RecordHeader6 item in this)
    {
      array.SetValue(item, arrayIndex++);
    }
  }

  public int GetMaxIndex()
  {
    return maxIndex;
  }

  /// <summary>
  /// Throws on the first failed check. It checks that sequences 1 to 3 give four slots and are
  /// enumerated in order, and that Remove leaves a null slot. It checks that a repeated (2,0,0) is
  /// stored once, so slot 2 holds three records in insertion order and five records in total.
  /// Finally, removing two of those three must collapse the slot to the single (2,1,0).
  /// </summary>
  internal static void SelfTest()
  {
    QirHashSet set = new QirHashSet();
    set.Add(new RecordHeader6(1, 0, 0));
    set.Add(new RecordHeader6(2, 0, 0));
    set.Add(new RecordHeader6(3, 0, 0));
    if (set.buckets.Count != 4)
      throw new Exception(StringDecoder2.GetString(1581182585));
    List<RecordHeader6> items = new List<RecordHeader6>();
    foreach (RecordHeader6 item in set)
      items.Add(item);
    if (items.Count != 3)
      throw new Exception(StringDecoder2.GetString(1581182585));
    if (items[0].GetSequence() != 1)
      throw new Exception(StringDecoder2.GetString(1581182585));
    if (items[1].GetSequence() != 2)
      throw new Exception(StringDecoder2.GetString(1581182585));
    if (items[2].GetSequence() != 3)
      throw new Exception(StringDecoder2.GetString(1581182585));
    set.Remove(items[1]);
    if (set.buckets.Count != 4)
      throw new Exception(StringDecoder2.GetString(1581182585));
    if (set.buckets[2] != null)
      throw new Exception(StringDecoder2.GetString(1581182585));
    items = new List<RecordHeader6>();
    foreach (RecordHeader6 item in set)
      items.Add(item);
    if (items.Count != 2)
      throw new Exception(StringDecoder2.GetString(1581182585));
    if (items[0].GetSequence() != 1)
      throw new Exception(StringDecoder2.GetString(1581182585));
    if (items[1].GetSequence() != 3)
      throw new Exception(StringDecoder2.GetString(1581182585));
    set.Add(new RecordHeader6(2, 0, 0));
    set.Add(new RecordHeader6(2, 0, 0));
    set.Add(new RecordHeader6(2, 1, 0));
    set.Add(new RecordHeader6(2, 2, 0));
    if (set.buckets.Count != 4)
      throw new Exception(StringDecoder2.GetString(1581182585));
    if (!(set.buckets[2] is List<RecordHeader6>))
      throw new Exception(StringDecoder2.GetString(1581182585));
    if ((set.buckets[2] as List<RecordHeader6>).Count != 3)
      throw new Exception(StringDecoder2.GetString(1581182585));
    if ((set.buckets[2] as List<RecordHeader6>)[2].GetSecondary() != 2)
      throw new Exception(StringDecoder2.GetString(1581182585));
    items = new List<RecordHeader6>();
    foreach (RecordHeader6 item in set)
      items.Add(item);
    if (items.Count != 5)
      throw new Exception(StringDecoder2.GetString(1581182585));
    set.Remove(new RecordHeader6(2, 2, 0));
    set.Remove(new RecordHeader6(2, 0, 0));
    if (set.buckets[2] is List<RecordHeader6>)
      throw new Exception(StringDecoder2.GetString(1581182585));
    if ((set.buckets[2] as RecordHeader6).GetSequence() != 2 || (set.buckets[2] as RecordHeader6).GetSecondary() != 1)
      throw new Exception(StringDecoder2.GetString(1581182585));
  }

  /// <summary>
  /// Reads the set's buckets live; bucketIndex is the current slot and listIndex is -1 unless the
  /// current record sits inside a list.
  /// </summary>
  private sealed class QirHashSetEnumerator : IEnumerator<RecordHeader6>, IEnumerator, IDisposable
  {
    private QirHashSet set;
    private int bucketIndex = -1;
    private int listIndex = -1;
    public QirHashSetEnumerator(QirHashSet set)
    {
      this.set = set;
    }

    public object Current
    {
      get
      {
        return ((IEnumerator<RecordHeader6>) this).Current;
      }
    }

    public void Reset()
    {
      bucketIndex = -1;
      listIndex = -1;
    }

    RecordHeader6 IEnumerator<RecordHeader6>.Current
    {
      get
      {
        // listIndex is used only when the current slot holds a list.
        if (set.buckets[bucketIndex] is List<RecordHeader6>)
          return (set.buckets[bucketIndex] as List<RecordHeader6>)[listIndex];
        return set.buckets[bucketIndex] as RecordHeader6;
      }
    }

    public bool MoveNext()
    {
      if (bucketIndex >= set.buckets.Count)
        return false;
      else if (listIndex >= 0)
      {
        // Inside a list, advance within it; past its end, reset to -1 and fall through to the next
        // slot.
        ++listIndex;
        if (listIndex >= (set.buckets[bucketIndex] as List<RecordHeader6>).Count)
          listIndex = -1;
        else
          return true;
      }
      // With slots [null, A, [B, C]], successive calls yield A, then B with listIndex 0, then C
      // with listIndex 1, then return false.
      ++bucketIndex;
      var count = set.buckets.Count;
      while (bucketIndex < count)
      {
        if (set.buckets[bucketIndex] != null)
        {
          List<RecordHeader6> list = set.buckets[bucketIndex] as List<RecordHeader6>;
          if (list != null)
          {
            // Empty lists are skipped rather than yielding a record.
            if (list.Count > 0)
            {
              listIndex = 0;
              return true;
            }
          }
          else
            return true;
        }
        ++bucketIndex;
      }
      return false;
    }

    public void Dispose()
    {
    }
  }
}
