/*
 * Maps palette indices 0 to 255 to colors, keeping one nullable Color per slot as a cache. A
 * missing slot is filled by ComputeColor, which builds an evaluation program from the base table
 * axwg once and then does one of two things: it takes the components straight from the axwi
 * lookup, or it runs that program in the caller's context with the index as input. Either way the
 * result is stored back in the slot.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

internal sealed class ColorPalette : cer
{
	private int highValue;

	private Color?[] colors;

	private wzm program;

	internal ColorPalette(ColorMode mode, int highValue, Color[] palette) : base(mode)
	{
		this.highValue = highValue;
		// Every slot of this array gets a value, so GetColor works for any index below
		// palette.Length.
		colors = new Color?[palette.Length];
		for (int i = 0; i < palette.Length; i++)
		{
			colors[i] = palette[i];
		}
	}

	public ColorPalette(ColorMode mode, int highValue, Color?[] palette) : base(mode)
	{
		this.highValue = highValue;
		colors = palette;
	}

	internal ColorPalette(ColorMode mode, int highValue, wzm baseTable, int componentCount) : base(mode, baseTable, componentCount)
	{
		this.highValue = highValue;
	}

	public Color GetColor(int index)
	{
		// Throws for a slot that was never set or computed, because Value on an empty Nullable
		// throws.
		return colors[index].Value;
	}

	public float[] GetColorComponents(int index, IEvaluationContext context)
	{
		if (index < 0 || index > 255)
		{
			throw new ArgumentException(StringTable.agcb(1671177215));
		}
		if (colors != null && index < colors.Length && colors[index].HasValue)
		{
			return ArrayConverter.dybs(colors[index].Value);
		}
		return ArrayConverter.dybs(ComputeColor(index, context));
	}

	private Color ComputeColor(int index, IEvaluationContext context)
	{
		if (axwg == null)
		{
			throw new Exception(StringTable.agcb(1671177129));
		}
		if (colors == null || colors.Length < 256)
		{
			// Allocated lazily, or grown from a shorter palette, to 256 slots, one per valid index.
			Array.Resize(ref colors, 256);
		}
		if (program == null)
		{
			program = new wzm(axwg.__nb33459190c382d4800b5c82a() + 1, context.__n20fc0b12f3444650233069e7());
			program.__ned74fc4f3017d8a3d7e266d4();
			for (int i = 0; i < axwg.__nb33459190c382d4800b5c82a(); i++)
			{
				ResultValue item = axwg.__n7bf44c33ba53c016b8388482(i);
				ResultValue value = ((!(item is IToggle toggle)) ? item.__nb686a8004831f1eeb29be194() : toggle.Apply(false));
				program.__n348a88a3c908ae23c22682ea(i, value);
			}
			program.__n348a88a3c908ae23c22682ea(axwg.__nb33459190c382d4800b5c82a(), new vrz());
		}
		if (axwi == null)
		{
			axwi = new mhi(1, axwh);
		}
		float[] components = new float[3];
		if (!axwi.djej(new float[1] { index }, components))
		{
			context.__n8c6788b4dde4d0d59716cc80(new znu(index));
			context.ahtu(program);
			float[] values = new float[axwh];
			// Reads axwh results from the context and fills values from the last slot backward, so
			// the first value read ends up last.
			for (int num = axwh - 1; num > -1; num--)
			{
				float component = context.__nd7d894fa305df014a439489b().__n3723f60878a0a3f328dffb34();
				values[num] = component;
			}
			components = ArrayConverter.dybr(values, axwj().ToString());
		}
		Color color = (colors[index] = ArrayConverter.dybm(components[0], components[1], components[2]));
		return color;
	}

	public override object Clone()
	{
		// The clone gets the same colors array instance, so computed colors written into it show
		// in both objects until either one resizes it.
		return new ColorPalette(axwf, highValue, colors)
		{
			axwg = axwg,
			axwh = axwh,
			program = program
		};
	}
}
