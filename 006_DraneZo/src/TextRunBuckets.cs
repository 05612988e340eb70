/// <summary>
/// Groups TextLayoutRun values into wzb buckets keyed by a double. Each bucket is held both in the
/// sorted list, for ordered access, and in a DefaultDictionary, for direct lookup.
/// </summary>
internal sealed class TextRunBuckets : System.Collections.Generic.SortedList<double, wzb>
{
  private DefaultDictionary<double, wzb> bucketsByKey = new DefaultDictionary<double, wzb>();

  public TextRunBuckets()
  {
  }

  public void AddItem(double key, TextLayoutRun run)
  {
    // A null result marks a key with no bucket yet. The first run for a key creates a bucket and
    // adds it to both collections, which keeps them in step.
    wzb bucket = this.bucketsByKey[key];
    if (bucket == null)
    {
      bucket = new wzb();
      this.bucketsByKey.Add(key, bucket);
      this.Add(key, bucket);
    }
    bucket.fzjg(run);
  }

  [System.Runtime.CompilerServices.IndexerName("hlyn")]
  public wzb this[double key]
  {
    get => this.bucketsByKey[key];
  }

  public wzb BucketAt(int index) => this.Values[index];

  public TextLayoutRun LastItem()
  {
    // Expects at least one bucket with at least one run, and returns the last run of the bucket
    // with the largest key.
    wzb bucket = this.BucketAt(this.Count - 1);
    return bucket[bucket.Count - 1];
  }

  public TextLayoutRun FirstItem()
  {
    wzb bucket = this.BucketAt(0);
    return bucket == null || bucket.Count <= 0 ? (TextLayoutRun) null : bucket[0];
  }
}
