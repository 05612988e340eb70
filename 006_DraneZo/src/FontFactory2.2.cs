using System.Drawing;

/// <summary>
/// Creates fonts and registers additional font paths.
/// </summary>
internal sealed class FontFactory2
{
	/// <summary>
	/// Creates a font through the default font factory and wraps it.
	/// </summary>
	/// <param name="name">The font name.</param>
	/// <param name="size">The font size.</param>
	/// <param name="style">The font style.</param>
	/// <returns>The wrapped font.</returns>
	public static FontWrapper CreateFontHandle(string name, float size, FontStyle style)
	{
		FontFactory factory = FontFactory.GetDefault();
		// The font comes from the shared default factory, so paths registered through AppendItems
		// affect which font is created here.
		return new FontWrapper(factory.CreateFont(name, size, style));
	}

	/// <summary>
	/// Creates a system font with the specified name, size and style.
	/// </summary>
	/// <param name="name">The font name.</param>
	/// <param name="size">The font size.</param>
	/// <param name="style">The font style.</param>
	/// <returns>A new <see cref="Font"/>.</returns>
	public static Font CreateFont(string name, float size, FontStyle style)
	{
		// Font is disposable, and the caller owns the returned instance.
		return new Font(name, size, style);
	}

	/// <summary>
	/// Appends the specified paths to the paths of the default font factory.
	/// </summary>
	/// <param name="items">The paths to append.</param>
	internal static void AppendItems(string[] items)
	{
		// Existing paths come first and new items follow in their given order. Duplicates are not
		// removed, and a null array throws before anything is set.
		string[] existing = FontFactory.GetDefault().ClonePaths();
		string[] array = new string[existing.Length + items.Length];
		System.Array.Copy(existing, 0, array, 0, existing.Length);
		System.Array.Copy(items, 0, array, existing.Length, items.Length);
		FontFactory.GetDefault().SetPaths(array, true);
	}
}
