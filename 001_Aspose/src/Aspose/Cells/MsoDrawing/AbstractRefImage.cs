/*
 * Declares the contract for a shared picture entry: pixel size and DPI fields, a content hash, raw
 * image bytes and their blip-encoded form, a reference count that can be raised, the picture type,
 * and whether the entry is a BSE.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.MsoDrawing
{
	internal abstract class AbstractRefImage
	{
		
		
		internal int Width;

		
		internal int Height;

		
		internal int DPI;

		
		internal abstract byte[] MD5
		{
			get;
		}

		
		internal abstract byte[] ImageData
		{
			get;
			[JavaThrows(true)]
			set;
		}

		
		internal abstract int Count
		{
			get;
			set;
		}

		
		internal abstract int IncreaseRefCount(int count);

		
		[JavaThrows(true)]
		internal abstract ImageType ImageType
		{
			get;
		}

		
		internal abstract bool IsBse
		{
			get;
		}

		
		internal abstract byte BlipTag
		{
			get;
		}

		
		[JavaThrows(true)]
		internal abstract byte[] BlipData
		{
			get;
		}

		
		[JavaThrows(true)]
		internal abstract void SetImageDate(byte[] data, int dpiX, int dpiY, string target);
	}
}
