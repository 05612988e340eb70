using System;
using System.Collections;
using System.Drawing;

#nullable disable

/// <summary>
/// Caches the paint created for texture brushes.
/// </summary>
internal sealed class TextureHandlerRegistry
{
  /// <summary>
  /// Keys are always ContentKey instances and values are RegistryEntry objects that pair each key
  /// with its cached paint.
  /// </summary>
  private readonly Hashtable entries;

  /// <summary>Initializes a new instance of the <see cref="TextureHandlerRegistry" /> class.</summary>
  public TextureHandlerRegistry() => this.entries = new Hashtable();

  /// <summary>
  /// Determines whether this instance can handle the specified brush.
  /// </summary>
  /// <param name="brush">The brush.</param>
  /// <returns>
  /// 	<c>true</c> if the specified brush can handle; otherwise, <c>false</c>.
  /// </returns>
  public static bool IsTexture(ITypedObject brush) => BrushKind.Texture == brush.Type;

  /// <summary>Determines whether a value is stored for the specified key.</summary>
  /// <param name="key">The key.</param>
  /// <returns>
  /// 	<c>true</c> if a value is stored for the specified key; otherwise, <c>false</c>.
  /// </returns>
  public bool IsRegistered(ITypedObject key) => this.entries.Contains((object) TextureHandlerRegistry.CreateKey(key));

  /// <summary>Adds the specified value to the cache.</summary>
  /// <param name="key">The key.</param>
  /// <param name="value">The value.</param>
  /// <exception cref="T:System.NotSupportedException">
  /// 	Specified brush is not a texture brush.
  /// </exception>
  /// <exception cref="T:System.ArgumentException">
  /// 	A value is already stored for the key.
  /// </exception>
  public void Register(ITypedObject key, BrushPaintBase value)
  {
    // Non-texture brushes are rejected before a key is built, so only texture brushes are ever
    // stored.
    if (BrushKind.Texture != key.Type)
      throw new NotSupportedException(string.Format(StringTable5.Lookup(-845088729), (object) key.Type));
    TextureHandlerRegistry.RegistryKey2 registryKey = TextureHandlerRegistry.CreateKey(key);
    // A second paint for an equal key throws instead of replacing the cached one.
    if (this.entries.Contains((object) registryKey))
      throw new ArgumentException(StringTable5.Lookup(-845088561));
    this.entries.Add((object) registryKey, (object) new TextureHandlerRegistry.RegistryEntry(registryKey, value));
  }

  /// <summary>Gets the value from cache.</summary>
  /// <param name="key">The key.</param>
  /// <returns>Value stored to cache or <c>null</c> if no value.</returns>
  /// <exception cref="T:System.NotSupportedException">Specified brush is not a texture brush.</exception>
  public BrushPaintBase Find(ITypedObject key)
  {
    TextureHandlerRegistry.RegistryKey2 registryKey = TextureHandlerRegistry.CreateKey(key);
    // A missing key gives null, but a non-texture brush throws NotSupportedException from
    // CreateKey.
    return !this.entries.Contains((object) registryKey) ? (BrushPaintBase) null : ((TextureHandlerRegistry.RegistryEntry) this.entries[(object) registryKey]).GetHandler();
  }

  /// <summary>Gets the key for texture referred by brush.</summary>
  /// <param name="brush">The brush.</param>
  /// <returns>The key for texture brush.</returns>
  private static TextureHandlerRegistry.RegistryKey2 CreateKey(ITypedObject brush)
  {
    if (BrushKind.Texture != brush.Type)
      throw new NotSupportedException(string.Format(StringTable5.Lookup(-845088729), (object) brush.Type));
    // The key depends on the texture content, not on brush identity. Two separate brushes with the
    // same image, data, bounds, wrap mode, transform and color map therefore share one cached
    // paint.
    return (TextureHandlerRegistry.RegistryKey2) new TextureHandlerRegistry.ContentKey((TextureBrushSource) brush);
  }

  /// <summary>
  /// The key of the cache. Implements its own Equals independently of the original brush.
  /// </summary>
  private abstract class RegistryKey2
  {
    /// <summary>
    /// Determines whether the specified <see cref="T:System.Object" /> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="T:System.Object" /> to compare with this instance.</param>
    /// <returns>
    /// 	<c>true</c> if the specified <see cref="T:System.Object" /> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
      // Arguments that are not RegistryKey2 reach MatchesKey as null, so overrides must return
      // false for null.
      return this.MatchesKey(obj as TextureHandlerRegistry.RegistryKey2);
    }

