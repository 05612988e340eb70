/*
 * Declares tiffToTiff, a stdcall entry point imported from the native tcimg32.dll library.
 */
using System.Runtime.InteropServices;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
	public class ImageUtil
	{	
		[DllImport("tcimg32.dll", CallingConvention=CallingConvention.StdCall)]
		public static extern int tiffToTiff(string strInFile, string strOutFile, int nSubformat, int nXDPI, int nYDPI, int nNoPixelconvert);

	}
}
