/*
 * Pairs two strings with an optional parent layout and an object-keyed image dictionary; ToString
 * joins the two strings with decoded separators.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class ImageCacheEntry {
	/// <summary>
	/// typeof(Image).ToString() gives the full type name, which serves as the key of the main
	/// cached image.
	/// </summary>
	public static object imageTypeKey = typeof(Image).ToString();
	public static object tagKey = StringDecoder2.GetString(1579565828);
	private string leftPart;
	private string rightPart;

	private PageLayout4 parent;

	private Dictionary<object, Image> images = new Dictionary<object, Image>();

	public ImageCacheEntry(string left, string right) {
		leftPart = left;
		rightPart = right;
	}

	public string GetLeftPart() {
		return leftPart;
	}

	public string GetRightPart() {
		return rightPart;
	}

	public PageLayout4 GetParent() {
		return parent;
	}

	public void SetParent(PageLayout4 value) {
		parent = value;
	}

	public Dictionary<object, Image> GetImageCache() {
		return images;
	}

	/// <summary>
	/// The indexer throws KeyNotFoundException when no image was stored under imageTypeKey.
	/// </summary>
	public Image GetCachedImage() {
		return images[imageTypeKey];
	}

	public override string ToString() {
		return GetLeftPart() + StringDecoder2.GetString(1580210666) + GetRightPart() + StringDecoder2.GetString(1580704161);
	}
}
