/*
 * Wraps a native image-conversion library for managed callers. The private extern declarations
 * take plain ints, and the public overloads with the same names take the enums below and cast them
 * before forwarding. GetPageCount is the only method that chains several native calls. The native
 * open, query and close calls take no image handle, so the library holds the open image itself and
 * the calls must run in that order. Every method returns the native result code unchanged, with 0
 * treated as success.
 */
using System.Runtime.InteropServices;

namespace Galtarix.PRINOLOR.ImportConnector
{
  public partial class ImageProcessingUtility
  {
    private const int RSLT_INVALIDPAGENUMBER = -162;

    /// <summary>
    /// The calls use the stdcall convention. No CharSet is given, so string arguments marshal with
    /// the default ANSI conversion.
    /// </summary>
    [DllImport("ImgConv.dll", CallingConvention = CallingConvention.StdCall)]
    private static extern int ICCloseImage();
    [DllImport("ImgConv.dll", CallingConvention = CallingConvention.StdCall)]
    private static extern int ICOpenImage(string szInFilename);
    [DllImport("ImgConv.dll", CallingConvention = CallingConvention.StdCall)]
    private static extern int ICGetImageAttrInt(int nPageNumber, int nAttrID, ref int pnAttrValue);
    [DllImport("ImgConv.dll", CallingConvention = CallingConvention.StdCall)]
    private static extern int ImgConv(string szInFilename, string szOutDirname, int nOutType, int nCompressionQuality);
    [DllImport("ImgConv.dll", CallingConvention = CallingConvention.StdCall)]
    private static extern int ImgConvSameName(string szInFilename, string szOutDirname, int nOutType, int nCompressionQuality, int nNameType);
    [DllImport("ImgConv.dll", CallingConvention = CallingConvention.StdCall)]
    private static extern int ImgConvSameNameEx(string szInFilename, string szOutDirname, int nOutType, int nCompressionQuality, int nRotType, ref int nNumPages, string pOutFileBuf, int nOutFileBufLen, int nNameType);

    /// <summary>
    /// IDs passed as nAttrID to ICGetImageAttrInt. GetPageCount uses CIA_PAGECOUNT with page number
    /// 0.
    /// </summary>
    public enum eImgAttributeID
    {
      CIA_IMAGEHANDLE    = -1,
      CIA_PAGECOUNT      = -2,
      CIA_wWIDTH         = 10,
      CIA_wLENGTH        = 11,
      CIA_wPITCH         = 14,
      CIA_wHDPI          = 15,
      CIA_wVDPI          = 16,
      CIA_wSAMPLESPERPIXEL=   25,
      CIA_wBITSPERSAMPLE =   26,
      CIA_dwDATASIZE     = 133
    }

    public enum eImgConvCompression
    {
      IC_COMP_AUTO_SELECT		      = 0,
      IC_COMP_CCITT_GROUP_4		    = 0x00000008,
      IC_COMP_UNCOMPRESSED		    = 0x00000010,
      IC_COMP_CCITT_GROUP_3		    = 0x00000001,
      IC_COMP_CCITT_GROUP_32D		  = 0x00000002,
      IC_COMP_CCITT_TIFF2		      = 0x00000004,
      IC_COMP_LZW			            = 0x00000080,
      IC_COMP_JPEG			          = 0x00002000,
      IC_COMP_PACKBYTES		        = 0x00000040,
      IC_COMP_DEFLATEINFLATE        = 0x00020000,
      IC_COMP_JPEG_GALTARIX_CLASSIC		= 0x00040000,
      IC_COMP_JPEG_TECHNOTE_2		    = 0x00080000,
    }

    /// <summary>
    /// IC_USE_INPUTFILE_NAME has no explicit value, so it follows the previous member and equals 1.
    /// </summary>
    public enum eImgConvNameType
    {
      IC_USE_DEFAULT_NAME	         = 0,	// use the default naming(xyz_00001...)
      IC_USE_INPUTFILE_NAME          // used to save output image with the input file name
    }

    public enum eImgConvOutType
    {
      IC_OUT_SINGLEPAGE_TIFF			= 1,
      IC_OUT_JPEG 				      = 2,
      IC_OUT_TIFF 				      = 3,
      IC_OUT_PDF  				      = 4,
      IC_OUT_BMP 				        = 5,
      IC_OUT_PNG 				        = 6,
      IC_OUT_GIF				        = 7
    }

    /// <summary>
    /// The values are single bits (1, 2, 4, 8) and are passed to the native call as the nRotType
    /// int.
    /// </summary>
    public enum eRotType
    {
      IC_ROT0       = 1,
      IC_ROT90      = 2,
      IC_ROT180     = 4,
      IC_ROT270     = 8
    }

    /// <summary>
    /// Returns the native result code and writes the page count to pageCount only when both the
    /// open and the attribute query return 0. In every other case pageCount stays -1, so callers
    /// should check the return code or test for -1.
    /// </summary>
    public static int GetPageCount(string szInFilename, ref int pageCount)
    {
      int nRetCode;
      pageCount = -1;

      try
      {
        nRetCode = ImageProcessingUtility.ICOpenImage(szInFilename);

        if (nRetCode == 0)
        {
          int nAttr = 0;

          nRetCode = ImageProcessingUtility.ICGetImageAttrInt(0, (int)ImageProcessingUtility.eImgAttributeID.CIA_PAGECOUNT, ref nAttr);

          if (nRetCode == 0)
          {
            pageCount = nAttr;
          }
        }
      }
      finally
      {
        // Runs on every path, including a failed open or an exception, so the library never keeps
        // an image open between calls.
        ImageProcessingUtility.ICCloseImage();
      }
      return nRetCode;
    }

    public static int ImgConv(string inFilePath, string outPath, ImageProcessingUtility.eImgConvOutType outType,
      ImageProcessingUtility.eImgConvCompression compression)
    {
      // The int casts make overload resolution pick the native extern. Without them this call
      // would resolve back to this same method and recurse.
      return ImgConv(inFilePath, outPath, (int)outType, (int)compression);
    }

    public static int ImgConvSameName(string szInFilename, string szOutDirname, eImgConvOutType nOutType,
                                                                                eImgConvCompression nCompressionQuality,
                                                                                eImgConvNameType nameType)
    {
      return ImgConvSameName(szInFilename, szOutDirname, (int)nOutType, (int)nCompressionQuality, (int)nameType);
    }

    public static int ImgConvSameNameEx(string szInFilename, string szOutDirname, eImgConvOutType nOutType,
                                                                                  eImgConvCompression nCompressionQuality, 
                                                                                  eRotType nRotType, ref int nNumPages, 
                                                                                  string pOutFileBuf,
                                                                                  int nOutFileBufLen,
                                                                                  eImgConvNameType nNameType)
    {
      // nNumPages is passed by ref straight through, so a page count written by the native side
      // reaches the caller.
      return ImgConvSameNameEx(szInFilename, szOutDirname, (int)nOutType, (int)nCompressionQuality, (int)nRotType, ref nNumPages, pOutFileBuf, nOutFileBufLen, (int)nNameType);
    }
  }
}
