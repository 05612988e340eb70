/*
 * Helpers that read a whole file into bytes and copy form-control settings onto a drawing shape.
 */
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed class ImageLinker
{
	public ImageLinker()
	{
	}

	/// <summary>
	/// Returns null for a null or empty path, and also when OpenFile yields no stream.
	/// </summary>
	internal static byte[] LoadBytes(string path)
	{
		if (string.IsNullOrEmpty(path))
		{
			return null;
		}
		Stream stream = StreamUtilities.OpenFile(path);
		if (stream != null)
		{
			byte[] array = new byte[(int)stream.Length];
			int offset = 0;
			int read;
			// Read may return fewer bytes than requested, so the loop runs until the buffer is
			// full or the stream reports its end. A short stream leaves the trailing bytes zero.
			while (offset < array.Length && (read = stream.Read(array, offset, array.Length - offset)) > 0)
			{
				offset += read;
			}
			stream.Close();
			return array;
		}
		return null;
	}

	internal static void ApplyShapeProperties(Shape shape, FormControl control)
	{
		shape.Text = control.auie;
		// Name is overwritten only when the control supplies a non-empty one.
		if (!string.IsNullOrEmpty(control.auib))
		{
			shape.Name = control.auib;
		}
		// Only the first matching shape type is handled. ComboBox and ListBox get nothing beyond
		// text and name.
		if (shape is TextBox)
		{
			((TextBox)shape).Text = control.GetIdentifier();
		}
		else if (shape is CheckBox)
		{
			((CheckBox)shape).cdip(DrawingEnumConverter.adal(((KeyAlgorithmInfo)control).Label));
		}
		else if (shape is RadioButton)
		{
			((RadioButton)shape).ceel = ((bvf)control).achb;
		}
		else if (!(shape is ComboBox) && !(shape is ListBox) && shape is ScrollBar)
		{
			ScrollBar scrollBar = (ScrollBar)shape;
			kau settings = (kau)control;
			scrollBar.IsHorizontal = settings.bwqa;
			scrollBar.Max = settings.bwqb();
			scrollBar.cefw = (ushort)settings.bwqc();
			// An empty Identifier gives 0; otherwise it is parsed as an integer.
			scrollBar.CurrentValue = ((!string.IsNullOrEmpty(settings.Identifier)) ? NumberFormatter.ParseInt(settings.Identifier) : 0);
		}
	}
}
