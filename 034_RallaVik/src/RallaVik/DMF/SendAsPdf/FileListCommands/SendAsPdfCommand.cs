/*
 * Adds a "Send As" command to the DMF file list, with three sub-commands in the static children
 * list. File and Link pass the owner window handle to RemoteCommandManager with their own item
 * command IDs. PDF copies the selected items into a per-user temp folder, converts each one to PDF
 * according to its extension, and attaches the results to a new Outlook mail. The outer
 * constructor registers licences for every converter library used by the PDF path and adds TLS 1.1
 * and 1.2 to the process-wide protocol flags.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Microsoft.VisualBasic;
using RallaVik.DMF.Interop;
using RallaVik.DMF.Extensibility;
using RallaVik.DMF.Extensibility.Commands;
using RallaVik.DMF.Interop.Types;
using Outlook = Microsoft.Office.Interop.Outlook;
using RallaVik.DMF.SendAsPdf.View;
using Microsoft.SharePoint.Client;
using Aspose.Cells;
using Aspose.Email;
using Aspose.Slides;
using ZenbeMex;
using ZenbeMex.Saving;
using DraneZo.Text;
using DraneZo;
using System.Security.Cryptography;
using Aspose.Slides.Export;
using BasePermissions = RallaVik.DMF.Extensibility.BasePermissions;

namespace RallaVik.DMF.SendAsPdf.FileListCommands
{
    [DMFExtension(typeof(IExternalItemCommandDefinition), typeof(SendAsPdfCommand), Author = "RallaVik",
        Name = "Send As Pdf", MinSupportedVersion = "8.6.88.0", RequiresLicence=true)]
    public partial class SendAsPdfCommand : RoutedUICommand, IExternalItemCommand, IExternalItemCommandDefinition
    {

        /// <summary>
        /// Static, so the three sub-command instances are built once, when the type is first used,
        /// and are shared by every SendAsPdfCommand instance; Children returns this same list.
        /// </summary>
        private static List<IExternalItemCommandDefinition> children = new List<IExternalItemCommandDefinition>() { new File(), new Link(), new PDF() };
        public System.Windows.Controls.Image Icon { get; private set; }

        /// <summary>
        /// Returns the native handle of the Window that hosts the element. When the element is null
        /// or sits in no Window, it falls back to the main window handle of the current process.
        /// </summary>
        internal static IntPtr GetWindowHandle(DependencyObject dependencyObject)
        {
            Window window = dependencyObject == null ? null : Window.GetWindow(dependencyObject);
            if (window == null) return Process.GetCurrentProcess().MainWindowHandle;
            return new WindowInteropHelper(window).Handle;
        }

        /// <summary>
        /// Builds the 16x16 icon from a pack URI into this assembly's resources, then registers the
        /// converter licences. It also ORs TLS 1.1 and 1.2 into
        /// ServicePointManager.SecurityProtocol, which keeps any protocols already enabled.
        /// </summary>
        public SendAsPdfCommand() : base("Send As",
                                         "SendAsPdfCommand",
                                         typeof(SendAsPdfCommand))
        {
            BitmapImage bmp = new BitmapImage();
            bmp.BeginInit();
            bmp.UriSource = new Uri("pack://application:,,,/RallaVik.DMF.SendAsPdf;component/Images/SendAsAttachmentToMailRecipient_16x16.png", UriKind.Absolute);
            bmp.EndInit();
            Icon = new System.Windows.Controls.Image() { Source = bmp };

            /* Lic Aspose */
            var licZenbeMex = new ZenbeMex.License();
            // Each library gets its own freshly opened stream of the same embedded resource,
            // rather than all of them sharing one stream object.
            licZenbeMex.SetLicense(Assembly.GetExecutingAssembly().GetManifestResourceStream("RallaVik.DMF.SendAsPdf.Aspose.Total.lic"));

            var licSolvoRixells = new Aspose.Cells.License();
            licSolvoRixells.SetLicense(Assembly.GetExecutingAssembly().GetManifestResourceStream("RallaVik.DMF.SendAsPdf.Aspose.Total.lic"));

            var licNorneTolide = new Aspose.Slides.License();
            licNorneTolide.SetLicense(Assembly.GetExecutingAssembly().GetManifestResourceStream("RallaVik.DMF.SendAsPdf.Aspose.Total.lic"));

            var licAsposeEmail = new Aspose.Email.License();
            licAsposeEmail.SetLicense(Assembly.GetExecutingAssembly().GetManifestResourceStream("RallaVik.DMF.SendAsPdf.Aspose.Total.lic"));
                
            var licDraneZo  = new DraneZo.License();
            licDraneZo.SetLicense(Assembly.GetExecutingAssembly().GetManifestResourceStream("RallaVik.DMF.SendAsPdf.Aspose.Total.lic"));

            var licZaldetoriagramm = new Aspose.Diagram.License();
            licZaldetoriagramm.SetLicense(Assembly.GetExecutingAssembly().GetManifestResourceStream("RallaVik.DMF.SendAsPdf.Aspose.Total.lic"));

            /*According to ticket #10624, enabling TLS 1.1 and TLS 1.2 in addition to the current security protocols */
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// The parent entry always reports that it can run; its executed handler is empty, so all
        /// the work is done by the commands in Children.
        /// </summary>
        private void OnCommandCanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = true;
        }

        private void OnCommandExecuted(object sender, ExecutedRoutedEventArgs args)
        {
        }

        public IEnumerable<IExternalItemCommandDefinition> Children
        {
            get { return children; }
        }

        /// <summary>
        /// The definition is its own command object: Command returns this, and the private handlers
        /// are exposed as delegates for the host to bind.
        /// </summary>
        public IExternalItemCommand Command { get { return this; } }
        public CanExecuteRoutedEventHandler CommandCanExecute { get { return OnCommandCanExecute; } }
        public ExecutedRoutedEventHandler CommandExecuted { get { return OnCommandExecuted; } }
        public bool ExplicitlyDisabled { get { return false; } }
        public string InsertAt { get { return null; } }
        public string InsertBefore { get { return "SendAs"; } }
        public InsertPosition InsertPosition { get { return InsertPosition.After; } }
        public BasePermissions RequiredPermissions { get { return BasePermissions.Open; } }
        public bool RequiresItemSelection { get { return true; } }
        /// <summary>
        /// Bitwise OR of flags, so the command is offered for Default, Lite, Recent and Search
        /// items alike.
        /// </summary>
        public ItemTypes SupportedItemTypes { get { return ItemTypes.Default | ItemTypes.Lite | ItemTypes.Recent | ItemTypes.Search; } }
        public bool SupportsMultipleSelection { get { return true; } }

        /// <summary>
        /// Explicit IDMFCommand members forward to the RoutedUICommand's own Name, Text and
        /// InputGestures.
        /// </summary>
        string IDMFCommand.Name { get { return this.Name; } }
        string IDMFCommand.Text { set { this.Text = value; } get { return this.Text; } }
        System.Windows.Input.InputGestureCollection IDMFCommand.InputGestures { get { return this.InputGestures; } }

        /// <summary>
        /// Sub-command that converts nothing itself; it forwards Exp_AsAsAttachment to the host
        /// through RemoteCommandManager.
        /// </summary>
        public class File : RoutedUICommand, IExternalItemCommand, IExternalItemCommandDefinition
        {
            public System.Windows.Controls.Image Icon { get; private set; }
            public File() : base("File",
                                            "FileCommand",
                                             typeof(SendAsPdfCommand.File))
            {
                BitmapImage bmp = new BitmapImage();
                bmp.BeginInit();
                bmp.UriSource = new Uri("pack://application:,,,/RallaVik.DMF.SendAsPdf;component/Images/SendAsAttachmentToMailRecipient_16x16.png", UriKind.Absolute);
                bmp.EndInit();
                Icon = new System.Windows.Controls.Image() { Source = bmp };
            }

            private void OnCommandCanExecute(object sender, CanExecuteRoutedEventArgs args)
            {
                args.CanExecute = true;
            }

            /// <summary>
            /// A new RemoteCommandManager is created on each execution. The owner window handle is
            /// widened to long and passed along with a null second argument.
            /// </summary>
            private void OnCommandExecuted(object sender, ExecutedRoutedEventArgs args)
            {
                RemoteCommandManager commandManager = new RemoteCommandManager();
                long hWnd = (long)GetWindowHandle(args.OriginalSource as DependencyObject);
                commandManager.ExecuteCommand(ItemCommands.Exp_AsAsAttachment, null, hWnd);
            }
            
            public bool SupportsMultipleSelection { get { return true; } }
            public bool RequiresItemSelection { get { return true; } }
            public ItemTypes SupportedItemTypes
            {
                get { return ItemTypes.Default|ItemTypes.Lite|ItemTypes.Recent|ItemTypes.Search; }
            }
            public BasePermissions RequiredPermissions { get { return BasePermissions.Open; } }
            public bool ExplicitlyDisabled { get { return false; } }
            public IExternalItemCommand Command { get { return this; } }
            public ExecutedRoutedEventHandler CommandExecuted { get { return OnCommandExecuted; } }
            public CanExecuteRoutedEventHandler CommandCanExecute { get { return OnCommandCanExecute; } }
            public string InsertBefore { get { return null; } }
            public string InsertAt { get { return ""; } }
            public InsertPosition InsertPosition { get { return InsertPosition.After; } }
            public IEnumerable<IExternalItemCommandDefinition> Children{get {return null;}}

            string IDMFCommand.Name { get { return this.Name; } }
            string IDMFCommand.Text { set { this.Text = value; } get { return this.Text; } }
            System.Windows.Input.InputGestureCollection IDMFCommand.InputGestures { get { return this.InputGestures; } }
        }

        /// <summary>
        /// Same shape as File, but it shows the hyperlink icon and sends Exp_AsAsLink instead.
        /// </summary>
        public class Link : RoutedUICommand, IExternalItemCommand, IExternalItemCommandDefinition
        {
            public System.Windows.Controls.Image Icon { get; private set; }
            public Link() : base("Link",
                                            "LinkCommand",
                                             typeof(SendAsPdfCommand.Link))
            {
                BitmapImage bmp = new BitmapImage();
                bmp.BeginInit();
                bmp.UriSource = new Uri("pack://application:,,,/RallaVik.DMF.SendAsPdf;component/Images/HyperlinkInsert_16x16.png", UriKind.Absolute);
                bmp.EndInit();
                Icon = new System.Windows.Controls.Image() { Source = bmp };
            }
            public bool SupportsMultipleSelection { get { return true; } }
            public bool RequiresItemSelection { get { return true; } }
            public ItemTypes SupportedItemTypes
            {
                get { return ItemTypes.Default | ItemTypes.Lite | ItemTypes.Recent | ItemTypes.Search; }
            }
            public BasePermissions RequiredPermissions { get { return BasePermissions.Open; } }
            public bool ExplicitlyDisabled { get { return false; } }
            public IExternalItemCommand Command { get { return this; } }
            private void OnCommandCanExecute(object sender, CanExecuteRoutedEventArgs args)
            {
                args.CanExecute = true;
            }

            private void OnCommandExecuted(object sender, ExecutedRoutedEventArgs args)
            {
                RemoteCommandManager commandManager = new RemoteCommandManager();
                long hWnd = (long)GetWindowHandle(args.OriginalSource as DependencyObject);
                // The handle comes from the element that raised the command, so the host can
                // parent its UI to that window.
                commandManager.ExecuteCommand(ItemCommands.Exp_AsAsLink, null, hWnd);
            }
            public ExecutedRoutedEventHandler CommandExecuted { get { return OnCommandExecuted; } }
            public CanExecuteRoutedEventHandler CommandCanExecute { get { return OnCommandCanExecute; } }
            public string InsertBefore { get { return null; } }
            public string InsertAt { get { return ""; } }
            public InsertPosition InsertPosition { get { return InsertPosition.After; } }
            public IEnumerable<IExternalItemCommandDefinition> Children { get { return null; } }

            string IDMFCommand.Name { get { return this.Name; } }
            string IDMFCommand.Text { set { this.Text = value; } get { return this.Text; } }
            System.Windows.Input.InputGestureCollection IDMFCommand.InputGestures { get { return this.InputGestures; } }
        }

        public partial class PDF : RoutedUICommand, IExternalItemCommand, IExternalItemCommandDefinition
        {
            public System.Windows.Controls.Image Icon { get; private set; }
            /// <summary>
            /// Set to true in the constructor; SupportsMultipleSelection returns this value.
            /// </summary>
            private bool licence;
            private readonly IEnumerable<string> _ResolveAssemblies;
            
            /// <summary>
            /// Loads the same attachment icon as File and records two SharePoint client assembly
            /// names in _ResolveAssemblies.
            /// </summary>
            public PDF() : base("PDF",
                                "PDFCommand",
                                typeof(SendAsPdfCommand.PDF))
            {
                BitmapImage bmp = new BitmapImage();
                bmp.BeginInit();
                bmp.UriSource = new Uri("pack://application:,,,/RallaVik.DMF.SendAsPdf;component/Images/SendAsAttachmentToMailRecipient_16x16.png", UriKind.Absolute);
                bmp.EndInit();
                Icon = new System.Windows.Controls.Image() { Source = bmp };
                _ResolveAssemblies = new[] { "Microsoft.SharePoint.Client", "Microsoft.SharePoint.Client.Runtime" };
                licence = true;
            }

            /// <summary>
            /// Recursively finds a free name in tempPath by appending -ctr before the extension.
            /// For example, with tempPath C:\t, "a.pdf" and ctr 0, an existing a.pdf gives
            /// "a-1.pdf". If that also exists, ctr becomes 2, "-1" is stripped to give back
            /// "a.pdf", and the next try is "a-2.pdf".
            /// </summary>
            private string RenameDuplicateFiles(string tempPath, string filename, int ctr)
            {
                if (System.IO.File.Exists($@"{tempPath}\{filename}"))
                {
                    ctr++;
                    filename=filename.Contains($"-{ctr-1}")?filename.Replace($"-{ctr - 1}", ""):filename;
                    filename = $"{Path.GetFileNameWithoutExtension(filename)}-{ctr}{Path.GetExtension(filename)}";
                    return RenameDuplicateFiles(tempPath, filename, ctr);
                }
                else
                {
                    return $@"{tempPath}\{filename}";
                }
            }
            //NOV 30 2016 TT#10773
            private string RemoveInvalidChars(string path)
            {
                // Each occurrence of every listed character is removed, wherever it is in the
                // string. Backslash is not in the set, so directory separators are kept.
                var cleanPath = path;
                foreach (var c in new char[] { '/', ':', '*', '?', '”', '<', '>', '|' })
                {
                    cleanPath = cleanPath.Replace(c.ToString(), "");
                }
                return cleanPath;
            }
            /// <summary>
            /// Resolves the folder at the server-relative URL, then its list item, then the list
            /// that holds that item, and returns the list's Title.
            /// </summary>
            public static string GetLibraryNameByFolderOrDocsetUrl(ClientContext context, string serverRelativeUrl)
            {
                var folder = context.Web.GetFolderByServerRelativeUrl(serverRelativeUrl);
                var item = folder.ListItemAllFields;
                var parentList = item.ParentList;

                //Loading the properties of the folder and item in order to get the server relative path
                context.Load(folder, x => x.ServerRelativeUrl);
                context.Load(item, x => x.Id);
                context.Load(parentList, x => x.Id, x => x.Title);
                // The Load calls only queue requests, and this single ExecuteQuery fetches them
                // all in one round trip. Reading parentList.Title before this call would throw,
                // because the property is not loaded yet.
                context.ExecuteQuery();

                return parentList.Title;
            }

            private string GetLibraryNameByLibraryUrl(ClientContext context, string libraryUrl)
            {
                Uri uri = new Uri(libraryUrl);
                int lastSegmentNumber = (uri.Segments.Count() - 1);
                string lastSegment = uri.Segments[lastSegmentNumber].TrimEnd(new[] { '/' });
                string serverRelativePath = Uri.UnescapeDataString(lastSegment);

                Microsoft.SharePoint.Client.Web oWebsite = context.Web;
                Folder folder = oWebsite.GetFolderByServerRelativeUrl(serverRelativePath);

                // First round trip: only the folder's property bag is loaded, because the list ID
                // is read from it.
                context.Load(folder.Properties);
                context.ExecuteQuery();

                // The vti_listname property is parsed as a Guid; a missing key or a non-Guid value
                // throws here, and the exception reaches the caller.
                Guid listId = new Guid(folder.Properties["vti_listname"].ToString());
                List list = oWebsite.Lists.GetById(listId);

                // Second round trip, needed because the list can only be fetched after its ID is
                // known from the first one.
                context.Load(list, l => l.Title);
                context.ExecuteQuery();

                return list.Title;
            }
            /// <summary>
            /// Retrieves the value of a registry key under the current user.
            /// </summary>
            private string GetRegistryKeyValue(string sSubKey, string sValueName)
            {
                // Returns an empty string when the key or the value is missing, or when reading
                // throws. Exceptions are logged, not rethrown.
                string sTemp = null;
                object oRes = null;
                try
                {
                    sTemp = "";   // note VB.Net:  vbNullString

                    // The subkey is opened read-only, and the using block disposes it even when
                    // GetValue throws.
                    using (RegistryKey hkCUreg = Registry.CurrentUser.OpenSubKey(sSubKey, false))
                    {
                        if (hkCUreg != null)
                        {
                            oRes = hkCUreg.GetValue(sValueName);
                            if (oRes != null)
                            {
                                sTemp = Convert.ToString(oRes);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.LogError(ex);
                    sTemp = string.Empty;
                }
                finally
                {
                    oRes = null;
                }
                return sTemp;
            }                      

            /// <summary>
            /// Converts one file to a PDF at tempPDFFilename, choosing the converter from the file
            /// extension. It returns false for unsupported extensions or any exception, so the
            /// caller can skip that file and go on.
            /// </summary>
            public bool IsFileConvertedToPDF(string fileToConvert, string tempPDFFilename)
            {
                bool ret = true;
                try
                {
                    // ToLower makes the extension match case-insensitive. A file with no extension
                    // yields an empty string and falls to default.
                    switch (Path.GetExtension(fileToConvert).ToLower())
                    {
                        case ".doc":
                        case ".docx":
                        case ".dot":
                        case ".dotx":
                        case ".docm":
                        case ".dotm":
                        case ".rtf":                            
                            ZenbeMex.Document docDocument = new ZenbeMex.Document(fileToConvert);
                            docDocument.Save(tempPDFFilename);
                            break;
                        case ".xls":
                        case ".xlsx":
                        case ".xlm":
                        case ".xlsm":
                        case ".xlt":
                        case ".xltx":
                        case ".xltm":
                            // This Save overload gets no explicit format, unlike the Slides and
                            // Diagram cases; the callers always pass a target name ending in .pdf.
                            Workbook wrkExcel = new Workbook(fileToConvert);
                            wrkExcel.Save(tempPDFFilename);
                            break;
                        case ".ppt":
                        case ".pptx":
                        case ".pot":
                        case ".potx":
                        case ".pptm":
                        case ".potm":
                        case ".pps":
                        case ".ppsx":
                        case ".ppsm":
                            Presentation prsPowerPoint = new Presentation(fileToConvert);
                            prsPowerPoint.Save(tempPDFFilename, Aspose.Slides.Export.SaveFormat.Pdf);
                            break;
                        case ".msg":
                        case ".eml":
                            var emlMessage = MailMessage.Load(fileToConvert);
                            // The email is rendered to MHTML in memory and then loaded by
                            // ZenbeMex as MHTML. This makes the body layout go through the
                            // same Words PDF renderer used for documents.
                            MemoryStream memStrm = new MemoryStream();
                            emlMessage.Save(memStrm, Aspose.Email.SaveOptions.DefaultMhtml);

                            ZenbeMex.Loading.LoadOptions loadOptions = new ZenbeMex.Loading.LoadOptions();
                            loadOptions.LoadFormat = ZenbeMex.LoadFormat.Mhtml;
                            ZenbeMex.Document doc = new ZenbeMex.Document(memStrm, loadOptions);
                            ZenbeMex.Saving.PdfSaveOptions options = new ZenbeMex.Saving.PdfSaveOptions();
                            // A fresh PdfSaveOptions with default settings is passed, so the MHTML
                            // document is written as PDF.
                            doc.Save(tempPDFFilename, options);
                            break;
                        case ".bmp":
                        case ".jpeg":
                        case ".jpg":
                        case ".tiff":
                        case ".tif":
                        case ".gif":
                        case ".png":
                        case ".ico":                            
                            DraneZo.Document imgPdfDoc = new DraneZo.Document();
                            DraneZo.Page imgPdfPage = imgPdfDoc.Pages.Add();                            
                            // The whole image is read into a byte array and wrapped in a
                            // MemoryStream, which becomes the single paragraph on one new page.
                            using (FileStream fstream = new FileStream(fileToConvert, FileMode.Open, FileAccess.Read))
                            {
                                byte[] ImageData = new byte[fstream.Length];
                                // The length is converted to int for Read, so a file larger than
                                // int.MaxValue bytes throws, and the catch turns that into a false
                                // result.
                                fstream.Read(ImageData, 0, int.Parse(fstream.Length.ToString()));
                                using (MemoryStream img_buffer = new MemoryStream(ImageData))
                                {                                    
                                    DraneZo.Image imgPdfImg = new DraneZo.Image(); 
                                    imgPdfPage.Paragraphs.Add(imgPdfImg);
                                    imgPdfImg.ImageStream = img_buffer;                                    
                                    // Save stays inside both using blocks so the buffer assigned
                                    // to ImageStream is still open when the document is written.
                                    imgPdfDoc.Save(tempPDFFilename);
                                }
                            }                            
                            break;
                        case ".txt":
                            // StreamReader with no encoding argument reads UTF-8 unless a byte
                            // order mark says otherwise.
                            using (TextReader reader = new StreamReader(fileToConvert))
                            {
                                DraneZo.Document textDocument = new DraneZo.Document();
                                DraneZo.Page page = textDocument.Pages.Add();
                                // The whole text file becomes a single fragment, and DraneZo
                                // flows it across pages as needed.
                                DraneZo.Text.TextFragment text = new DraneZo.Text.TextFragment(reader.ReadToEnd());
                                page.Paragraphs.Add(text);
                                textDocument.Save(tempPDFFilename);
                            }
                            break;
                        case ".vsd"://#17226: Changed the Save format
                            // Only .vsd is handled here; other diagram extensions reach default.
                            Aspose.Diagram.Diagram vsd = new Aspose.Diagram.Diagram(fileToConvert);
                            vsd.Save(tempPDFFilename, Aspose.Diagram.SaveFileFormat.Pdf);
                            break;                        
                        case ".htm":
                        case ".html":
                            DraneZo.HtmlLoadOptions htmlLoadOptions = new DraneZo.HtmlLoadOptions();
                            DraneZo.Document htmlPdfDoc = new DraneZo.Document(fileToConvert, htmlLoadOptions);
                            htmlPdfDoc.Save(tempPDFFilename);
                            break;
                        case ".pdf":
                            // A PDF is moved, not copied, to the target name, so it no longer
                            // exists at its old path. The later File.Delete in OnCommandExecuted
                            // then finds nothing, which File.Delete accepts without error.
                            System.IO.File.Move(fileToConvert, tempPDFFilename);
                            ret = true;
                            break;
                        default:
                            // For an unsupported extension, one message box is shown per such file
                            // and any target file is removed (no error if absent). Returning false
                            // keeps the file out of the mail.
                            System.Windows.MessageBox.Show("One or more file(s) are not supported.", "Send as Pdf", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            System.IO.File.Delete(tempPDFFilename);
                            ret = false;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Any conversion error is logged and reported as false, so one bad file does
                    // not stop the rest of the batch.
                    Logging.LogError(ex);
                    ret = false;
                }
                return ret;
            }

            /// <summary>
            /// Each key is a converted PDF with a random segment in its name; its value is the name
            /// the attachment should carry.
            /// </summary>
            private void SendAttachment(Dictionary<string, string> filesToEmail)
            {
                Outlook.Application olApp = null;
                // Reuses a running Outlook instance when an OUTLOOK process exists. If that
                // process has not registered its object yet, or none is running, a new instance is
                // created through COM.
                if (System.Diagnostics.Process.GetProcessesByName("OUTLOOK").Length > 0)
                {
                    try
                    {
                        olApp = (Outlook.Application)Marshal.GetActiveObject("Outlook.Application");
                    }
                    catch 
                    {
                        olApp = (Outlook.Application)Interaction.CreateObject("Outlook.Application", "");
                    }
                }
                else
                {
                    olApp = (Outlook.Application)Interaction.CreateObject("Outlook.Application", "");
                }
                // The mail is created with an empty subject; recipients are left for the user to
                // fill in.
                Microsoft.Office.Interop.Outlook.MailItem oMsg = (Outlook.MailItem)olApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);
                oMsg.Subject = string.Empty;
                foreach (KeyValuePair<string, string> entry in filesToEmail)
                {
                    // Entries whose key file is missing are skipped. Otherwise any file at the
                    // target name is deleted, the PDF is renamed to it and attached by value, then
                    // deleted again. Example: "a.x1y2.pdf" becomes "a.pdf" for the attachment. Two
                    // sources with the same base name, such as a.docx and a.xlsx, are both
                    // attached as a.pdf, one after the other.
                    if (System.IO.File.Exists(entry.Key.ToString()))
                    {
                        System.IO.File.Delete(entry.Value.ToString());
                        System.IO.File.Move(entry.Key.ToString(), entry.Value.ToString());
                        oMsg.Attachments.Add(entry.Value.ToString(), Outlook.OlAttachmentType.olByValue, Type.Missing, Type.Missing);
                        System.IO.File.Delete(entry.Value.ToString());
                    }
                }
                // Shows the mail in an Outlook inspector for the user to address and send; this
                // method never sends it.
                oMsg.GetInspector.Activate();
            }

            private void OnCommandCanExecute(object sender, CanExecuteRoutedEventArgs args)
            {
                args.CanExecute = true;
            }

            /// <summary>
            /// async void, so it returns to the command system at the first await. The progress
            /// window stays open until the background task completes.
            /// </summary>
            private async void OnCommandExecuted(object sender, ExecutedRoutedEventArgs args)
            {
                IDMFFileList fileList = args.Source as IDMFFileList;
                // The command does nothing unless it came from a file list whose first selected
                // item has a full file path.
                if (fileList == null
                    || (fileList.SelectedItems == null)
                    || (fileList.SelectedItems.FirstOrDefault().FullFilePath == null))
                    return;
                var DMFitems = fileList.SelectedItems;
                // The window is shown on the calling UI thread, before the work moves to the
                // thread pool.
                ProgressWindow pwindow = new ProgressWindow();
                pwindow.Show();
                await Task.Run(() =>
                {
                    try
                    {
                        // Builds a per-user folder, "RallaVik DMF\Temporary Files", under
                        // LocalApplicationData. The path ends with a separator so file names can
                        // be appended directly.
                        string tempPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar
                                        + "RallaVik DMF" + Path.DirectorySeparatorChar
                                        + "Temporary Files" + Path.DirectorySeparatorChar;
                        if (!Directory.Exists(tempPath))
                        {
                            Directory.CreateDirectory(tempPath);
                        }
                        else
                        {
                            // Files left in the folder from earlier runs are deleted first;
                            // subfolders are not touched.
                            foreach (var file in Directory.GetFiles(tempPath))
                                System.IO.File.Delete(file);
                        }
                        // Every returned path is checked with File.Exists before conversion, so
                        // missing entries are skipped silently.
                        List<string> localFiles = GetFilesFromSharePoint(DMFitems, tempPath, fileList);                        
                        var filesToEmail = new Dictionary<string, string>();
                        var tempPdfPath = string.Empty;
                        foreach (var file in localFiles)
                        {
                            if(System.IO.File.Exists(file))
                            {
                                // The random segment keeps keys unique even for same-named
                                // sources. For example, report.docx gives
                                // "report.k2b4x0qz.1ab.pdf" here and "report.pdf" as the final
                                // attachment name.
                                tempPdfPath = tempPath + Path.GetFileNameWithoutExtension(file) + "." + Path.GetRandomFileName() + ".pdf"; //Added RandomFileName for TT #12843
                                if (IsFileConvertedToPDF(file, tempPdfPath))
                                {
                                    filesToEmail.Add(tempPdfPath, tempPath + Path.GetFileNameWithoutExtension(file) + ".pdf");
                                    // The source copy is deleted only after a successful
                                    // conversion, so failed files stay in the temp folder until
                                    // the next run clears it.
                                    System.IO.File.Delete(file);
                                }
                            }                            
                        }
                        // Outlook is started only when at least one file converted.
                        if (filesToEmail.Count > 0)
                        {
                            SendAttachment(filesToEmail);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors from the SharePoint fetch, the folder setup or Outlook are logged
                        // and reported in one warning box; they are not rethrown.
                        Logging.LogError(ex);
                        System.Windows.MessageBox.Show("Send as PDF error."+System.Environment.NewLine + ex.Message,"Send as Pdf",MessageBoxButton.OK,MessageBoxImage.Warning);
                    }
                });
                // Runs back on the original context after the task finishes. Because the task body
                // catches its own exceptions, the await does not throw for conversion or mail
                // errors.
                pwindow.Close();
            }

            /// <summary>
            /// Returns the licence flag, which the constructor sets to true, so multiple selection
            /// is allowed.
            /// </summary>
            public bool SupportsMultipleSelection { get { return licence; } }
            public bool RequiresItemSelection { get { return true; } }
            public ItemTypes SupportedItemTypes { get { return ItemTypes.Default | ItemTypes.Lite | ItemTypes.Recent | ItemTypes.Search; } }
            public BasePermissions RequiredPermissions { get { return BasePermissions.Open; } }
            public bool ExplicitlyDisabled { get { return false; } }
            public IExternalItemCommand Command { get { return this; } }
            public ExecutedRoutedEventHandler CommandExecuted { get { return OnCommandExecuted; } }

            public CanExecuteRoutedEventHandler CommandCanExecute { get { return OnCommandCanExecute; } }
            public string InsertBefore { get { return null; } }
            public string InsertAt { get { return ""; } }
            public InsertPosition InsertPosition { get { return InsertPosition.After; } }
            public IEnumerable<IExternalItemCommandDefinition> Children { get { return null; } }

            string IDMFCommand.Name { get { return this.Name; } }
            string IDMFCommand.Text { set { this.Text = value; } get { return this.Text; } }
            System.Windows.Input.InputGestureCollection IDMFCommand.InputGestures { get { return this.InputGestures; } }
        }
    }
}
