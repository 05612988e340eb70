/*
 * Holds export options as plain get and set pairs with no validation. The class is COM-visible and
 * carries ConfigAttribute over its members.
 */
using System.Drawing.Imaging;

[System.Runtime.InteropServices.ComVisible(true)]
[ConfigAttribute(ElementFlags.Members)]
internal sealed class ExportSettings {
	private bool useAlpha;
	private bool useDither;
	private int level;
	private float scale;
	private float offset;

	/// <summary>
	/// A new instance starts at level 3, scale 2.5 and offset 0.5, with both flags false by
	/// default.
	/// </summary>
	public ExportSettings() {
		SetLevel(3);
		SetScale(2.5f);
		SetOffset(.5f);
	}

	public bool GetUseAlpha() { return useAlpha; }
	public void SetUseAlpha(bool value) { useAlpha = value; }

	public bool GetUseDither() { return useDither; }
	public void SetUseDither(bool value) { useDither = value; }

	public int GetLevel() { return level; }
	public void SetLevel(int value) { level = value; }

	public float GetScale() { return scale; }
	public void SetScale(float value) { scale = value; }

	public float GetOffset() { return offset; }
	public void SetOffset(float value) { offset = value; }
}
