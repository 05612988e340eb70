/*
 * Links one image to a resource store in both directions. LoadResource finds the store's entry
 * with a given suffix, resolves its path, and either reuses a cached image or decodes the
 * provider's stream. RegisterImage writes the current image, or else links an existing name or a
 * loaded default-named image, into provider storage and adds a store entry for it. The current
 * image sits in a slot that AddImage, both load paths and ReleaseResources all set. Subclasses
 * supply decoding, loading and naming, while the operations map, filled by MergeOperations,
 * decides which operations ApplyResizeOperations still adds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal abstract class ImageProcessorBase
{
    /// <summary>
    /// Set by ReleaseResources, so that a second call does nothing.
    /// </summary>
    private bool released;

    internal abstract CachedImage LoadImage(ResourceCache cache, ResourceStore store);

    internal abstract string GenerateImageName(ResourceCache cache, CachedImage image);

    internal abstract string GetExistingName(ResourceCache cache);

    internal abstract string GetDefaultName(ResourceCache cache);

    internal abstract CachedImage DecodeImage(string path, Stream content);

    private ResourceSlot imageSlot = new ResourceSlot();
    /// <summary>
    /// A key already present here stops ApplyResizeOperations from adding the matching operation.
    /// </summary>
    internal Dictionary<string, ImageOperation> operations = new Dictionary<string, ImageOperation>();

    protected ImageProcessorBase()
    {
    }

    /// <summary>
    /// Sets the current image.
    /// </summary>
    internal void AddImage(CachedImage image)
    {
        imageSlot.Set(image);
    }

    /// <summary>
    /// Looks up the image referenced by the store, first in the cache, otherwise it is read from the provider.
    /// </summary>
    internal void LoadResource(ResourceProvider provider, ResourceStore store, ResourceCache cache)
    {
        // Only the first matching entry is used; with no match the slot is left unchanged.
        PackageEntry entry = FindEntryBySuffix(store, StringTable2.GetString(937165449));
        if (entry == null) return;

        var Path = PathUtility.Combine(store.GetBasePath(), entry.GetTarget());
        if (string.IsNullOrEmpty(Path)) return;

        // On a cache hit the image is registered again for this processor under the same path
        // instead of being decoded a second time.
        CachedImage cached = cache.Find(Path);
        if (cached != null)
        {
            cache.Register(this, Path, cached);
            imageSlot.Set(cached);
            return;
        }

        Stream source = provider.OpenStream(PathConverter.Normalize(Path), null);
        // A missing or empty stream is an error, and a non-null stream is disposed before the
        // throw.
        if (source == null || source.Length == 0)
        {
            source?.Dispose();
            throw new ArgumentException(string.Format(StringTable2.GetString(937165471), Path));
        }
        // Rewinds so that decoding starts at the first byte, wherever the provider left the
        // position.
        source.Seek(0, SeekOrigin.Begin);

        imageSlot.Set(DecodeImage(Path, source));
        cache.Register(this, Path, imageSlot.Get());
    }

    /// <summary>
    /// Writes the current image to the provider's storage, if it is not there yet, and adds its entry to the store.
    /// </summary>
    internal void RegisterImage(ResourceCache cache, ResourceProvider provider, ResourceStore store)
    {
        ResourceStore file;
        if (imageSlot.Get() != null)
        {
            // An existing name is kept; only an unnamed image gets a generated one.
            imageSlot.Get().SetName(imageSlot.Get().GetName() ?? GenerateImageName(cache, imageSlot.Get()));
            if (!provider.GetStorage().Contains(imageSlot.Get().GetName()))
            {
                file = new ResourceStore(imageSlot.Get().GetName(), StringTable2.GetString(936601903));
                // The flag tells WriteTo whether this processor is an InlineImageProcessor, and
                // storage gets the file only if writing produced bytes.
                imageSlot.Get().WriteTo(file.GetContent(), this is InlineImageProcessor);
                if (file.GetContent().Length > 0)
                    provider.GetStorage().Add(file);
            }

            // Checked again because the add may have been skipped, so the entry is added only when
            // the file really is in storage.
            if (provider.GetStorage().Contains(imageSlot.Get().GetName()))
                store.GetEntries().AddEntry(StringTable2.GetString(936602333), imageSlot.Get().GetName(), false);
            return;
        }

        // With no current image, an existing name is linked without writing anything.
        string name = GetExistingName(cache);
        if (name != null)
        {
            store.GetEntries().AddEntry(StringTable2.GetString(936602333), name, false);
            return;
        }

        name = GetDefaultName(cache);
        if (!provider.GetStorage().Contains(name))
        {
            ResourceStore newFile = new ResourceStore(name, StringTable2.GetString(936601903));
            // The loaded image is put in the slot first, so it becomes the current image before it
            // is written.
            imageSlot.Set(LoadImage(cache, newFile));
            imageSlot.Get().WriteTo(newFile.GetContent(), this is InlineImageProcessor);
            if (newFile.GetContent().Length > 0)
                provider.GetStorage().Add(newFile);
        }

        if (provider.GetStorage().Contains(name))
            store.GetEntries().AddEntry(StringTable2.GetString(936602333), name, false);
    }

    /// <summary>
    /// Adds the resize and orientation operations for the given size, unless they are already set.
    /// </summary>
    internal CachedImage ApplyResizeOperations(CachedImage image, SizeF size)
    {
        // An empty size returns the image untouched.
        if (size.IsEmpty) return image;

        // Landscape is decided on the unscaled size, and a square counts as portrait because the
        // width must be strictly larger.
        bool landscape = size.Width > size.Height;
        // Both sides are scaled by 0.75 and passed through AngleConverter2.Round; for example, 400
        // by 300 gives 300 by 225.
        int width = (int)AngleConverter2.Round(size.Width * 0.75f);
        int height = (int)AngleConverter2.Round(size.Height * 0.75f);
        ResizeOperation.ResizeTarget target = ResizeOperation.ResizeTarget.FromSize(new Size(width, height));
        if (!operations.ContainsKey(StringTable2.GetString(936598817)))
        {
            // Explicit width and height operations come only when the target's kind equals that of
            // the Fixed target; the resize operation itself is added either way.
            if (target.GetKind() == ResizeOperation.ResizeTarget.Fixed.GetKind())
            {
                image.AddOperations(new ImageOperation[] { new WidthOperation(width) });
                image.AddOperations(new ImageOperation[] { new HeightOperation(height) });
            }
            image.AddOperations(new ImageOperation[] { new ResizeOperation(new ResizeOperation.ResizeSpec[] { target }) });
        }

        if (!operations.ContainsKey(StringTable2.GetString(936599180)))
            image.AddOperations(new ImageOperation[]
            {
                landscape
                    ? new OrientationOperation(new OrientationOperation.OrientationKind[] { OrientationOperation.OrientationKind.Landscape })
                    : new OrientationOperation(new OrientationOperation.OrientationKind[] { OrientationOperation.OrientationKind.Portrait })
            });

        return image;
    }

    /// <summary>
    /// Takes over the operations of the other processor and of the current image.
    /// </summary>
    internal void MergeOperations(ImageProcessorBase other)
    {
        // The other processor's operations are copied first and the current image's second, so on
        // a shared key the image's operation wins.
        Dictionary<string, ImageOperation> source = other == null ? null : other.operations;
        CachedImage current = imageSlot == null ? null : imageSlot.Get();
        if (source != null)
            foreach (KeyValuePair<string, ImageOperation> pair in source)
                operations[pair.Key] = pair.Value;

        if (current != null)
            foreach (string key in current)
                operations[key] = current.GetOperation(key);
    }

    internal virtual void ReleaseResources()
    {
        if (released) return;
        imageSlot.Set(null);
        operations.Clear();
        released = true;
    }

    internal static PackageEntry FindEntryBySuffix(ResourceStore store, string suffix)
    {
        PackageEntry found = null;
        foreach (PackageEntry entry in store.GetEntries())
        {
            // The suffix is first formatted into a table-string pattern; the first entry in store
            // order whose name ends with the result wins, otherwise null is returned.
            if (!entry.GetName().EndsWith(string.Format(StringTable2.GetString(936543123), suffix)))
                continue;
            found = entry;
            break;
        }
        return found;
    }
}
