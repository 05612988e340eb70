/*
 * Supplies font data from a file path, and OpenStream opens the file for reading. DoesDataExist is
 * false when the name has no characters or the file does not exist. GetSize returns 0 in that case
 * and otherwise the file length cast to int.
 */
using Aspose.Cells.Internal.Rendering.TrueType;
using System.IO;

namespace Aspose.Cells.Internal.Rendering.TrueType
{
	internal class FileFontData : FontData
	{
		private readonly string mFileName;

		public string FileName
		{
			get
			{
				return this.mFileName;
			}
		}

		public FileFontData(string fileName)
		{
			this.mFileName = fileName;
		}

		public override Stream OpenStream()
		{
			return System.IO.File.OpenRead(this.FileName);
		}

		[Aspose.Cells.Internal.Porting.JavaThrows(false)]
		public override int GetSize()
		{
			if (!this.DoesDataExist())
			{
				return 0;
			}
			FileInfo info = new FileInfo(this.FileName);
			return (int)info.Length;
		}
		[Aspose.Cells.Internal.Porting.JavaThrows(false)]
		public override bool DoesDataExist()
		{
			if (!MiscUtil.HasChars(this.FileName))
			{
				return false;
			}
			return System.IO.File.Exists(this.FileName);
		}

		public override string ToString()
		{
			return "FileFont[" + this.mFileName + "]";
		}
	}
}
