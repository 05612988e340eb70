/*
 * Dialog that previews an XML rendering: it transforms the XML input with a stylesheet into a
 * temporary RTF file through a command-line tool, sends that file to the docconv service of the
 * chosen connection, saves the returned TIF or PDF in the temp folder and opens it with its
 * associated program. btnStart_Click fills the shared arguments object and starts
 * backgroundWorker1; DoWork runs both steps off the UI thread and reports text lines to
 * ProgressChanged; RunWorkerCompleted launches the result and re-enables the controls. DoWork sets
 * convertedFilePath and appends to cleanUpFiles, which the completion handler and FormClosing read
 * afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using System.Web.Services;
using System.Web.Services.Protocols;
using System.Text;

using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.cyroto.Licensing;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
  /// <summary>
  /// Summary description for frmXmlRenderingTest.
  /// </summary>
  public class frmXmlRenderingTest : System.Windows.Forms.Form
  {
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Set up in InitializeComponent to report progress and support cancellation; its three
    /// handlers carry the whole preview run.
    /// </summary>
    private System.ComponentModel.BackgroundWorker backgroundWorker1;
    private ProgressBar progressBar1;
    private TextBox textBox1;
    private Button btnClose;
    private ComboBox cboConnection;
    private Button btnStart;
    private RadioButton rbTiff;
    private RadioButton rbPDF;
    private Label lblConnectionName;
    private Label lblConvertTo;
    /// <summary>Store all files that need to be deleted when form is closed.</summary>
    private List<string> cleanUpFiles = new List<string>();
    /// <summary>Arguments used for the transformation process.</summary>
    private XmlRenderingTestArguments args = new XmlRenderingTestArguments();
    /// <summary>The path to the converted file</summary>
    private string convertedFilePath = string.Empty;

    /// <summary>
    /// Adds one item per configured connection, keyed by its ConnectionConfig with TwsUrl as the
    /// text; btnStart_Click later reads the URL back through the item's ToString().
    /// </summary>
    public frmXmlRenderingTest(ConfigInfo configuration)
    {
      InitializeComponent();
      LocalizeForm();

      foreach(ConnectionConfig cfg in configuration.Connections)
      {
        ComboItemConnection item = new ComboItemConnection( cfg, cfg.TwsUrl );
        cboConnection.Items.Add( item );
      }
    }

    /// <summary>
    /// Localize the Controls on the form.
    /// </summary>
    private void LocalizeForm()
    {
      lblConnectionName.Text = Resources.lblConnectionName;
      lblConvertTo.Text      = Resources.lblConvertTo;
            this.Text = Resources.frmXmlRenderingTest;
      btnStart.Text = Resources.btnXsltRenderPreview;
      btnClose.Text = Resources.btnCloseXmlRenderingPreview;
    }

    /// <summary>
    /// btnStart_Click fills only Url, the credentials and Format on this object, so XsltFile,
    /// XmlFile and ConversionDetails must be set here before Start is pressed.
    /// </summary>
    public XmlRenderingTestArguments Arguments
    {
      get { return args; }
      set { args = value; }
    }

    /// <summary>
    /// Runs on the worker thread in two phases, the command-line transformation into an RTF file
    /// and then the service conversion of that file; a failure in the first phase ends the run
    /// before the service is called.
    /// </summary>
    private void backgroundWorker1_DoWork( object sender, System.ComponentModel.DoWorkEventArgs e )
    {
      // Initialize result value.
      this.convertedFilePath = string.Empty;

      // Create file name for result file(from CyroTo).
      DateTime now = DateTime.Now;
      // Day, month, hour, minute, second and millisecond are joined with no padding or year: 5
      // March at 14:07:09.042 gives out-53147942.rtf.
      string outFileName = string.Format(
      "out-{0}{1}{2}{3}{4}{5}.rtf"
      , now.Day
      , now.Month
      , now.Hour
      , now.Minute
      , now.Second
      , now.Millisecond );
      string outFilePath
      = Path.Combine( Path.GetTempPath(), outFileName );

      // Same object as the args field, because btnStart_Click passes that field to RunWorkerAsync.
      XmlRenderingTestArguments args = (XmlRenderingTestArguments)e.Argument;

      // Transform the XML-file using the choosen stylesheet and namespace
      backgroundWorker1.ReportProgress( 0,
      Resources.MessageXmlRenderPreview1 );

      // Set only after the tool wrapper returns without throwing; it gates the conversion phase.
      bool AltovaXmlTransformOK = false;
      try
      {
                // Removes a leftover file of the same name so only this run's output is read
                // later.
                if (File.Exists(outFilePath))
        {
                    File.Delete(outFilePath);
                }

        AltovaXmlExe p = new AltovaXmlExe( args.XsltFile, args.XmlFile, outFilePath );
        CmdLineExeHost executer = new CmdLineExeHost( p );

        backgroundWorker1.ReportProgress( 60,
        string.Format( "{0} {1}"
        , p.GetExecName(), p.GetArgs() )
        );

        string consoleOut = string.Empty;

        // The tool's console text comes back through consoleOut and is echoed to the log box when
        // not empty.
        executer.Execute( out consoleOut );

        // check console output
        if( !string.IsNullOrEmpty( consoleOut ) )
        {
          backgroundWorker1.ReportProgress( 70, consoleOut );
        }

        // show xmlspy transformation over
        backgroundWorker1.ReportProgress( 80,
        string.Format( "{0}\r\n{1}",
        Resources.MessageXmlRenderPreview3, outFilePath ) );

        // exit on success
        AltovaXmlTransformOK = true;

        // Listed for deletion only on success, so FormClosing removes it when the dialog closes.
        cleanUpFiles.Add( outFilePath );
      }
      catch( Exception ex )
      {
        backgroundWorker1.ReportProgress( 100,
        string.Format( "\r\n{0}:{1}\r\n"
        , Resources.MessageXmlRenderPreviewError
        , ex.Message ) );
      }

      if( !AltovaXmlTransformOK )
        return;

      // Checked before building the request and again before sending it, so a pending cancellation
      // skips the service call.
      if( !backgroundWorker1.CancellationPending )
      {
        try
        {
          using(
          docconv.docconvService docservice
          = new docconv.docconvService() )
          {
            docconv.ConvertToBinary request
            = new docconv.ConvertToBinary();
            request.Options = new docconv.OptionsType();
            request.Options.ConversionDetails = args.ConversionDetails;

            // create pdf or tiff alternative
            if( args.Format == XmlRenderingTestArguments.eFormat.TIF )
            {
              // Only one of the Tif and Pdf options is set per request, chosen from args.Format.
              request.Options.Tif = 1; // tiff format
            }
            else
            {
              request.Options.Pdf = 1; // pdf format
            }
            // WaitTimeSecSpecified must be true for the 120-second value to be sent with the
            // request.
            request.Options.WaitTimeSec = 120;
            request.Options.WaitTimeSecSpecified = true;

            request.Content = new docconv.ConvertToBinaryContent();
            // Encoding the file to Base64 and decoding it again yields the file's raw bytes, which
            // become the request content.
            request.Content.FileContent
            = System.Convert.FromBase64String(
            FileContentToBase64( outFilePath ) );
            request.Content.FileName
            = Path.GetFileName( outFilePath );

            backgroundWorker1.ReportProgress( 60,
            string.Format( Resources.MessageXmlRenderPreview4,
            args.Url, args.Format ) );

            // get Credentials if available
            docservice.credentials =
            InternalLicense.GetDocconvLicenseElement(
            "ConvertToBinary", args.ServerUser, args.ServerPassword );

            // The endpoint is the selected connection's text, set after the credentials and before
            // the call.
            docservice.Url = args.Url;

            if( !backgroundWorker1.CancellationPending )
            {
              // Any exception from this call or from writing the result lands in the catch below
              // and is shown as an error line.
              docconv.ConvertToBinaryResponse response
              = docservice.Convert( request );

              // get tif or pdf instance
              if( response.Alternatives.TIF != null )
              {
                // TIF is checked first, so if both alternatives come back the TIF is saved
                // whatever format was asked for; Path.GetFileName drops any folder part of the
                // returned name so the file lands in the temp folder.
                this.convertedFilePath = Path.Combine( Path.GetTempPath(),
                Path.GetFileName( response.Alternatives.TIF.FileName ) );
                ByteArray2File(
                response.Alternatives.TIF.Content,
                this.convertedFilePath );

                backgroundWorker1.ReportProgress( 100,
                Resources.MessageXmlRenderPreview5 );

                // set for cleanup
                cleanUpFiles.Add( convertedFilePath );
              }
              else if( response.Alternatives.PDF != null )
              {
                this.convertedFilePath = Path.Combine( Path.GetTempPath(),
                Path.GetFileName( response.Alternatives.PDF.FileName ) );
                ByteArray2File(
                response.Alternatives.PDF.Content,
                this.convertedFilePath );

                backgroundWorker1.ReportProgress( 100,
                Resources.MessageXmlRenderPreview5 );

                // set for cleanup
                cleanUpFiles.Add( convertedFilePath );
              }
              else
              {
                // Neither alternative came back, so convertedFilePath stays empty and
                // RunWorkerCompleted opens nothing.
                backgroundWorker1.ReportProgress( 100,
                string.Format( Resources.MessageXmlRenderPreview6,
                outFilePath ) );
              }
            }
          }
        }
        catch( Exception ex )
        {
          backgroundWorker1.ReportProgress( 100,
          string.Format( "{0}:{1}"
          , Resources.MessageXmlRenderPreviewError
          , ex.Message ) );
        }
      }
    }

    /// <summary>
    /// Write a byte array to a file.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="filePath">The file path.</param>
    private void ByteArray2File( byte[] data, string filePath )
    {
      // FileMode.Create overwrites an existing file of the same name; any exception goes back to
      // DoWork, whose catch reports it.
      try
      {
        BinaryWriter bwWrite = new BinaryWriter( new FileStream( filePath,
        System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite ) );
        bwWrite.Write( data );
        bwWrite.Close();
      }
      catch( Exception ex )
      {
        throw ex;
      }
    }

    /// <summary>
    /// Create a Base64 encoded string from a file.
    /// </summary>
    /// <param name="filePath">The file path.</param>
    /// <returns>Base64 encoded string from a file</returns>
    private string FileContentToBase64( string filePath )
    {
      // Open file for reading
      System.IO.FileStream _FileStream;
      byte[] _Buffer;

      try
      {
        // Reads the whole file with one Read call into a buffer sized to the stream length, then
        // closes the stream before encoding.
        _FileStream = new System.IO.FileStream( filePath,
        System.IO.FileMode.Open, System.IO.FileAccess.Read );

        // Read entire file into buffer
        _Buffer = new Byte[_FileStream.Length];
        _FileStream.Read( _Buffer, 0, (int)_FileStream.Length );

        // Close file reader
        _FileStream.Close();
      }
      catch( Exception ex )
      {
        throw ex;
      }

      // Convert file contents to byte[] array then into string and return
      try
      {
        return System.Convert.ToBase64String( _Buffer, 0, _Buffer.Length );
      }
      catch( ArgumentNullException ex )
      {
        throw ex;
      }
    }

    /// <summary>
    /// BackgroundWorker raises this on the thread that started it, here the UI thread, so it may
    /// touch controls; each report appends one line and moves the caret to the end so the box shows
    /// the newest text.
    /// </summary>
    private void backgroundWorker1_ProgressChanged( object sender,
    System.ComponentModel.ProgressChangedEventArgs e )
    {
      textBox1.Text += "\r\n" + e.UserState.ToString();
      textBox1.SelectionStart = textBox1.Text.Length;
      textBox1.ScrollToCaret();
      // Every percentage DoWork reports lies in 0 to 100, the bar's default range.
      progressBar1.Value = e.ProgressPercentage;
    }

    private void btnClose_Click( object sender, EventArgs e )
    {
      // btnClose is disabled while the worker runs and ControlBox is false, so the dialog offers
      // no close control mid-run.
      Close();
    }

    /// <summary>
    /// Runs on the UI thread after DoWork ends, whether it succeeded or not; a non-empty
    /// convertedFilePath means a converted file was saved.
    /// </summary>
    private void backgroundWorker1_RunWorkerCompleted( object sender,
    System.ComponentModel.RunWorkerCompletedEventArgs e )
    {
      // reset cursor
      this.Cursor = Cursors.Default;

      // Open tiff or pdf file with associated application
      if( !string.IsNullOrEmpty( convertedFilePath ) )
      {
        try
        {
          // Returns the associated program's full path, or text of the form "Error: (n)" when the
          // shell lookup returns 32 or less, hence the prefix test below.
          string arguments
          = Win32API.FindExecutable( convertedFilePath );
          if( !string.IsNullOrEmpty( arguments ) && !arguments.StartsWith( "Error: (" ) )
          {
            textBox1.Text = string.Format( "{0}\r\n{1} {2}"
            , textBox1.Text, Resources.MessageXmlRenderPreview9, arguments );
            textBox1.Text = string.Format("{0}\r\n{1} {2}"
            , textBox1.Text, Resources.MessageXmlRenderPreview7, convertedFilePath );

            textBox1.SelectionStart = textBox1.Text.Length;
            textBox1.ScrollToCaret();

            // The converted file itself is started, with the found program path passed as
            // Arguments; disposing the Process object frees only its handle, not the started
            // program.
            using( Process p = new Process() )
            {
              p.StartInfo.Arguments = arguments;
              p.StartInfo.FileName = convertedFilePath;
              p.Start();
            }
          }
          else
          {
            // Thrown into the catch below so a missing association shows in the same error box,
            // naming the file's extension.
            throw new Exception( string.Format( "{0} {1}"
            , Resources.MessageXmlRenderPreviewNoApp
            , Path.GetExtension( convertedFilePath ) ) );
          }
        }
        catch( Exception ex )
        {
          MessageBox.Show( string.Format( "{0}\r\n{1}\r\n{2}"
          , Resources.MessageXmlRenderPreviewErrorLaunch
          , convertedFilePath, ex.Message )
          , BrandProviderRegistry.Instance().MESSAGEBOX_TITLE
          , MessageBoxButtons.OK
          , MessageBoxIcon.Stop );
        }
      }

      // Enable controls
      btnClose.Enabled = true;
      // Reached on every path, including a failed launch, because the catch above does not return.
      btnStart.Enabled = true;
      cboConnection.Enabled = true;
      rbPDF.Enabled = true;
      rbTiff.Enabled = true;
    }

    private void frmXmlRenderingTest_Shown( object sender, EventArgs e )
    {
      // With no connections the index stays -1, and Start then shows a message instead of running.
      if( cboConnection.Items.Count > 0 )
      {
        cboConnection.SelectedIndex = 0;
      }
    }

    private void btnStart_Click( object sender, EventArgs e )
    {
      // need connection and format selected
      if( cboConnection.SelectedIndex < 0 )
      {
        MessageBox.Show( string.Format(
        Resources.MessageXmlRenderPreview8
        , BrandProviderRegistry.Instance().GetServerProductFriendlyName() )
        , BrandProviderRegistry.Instance().MESSAGEBOX_TITLE
        , MessageBoxButtons.OK
        , MessageBoxIcon.Stop );
        return;
      }

      // Disable controls and set cursor to wait state.
      this.Cursor = Cursors.WaitCursor;
      // Controls stay disabled until RunWorkerCompleted, which also keeps Start from calling
      // RunWorkerAsync while the worker is busy.
      btnStart.Enabled = false;
      btnClose.Enabled = false;
      cboConnection.Enabled = false;
      rbPDF.Enabled = false;
      rbTiff.Enabled = false;

      // Set arguments for call to "XmlRenderingTest" method
      ComboItemConnection citem = cboConnection.SelectedItem as ComboItemConnection;
      // The password and user come from the selected item's ConnectionConfig.
      args.Url = citem.ToString();
      args.ServerPassword = citem.Key.GetServerPassword().ToStringAndClear();
      args.ServerUser = citem.Key.GetServerUser();
      if( rbPDF.Checked )
      {
        args.Format = XmlRenderingTestArguments.eFormat.PDF;
      }
      else
      {
        args.Format = XmlRenderingTestArguments.eFormat.TIF;
      }

      // Start the background worker process.
      backgroundWorker1.RunWorkerAsync( args );
    }

    /// <summary>
    /// Deletes each listed temp file; a failed delete is logged and offered as Retry or Cancel,
    /// where Retry tries the same file again and Cancel moves to the next, and the dialog closes
    /// either way.
    /// </summary>
    private void frmXmlRenderingTest_FormClosing( object sender,
    FormClosingEventArgs e )
    {
      // Check if there are files that need to be removed
            foreach (string fn in cleanUpFiles)
            {
                while (true)
                {
                    try
                    {
                        if (System.IO.File.Exists(fn))
                        {
                            System.IO.File.Delete(fn);
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        string errorMessage = string.Format("Error deleting file.\n\r{0}", ex.Message);
                        LogRegistry.GetLoggerInstance().LogError(this.GetType(), errorMessage);

                        if (DialogResult.Cancel == MessageBox.Show(errorMessage, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                          MessageBoxButtons.RetryCancel, MessageBoxIcon.Stop))
                        {
                            break;
                        }
                    }
                }
            }
        }

    #region Windows Forms Designer Code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if( components != null )
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmXmlRenderingTest));
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.cboConnection = new System.Windows.Forms.ComboBox();
            this.btnStart = new System.Windows.Forms.Button();
            this.rbPDF = new System.Windows.Forms.RadioButton();
            this.rbTiff = new System.Windows.Forms.RadioButton();
            this.lblConnectionName = new System.Windows.Forms.Label();
            this.lblConvertTo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(15, 199);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(539, 24);
            this.progressBar1.TabIndex = 6;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(15, 65);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(538, 128);
            this.textBox1.TabIndex = 5;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(464, 229);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(91, 25);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "#Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // cboConnection
            // 
            this.cboConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboConnection.FormattingEnabled = true;
            this.cboConnection.Location = new System.Drawing.Point(159, 13);
            this.cboConnection.Name = "cboConnection";
            this.cboConnection.Size = new System.Drawing.Size(395, 21);
            this.cboConnection.TabIndex = 1;
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(368, 229);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(91, 25);
            this.btnStart.TabIndex = 7;
            this.btnStart.Text = "#Preview";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // rbPDF
            // 
            this.rbPDF.AutoSize = true;
            this.rbPDF.Location = new System.Drawing.Point(199, 42);
            this.rbPDF.Name = "rbPDF";
            this.rbPDF.Size = new System.Drawing.Size(46, 17);
            this.rbPDF.TabIndex = 4;
            this.rbPDF.Text = "&PDF";
            this.rbPDF.UseVisualStyleBackColor = true;
            // 
            // rbTiff
            // 
            this.rbTiff.AutoSize = true;
            this.rbTiff.Checked = true;
            this.rbTiff.Location = new System.Drawing.Point(134, 42);
            this.rbTiff.Name = "rbTiff";
            this.rbTiff.Size = new System.Drawing.Size(41, 17);
            this.rbTiff.TabIndex = 3;
            this.rbTiff.TabStop = true;
            this.rbTiff.Text = "&TIF";
            this.rbTiff.UseVisualStyleBackColor = true;
            // 
            // lblConnectionName
            // 
            this.lblConnectionName.AutoSize = true;
            this.lblConnectionName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblConnectionName.Location = new System.Drawing.Point(12, 16);
            this.lblConnectionName.Name = "lblConnectionName";
            this.lblConnectionName.Size = new System.Drawing.Size(99, 13);
            this.lblConnectionName.TabIndex = 0;
            this.lblConnectionName.Text = "#Connection Name";
            // 
            // lblConvertTo
            // 
            this.lblConvertTo.AutoSize = true;
            this.lblConvertTo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblConvertTo.Location = new System.Drawing.Point(12, 44);
            this.lblConvertTo.Name = "lblConvertTo";
            this.lblConvertTo.Size = new System.Drawing.Size(63, 13);
            this.lblConvertTo.TabIndex = 2;
            this.lblConvertTo.Text = "#Convert to";
            // 
            // frmXmlRenderingTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(568, 266);
            this.ControlBox = false;
            this.Controls.Add(this.lblConvertTo);
            this.Controls.Add(this.rbPDF);
            this.Controls.Add(this.rbTiff);
            this.Controls.Add(this.lblConnectionName);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.cboConnection);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmXmlRenderingTest";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmXmlRenderingTest";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmXmlRenderingTest_FormClosing);
            this.Shown += new System.EventHandler(this.frmXmlRenderingTest_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

    }
    #endregion
  }
}
