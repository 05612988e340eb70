/*
 * Gathers a worksheet's visible, non-comment shapes, writes each one's image through the writer's
 * stream provider, and hands the shapes to rows as the Markdown writer walks the sheet. With
 * Base64 export on, only the paths are computed and nothing is written. The constructor builds the
 * list only when the writer has a main file directory or Base64 export is on. InitShapeList
 * inserts each shape into _sortedShapeList in CompareTo order. GetHelperRow should be called with
 * rising row indexes, because SetShapeToDataRow drops shapes anchored above the requested row.
 * FillShapes then takes each row's shapes out by column range, so a shape is returned at most
 * once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Aspose.Cells.Drawing;
using Aspose.Cells.HTML;

namespace Aspose.Cells.Markdown;

/// <summary>
/// Per-row shape state. ShapeList stays null unless SetShapeToDataRow fills it, and EndRow starts
/// equal to the row index.
/// </summary>
internal class MarkdownHelperRow
{
	internal List<HTMLExpShapeInfo> ShapeList;

	internal List<HtmlMergedArea> MergedAreaList = null;

	private MarkdownWriter _writer;

	private MarkdownHelperSheet _sheetHelper;

	internal int _RowIndex;

	internal int EndRow;

	public MarkdownHelperRow(MarkdownWriter writer, int rowIdx, MarkdownHelperSheet sheetHelper)
	{
		_writer = writer;
		_RowIndex = rowIdx;
		_sheetHelper = sheetHelper;
		EndRow = rowIdx;
	}

	/// <summary>
	/// Removes and returns the shapes whose left column falls in [colIndex, colIndex + ColSpan);
	/// for example colIndex 2 and ColSpan 3 take columns 2, 3 and 4. Returns null when ShapeList
	/// was never set, and an empty list when nothing matches.
	/// </summary>
	internal List<HTMLExpShapeInfo> FillShapes(int colIndex, int ColSpan)
	{
		if (ShapeList == null)
		{
			return null;
		}
		List<HTMLExpShapeInfo> result = new List<HTMLExpShapeInfo>();
		List<HTMLExpShapeInfo> shapes = ShapeList;
		for (int i = 0; i < shapes.Count; i++)
		{
			HTMLExpShapeInfo shapeInfo = shapes[i];
			if (shapeInfo.LeftColumn >= colIndex && shapeInfo.LeftColumn < colIndex + ColSpan)
			{
				result.Add(shapeInfo);
				// Stepping i back keeps the scan on the element that slid into the removed slot.
				shapes.RemoveAt(i--);
			}
		}
		return result;
	}
}
internal class MarkdownHelperSheet
{
	private MarkdownWriter _writer;

	private Worksheet _sheet;

	private MarkdownSaveOptions _saveOptions;

	/// <summary>
	/// Shapes already written, checked with IsSameSetting so an identical picture reuses its file
	/// name; the add check keeps it to at most 65 entries.
	/// </summary>
	internal List<HTMLExpShapeInfo> _ExportedShapeInfos = new List<HTMLExpShapeInfo>();

	/// <summary>
	/// Maps an image-pool index to the path its picture was written under, so each pool image is
	/// written once.
	/// </summary>
	internal Hashtable PicHashtable = new Hashtable();

	/// <summary>
	/// Kept in CompareTo order by AddShape; set to null once every shape has been handed to a row.
	/// </summary>
	private List<HTMLExpShapeInfo> _sortedShapeList = new List<HTMLExpShapeInfo>();

	public MarkdownHelperSheet(MarkdownWriter writer, Worksheet sheet)
	{
		_writer = writer;
		_saveOptions = writer._saveOptions;
		_sheet = sheet;
		if (_writer._mainFileDirPath != null || _saveOptions.ExportImagesAsBase64)
		{
			// The sheet index text becomes part of every rendered shape's file name.
			string sIndex = Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(_sheet.Index);
			InitShapeList(sIndex);
		}
	}

	internal MarkdownHelperRow GetHelperRow(int rowIdx)
	{
		MarkdownHelperRow markdownHelperRow = new MarkdownHelperRow(_writer, rowIdx, this);
		// Once the list is null, rows get no ShapeList and FillShapes returns null for them.
		if (_sortedShapeList != null)
		{
			SetShapeToDataRow(markdownHelperRow);
		}
		return markdownHelperRow;
	}

	/// <summary>
	/// Finds a name for each visible shape in one of four ways: a linked picture's source path,
	/// reuse of an earlier identical shape, rendering the shape, or writing its image-pool entry. A
	/// shape that ends with no name is skipped.
	/// </summary>
	private void InitShapeList(string sIndex)
	{
		if (!_sheet.HasShapes)
		{
			return;
		}
		IStreamProvider streamProvider = _saveOptions.StreamProvider;
		int shapeCount = _sheet.m_Shapes.Count;
		if (shapeCount > 4096)
		{
			_ExportedShapeInfos = new List<HTMLExpShapeInfo>();
		}
		for (int i = 0; i < shapeCount; i++)
		{
			Aspose.Cells.Drawing.Shape shape = _sheet.m_Shapes[i];
			if (shape.MsoDrawingType == MsoDrawingType.Comment || !IsVisibleShape(shape))
			{
				continue;
			}
			bool isNew = true;
			string text = null;
			if (shape is Picture picture)
			{
				// A linked picture whose BlipId lies outside the image pool has no stored image,
				// so its source path is used as it is.
				if (picture.IsLink && (picture.BlipId < 1 || picture.BlipId > _sheet.Sheets.DggContainer.ImagePool.Count) && !string.IsNullOrEmpty(picture.InternalSourceFullName))
				{
					text = picture.InternalSourceFullName;
				}
				else if (_ExportedShapeInfos != null && _ExportedShapeInfos.Count < 64 && !_saveOptions.ExportImagesAsBase64)
				{
					// Reuse is only looked up while fewer than 64 shapes are cached and images are
					// written as files; a match sets isNew false so the shape is not cached again.
					for (int j = 0; j < _ExportedShapeInfos.Count; j++)
					{
						HTMLExpShapeInfo shapeInfo = _ExportedShapeInfos[j];
						if (picture.IsSameSetting(shapeInfo.Shape))
						{
							isNew = false;
							text = shapeInfo.FileName;
							break;
						}
					}
				}
			}
			else if (shapeCount > 1024 && _ExportedShapeInfos != null && _ExportedShapeInfos.Count < 256 && !_saveOptions.ExportImagesAsBase64)
			{
				for (int k = 0; k < _ExportedShapeInfos.Count; k++)
				{
					HTMLExpShapeInfo exportedInfo = _ExportedShapeInfos[k];
					if (shape.IsSameSetting(exportedInfo.Shape))
					{
						isNew = false;
						text = exportedInfo.FileName;
						break;
					}
				}
			}
			if (text == null)
			{
				// A result of -1 sends the shape to SaveAutoShape; any other value is used as an
				// image-pool index further down.
				int imageIndex = HTMLUtil.MustRedraw(shape, _saveOptions.ImageOptions);
				if (imageIndex == -1)
				{
					// Name is drawing-type prefix + sheet index + "_" + shape position + "." +
					// image suffix, so shape 5 on sheet 0 gets "…0_5." plus the suffix before
					// special characters are replaced.
					text = HTMLUtil.GetMsoDrawingType(shape.MsoDrawingType) + sIndex + "_" + Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(i) + ".";
					text += HTMLUtil.GetImageSuffix(_saveOptions.ImageOptions);
					text = HTMLUtil.ReplaceSpecialChar(text);
					try
					{
						text = SaveAutoShape(shape, text);
					}
					catch
					{
						// If rendering throws, pictures and OLE objects fall back to their pool
						// image (BlipId is 1-based, hence minus one); other shapes keep -1, get no
						// name and are skipped.
						text = null;
						switch (shape.MsoDrawingType)
						{
						case MsoDrawingType.Picture:
							imageIndex = ((Picture)shape).BlipId - 1;
							break;
						case MsoDrawingType.OleObject:
							imageIndex = ((OleObject)shape).BlipId - 1;
							break;
						}
					}
				}
				if (imageIndex != -1)
				{
					// Pool images shared by several shapes are written only on first use, and
					// later shapes read the stored path.
					object cached = PicHashtable[imageIndex];
					if (cached == null)
					{
						WritePictureData(Aspose.Cells.Drawing.PictureData.GetPicture(_sheet.Sheets.DggContainer.ImagePool[imageIndex]), imageIndex, _saveOptions);
					}
					cached = PicHashtable[imageIndex];
					text = (string)cached;
				}
			}
			if (text != null)
			{
				HTMLExpShapeInfo cur = new HTMLExpShapeInfo(shape, i, text);
				AddShape(cur, i);
				if (isNew && !_saveOptions.ExportImagesAsBase64 && _ExportedShapeInfos != null && _ExportedShapeInfos.Count < 65)
				{
					_ExportedShapeInfos.Add(cur);
				}
			}
		}
	}

	/// <summary>
	/// Binary insertion that keeps _sortedShapeList in CompareTo order. When cur is not smaller
	/// than the last element it is simply appended. An equal element found during the search gets
	/// cur inserted in front of it.
	/// </summary>
	private void AddShape(HTMLExpShapeInfo cur, int index)
	{
		if (_sortedShapeList == null)
		{
			_sortedShapeList = new List<HTMLExpShapeInfo>();
			_sortedShapeList.Add(cur);
			return;
		}
		int high = _sortedShapeList.Count - 1;
		if (high < 0)
		{
			_sortedShapeList.Add(cur);
			return;
		}
		HTMLExpShapeInfo shapeInfo = _sortedShapeList[high];
		int comparison = cur.CompareTo(shapeInfo);
		if (comparison >= 0)
		{
			_sortedShapeList.Add(cur);
			return;
		}
		// The last element was already compared, so the search covers indexes 0 to Count-2.
		high--;
		int low = 0;
		int mid = 0;
		while (low <= high)
		{
			// Addition binds tighter than the shift, so this is (low + high) / 2.
			mid = low + high >> 1;
			shapeInfo = _sortedShapeList[mid];
			comparison = cur.CompareTo(shapeInfo);
			if (comparison == 0)
			{
				_sortedShapeList.Insert(mid, cur);
				return;
			}
			if (comparison > 0)
			{
				low = mid + 1;
			}
			else
			{
				high = mid - 1;
			}
		}
		// mid is the last probe. With [A, C, E] and D: mid 0 (A<D) then mid 1 (C<D) ends the loop;
		// C is less than D, so mid becomes 2 and D goes before E.
		shapeInfo = _sortedShapeList[mid];
		if (shapeInfo.CompareTo(cur) < 0)
		{
			mid++;
		}
		_sortedShapeList.Insert(mid, cur);
	}

	/// <summary>
	/// Renders the shape into a provider stream and returns the path the provider reports. The
	/// stream is closed even when ToImage throws, and the exception reaches InitShapeList's catch.
	/// With Base64 export nothing is written and the default path is returned.
	/// </summary>
	private string SaveAutoShape(Aspose.Cells.Drawing.Shape shape, string key)
	{
		string defaultAttachedFilePath = _writer.GetDefaultAttachedFilePath(key);
		if (!_saveOptions.ExportImagesAsBase64)
		{
			StreamProviderOptions streamProviderOptions = new StreamProviderOptions();
			streamProviderOptions.IsImage = true;
			streamProviderOptions.defaultPath = defaultAttachedFilePath;
			_writer._expProvider.InitStream(streamProviderOptions);
			try
			{
				shape.ToImage(streamProviderOptions.ResultStream, _saveOptions.ImageOptions);
			}
			finally
			{
				_writer._expProvider.CloseStream(streamProviderOptions);
			}
			return _writer.GetCustomPath(streamProviderOptions);
		}
		return defaultAttachedFilePath;
	}

	/// <summary>
	/// Grouped, hidden and non-printable shapes are excluded. A size counts as empty only when both
	/// width and height are non-positive, so a zero-width shape with some height stays visible.
	/// </summary>
	private bool IsVisibleShape(Aspose.Cells.Drawing.Shape shape)
	{
		if (shape.IsInGroup || shape.IsHidden || !shape.IsPrintable)
		{
			return false;
		}
		if (shape.Width <= 0 && shape.Height <= 0)
		{
			return false;
		}
		System.Drawing.RectangleF actualRect = shape.ActualRect;
		if (actualRect.Width <= 0f && actualRect.Height <= 0f)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Writes one image-pool picture and records its path in PicHashtable under index i. An unknown
	/// format is named and typed as JPEG.
	/// </summary>
	private void WritePictureData(Aspose.Cells.Drawing.PictureData data, int i, MarkdownSaveOptions saveOption)
	{
		ImageType imageType = data.Type;
		string text = Aspose.Cells.Drawing.ImageHelper.ImageFormatToExtension(imageType);
		if (text == null)
		{
			text = ".jpg";
			imageType = ImageType.Jpeg;
		}
		string key = "image" + HTMLUtil.GetLpadString(i, 3) + text;
		string defaultAttachedFilePath = _writer.GetDefaultAttachedFilePath(key);
		// Recorded before the Base64 return so the caller's lookup finds a path either way;
		// Hashtable.Add throws on a repeated key, and InitShapeList only calls this for missing
		// indexes.
		PicHashtable.Add(i, defaultAttachedFilePath);
		if (_saveOptions.ExportImagesAsBase64)
		{
			return;
		}
		byte[] imageData = data.Data;
		// A PNG from which the visitor extracts GIF data is written as those GIF bytes; any
		// failure here is ignored and the original PNG bytes are kept.
		if (imageType == ImageType.Png)
		{
			try
			{
				Aspose.Cells.Internal.Rendering.PngChunkVisitorGetGif visitor = new Aspose.Cells.Internal.Rendering.PngChunkVisitorGetGif();
				visitor.Visit(new MemoryStream(imageData));
				byte[] gifData = visitor.GetGifImageData();
				if (gifData != null)
				{
					imageData = gifData;
					imageType = ImageType.Gif;
				}
			}
			catch
			{
			}
		}
		StreamProviderOptions streamProviderOptions = new StreamProviderOptions();
		streamProviderOptions.IsImage = true;
		streamProviderOptions.defaultPath = defaultAttachedFilePath;
		_writer._expProvider.InitStream(streamProviderOptions);
		System.IO.Stream stream = streamProviderOptions.stream;
		stream.Write(imageData, 0, imageData.Length);
		// Replaces the default path with the one the stream provider settled on.
		PicHashtable[i] = _writer.GetCustomPath(streamProviderOptions);
		_writer._expProvider.CloseStream(streamProviderOptions);
	}

	/// <summary>
	/// Moves the shapes anchored on this row into dr.ShapeList and drops shapes anchored above it.
	/// At the first shape anchored lower down, the scan stops unless EndRow reaches that shape and
	/// the row has merged areas.
	/// </summary>
	private void SetShapeToDataRow(MarkdownHelperRow dr)
	{
		int rowIndex = dr._RowIndex;
		dr.ShapeList = new List<HTMLExpShapeInfo>();
		for (int i = 0; i < _sortedShapeList.Count; i++)
		{
			HTMLExpShapeInfo shapeInfo = _sortedShapeList[i];
			if (rowIndex == shapeInfo.TopRow)
			{
				_sortedShapeList.RemoveAt(i--);
				dr.ShapeList.Add(shapeInfo);
				continue;
			}
			if (rowIndex >= shapeInfo.TopRow)
			{
				if (rowIndex > shapeInfo.TopRow)
				{
					_sortedShapeList.RemoveAt(i--);
				}
				continue;
			}
			if (dr.EndRow < shapeInfo.TopRow || dr.MergedAreaList == null)
			{
				break;
			}
			for (int j = 0; j < dr.MergedAreaList.Count; j++)
			{
				CellArea cellArea = dr.MergedAreaList[j].CellArea;
				// Taken together the tests hold when the shape's top-left cell lies inside the
				// merged area; its bottom and right edges may run past the area.
				if (cellArea.StartRow <= shapeInfo.TopRow && (cellArea.EndRow >= shapeInfo.BottomRow || (cellArea.EndRow >= shapeInfo.TopRow && cellArea.EndRow < shapeInfo.BottomRow)) && cellArea.StartColumn <= shapeInfo.LeftColumn && (cellArea.EndColumn >= shapeInfo.RightColumn || (cellArea.EndColumn < shapeInfo.RightColumn && !(cellArea.EndColumn < shapeInfo.LeftColumn))))
				{
					_sortedShapeList.RemoveAt(i--);
					dr.ShapeList.Add(shapeInfo);
				}
			}
		}
		if (_sortedShapeList.Count == 0)
		{
			_sortedShapeList = null;
		}
	}
}
