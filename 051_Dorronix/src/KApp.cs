using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Process exit codes returned by Main; callers read these numbers, so the values must not change.
/// </summary>
enum ProgramReturnType
{
    Ok = 0,             // no error has occurred
    ArgsError = 1,      // command line arguments error
    PipeError = 2,      // opening pipe fails while command line arguments and license are all right
    ProgramException = 3        // other unexpected situation.
}

/// <summary>
/// Turns one office file into a preview image next to it, or into an empty ".enc" marker when the
/// file needs a password.
/// </summary>
class KApp
{
    private string m_srcPath;
    private string m_dstPath;
    private string m_dstPathWhenPassword;
    protected Dorronix.Src.License.KLicenseHost m_licenseHost = new Dorronix.Src.License.KLicenseHost();

    public KApp()
    {
    }

    public Dorronix.Src.License.KLicenseHost GetLicenseHost()
    {
        return m_licenseHost;
    }

    /// <summary>
    /// Every exception from PublishMain is logged and becomes ProgramException, so Main always gets
    /// a numeric exit code.
    /// </summary>
    public int Run(string[] args)
    {
        if (args.Length < 1)
        {
            return (int)ProgramReturnType.ArgsError;
        }
        int ret = (int)ProgramReturnType.Ok;
        try
        {
            ret = PublishMain(args);
        }
        catch (Exception e)
        {
            Dorronix.Src.Log.KLog.WriteLog("PublishMain exception: " + e.Message);
            ret = (int)ProgramReturnType.ProgramException;
        }
        return ret;
    }

