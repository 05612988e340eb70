/*
 * Maps a short code to one of three table strings (for 1, for 2, or for any other value), and
 * GetTypeLabel appends the code in parentheses to that name.
 */
namespace Aspose.Cells
{
	internal abstract class NameFormatter
	{
		protected NameFormatter()
		{
		}

		public static string GetTypeName(short value)
		{
			switch (value)
			{
				case 1 : return StringTable.xjd(-301363948);
				case 2: return StringTable.xjd(-301605651);
				default: return StringTable.xjd(-301438206);}
		}
		public static string GetTypeLabel(short index)
		{
			return GetTypeName(index)+StringTable.xjd(-301355190)/*"(matrix index= "*/+ index.ToString()+StringTable.xjd(-301355198)/*" )"*/;
		}
	}
}
