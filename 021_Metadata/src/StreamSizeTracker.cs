/*
 * Passes a stream's size in megabytes of 1,048,576 bytes to ln.csv(), along with the number of 20
 * MB chunks rounded up. For example, 50 MB gives 3.
 */
using System;
using System.Collections.Generic;
using System.IO;
internal sealed class StreamSizeTracker : PackageStorage {
protected readonly System.Collections.Generic.Dictionary<int, int> sizeCounts = new System.Collections.Generic.Dictionary<int, int>();
public StreamSizeTracker() {
}
public void TrackStreamSize(System.IO.Stream stream) {
double megabytes = stream.Length / 1.048576e+06;
ln.csv().csv(megabytes);
ln.csv().csw((long)System.Math.Ceiling(megabytes / 20d));
}
}
