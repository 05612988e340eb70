/*
 * Represents a colour as components in the profile of a ModuleSource, with an optional alpha. The
 * conversion method chains the source's profile stream with one embedded sampling profile in a
 * ColorTransform, producing three output channels that become an ARGB Color. Clone copies the
 * component array, and Freeze freezes the source before freezing the base.
 */
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;

internal sealed class IccColorValue : ColorValue3
{
	private ModuleSource profileSource;
	/// <summary>
	/// One stream shared by every instance. Each conversion seeks it back to the start before using
	/// it.
	/// </summary>
	private static readonly Stream samplingProfile = EmbeddedResourceLoader2.OpenEmbeddedResource(
		StringTable5.Lookup(-844230170),
		StringTable5.Lookup(-845043534),
		Assembly.GetExecutingAssembly());
	internal IccColorValue(ModuleSource source, float alpha, params float[] components) : this(source, components)
	{
		this.alpha = alpha;
	}

	/// <summary>
	/// -1 means no alpha was given. The text form includes alpha only when it is above 0.
	/// </summary>
	private float alpha = -1;

	internal IccColorValue(ModuleSource source, params float[] values)
	{
		source.cikm();
		var count = values.Length;
		// When five values are given, the first is the alpha and the other four are components.
		// For example, {0.5, a, b, c, d} gives alpha 0.5 and ewls {a, b, c, d}. Any other count
		// makes every value a component.
		if (count == 5)
		{
			alpha = values[0];
			count--;
		}
		profileSource = source;
		this.ewls = new float[count];
		// The copy starts at values.Length - count: index 1 when an alpha was split off, index 0
		// otherwise.
		for (var index = values.Length - count; index < values.Length; index++)
		{
			this.ewls[index - (values.Length - count)] = values[index];
		}
	}

	internal string GetProfileName()
	{
		return profileSource.cikh();
	}

	public ModuleSource GetProfile()
	{
		EnsureNotFrozen();
		profileSource.cikm();
		return profileSource;
	}

	internal float GetAlpha()
	{
		return alpha;
	}

	internal override string __nfacf423a96b7632d031facba()
	{
		var text = StringTable5.Lookup(-844207778) + profileSource.cikh() + StringTable5.Lookup(-844756260);
		if (alpha > 0)
		{
			text += alpha.ToString(StringTable5.Lookup(-845040315), CultureInfo.InvariantCulture) + StringTable5.Lookup(-844753871);
		}

		foreach (var component in ewls)
		{
			text += component.ToString(StringTable5.Lookup(-845040315), CultureInfo.InvariantCulture) + StringTable5.Lookup(-844753871);
		}

		// TrimEnd removes any commas at the end of the built text.
		return text.TrimEnd(',');
	}

	public override Color __na55c29a7816abba4f1fa36ad()
	{
		EnsureNotFrozen();
		profileSource.cikm();
		var input = new double[ewls.Length];
		for (var i = 0; i < ewls.Length; ++i)
		{
			input[i] = ewls[i];
		}

		// Rewinds the profile streams because an earlier conversion may have read them.
		profileSource.cikj().Seek(0, SeekOrigin.Begin);
		samplingProfile.Seek(0, SeekOrigin.Begin);
		var transform = new ColorTransform();
		transform.axra(profileSource.cikj());
		transform.axra(samplingProfile);
		var output = new double[3];
		transform.axrb(input, output);
		// The alpha goes through the same ToByteChannel conversion as the three transform outputs.
		return Color.FromArgb(ToByteChannel(alpha), ToByteChannel(output[0]), ToByteChannel(output[1]), ToByteChannel(output[2]));
	}

	internal override ColorValue3 Clone()
	{
		EnsureNotFrozen();
		return new IccColorValue(profileSource, alpha, (float[])this.ewls.Clone());
	}

	internal override void Freeze()
	{
		profileSource.cikn();
		base.Freeze();
	}
}
