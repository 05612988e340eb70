/*
 * Caches vectors of doubles by a key packed from the input array, a 32-bit key by default or a
 * 64-bit key when mod exceeds 4. Saved values are quantized to one byte each and stored in blocks
 * of 1024 entries, each entry taking dimension bytes, with a dictionary mapping each key to its
 * entry index. A lookup checks ArrayCache first, and on a block hit it refills ArrayCache. After
 * entry index 300000, the next save clears the blocks and dictionaries and restarts at index 0.
 */
using System;
using System.Collections.Generic;

internal sealed class ResultCache2
{
int blockSize = 0;
int dimension;
ArrayCache cache = null;
bool useWideKeys = false;
Dictionary<uint, int> narrowIndex = new Dictionary<uint, int>();
Dictionary<ulong, int> wideIndex = new Dictionary<ulong, int>();
int lastIndex = -1;
List<byte[]> blocks = new List<byte[]>();
int maxEntries = 300000;
internal ResultCache2(int mod, int dim)
{
dimension = dim;
if (cache == null)
{
cache = new ArrayCache(dimension);
}
blockSize = 1024 * dimension;
if (mod > 4)
useWideKeys = true;
Reset();
}
void Reset()
{
lastIndex = -1;
blocks = new List<byte[]>();
narrowIndex.Clear();
wideIndex.Clear();
}
internal bool TryLookup(double[] ar, double[] re)
{//CacheGet
if (!useWideKeys)
return TryLookupNarrow(ar, re);
else
return TryLookupWide(ar, re);
}
internal void Save(double[] ar, double[] values)
{//CacheAdd
if (!useWideKeys)
SaveNarrow(ar, values);
else
SaveWide(ar, values);
}
bool TryLookupNarrow(double[] ar, double[] re)
{
int i;
uint key = (uint)PdfUtility.PackBytesToUInt(ar);
{
bool flag = cache.TryGet(key, re);
if (flag)
return true;
}
{
int index;
if (narrowIndex.TryGetValue(key, out index))
{
byte[] data;
int offset;
GetSlot(index, out data, out offset);
for (i = 0; i < re.Length; i++)
{
// Bytes are scaled back toward 0..1, so a saved 0.5, stored as 127, reads back as about 0.498.
re[i] = (data[offset + i] / 255.0);
}
cache.Store(key, re);
return true;
}
}
re = null;
return false;
}
bool TryLookupWide(double[] ar, double[] re)
{
int i;
ulong key = PdfUtility.PackBytesToULong(ar);
{
bool flag = cache.TryGet(key, re);
if (flag)
return true;
}
{
int index;
if (wideIndex.TryGetValue(key, out index))
{
byte[] data;
int offset;
GetSlot(index, out data, out offset);
for (i = 0; i < re.Length; i++)
{
re[i] = (data[offset + i] / 255.0);
}
cache.Store(key, re);
return true;
}
}
re = null;
return false;
}
void SaveNarrow(double[] ar, double[] values)
{
uint key = (uint)PdfUtility.PackBytesToUInt(ar);
if (lastIndex >= maxEntries)
Reset();
lastIndex++;
byte[] data;
int offset;
GetSlot(lastIndex, out data, out offset);
for (int i = 0; i < values.Length; i++)
{
data[offset + i] = (byte)(values[i] * (byte)(255));
}
// Dictionary.Add throws when the same key was already saved since the last reset.
narrowIndex.Add(key, lastIndex);
cache.Store(key, values);
}
void SaveWide(double[] ar, double[] values)
{
ulong key = PdfUtility.PackBytesToULong(ar);
if (lastIndex >= maxEntries)
Reset();
lastIndex++;
byte[] data;
int offset;
{
GetSlot(lastIndex, out data, out offset);
for (int i = 0; i < values.Length; i++)
{
data[offset + i] = (byte)(values[i] * (byte)(255));
}
wideIndex.Add(key, lastIndex);
cache.Store(key, values);
}
}
void GetSlot(int index, out byte[] data, out int offset)
{
// Because blockSize is 1024 times dimension, with a dimension of 3 index 1500 lands in block 1 at
// offset 1428.
int block = index * dimension / blockSize;
while (block >= blocks.Count)
{
blocks.Add(new byte[blockSize]);
}

offset = index * dimension - blockSize * block;
data = blocks[block];
}
}
