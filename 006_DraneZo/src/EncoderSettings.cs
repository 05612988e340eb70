/*
 * Holds image encoding options (background color, format name and quality) and loads them from a
 * string dictionary whose keys are the type's full name plus a suffix. A value missing from the
 * dictionary keeps its current setting.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
internal sealed class EncoderSettings : EncoderOptions, IStyleResolver2 {
	private System.Drawing.Color backgroundColor;
	private string format;
	private int quality;
	/// <summary>
	/// Before any options are applied, the defaults are an empty color, a fixed format name and
	/// quality 1.
	/// </summary>
	public EncoderSettings() {
		this.backgroundColor = Color.Empty;
		this.format = StringDecoder2.GetString(1580231319);
		this.quality = 1;
	}
	private static readonly string NameOfType = typeof(EncoderSettings).FullName;
	/// <summary>
	/// The option key for the background color.
	/// </summary>
	public static readonly string BackgroundColorKey = NameOfType + StringDecoder2.GetString(1580231336);
	/// <summary>
	/// The option key for the format.
	/// </summary>
	public static readonly string FormatKey = NameOfType + StringDecoder2.GetString(1580231354);
	/// <summary>
	/// The option key for the quality.
	/// </summary>
	public static readonly string QualityKey = NameOfType + StringDecoder2.GetString(1580234062);

	public EncoderOptions ApplyOptions(System.Collections.Generic.Dictionary<string, string> properties) {
		TypedSettings p = new TypedSettings(properties);
		// Each call replaces the inherited encoder parameter set with a fresh one holding one
		// slot, and only then reads the options.
		encoderParameters = new System.Drawing.Imaging.EncoderParameters(1);
		this.SetBackgroundColor(p.GetColorOrDefault(BackgroundColorKey, backgroundColor));
		this.SetFormat(p.GetStringOrDefault(FormatKey, format));
		this.SetQuality(p.GetIntOrDefault(QualityKey, quality));
		// Returns itself so the call can be chained.
		return this;
	}
	public System.Drawing.Color GetBackgroundColor() {
		System.Drawing.Color color = backgroundColor;
		return color;
	}
	public void SetBackgroundColor(System.Drawing.Color value) {
		backgroundColor = value;
	}
	public string GetFormat() {
		string value = format;
		return value;
	}
	public void SetFormat(string value) {
		format = value;
	}
	public int GetQuality() {
		int value = quality;
		return value;
	}
	public void SetQuality(int value) {
		quality = value;
	}
}
