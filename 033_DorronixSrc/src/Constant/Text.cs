/*
 * Shared constants for the converters: a byte key, the license and log file names, short failure
 * messages, and file extensions used to name and classify files.
 */
namespace Dorronix.Src.Constant
{
    class Number
    {        
        public const byte LICENSE_XOR_KEY = 78;   
    }
    class Text
    {
        public const string FILE_NAME_LICENSE = "AppCer.config"; 
        public const string FILE_NAME_LOG = "kdorronix";

        /// <summary>
        /// Failure texts; the converters' parameter checks and KNotImpl report the same wording as
        /// literals.
        /// </summary>
        public const string EXCEPTION_ABORT = "abort task.";
        public const string EXCEPTION_NO_IMPL = "no impliment.";
        public const string EXCEPTION_NO_LICENSE = "no license.";
        public const string EXCEPTION_INPUT = "param is incorrect.";
        public const string EXCEPTION_FILE_NOT_EXIST = "file not exist.";
        public const string EXCEPTION_ALL_PAGE_FAILED = "all page failed.";
        public const string EXCEPTION_WATER_MASK = "water mask file is incorrect.";

        /// <summary>
        /// Each extension keeps its leading dot, so it appends straight onto a base name, as
        /// GetImageExt in KToImage does.
        /// </summary>
        public const string FILE_EXT_PDF = ".pdf";
        public const string FILE_EXT_WORD = ".doc";
        public const string FILE_EXT_WORDX = ".docx";
        public const string FILE_EXT_PPT = ".ppt";
        public const string FILE_EXT_PPTX = ".pptx";
        public const string FILE_EXT_XLS = ".xls";
        public const string FILE_EXT_XLSX = ".xlsx";
        public const string FILE_EXT_PNG = ".png";
        public const string FILE_EXT_JPG = ".jpg";
        public const string FILE_EXT_JPEG = ".jpeg";
        public const string FILE_EXT_BMP = ".bmp";
        public const string FILE_EXT_TIF = ".tif";
        public const string FILE_EXT_TIFF = ".tiff";
        public const string FILE_EXT_GIF = ".gif";
    }
}