    /// <summary>
    /// Only "-i &lt;path&gt;" is read and other arguments are skipped. If "-i" appears more than
    /// once, the last value wins. A trailing "-i" with no value counts as missing.
    /// </summary>
    public bool ParseCmdLine(string[] args)
    {
        if (args.Length < 2)
        {
            Dorronix.Src.Log.KLog.WriteLog("Insufficient command line arguments");
            return false;
        }

        // Expect: -i path to input file
        bool hasInput = false;

        for (int i = 0; i < args.Length; i++)
        {
            string arg = args[i];

            if (arg == "-i" && i + 1 < args.Length)
            {
                m_srcPath = args[i + 1];
                hasInput = true;
                // Advancing here keeps the path value from being read as a flag on the next pass.
                i++; // skip next arg as it's the value
            }
        }

        if (!hasInput)
        {
            Dorronix.Src.Log.KLog.WriteLog("No input file specified (-i parameter missing)");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Licences are applied before any document is opened, and before the arguments are checked.
    /// </summary>
    protected int PublishMain(string[] args)
    {
        if (m_licenseHost.Initialize())
        {
            // License Aspose
            m_licenseHost.ActiveAll();
        } else
        {
            Dorronix.Src.Log.KLog.WriteLog("m_licenseHost.Initialize fail");
            // A missing or unreadable licence file gives exit code Ok with no output file.
            return (int)ProgramReturnType.Ok;
        }

        if (!ParseCmdLine(args))
        {
            return (int)ProgramReturnType.ArgsError;
        }

        if (string.IsNullOrEmpty(m_srcPath))
        {
            Dorronix.Src.Log.KLog.WriteLog("Source path is empty");
            return (int)ProgramReturnType.ArgsError;
        }

        // Define destination path
        m_dstPath = Path.ChangeExtension(m_srcPath, ".bmp");
        // Both outputs keep the source name and folder. For example, "C:\d\a.docx" gives
        // "C:\d\a.bmp" or "C:\d\a.enc".
        m_dstPathWhenPassword = Path.ChangeExtension(m_srcPath, ".enc");
        // Determine file type by extension
        string ext = Path.GetExtension(m_srcPath).ToLower();
        Action<string> act = null;
        string actName = null;
        // The match is on the lower-cased extension only; file content is not inspected. Any other
        // extension, or none, gives ArgsError.
        switch (ext)
        {
            case ".wps":
            case ".doc":
            case ".docx":
                act = HandleWord;
                actName = "HandleWord";
                break;
            case ".xls":
            case ".xlsx":
            case ".et":
                act = HandleExcel;
                actName = "HandleExcel";
                break;
            case ".ppt":
            case ".pptx":
            case ".dps":
                act = HandlePpt;
                actName = "HandlePpt";
                break;
            default:
                Dorronix.Src.Log.KLog.WriteLog("Unsupported file extension: " + ext);
                return (int)ProgramReturnType.ArgsError;
        }

        if (act != null)
        {
            DateTime dtStart = DateTime.Now;
            // A handler either writes the image, writes the marker, or throws. A throw skips the
            // timing log and reaches Run's catch.
            act(m_srcPath);
            Dorronix.Src.Log.KLog.WriteLog(string.Format("{0} executed in {1}ms", actName, (DateTime.Now - dtStart).TotalMilliseconds));
        }

        return (int)ProgramReturnType.Ok;
    }


    /// <summary>
    /// Process Word documents (.wps, .doc, .docx)
    /// - Convert first page only to BMP
    /// - Scale (0.5x)
    /// </summary>
    private void HandleWord(string srcPath)
    {
        // The inner catch handles only a wrong password. Everything else is logged by the outer
        // catch and rethrown to Run.
        try
        {
            // Load Word document
            ZenbeMex.Loading.LoadOptions loadOptions = new ZenbeMex.Loading.LoadOptions();
            
            try
            {
                ZenbeMex.Document doc = new ZenbeMex.Document(srcPath, loadOptions);

                // Configure BMP save options
                ZenbeMex.Saving.ImageSaveOptions imageSaveOptions = new ZenbeMex.Saving.ImageSaveOptions(ZenbeMex.SaveFormat.Bmp)
                {
                    // Save only first page (index 0)
                    PageSet = new ZenbeMex.Saving.PageSet(0),

                    Resolution = 72f
                };

                // Disable high quality rendering
                imageSaveOptions.UseHighQualityRendering = false;

                // Apply 0.5x scaling
                imageSaveOptions.Scale = 0.5f;
                
                // Save first page as BMP
                doc.Save(m_dstPath, imageSaveOptions);

                Dorronix.Src.Log.KLog.WriteLog($"Word to BMP conversion successful: {m_dstPath}");
            }
            catch (ZenbeMex.IncorrectPasswordException)
            {
                // Create empty file to mark as password protected
                File.Create(m_dstPathWhenPassword).Close();
                // The marker path is used in place of the image path, so no ".bmp" is written for
                // this file.
                Dorronix.Src.Log.KLog.WriteLog($"Password protected Word document detected, created empty file: {m_dstPathWhenPassword}");
                return;
            }
        }
        catch (Exception ex)
        {
            Dorronix.Src.Log.KLog.WriteLog($"HandleWord error: {ex.Message}");
            throw;
        }
    }


    /// <summary>
    /// Process Excel documents (.xls, .xlsx, .et)
    /// - Convert area A1:J40 of the first sheet to JPEG format
    /// - Quality: 50%
    /// </summary>
    private void HandleExcel(string srcPath)
    {
        // Only worksheet 0 is rendered, limited to the fixed range A1:J40. A workbook with no
        // sheets throws and is rethrown.
        try
        {
            // Load Excel workbook
            try
            {
                Aspose.Cells.Workbook workbook = new Aspose.Cells.Workbook(srcPath);

                // Configure image save options
                Aspose.Cells.Rendering.ImageOrPrintOptions imageOptions = new Aspose.Cells.Rendering.ImageOrPrintOptions
                {
                    // Save as JPEG
                    ImageType = Aspose.Cells.Drawing.ImageType.Jpeg,

                    // Image quality: 50%
                    Quality = 50,
                    OnePagePerSheet = true,
                    OnlyArea = true,
                };

                Aspose.Cells.Worksheet sheet = workbook.Worksheets[0];
                // This sets the print area on the loaded copy only. Together with OnlyArea, the
                // render is limited to this range.
                sheet.PageSetup.PrintArea = "A1:J40";
                
                // Save first worksheet as JPEG
                Aspose.Cells.Rendering.SheetRender sr = new Aspose.Cells.Rendering.SheetRender(sheet, imageOptions);
                // Page index 0 is the only page, because OnePagePerSheet is set.
                sr.ToImage(0, m_dstPath);


                Dorronix.Src.Log.KLog.WriteLog($"Excel to BMP conversion successful: {m_dstPath}");
            }
            catch (Aspose.Cells.CellsException ex) when (ex.Message.Contains("password"))
            {
                // Create empty file to mark as password protected
                File.Create(m_dstPathWhenPassword).Close();
                Dorronix.Src.Log.KLog.WriteLog($"Password protected Excel document detected, created empty file: {m_dstPathWhenPassword}");
                return;
            }
        }
        catch (Exception ex)
        {
            Dorronix.Src.Log.KLog.WriteLog($"HandleExcel error: {ex.Message}");
            throw;
        }
    }

    /// <summary>
    /// Process PowerPoint documents (.ppt, .pptx, .dps)
    /// - Convert first slide only to an image
    /// - Scale (0.5x)
    /// </summary>
    private void HandlePpt(string srcPath)
    {
        // Only slide 0 is rendered. A presentation with no slides throws and is rethrown.
        try
        {
            // Load PowerPoint presentation
            try
            {
                using (Aspose.Slides.Presentation pres = new Aspose.Slides.Presentation(srcPath))

                // Get first slide thumbnail with 0.5x zoom
                // GetThumbnail(scaleX, scaleY) - 0.5f applies 50% zoom
                using (System.Drawing.Bitmap thubnail = pres.Slides[0].GetThumbnail(0.5f, 0.5f))
                {
                    // Save thumbnail
                    thubnail.Save(m_dstPath, System.Drawing.Imaging.ImageFormat.Bmp);
                }

                Dorronix.Src.Log.KLog.WriteLog($"PPT to BMP conversion successful: {m_dstPath}");
            }
            catch (Aspose.Slides.InvalidPasswordException ex) when (ex.Message.Contains("password"))
            {
                // Create empty file to mark as password protected
                File.Create(m_dstPathWhenPassword).Close();
                Dorronix.Src.Log.KLog.WriteLog($"Password protected PPT document detected, created empty file: {m_dstPathWhenPassword}");
                return;
            }
        }
        catch (Exception ex)
        {
            Dorronix.Src.Log.KLog.WriteLog($"HandlePpt error: {ex.Message}");
            throw;
        }
    }
}
