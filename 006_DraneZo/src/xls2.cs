/*
 * ColorSetting keeps a color space with raw components, converts them to a System.Drawing color
 * and writes them as space-separated numbers. OptionsStack is a stack of metadata nodes with state
 * flags that can be copied from another IOptions in bottom-to-top order.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

internal sealed class ColorSetting : ITransformable
{
	private readonly ColorSpace5 colorSpace;

	private readonly float[] components;

	internal ColorSetting(ColorSpace5 colorSpace, float[] components)
	{
		this.colorSpace = colorSpace;
		this.components = components;
	}

	internal ColorSpace5 GetColorSpace()
	{
		ColorSpace5 result = colorSpace;
		return result;
	}

	internal float[] GetComponents()
	{
		float[] result = components;
		return result;
	}

	/// <summary>
	/// Gray, CMYK and the default case expect components from 0 to 1 and scale by 255, truncating;
	/// Rgb255 expects 0 to 255 already; Color.FromArgb throws if a result falls outside 0 to 255.
	/// </summary>
	internal Color ToColor()
	{
		switch (colorSpace)
		{
		case ColorSpace5.Gray:
			return Color.FromArgb((int)(components[0] * 255f), (int)(components[0] * 255f), (int)(components[0] * 255f));
		case ColorSpace5.Cmyk:
			// Each channel is 255 times one minus its ink times one minus black: C 0, M 1, Y 0, K
			// 0.5 gives 127, 0, 127.
			return Color.FromArgb((int)(255f * (1f - components[0]) * (1f - components[3])), (int)(255f * (1f - components[1]) * (1f - components[3])), (int)(255f * (1f - components[2]) * (1f - components[3])));
		case ColorSpace5.Rgb255:
			return Color.FromArgb((int)components[0], (int)components[1], (int)components[2]);
		default:
			return Color.FromArgb((int)(components[0] * 255f), (int)(components[1] * 255f), (int)(components[2] * 255f));
		}
	}

	internal override void Write(OutputWriter writer, bool compact)
	{
		StringBuilder stringBuilder = new StringBuilder();
		float[] array = components;
		foreach (float value in array)
		{
			// Invariant culture keeps the decimal point, so {1, 0.5} writes as "1 0.5" once the
			// trailing space is trimmed; compact is not used.
			stringBuilder.Append(value.ToString(CultureInfo.InvariantCulture)).Append(' ');
		}
		writer.Write(stringBuilder.ToString().TrimEnd());
	}
}
internal sealed class OptionsStack : IOptions
{
	private readonly Stack<IMetadataNode> stack;

	private bool nested;

	private bool isSealed;

	private PdfObjectKind currentState;

	public OptionsStack()
	{
		stack = new Stack<IMetadataNode>();
	}

	public OptionsStack(IOptions other)
		: this()
	{
		CopyFrom(other);
	}

	public PdfObjectKind get_CurrentState()
	{
		PdfObjectKind result = currentState;
		return result;
	}

	public void set_CurrentState(PdfObjectKind value)
	{
		currentState = value;
	}

	public void Push(IMetadataNode node)
	{
		stack.Push(node);
	}

	public IMetadataNode Pop()
	{
		IMetadataNode result = stack.Pop();
		return result;
	}

	public IMetadataNode Peek()
	{
		IMetadataNode result = stack.Peek();
		return result;
	}

	/// <summary>
	/// Stack.ToArray lists the top first, so index 0 here means the bottom: after pushing A, B, C,
	/// GetAt(0) reads items[2], which is A.
	/// </summary>
	public IMetadataNode GetAt(int index)
	{
		IMetadataNode[] items = stack.ToArray();
		int last = get_Count() - 1;
		return items[last - index];
	}

	public int get_Count()
	{
		int result = stack.Count;
		return result;
	}

	public void Clear()
	{
		stack.Clear();
	}

	public IOptions Clone()
	{
		OptionsStack copy = new OptionsStack(this);
		stack.Clear();
		return copy;
	}

	public void CopyFrom(IOptions other)
	{
		Clear();
		// Pushing from index 0 upward rebuilds the same bottom-to-top order, so the copy has the
		// same top.
		for (int i = 0; i < other.get_Count(); i++)
		{
			Push(other.GetAt(i));
		}
	}

	public bool get_IsNested()
	{
		bool result = nested;
		return result;
	}

	public void set_IsNested(bool value)
	{
		nested = value;
	}

	public bool get_IsSealed()
	{
		bool result = isSealed;
		return result;
	}

	public void set_IsSealed(bool value)
	{
		isSealed = value;
	}
}