    protected abstract bool MatchesKey(TextureHandlerRegistry.RegistryKey2 obj);
  }

  /// <summary>
  /// Pairs a key with the value stored for it.
  /// </summary>
  private sealed class RegistryEntry
  {
    private TextureHandlerRegistry.RegistryKey2 key;
    private BrushPaintBase handler;

    public RegistryEntry(TextureHandlerRegistry.RegistryKey2 key, BrushPaintBase value)
    {
      this.key = key;
      this.handler = value;
    }

    public BrushPaintBase GetHandler() => this.handler;

    public TextureHandlerRegistry.RegistryKey2 GetKey() => this.key;

    /// <summary>Gets the hash code.</summary>
    /// <returns>The hash code of the key.</returns>
    public override int GetHashCode() => this.key.GetHashCode();

    /// <summary>
    /// An entry compares equal to a bare key or to another entry that holds an equal key.
    /// </summary>
    public override bool Equals(object obj)
    {
      TextureHandlerRegistry.RegistryKey2 key1 = obj as TextureHandlerRegistry.RegistryKey2;
      if (key1 != null)
        return this.GetKey().Equals((object) key1);
      TextureHandlerRegistry.RegistryEntry entry = obj as TextureHandlerRegistry.RegistryEntry;
      return entry != null && this.GetKey().Equals((object) entry.GetKey());
    }
  }

  /// <summary>Key built from the texture content.</summary>
  private sealed class ContentKey : TextureHandlerRegistry.RegistryKey2
  {
    private TextureBrushSource source;
    private int hash;
    private ArrayList digest;
    private ArrayList colors;

    public ContentKey(TextureBrushSource brush)
    {
      this.source = brush;
      int imageHash = brush.GetImage().GetHashCode();
      // Each step multiplies by 13 and then XORs, because * binds tighter than ^. For the bytes
      // {1, 2}: 137*13=1781, ^1 gives 1780; 1780*13=23140, ^2 gives 23142. Overflow wraps in the
      // default unchecked context.
      int dataHash = 137;
      ContentHasher hasher = new ContentHasher();
      this.digest = new ArrayList();
      try
      {
        // The digest of the raw image data goes into the hash, so equal pixel data contributes
        // equally whatever the image object is.
        foreach (byte num in hasher.ComputeHash(brush.GetImageData()))
        {
          dataHash = 13 * dataHash ^ (int) num;
          this.digest.Add((object) num);
        }
      }
      finally
      {
        ((IDisposable) hasher).Dispose();
      }
      int boundsHash = brush.GetBounds().GetHashCode();
      int wrapModeHash = brush.GetWrapMode().GetHashCode();
      int transformHash = brush.GetTransform().GetHashCode();
      int colorsHash;
      // A null color map hashes to -1, which keeps it distinct from an empty map, which hashes to
      // 137.
      if (brush.GetColorMap() != null)
      {
        colorsHash = 137;
        this.colors = new ArrayList();
        foreach (Color color in brush.GetColorMap())
        {
          colorsHash = 13 * colorsHash ^ color.GetHashCode();
          this.colors.Add((object) color);
        }
      }
      else
        colorsHash = -1;
      // All six part hashes are folded in a fixed order with the same multiply-and-XOR step, so
      // swapping two parts changes the result.
      this.hash = 137;
      this.hash = 13 * this.hash ^ imageHash;
      this.hash = 13 * this.hash ^ dataHash;
      this.hash = 13 * this.hash ^ boundsHash;
      this.hash = 13 * this.hash ^ wrapModeHash;
      this.hash = 13 * this.hash ^ transformHash;
      this.hash = 13 * this.hash ^ colorsHash;
    }

    public override int GetHashCode() => this.hash;

    protected override bool MatchesKey(TextureHandlerRegistry.RegistryKey2 obj)
    {
      if (!(obj is TextureHandlerRegistry.ContentKey contentKey))
        return false;
      // Equality needs an equal combined hash and equal texture parts.
      return this.hash.Equals(contentKey.hash)
        && object.Equals((object) this.source.GetImage(), (object) contentKey.source.GetImage())
        && ContentKey.SameItems(this.digest, contentKey.digest)
        && object.Equals((object) this.source.GetBounds(), (object) contentKey.source.GetBounds())
        && object.Equals((object) this.source.GetWrapMode(), (object) contentKey.source.GetWrapMode())
        && object.Equals((object) this.source.GetTransform(), (object) contentKey.source.GetTransform())
        && ContentKey.SameItems(this.colors, contentKey.colors);
    }

    private static bool SameItems(ArrayList a, ArrayList b)
    {
      if (a == null || b == null)
        return a == b;
      if (a.Count != b.Count)
        return false;
      for (int i = 0; i < a.Count; ++i)
      {
        if (!object.Equals(a[i], b[i]))
          return false;
      }
      return true;
    }
  }
}
