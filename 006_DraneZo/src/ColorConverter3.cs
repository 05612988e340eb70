/*
 * Abstract calibrated color-space converter that keeps a color-space array whose element 1 is read
 * as a dictionary. Subclasses supply Transform. ApplyScaled halves the first three values that
 * Transform returns, then passes them through a per-thread ColorTransform5 loaded from an embedded
 * profile. GetFirstValues and GetSecondValues each read three numbers from that dictionary on
 * first call and cache them in fields.
 */
using System;
using System.Reflection;

internal abstract class ColorConverter3 : ColorConverterBase
{
	private readonly IMutableNodeList colorSpace;

	private Double[] secondValues;

	private Double[] firstValues;

	/// <summary>
	/// Each thread gets its own instance, created lazily by GetSharedTransform, so threads do not
	/// share its state.
	/// </summary>
	[ThreadStatic]
	private static ColorTransform5 sharedTransform;

	protected ColorConverter3(IMutableNodeList colorSpace)
	{
		if (colorSpace == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581158943));
		}
		this.colorSpace = colorSpace;
	}

	public abstract Double[] Transform(Double[] values);

	private static ColorTransform5 GetSharedTransform()
	{
		if (ColorConverter3.sharedTransform == null)
		{
			ColorConverter3.sharedTransform = new ColorTransform5(false);
			// The embedded profile is loaded only when a thread's instance is first created.
			ColorConverter3.sharedTransform.LoadProfile(Environment2.OpenResource(StringDecoder2.GetString(1581158928), StringDecoder2.GetString(1581210390), Assembly.GetExecutingAssembly()));
		}
		return ColorConverter3.sharedTransform;
	}

	protected void ApplyScaled(Double[] input, Double[] output)
	{
		Double[] values = this.Transform(input);
		// Scales the array returned by Transform in place, so it needs at least three entries;
		// e.g. 0.8, 0.4, 0.2 becomes 0.4, 0.2, 0.1.
		values[0] = values[0] * 0.5;
		values[1] = values[1] * 0.5;
		values[2] = values[2] * 0.5;
		ColorConverter3.GetSharedTransform().Transform(values, output);
	}

	public override ColorSpaceKind2 GetHeader()
	{
		return ColorSpaceKind2.Calibrated;
	}

	public override IStreamObject GetResources()
	{
		return this.colorSpace;
	}

	public INamedValueMap GetColorSpace2()
	{
		return this.colorSpace[1].AsDictionary();
	}

	protected Double[] GetFirstValues()
	{
		if (this.firstValues == null)
		{
			Double[] values = new Double[3];
			IMutableNodeList entries = this.GetColorSpace2()[StringDecoder2.GetString(1581230510)].GetSdl();
			Int32 index = 0;
			foreach (IStreamObject entry in entries)
			{
				INumericValue number = (INumericValue)entry;
				values[index++] = number.DoubleValue();
			}
			this.firstValues = values;
		}
		return this.firstValues;
	}

	protected Double[] GetSecondValues()
	{
		if (this.secondValues == null)
		{
			Double[] values = new Double[3];
			// When the key is absent, the cached result is 0, 0, 0 rather than an error.
			if (this.GetColorSpace2().ContainsKey(StringDecoder2.GetString(1581230196)))
			{
				IMutableNodeList entries = this.GetColorSpace2()[StringDecoder2.GetString(1581230196)].GetSdl();
				Int32 index = 0;
				foreach (IStreamObject entry in entries)
				{
					INumericValue number = (INumericValue)entry;
					values[index++] = number.DoubleValue();
				}
			}
			else
			{
				for (Int32 i = 0; i < 3; i++)
				{
					values[i] = 0.0;
				}
			}
			this.secondValues = values;
		}
		return this.secondValues;
	}
}
