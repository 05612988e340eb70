using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Holds the bounds and the individual regions read for a page.
/// </summary>
/// <seealso cref="IPageIndex" />
internal sealed class RegionMap : IPageIndex
{
	private int pageNumber;

	/// <summary>
	/// The overall bounds of the regions.
	/// </summary>
	private RectangleF bounds = RectangleF.Empty;

	/// <summary>
	/// The individual regions.
	/// </summary>
	private readonly List<RectangleF> regions = new List<RectangleF>();

	/// <summary>
	/// Constructor of the class.
	/// </summary>
	public RegionMap()
	{
	}

	/// <summary>
	/// Reads the bounds and the regions, stored as rows of horizontal spans.
	/// </summary>
	/// <param name="reader">The reader positioned at the record.</param>
	internal void ReadRegions(GeometryReader2 reader)
	{
		// Reads the header fields.
		reader.ReadInt16();
		reader.ReadInt16();
		reader.ReadInt32();
		reader.ReadInt16();
		
		int iShapeCount;
		int yBegin, xBegin, yEnd, xEnd;
		
		int iRegionCount = reader.ReadInt16();

		reader.ReadInt16();

		bounds = reader.ReadRectangleReversed();

		regions.Clear();
		
		// Reads each row of spans.
		for (int i = 0; i < iRegionCount; i++)
		{
			iShapeCount = reader.ReadUInt16();
			yBegin = reader.ReadUInt16();
			yEnd = reader.ReadUInt16();
			for (int j = 0; j < iShapeCount; j++)
			{
				xBegin = reader.ReadUInt16();
				xEnd = reader.ReadUInt16();
				regions.Add(new RectangleF(xBegin, yBegin, xEnd - xBegin, yEnd - yBegin));
			}

			// Reads the row terminator.
			reader.ReadUInt16();
		}
	}

	/// <summary>
	/// Reads the bounds and the regions, stored as rectangles.
	/// </summary>
	/// <param name="reader">The reader positioned at the record.</param>
	internal void ReadBounds(FontBinaryReader reader)
	{
		// Reads and discards several header fields.
		reader.ReadInt32();
		reader.ReadInt32();
		int iRegionCount = reader.ReadInt32();
		reader.ReadInt32();

		bounds = reader.ReadRectangleF();

		regions.Clear();
		
		for (int i = 0; i < iRegionCount; i++)
		{
			regions.Add(reader.ReadRectangleF());
		}
	}
	
	/// <summary>
	/// Gets the node type.
	/// </summary>
	/// <returns>Always <see cref="nof.Regions"/>.</returns>
	[System.Runtime.CompilerServices.SpecialName]
	public nof GetPageNode()
	{
		return nof.Regions;
	}

	/// <summary>
	/// Gets the page number.
	/// </summary>
	/// <returns>The stored page number.</returns>
	[System.Runtime.CompilerServices.SpecialName]
	public int GetPageNumber()
	{
		return pageNumber;
	}
	
	/// <summary>
	/// Sets the page number.
	/// </summary>
	/// <param name="value">The page number.</param>
	[System.Runtime.CompilerServices.SpecialName]
	public void SetPageNumber(int value)
	{
		pageNumber = value;
	}

	/// <summary>
	/// Retrieves the overall bounds of the regions.
	/// </summary>
	/// <returns>The stored bounds; empty when they have not been set.</returns>
	internal RectangleF GetBounds()
	{
		return this.bounds;
	}

	/// <summary>
	/// Sets the overall bounds of the regions.
	/// </summary>
	/// <param name="value">The bounds.</param>
	internal void SetBounds(RectangleF value)
	{
		bounds = value;
	}

	/// <summary>
	/// Retrieves the individual regions.
	/// </summary>
	/// <returns>The internal list of region rectangles.</returns>
	internal List<RectangleF> GetRegions()
	{
		return this.regions;
	}
}
