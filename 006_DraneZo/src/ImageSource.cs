/*
 * Single-slot bitmap cache, one per property bag, letting a bitmap be reused while the same
 * XObject name repeats consecutively. LoadKeys queues the names in order. Store keeps a bitmap
 * only for the next expected name, and Take returns it and advances the queue.
 */
using System.Collections.Generic;
using System.Drawing;

sealed class ImageSource
{
    internal Bitmap cachedBitmap;

    private string cachedKey;

    private List<string> pendingKeys = new List<string>();

    public static ImageSource ForContext(IPropertyBag properties)
    {
        Dictionaries dictionaries = properties.__n553c0e6e4125b10da179cb23();
        object source;
        // Created lazily under a fixed key in the bag's dictionary, so later calls with the same
        // bag share one instance.
        dictionaries.ezml().__n309b28805341e04859fd4f2d(StringTable5.Lookup(-844163995), out source);
        if (source == null)
        {
            source = new ImageSource();
            dictionaries.ezml().__n19895a12ee4e46facaf22927(StringTable5.Lookup(-844163995), source);
        }

        return (ImageSource)source;
    }

    public void Store(string key, Bitmap bitmap)
    {
        if (HasPending() && NextKey() == key)
        {
            cachedBitmap = bitmap;
            cachedKey = key;
            return;
        }

        cachedBitmap = null;
        cachedKey = null;
    }

    public Bitmap Take(string key)
    {
        Bitmap result = null;
        if (key == cachedKey)
        {
            result = cachedBitmap;
        }

        // Advancing re-stores the result under the same key, so it survives only if the next name
        // repeats. With pending [A, A, B], Store(A, bmp) keeps it; Take(A) returns bmp, leaving
        // [A, B]; Take(A) returns bmp again, leaving [B] and clearing the slot.
        if (HasPending())
        {
            pendingKeys.RemoveAt(0);
            Store(key, result);
        }

        return result;
    }

    private bool HasPending() => pendingKeys.Count > 0;

    private string NextKey() => pendingKeys[0];

    public void LoadKeys(List<IOperatorSink> operators)
    {
        pendingKeys.Clear();
        foreach (IOperatorSink item in operators)
        {
            XObjectOperation operation = item as XObjectOperation;
            if (operation == null)
            {
                continue;
            }

            if (operation.GetName() != null)
            {
                pendingKeys.Add(operation.GetName());
            }
        }
    }
}
