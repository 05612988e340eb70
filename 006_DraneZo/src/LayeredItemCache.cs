/*
 * Resolves image tiles by key through layered dictionaries: the editor's rows, then a local layer,
 * then a shared layer taken from the base class. Most PageImageHost members are overridden only to
 * throw NotSupportedException, so the lookup, clearing and SelectItems members are the ones that
 * do work.
 */
using System;
using System.Collections.Generic;

internal sealed class LayeredItemCache : PageImageHost
{
	private IDictionary<int, ImageTile> sharedItems;

	private IDictionary<int, ImageTile> localItems;

	private DocumentEditor editor;

	/// <summary>
	/// The shared layer comes from the base GetImages, because this class's own override throws.
	/// </summary>
	public LayeredItemCache(DocumentEditor documentEditor)
	{
		localItems = new Dictionary<int, ImageTile>();
		editor = documentEditor;
		sharedItems = base.GetImages();
	}

	public override void DecodeImage(byte[] rotateMatrix)
	{
		throw new NotSupportedException(StringDecoder2.GetString(1581190107));
	}

	public override void PlaceAt(float width, float height)
	{
		throw new NotSupportedException(StringDecoder2.GetString(1581190107));
	}

	public override void SetCurrentRotation(int topMargin)
	{
		throw new NotSupportedException(StringDecoder2.GetString(1581190107));
	}

	/// <summary>
	/// Clears the shared layer, the local layer and every row's items, for indices from RowCount()
	/// down to 0.
	/// </summary>
	public override void ClearAll()
	{
		sharedItems.Clear();
		ClearLocalItems();
		for (int num = editor.RowCount(); num > -1; num--)
		{
			editor.GetRow(num).GetItems().Clear();
		}
	}

	public override void PruneEmpty()
	{
		editor.CurrentRow().GetItems().Clear();
	}

	public void ClearLocalItems()
	{
		localItems.Clear();
	}

	public override void RemoveCurrent()
	{
		throw new NotSupportedException(StringDecoder2.GetString(1581190107));
	}

	public override void SetRotated(bool rotated)
	{
		throw new NotSupportedException(StringDecoder2.GetString(1581190107));
	}

	public override int GetCurrentRotation()
	{
		throw new NotSupportedException(StringDecoder2.GetString(1581190107));
	}

	public override void PageIndex(int leftMargin)
	{
		throw new NotSupportedException(StringDecoder2.GetString(1581190107));
	}

	public override IDictionary<int, ImageTile> GetImages()
	{
		throw new NotSupportedException(StringDecoder2.GetString(1581190107));
	}

	/// <summary>
	/// Current maps to the editor's current row, Local to the local layer, and any other value to
	/// the shared layer.
	/// </summary>
	public IDictionary<int, ImageTile> SelectItems(LayerScope type)
	{
		if (type == LayerScope.Current)
		{
			DocumentEditor documentEditor = editor;
			return documentEditor.CurrentRow().GetItems();
		}
		if (type == LayerScope.Local)
		{
			return localItems;
		}
		return sharedItems;
	}

	/// <summary>
	/// Rows are searched from index RowCount() down to 0, and the first non-null entry wins. After
	/// that comes the local layer, then the shared layer. If no layer has the key, null is
	/// returned. Entries are cast to DataEntry.
	/// </summary>
	public override ImageTile GetImage(int key)
	{
		DataEntry dataEntry = null;
		for (int num = editor.RowCount(); num > -1; num--)
		{
			dataEntry = (DataEntry)editor.GetRow(num).GetItems()[key];
			if (dataEntry != null)
			{
				return dataEntry;
			}
		}
		if (localItems.ContainsKey(key))
		{
			return (DataEntry)localItems[key];
		}
		if (sharedItems.ContainsKey(key))
		{
			dataEntry = (DataEntry)sharedItems[key];
		}
		return dataEntry;
	}

	public override ElementRef GetSource()
	{
		throw new NotSupportedException(StringDecoder2.GetString(1581190107));
	}

	public override void Source(ElementRef value)
	{
		throw new NotSupportedException(StringDecoder2.GetString(1581190107));
	}

	public override ImageTile CreateSource(ElementRef document)
	{
		throw new NotSupportedException(StringDecoder2.GetString(1581190107));
	}

	public override ColorValue8 ApplyStep(ColorValue8 page)
	{
		throw new NotSupportedException(StringDecoder2.GetString(1581190107));
	}
}
