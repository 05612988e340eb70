/// <summary>
/// Holds at most one bitmap and hands it back only while the same image name keeps coming up in the
/// pending name list. LoadKeys fills that list from operators. Each Take then consumes the front
/// name, and Store decides whether the bitmap survives for the next call.
/// </summary>
internal sealed class BitmapCache2
{
   internal System.Drawing.Bitmap cachedBitmap;
   private string cachedKey;
   private System.Collections.Generic.List<string> pendingKeys = new System.Collections.Generic.List<string>();
   public BitmapCache2()
   {
   }
   /// <summary>
   /// Returns the single instance kept in the holder's registry caches under a fixed key, creating
   /// and registering it on first use.
   /// </summary>
   public static BitmapCache2 GetOrCreate(IOptionHolder holder)
   {
      ResourceRegistry registry = holder.GetResourceRegistry();
      object cache;
      registry.GetCaches().TryGetValue(StringDecoder2.GetString(1581159233), out cache);
      if (cache == null)
      {
         cache = new BitmapCache2();
         registry.GetCaches().Add(StringDecoder2.GetString(1581159233), cache);
      }
      return (BitmapCache2)cache;
   }
   /// <summary>
   /// The bitmap is kept only if key equals the front pending name. Any other key, or an empty
   /// list, clears the slot.
   /// </summary>
   public void Store(string key, System.Drawing.Bitmap bitmap)
   {
      if (HasPendingKeys() && PeekNextKey() == key)
      {
         cachedBitmap = bitmap;
         cachedKey = key;
         return;
      }
      cachedBitmap = null;
      cachedKey = null;
   }
   /// <summary>
   /// Trace with pending [A, A, B] after Store(A, bmp): Take(A) returns bmp, drops one A and keeps
   /// bmp because A is still in front. The next Take(A) returns bmp, leaves [B] and clears the
   /// slot.
   /// </summary>
   public System.Drawing.Bitmap Take(string key)
   {
      System.Drawing.Bitmap bitmap = null;
      if (key == cachedKey)
      {
         bitmap = cachedBitmap;
      }
      if (HasPendingKeys())
      {
         pendingKeys.RemoveAt(0);
         Store(key, bitmap);
      }
      return bitmap;
   }
   private bool HasPendingKeys()
   {
      return pendingKeys.Count > 0;
   }
   private string PeekNextKey()
   {
      return pendingKeys[0];
   }
   /// <summary>
   /// Only XObjectImageOperator items with a non-null image name are queued, in operator order.
   /// </summary>
   public void LoadKeys(System.Collections.Generic.List<IContentWriter2> operators)
   {
      pendingKeys.Clear();
      foreach (IContentWriter2 item in operators)
      {
         XObjectImageOperator imageOperator = item as XObjectImageOperator;
         if (imageOperator == null)
         {
            continue;
         }
         if (imageOperator.GetImageName() != null)
         {
            pendingKeys.Add(imageOperator.GetImageName());
         }
      }
   }
}
