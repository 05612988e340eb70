/*
 * Writes ResizableBox items to disk as plain files or archives, optionally cut into numbered
 * batches. The static Write methods build an exporter and hand a whole list to WriteAll, while
 * Reset instead drains entries from the store one at a time, passes each to the cache and writes
 * batches as they fill. Both routes end in WriteBatch, which picks plain files or archives by
 * constructor and one output per item or per batch by perItem. Every output is an AncestorNode
 * built from its items and serialized through Decoder.cjnx.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed class FileExporter : IRepository2<ResizableBox>, IBoundedCounter<ResizableBox> {
    /// <summary>
    /// Guards every change to activeCount; the volatile field is also read without the lock as a
    /// quick refusal in TryAcquire.
    /// </summary>
    private object syncRoot = new object();
    /// <summary>
    /// Defaults to Int32.MaxValue, so WriteAll makes one batch for any list.
    /// </summary>
    private readonly int batchSize = Int32.MaxValue;
    private volatile int activeCount;
    private IndexedPageQueue<ResizableBox> store;
    private IFrameSink<ResizableBox> cache;
    private readonly string outputPath;
    /// <summary>
    /// When true, each item gets its own archive entry or its own file instead of one shared output
    /// per batch.
    /// </summary>
    private readonly bool perItem;
    private readonly string dumpPath;
    /// <summary>
    /// Set only by the constructor without dumpPath, which also leaves dumpPath null; when true,
    /// WriteBatch writes plain files and never archives.
    /// </summary>
    private readonly bool plainFiles;

    public FileExporter(string outputPath, bool perItem, string dumpPath) {
        this.outputPath = outputPath;
        this.perItem = perItem;
        this.dumpPath = dumpPath;
    }

    public FileExporter(string outputPath, bool perItem, int batchSize, string dumpPath) : this(outputPath, perItem, dumpPath) {
        this.batchSize = batchSize;
    }

    public FileExporter(string outputPath, bool perItem, int batchSize) : this(outputPath, perItem, batchSize, (string)null) {
        this.plainFiles = true;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IndexedPageQueue<ResizableBox> GetStore() {
        return this.store;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetStore(IndexedPageQueue<ResizableBox> store) {
        this.store = store;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IFrameSink<ResizableBox> GetCache() {
        return this.cache;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetCache(IFrameSink<ResizableBox> cache) {
        this.cache = cache;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetCount() {
        return 1;
    }

    public void SetCount(int count) {
    }

    /// <summary>
    /// Needs both store and cache, else ArgumentException. A refusal from TryAcquire returns before
    /// the try, so activeCount is not decremented for a run that never incremented it.
    /// </summary>
    public void Reset() {
        if (this.store == null) {
            throw new System.ArgumentException(StringTable5.Lookup(-844221309));
        }

        if (this.cache == null) {
            throw new System.ArgumentException(StringTable5.Lookup(-844221277));
        }

        if (!this.TryAcquire()) {
            TraceLog.Write(StringTable5.Lookup(-844750478), this);
            return;
        }

        try {
            TraceLog.Write(StringTable5.Lookup(-844750591), this);
            List<ResizableBox> list = new List<ResizableBox>();
            // single stays true only while no full batch has been flushed, so a run that never
            // reaches batchSize writes its leftovers to outputPath itself.
            bool single = true;
            int i = 1;
            while (true) {
                System.Collections.Generic.KeyValuePair<int, ResizableBox> entry = this.store.__n0477f58692bb191d562d8d71();
                // A key of -1 or a null value marks the store as exhausted.
                if (entry.Key == -1 || entry.Value == null) {
                    break;
                }

                if (this.cache.fvio()) {
                    break;
                }

                // The entry joins the batch before the cache sees it, so an entry after which
                // fvin() reports true is still written with the leftovers.
                list.Add(entry.Value);
                TraceLog.Write($"{StringTable5.Lookup(-844391547)}{entry.Key}", this);
                if (list.Count == this.batchSize) {
                    // Batch i covers 1-based positions (i-1)*batchSize+1 to i*batchSize; with
                    // batchSize 3 the second batch is 4 to 6.
                    int first = (i - 1) * this.batchSize + 1;
                    int last = i * this.batchSize;
                    single = false;
                    this.WriteBatch(first, last, i, single, list);
                    list.Clear();
                    TraceLog.Write($"{StringTable5.Lookup(-844391512)}{i}{StringTable5.Lookup(-844391493)}", this);
                    i++;
                }

                this.cache.__n0e5adb02bc38ca699b6bf8d1(new IntPair(entry.Key), entry.Value, null, null);
                if (this.cache.fvin()) {
                    break;
                }
            }

            // With batchSize 3 and 7 entries, 1-3 and 4-6 were flushed in the loop and this writes
            // entry 7 as range 7 to 7 with single false; with only 2 entries they are written with
            // single still true.
            if (list.Count > 0) {
                int first1 = (i - 1) * this.batchSize + 1;
                int last1 = Math.Min(i * this.batchSize, (i - 1) * this.batchSize + list.Count);
                this.WriteBatch(first1, last1, i, single, list);
                list.Clear();
                TraceLog.Write($"{StringTable5.Lookup(-844391512)}{i}{StringTable5.Lookup(-844391493)}", this);
            }
        } catch (Exception ex) {
            this.cache.fvij(ex);
        } finally {
            this.cache.fvip();
            lock (this.syncRoot) {
                this.activeCount--;
            }

            TraceLog.Write(StringTable5.Lookup(-844750478), this);
        }
    }

    private bool TryAcquire() {
        // With GetCount at 1, a caller is admitted while activeCount is 0 or 1 and refused from 2
        // upward.
        if (this.activeCount > this.GetCount()) {
            return false;
        }

        // A ThreadInterruptedException while waiting for the lock is swallowed and the check is
        // retried.
        while (true) {
            try {
                lock ((this.syncRoot)) {
                    if (this.activeCount > this.GetCount()) {
                        return false;
                    }

                    this.activeCount++;
                    return true;
                }
            } catch (ThreadInterruptedException) {
            }
        }
    }

    public static void Write(System.Collections.Generic.IList<ResizableBox> items, string path, bool perItem, string dumpPath) {
        Write(items, path, perItem, Int32.MaxValue, dumpPath);
    }

    public static void Write(System.Collections.Generic.IList<ResizableBox> items, string path, bool perItem, int batchSize, string dumpPath) {
        new FileExporter(path, perItem, batchSize, dumpPath).WriteAll(items);
    }

    public static void Write(System.Collections.Generic.IList<ResizableBox> items, string path, bool perItem) {
        Write(items, path, perItem, Int32.MaxValue);
    }

    public static void Write(System.Collections.Generic.IList<ResizableBox> items, string path, bool perItem, int batchSize) {
        new FileExporter(path, perItem, batchSize).WriteAll(items);
    }

    /// <summary>
    /// Each pass copies the whole list and takes positions start to min; 7 items with batchSize 3
    /// give 1-3, 4-6 and 7-7, and single is true only when the list fits in one batch. An empty
    /// list still yields one call with no items and single true. With batchSize 0, min stays 0, so
    /// the loop ends only for an empty list.
    /// </summary>
    private void WriteAll(System.Collections.Generic.IList<ResizableBox> items) {
        int i = 1;
        int min;
        int start;
        do {
            start = (i - 1) * this.batchSize + 1;
            min = Math.Min(i * this.batchSize, items.Count);
            this.WriteBatch(start, min, i, (items.Count <= this.batchSize), (new List<ResizableBox>((System.Collections.Generic.IEnumerable<ResizableBox>)items)).GetRange(start - 1, min - start + 1));
            i++;
        } while (min < items.Count);
    }

    private void WriteBatch(int first, int last, int batchNumber, bool single, System.Collections.Generic.List<ResizableBox> items) {
        // Because only the constructor without dumpPath sets plainFiles, the static Write
        // overloads taking dumpPath always produce archives, even when dumpPath is null.
        if (this.plainFiles) {
            this.WriteFiles(first, last, single, items);
            return;
        }

        this.WriteArchive(first, last, batchNumber, single, items);
    }

    private void WriteArchive(int first, int last, int batchNumber, bool single, List<ResizableBox> items) {
        if (this.perItem) {
            this.WriteArchivePerItem(first, last, single, items);
            return;
        }

        this.WriteArchiveSingle(first, last, batchNumber, single, items);
    }

    private void WriteArchivePerItem(int first, int last, bool single, System.Collections.Generic.List<ResizableBox> items) {
        // A lone batch goes to outputPath; otherwise the name joins the directory, base name, a
        // string-table separator, first, another separator, last and the extension. Entries are
        // named from each item's overall position, and this path is not passed through
        // NormalizeSlashes.
        string path = single ? this.outputPath : Path.GetDirectoryName(this.outputPath) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(this.outputPath) + StringTable5.Lookup(-844751033) + first + StringTable5.Lookup(-844748075) + last + Path.GetExtension(this.outputPath);
        using (FileStream fileStream = new FileStream(path, FileMode.Create)) {
            ArchiveWriter writer = new ArchiveWriter(fileStream);
            for (int i = 0; i < items.Count; i++) {
                this.WriteEntry(writer, GetEntryName(first + i), new ResizableBox[] { items[i] });
            }

            writer.Save();
        }
    }

    private void WriteArchiveSingle(int first, int last, int batchNumber, bool single, System.Collections.Generic.List<ResizableBox> items) {
        string path = single ? this.outputPath : Path.GetDirectoryName(this.outputPath) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(this.outputPath) + StringTable5.Lookup(-844751033) + first + StringTable5.Lookup(-844748075) + last + Path.GetExtension(this.outputPath);
        using (FileStream fileStream = new FileStream(path, FileMode.Create)) {
            ArchiveWriter writer = new ArchiveWriter(fileStream);
            // All items of the batch share one entry; the batch number enters the entry name only
            // when there are several batches.
            this.WriteEntry(writer, StringTable5.Lookup(-845006570) + (single ? string.Empty : $"{StringTable5.Lookup(-844751033)}{batchNumber}") + StringTable5.Lookup(-845121946), items.ToArray());
            writer.Save();
        }
    }

    private void WriteEntry(ArchiveWriter writer, string entryName, ResizableBox[] items) {
        AncestorNode node = new AncestorNode(items);
        // The MemoryStream is handed to AddEntry without being disposed here.
        System.IO.Stream stream = new MemoryStream();
        new Decoder().cjnx(stream, (Element4)node, true);
        // Every entry overwrites the dump file, so after a multi-entry archive it holds only the
        // last entry's bytes.
        if (!string.IsNullOrEmpty(this.dumpPath)) {
            stream.Position = 0;
            using (System.IO.Stream dump = System.IO.File.Open(PlatformHelper.NormalizeSlashes(this.dumpPath), FileMode.Create)) {
                StreamCopier.bepx(stream, dump);
            }
        }

        // Rewound so AddEntry reads the serialized bytes from the start.
        stream.Position = 0;
        writer.AddEntry(entryName, stream);
    }

    private static string GetEntryName(int index) {
        // index is formatted through a string-table format string placed between a prefix and a
        // suffix from the same table.
        return StringTable5.Lookup(-844389289) + string.Format(StringTable5.Lookup(-844389285), index) + StringTable5.Lookup(-845121946);
    }

    private void WriteFiles(int first, int last, bool single, System.Collections.Generic.List<ResizableBox> items) {
        if (this.perItem) {
            this.WriteFilePerItem(first, last, items);
            return;
        }

        this.WriteFileSingle(first, last, single, items);
    }

    private void WriteFilePerItem(int first, int last, System.Collections.Generic.List<ResizableBox> items) {
        for (int i = 0; i < items.Count; i++) {
            int index = first + i;
            // Named by the item's overall position alone, even when everything fits in one batch;
            // with first 4, the third item gets 6.
            string path = Path.GetDirectoryName(this.outputPath) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(this.outputPath) + StringTable5.Lookup(-844751033) + index.ToString() + Path.GetExtension(this.outputPath);
            this.WriteFile(path, new ResizableBox[] { items[i] });
        }
    }

    private void WriteFileSingle(int first, int last, bool single, System.Collections.Generic.List<ResizableBox> items) {
        string path = single ? this.outputPath : Path.GetDirectoryName(this.outputPath) + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(this.outputPath) + StringTable5.Lookup(-844751033) + first + StringTable5.Lookup(-844748075) + last + Path.GetExtension(this.outputPath);
        this.WriteFile(path, items.ToArray());
    }

    private void WriteFile(string path, ResizableBox[] items) {
        AncestorNode node = new AncestorNode(items);
        // Plain file paths go through PlatformHelper.NormalizeSlashes before opening, and
        // FileMode.Create replaces any existing file.
        using (System.IO.Stream stream = System.IO.File.Open(PlatformHelper.NormalizeSlashes(path), FileMode.Create)) {
            new Decoder().cjnx(stream, (Element4)node, true);
        }
    }
}
