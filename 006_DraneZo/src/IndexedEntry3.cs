using System;
using System.Runtime.CompilerServices;

internal sealed class IndexedEntry3 : NumberFormatterBase
{
	/// <summary>
	/// The index.
	/// </summary>
	private int index = -1;

	/// <summary>
	/// Initializes a new instance of the <see cref="IndexedEntry3"/> class.
	/// </summary>
	public IndexedEntry3()
	{
	}

	/// <summary>
	/// Gets the key.
	/// </summary>
	[SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581200758);
	}

	/// <summary>
	/// Gets the index.
	/// </summary>
	public int Index()
	{
		return index;
	}

	/// <summary>
	/// Sets the index.
	/// </summary>
	public void Index(int value)
	{
		index = value;
	}

	/// <summary>
	/// Initializes the current instance from specified <paramref name="str"/>.
	/// </summary>
	/// <param name="str">A string to initialize.</param>
	public override int __nffe9dc188f2578eaab895e81(string str)
	{
		// Drops the first two characters and the last one, e.g. "ab12c" gives 12; a string shorter
		// than three characters or a non-numeric middle throws.
		index = int.Parse(str.Substring(2, str.Length - 1 - 2));
		return 0;
	}

	/// <summary>
	/// Applies the index to the shadow of the graphics context.
	/// </summary>
	public override void Accept(IGraphicsContext3 context)
	{
		// Zero is applied; only negative values are skipped.
		if (index > -1)
		{
			context.GetShadow().SetHeight(index);
		}
	}

	/// <summary>
	/// Returns a string that represents the current instance.
	/// </summary>
	public override string ToString()
	{
		return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581200648).Replace(StringDecoder2.GetString(1580711850), index.ToString());
	}
}
