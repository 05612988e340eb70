/*
 * Abstract base for color conversions. Subclasses supply Add, which turns one set of components
 * into three output values, and Blend, which handles runs of pixels. On top of Add the base class
 * builds bilevel output by thresholding the three values, and converts packed pixel runs through
 * TransformPixels. It also chains Add or Blend into RgbProfile for Subtract and Mix. The
 * fixed-size scratch arrays made in the constructor are shared by every call on an instance, and
 * the resources object is created on first request and reused afterwards.
 */
using System.Runtime.CompilerServices;

internal abstract partial class ColorTransform3 : IBufferOperations
{
	/// <summary>
	/// Scratch arrays of one, three and four elements are made once, so per-pixel calls need not
	/// allocate; the methods below pass the three-element ones to Add as targets.
	/// </summary>
	protected ColorTransform3()
	{
		this.doubleBuffer1 = new double[1];
		this.doubleBuffer3 = new double[3];
		this.doubleBuffer4 = new double[4];
		this.byteBuffer1 = new byte[1];
		this.byteBuffer3 = new byte[3];
		this.byteBuffer4 = new byte[4];
	}

	[SpecialName]
	public virtual INamedValue GetResources()
	{
		// Built on the first call from the color space kind, then returned as is on later calls.
		if (this.resources == null)
		{
			this.resources = PdfObjectFactory.fpxp(MathHelper.apdf(this.GetColorSpaceKind()));
		}
		return this.resources;
	}

	[SpecialName]
	public abstract ColorSpaceKind5 GetSurface();

	[SpecialName]
	public abstract ColorSpaceKind4 GetColorSpaceKind();

	[SpecialName]
	public abstract int GetDepth();

	[SpecialName]
	public abstract IAnnotationCollection2 GetCursor();

	[SpecialName]
	public abstract PdfObject GetState();

	public virtual byte[] Multiply(double[] source, byte[] target)
	{
		double[] array = this.Add(source, this.doubleBuffer3);
		// A pixel maps to 0 only when all three converted values are below 0.35; for example (0.2,
		// 0.3, 0.1) gives 0 while (0.2, 0.5, 0.1) gives 1.
		if (array[0] < 0.35 && array[1] < 0.35 && array[2] < 0.35)
		{
			target[0] = 0;
		}
		else
		{
			target[0] = 1;
		}
		return target;
	}

	public virtual byte[] Convolve(double[] source, byte[] target, int count)
	{
		// Writes count entries, each from converting the same source array and testing it against
		// the same threshold as Multiply.
		for (int i = 0; i < count; i++)
		{
			double[] array = this.Add(source, this.doubleBuffer3);
			if (array[0] < 0.35 && array[1] < 0.35 && array[2] < 0.35)
			{
				target[i] = 0;
			}
			else
			{
				target[i] = 1;
			}
		}
		return target;
	}

	public virtual byte[] Multiply(byte[] source, byte[] target)
	{
		byte[] array = this.Add(source, this.byteBuffer3);
		// Byte components are whole numbers, so this test passes only when all three are 0; any
		// nonzero component yields 1.
		if (array[0] < 0.35 && array[1] < 0.35 && array[2] < 0.35)
		{
			target[0] = 0;
		}
		else
		{
			target[0] = 1;
		}
		return target;
	}

	public virtual byte[] Convolve(byte[] source, byte[] target, int count)
	{
		for (int i = 0; i < count; i++)
		{
			byte[] array = this.Add(source, this.byteBuffer3);
			if (array[0] < 0.35 && array[1] < 0.35 && array[2] < 0.35)
			{
				target[i] = 0;
			}
			else
			{
				target[i] = 1;
			}
		}
		return target;
	}

	public abstract double[] Add(double[] source, double[] target);

	public abstract byte[] Add(byte[] source, byte[] target);

	/// <summary>
	/// Reads componentCount values per pixel into components, converts them with Add and appends
	/// the three results, so source needs count * componentCount entries and target needs count *
	/// 3; for example count 2 with componentCount 4 reads 8 values and writes 6.
	/// </summary>
	protected double[] TransformPixels(double[] source, double[] target, int count, double[] components, int componentCount)
	{
		double[] array = this.doubleBuffer3;
		int sourceIndex = 0;
		int targetIndex = 0;
		for (int i = 0; i < count; i++)
		{
			for (int j = 0; j < componentCount; j++)
			{
				components[j] = source[sourceIndex++];
			}
			array = this.Add(components, array);
			target[targetIndex++] = array[0];
			target[targetIndex++] = array[1];
			target[targetIndex++] = array[2];
		}
		return target;
	}

	public abstract double[] Blend(double[] source, double[] target, int count);

	public abstract byte[] Blend(byte[] source, byte[] target, int count);

	public virtual double[] Subtract(double[] source, double[] target)
	{
		RgbProfile.auei(this.Add(source, this.doubleBuffer3), target);
		return target;
	}

	public virtual double[] Mix(double[] source, double[] target, int count)
	{
		// The intermediate array holds three values per pixel for Blend, and RgbProfile.auej then
		// writes the count results into target.
		double[] array = new double[3 * count];
		RgbProfile.auej(this.Blend(source, array, count), target, count);
		return target;
	}

	protected virtual bool IsValidInput(double[] values)
	{
		// Input is valid only when it is non-null and its length equals GetDepth(), for example
		// three values for a depth of 3.
		if (values == null)
		{
			return false;
		}
		if (values.Length != this.GetDepth())
		{
			return false;
		}
		return true;
	}

	protected double[] doubleBuffer1;

	protected double[] doubleBuffer3;

	protected double[] doubleBuffer4;

	protected byte[] byteBuffer1;

	protected byte[] byteBuffer3;

	protected byte[] byteBuffer4;

	protected INamedValue resources;
}
