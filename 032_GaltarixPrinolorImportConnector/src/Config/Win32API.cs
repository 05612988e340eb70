#undef VERBOSE
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Galtarix.PRINOLOR.ImportConnector.Config.Logging;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
  /// <summary>
  /// Win32 API helper functions.
  /// </summary>
  public class Win32API
  {
    /// <summary>
    /// Using this function you can search for an associated executable
    /// to open a specific file (e.g.pdf file --> Acrobat Reader).
    /// </summary>
    /// <param name="lpFile">
    /// File to search for associated executable.
    /// </param>
    /// <param name="lpDirectory">Default directory.</param>
    /// <param name="lpResult">Associated file if not zero.</param>
    /// <remarks>
    /// If the function succeeds, the return value is greater than 32.
    /// If the function fails, it is one of the following error values:
    /// 0 The specified file was not found.
    /// 
    /// ERROR_FILE_NOT_FOUND The specified file was not found.
    /// 
    /// ERROR_PATH_NOT_FOUND The specified path was not found.
    /// 
    /// ERROR_BAD_FORMAT The .exe file is invalid (non-Microsoft Win32 .exe or error
    ///   in .exe image).
    /// 
    /// SE_ERR_ACCESSDENIED The operating system denied access to the specified file.
    /// 
    /// SE_ERR_ASSOCINCOMPLETE The file name association is incomplete or invalid.
    /// SE_ERR_DDEBUSY The Dynamic Data Exchange (DDE) transaction could not be
    ///   completed because other DDE transactions were being processed.
    /// 
    /// SE_ERR_DDEFAIL The DDE transaction failed.
    /// 
    /// SE_ERR_DDETIMEOUT The DDE transaction could not be completed because the
    ///   request timed out.
    /// 
    /// SE_ERR_DLLNOTFOUND The specified dynamic-link library (DLL) was not found.
    /// 
    /// SE_ERR_FNF The specified file was not found.
    /// 
    /// SE_ERR_NOASSOC There is no application associated with the given file name
    ///   extension.
    /// 
    /// SE_ERR_OOM There was not enough memory to complete the operation.
    /// 
    /// SE_ERR_PNF The specified path was not found. 
    /// </remarks>
    [DllImport( "shell32.dll", EntryPoint = "FindExecutable" )]
    public static extern long FindExecutableA( string lpFile
    , string lpDirectory, StringBuilder lpResult );

    /// <summary>
    /// Searches for an asociated application
    /// to open the specified file.
    /// </summary>
    /// <param name="pv_strFilename">The file to open.</param>
    /// <returns>
    /// The associated application (full path).
    /// If the find operation fails the return value
    /// has the following format:
    /// Error: (XX)
    /// where XX represents the error number.
    /// See documenation for "FindExecutableA" funtion.
    /// </returns>
    public static string FindExecutable( string pv_strFilename )
    {
      StringBuilder strAppName = new StringBuilder( 1024 );
      long lpRes = 0;

      lpRes = FindExecutableA( pv_strFilename, string.Empty, strAppName );

      if( lpRes > 32 )
      {
        return strAppName.ToString();
      }
      else
      {
        return string.Format( "Error: ({0})", lpRes );
      }
    }
  }
}
