/*
 * Holds descriptive settings for a copy operation as plain fields. SortOrder starts at -1 and
 * every other field at its type default, and neither constructor assigns anything.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Utility;
using System;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

internal sealed class CopyInfo
{
	internal bool IsDefault;

	internal string Id;

	internal string Title;

	internal string Reference;

	internal string Caption;

	internal int SortOrder = -1;

	internal int Index;

	internal string Name;

	internal string Label;

	internal string Description;

	internal bool IsVisible;

	internal bool IsEnabled;

	internal CopyInfo()
	{
	}

	internal CopyInfo(bool b4)
	{
	}

	/// <summary>
	/// Copies only Name from src.
	/// </summary>
	internal void CopyFrom(CopyInfo src, CopyOptions opts, bool copydata)
	{
		this.Name = src.Name;
	}
}
