using System;
using System.Drawing;
using System.IO;

/// <summary>
/// Base draw configurations class.
/// </summary>
internal abstract class ColorPaletteBase {
	/// <summary>
	/// Special bit
	/// </summary>
	private bool bgrOrder;
	/// <summary>
	/// Implementations may return null from GetColors; WriteColors and CopyColorsTo check for it,
	/// while Reverse and GetColor do not.
	/// </summary>
	public abstract Color[] GetColors();
	public abstract void SetColors(Color[] p0);
	public abstract int GetCount();
	public abstract object GetTag();
	/// <summary>
	/// Constructor
	/// </summary>
	public ColorPaletteBase()
	{
		bgrOrder=false;
	}
	/// <summary>
	/// Write all the color to the stream
	/// </summary>
	/// <param name="writer">The Stream to write the color</param>
	internal virtual void WriteColors(BinaryWriter writer)
	{
		Color[] colors=GetColors();
		if(colors!=null){
			foreach(Color color in GetColors())
			{
				if(bgrOrder)
				{
					writer.Write(color.B);
					writer.Write(color.G);
					writer.Write(color.R);
					writer.Write((byte)0);
				}
				else
				{
					writer.Write(color.R);
					writer.Write(color.G);
					writer.Write(color.B);
					writer.Write((byte)0);
				}
			}
		}
	}
	/// <summary>
	/// Reverses the color array
	/// </summary>
	internal void Reverse()
	{
		int count = GetColors().Length;
		Color[] reversed = new Color[count];
		for (int i =0; i < count; ++i)
		{
			reversed[count - i - 1] = GetColors()[i];
		}
		SetColors(reversed);
	}
	/// <summary>
	/// Gets the color by the specified index
	/// </summary>
	/// <param name="index">The specified index</param>
	/// <returns>The specified Color</returns>
	public virtual Color GetColor(int index)
	{
		// An index past the end gives default(Color) rather than throwing; a negative index still
		// throws.
		return (index > GetColors().Length - 1 ? default(Color) : GetColors()[index]);
	}
	/// <summary>
	/// Get the flag of special bit
	/// </summary>
	/// <returns>Return the flag indicated whether the color has the 4th byte of 0</returns>
	public bool GetBgrOrder()
	{
		return bgrOrder;
	}
	/// <summary>
	/// Set the special bit
	/// </summary>
	/// <param name="value">The specific bit</param>
	public void SetBgrOrder(bool value)
	{
		bgrOrder=value;
	}
	/// <summary>
	/// Clones the color list.
	/// </summary>
	/// <param name="target">The configurations.</param>
	protected virtual void CopyColorsTo(ColorPaletteBase target)
	{
		// A null palette leaves the target unchanged. The copy is a fresh array, so later changes
		// to one palette do not reach the other.
		if(GetColors() != null)
		{
			Color[] copy = new Color[GetColors().Length];
			Array.Copy(GetColors(), copy, GetColors().Length);
			target.SetColors(copy);
		}
	}
}
