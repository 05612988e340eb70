/// <summary>
/// Keeps an ActiveX control shape's name, file name, MIME type and resolved control, and loads the
/// control on demand through ActiveXControlReader. A name equal to a fixed table string marks the
/// entry empty, and CopyFrom copies another entry's fields for a copied shape.
/// </summary>
internal sealed class ControlShapeInfo : FileDescriptor
{
	internal string Name;

	internal string Caption;

	internal string Description;

	internal byte[] Data;

	internal Aspose.Cells.Drawing.ActiveXControls.ActiveXControl Control;

	internal bool IsVisible2 = true;

	internal ControlShapeInfo(bool flag)
		: base(flag)
	{
	}

	internal bool IsEmpty()
	{
		return Name == StringTable.xjd(-301076466);
	}

	/// <summary>
	/// Sets Name to the same table string IsEmpty tests for, so the entry reads as empty
	/// afterwards.
	/// </summary>
	internal void ResetName(bool flag)
	{
		Name = StringTable.xjd(-301076466);
	}

	/// <summary>
	/// Empty entries return null; otherwise the control is resolved once and cached in Control, and
	/// null is returned if resolution leaves it unset.
	/// </summary>
	internal byte[] ExtractData(Aspose.Cells.Drawing.Shape shape, Aspose.Cells.Workbook workbook)
	{
		if (IsEmpty())
		{
			return null;
		}
		if (Control == null)
		{
			ActiveXControlReader.ResolveControlStorage(this, shape, workbook);
		}
		if (Control != null)
		{
			return Control.Data;
		}
		return null;
	}

	internal Aspose.Cells.Drawing.ActiveXControls.ActiveXControl ExtractControl(Aspose.Cells.Drawing.Shape shape, Aspose.Cells.Workbook workbook)
	{
		ActiveXControlReader reader = new ActiveXControlReader();
		reader.EnsureControl(this, shape, workbook);
		return Control;
	}

	internal bool IsUnlinked()
	{
		return MimeType == null;
	}

	internal void CopyFrom(Aspose.Cells.Drawing.Shape shape, ControlShapeInfo src, Aspose.Cells.CopyOptions options)
	{
		Name = src.Name;
		awbl = src.awbl;
		if (shape != null)
		{
			if (options != null && options.cdah())
			{
				// When the copy options report cdah(), the file name gets a table separator and
				// the shape's cehy() number appended; without a shape, or with that option off,
				// the source name is kept.
				FileName = src.FileName + StringTable.xjd(-301353922) + NumberFormatter.FormatInt(shape.cehy());
			}
			else
			{
				FileName = src.FileName;
			}
		}
		else
		{
			FileName = src.FileName;
		}
		MimeType = src.MimeType;
		// Control is assigned by reference, so both entries point at the same control object.
		Control = src.Control;
	}
}
