/*
 * Shrinks Office documents by re-encoding the images inside their OOXML zip package. Main checks
 * the input's zip signature with IsXfile. A zip input is copied to the output path and compressed
 * there. Any other input is turned into a temporary .docx or .pptx by Conver, compressed, and then
 * written by ConverOut in the output's format. Compress edits the package with SharpZipLib: PNG
 * entries go through an external pngCompress.exe, JPEG and EMF entries through GDI+, and XML parts
 * are rewritten when no first media image is found.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.Zip;
using ZipFile = ICSharpCode.SharpZipLib.Zip.ZipFile;
using ZenbeMex;
using Aspose.Slides;
using System.Diagnostics;

namespace officeCompress
{
    class Program
    {

        /// <summary>
        /// Removes every "&lt;/p&gt;&lt;p&gt;" separator, trimming each remaining piece and joining
        /// them; for example "a &lt;/p&gt;&lt;p&gt; b" becomes "ab". Null or empty input returns
        /// null, which StateDataSource turns into a null stream.
        /// </summary>
        private static string cleanStringEmpty(string str)
        {
            if (string.IsNullOrEmpty(str)) return null;
            StringBuilder result = new StringBuilder();
            string[] ss = str.ToString().Split(new string[] { "</p><p>" }, StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < ss.Length; j++)
            {
                result.Append(ss[j].Trim());
            }
            return result.ToString();
        }

        /// <summary>
        /// Scans the codecs from GetImageDecoders for the one whose FormatID equals the format's
        /// Guid; returns null when none matches.
        /// </summary>
        private static System.Drawing.Imaging.ImageCodecInfo GetEncoder(System.Drawing.Imaging.ImageFormat format)
        {

            System.Drawing.Imaging.ImageCodecInfo[] codecs = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders();

            foreach (System.Drawing.Imaging.ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }

        /// <summary>
        /// Rewrites the package at file in place and returns true only when every update commits
        /// without an exception. One fresh GUID names the empty placeholder file in %TEMP%, its
        /// archive entry and the scratch image files for this call.
        /// </summary>
        private static bool Compress(string file, int quality)
        {
            string path = Environment.GetEnvironmentVariable("TEMP") + Path.DirectorySeparatorChar;
            string guid = string.Format("{0:N}", System.Guid.NewGuid());
            string tempFile = path + guid + ".txt";
            bool bs = false;
            if (!File.Exists(tempFile))
            {
                FileStream fs = new FileStream(tempFile, System.IO.FileMode.OpenOrCreate);
                fs.Close();
            }
            try
            {
                // hasImage is true when image1 with a png, jpeg or jpg extension exists under
                // ppt/media or word/media; only packages without it get their XML parts rewritten
                // below.
                bool hasImage = false;
                using (ZipFile zipFile = new ZipFile(file))
                {
                    if (zipFile.FindEntry("ppt/media/image1.png", false) != -1 || zipFile.FindEntry("ppt/media/image1.jpeg", false) != -1 || zipFile.FindEntry("ppt/media/image1.jpg", false) != -1
                    || zipFile.FindEntry("word/media/image1.png", false) != -1 || zipFile.FindEntry("word/media/image1.jpeg", false) != -1 || zipFile.FindEntry("word/media/image1.jpg", false) != -1)
                    {
                        hasImage = true;
                    }
                    zipFile.BeginUpdate();
                    zipFile.Add(tempFile, guid + ".txt");
                    zipFile.CommitUpdate();
                    var entries = zipFile.GetEnumerator();
                    while (entries.MoveNext())
                    {
                        string name = ((ZipEntry)entries.Current).Name;
                        // The content types part is never re-encoded or rewritten.
                        if (name == "[Content_Types].xml")
                            continue;
                        string exs = System.IO.Path.GetExtension(name);
                        ZipEntry entry = zipFile.GetEntry(name);
                        if (null == entry) continue;
                        // The switch matches the exact, case-sensitive extension, so ".PNG" or
                        // ".JPG" entries fall to default and stay unchanged.
                        switch (exs)
                        {


                            case ".png":

                                using (Stream st = zipFile.GetInputStream(entry))
                                {
                                    string outfile = path + guid + ".png";
                                    using (System.Drawing.Image img = System.Drawing.Image.FromStream(st)) img.Save(outfile);

                                    string command = string.Format("-f -o \"{0}\" --quality {1} \"{2}\"", outfile, quality, outfile);
                                    // Runs hidden and without the shell; the code waits for it to
                                    // exit before adding the file back under the entry's name,
                                    // whatever its exit code.
                                    Process p = new Process() { StartInfo = { FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pngCompress.exe"), UseShellExecute = false, CreateNoWindow = true, Arguments = command } };
                                    p.Start();
                                    p.WaitForExit();
                                    p.Close();
                                    zipFile.BeginUpdate();
                                    zipFile.Add(outfile, name);
                                    zipFile.CommitUpdate();
                                    File.Delete(outfile);

                                }

                                break;
                            case ".jpg":
                            case ".jpeg":
                            // EMF entries share this branch: the Bitmap loaded from them is saved
                            // as JPEG under the original entry name.
                            case ".emf":
                                using (Stream st = zipFile.GetInputStream(entry))
                                {
                                    string outfile = path + guid + ".jpg";

                                    System.Drawing.Bitmap bmp1 = new System.Drawing.Bitmap(st);
                                    System.Drawing.Imaging.ImageCodecInfo jpgEncoder = GetEncoder(System.Drawing.Imaging.ImageFormat.Jpeg);
                                    // 创建一个 Encoder 对象 
                                    System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
                                    // 创建一个 EncoderParameters 对象。 
                                    //EncoderParameters 包含一个 EncoderParameter 对象数组。
                                    System.Drawing.Imaging.EncoderParameters myEncoderParameters = new System.Drawing.Imaging.EncoderParameters(1);
                                    // quality is used as the JPEG quality value, which GDI+ reads
                                    // on a 0 to 100 scale.
                                    System.Drawing.Imaging.EncoderParameter myEncoderParameter = new System.Drawing.Imaging.EncoderParameter(myEncoder, quality);
                                    //一个EncoderParameter参数对象，该对象包含一个Encoder对象 和一个值 
                                    myEncoderParameters.Param[0] = myEncoderParameter;
                                    bmp1.Save(outfile, jpgEncoder, myEncoderParameters);
                                    bmp1.Dispose();
                                    zipFile.BeginUpdate();
                                    // The old entry is deleted and the re-encoded file added under
                                    // the same name in one committed update.
                                    zipFile.Delete(name);
                                    zipFile.Add(outfile, name);
                                    zipFile.CommitUpdate();
                                    File.Delete(outfile);
                                }
                                break;
                            default:
                                break;



                        }
                        // Runs for every entry, including images just replaced, but acts only on
                        // .xml or .XML parts.
                        if (hasImage == false)
                        {
                            if (exs == ".xml" || exs == ".XML")
                            {
                                string xml;
                                using (Stream std = zipFile.GetInputStream(entry))
                                {
                                    StreamReader sr = new StreamReader(std);
                                    xml = sr.ReadToEnd();
                                }
                                if (string.Empty != xml)
                                {
                                    zipFile.BeginUpdate();
                                    zipFile.Add(new StateDataSource(cleanStringEmpty(xml)), name);
                                    zipFile.CommitUpdate();
                                }
                            }
                        }
                    }

                    // Removes the placeholder entry added at the start; success is reported only
                    // after this commit.
                    zipFile.BeginUpdate();
                    zipFile.Delete(guid + ".txt");
                    zipFile.CommitUpdate();
                    bs = true;

                }

            }
            catch (Exception ee)
            {
                // Any failure while opening, re-encoding or updating leaves bs false.
                Console.Write("error {0}", ee.Message);
            }

            File.Delete(tempFile);
            return bs;
        }


        /// <summary>
        /// Returns 1 when the first four bytes are the zip local file header "PK\x03\x04", 0
        /// otherwise, and -1 if the file cannot be read. A file shorter than four bytes leaves the
        /// unread bytes zero and returns 0.
        /// </summary>
        private static int IsXfile(string infile)
        {
            try
            {
                byte[] bbs = new byte[4];
                FileStream fs = new FileStream(infile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                fs.Read(bbs, 0, 4);
                fs.Close();
                if (bbs[0] == 0x50 && bbs[1] == 0x4b && bbs[2] == 0x03 && bbs[3] == 0x04)
                    return 1;
                else
                    return 0;
            }
            catch (Exception ee)
            {
                Console.Write("error {0}", ee.Message);
                return -1;
            }
        }
        /// <summary>
        /// Converts a Word or PowerPoint file to temp&lt;guid&gt;.docx or temp&lt;guid&gt;.pptx in
        /// %TEMP% and returns that path. Each branch first loads Aspose.Total.lic from the program
        /// directory. Extensions match regardless of case; any other extension, or an exception,
        /// returns an empty string, which Main treats as failure.
        /// </summary>
        private static string Conver(string infile)
        {
            string exs = System.IO.Path.GetExtension(infile);
            try
            {
                string path = Environment.GetEnvironmentVariable("TEMP");
                string outfile = "";
                if (exs.ToLower() == ".doc" || exs.ToLower() == ".docx")
                {
                    string licensepath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Aspose.Total.lic");
                    ZenbeMex.License license = new ZenbeMex.License();
                    license.SetLicense(licensepath);
                    outfile = Path.Combine(path, string.Format("temp{0:N}.docx", System.Guid.NewGuid()));
                    Document doc = new Document(infile);
                    doc.Save(outfile, SaveFormat.Docx);

                }
                else if (exs.ToLower() == ".ppt" || exs.ToLower() == ".pptx")
                {
                    string licensepath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Aspose.Total.lic");
                    Aspose.Slides.License license = new Aspose.Slides.License();
                    license.SetLicense(licensepath);
                    outfile = Path.Combine(path, string.Format("temp{0:N}.pptx", System.Guid.NewGuid()));
                    Presentation pds = new Presentation(infile);
                    pds.Save(outfile, Aspose.Slides.Export.SaveFormat.Pptx);
                }
                return outfile;
            }
            catch (Exception ee)
            {
                Console.Write("error {0}", ee.Message);
                return "";
            }

        }
        /// <summary>
        /// Writes the compressed file to outFile in the format named by outFile's extension: .docx
        /// and .pptx are copied with overwrite, .doc is saved through Document and .ppt through
        /// Presentation. Any other extension or an exception returns false.
        /// </summary>
        private static bool ConverOut(string infile, string outFile)
        {
            string exs = System.IO.Path.GetExtension(outFile);
            try
            {
                if (exs.ToLower() == ".docx" || exs.ToLower() == ".pptx")
                {
                    System.IO.File.Copy(infile, outFile, true);
                    return true;
                }
                if (exs.ToLower() == ".doc")
                {
                    Document doc = new Document(infile);
                    doc.Save(outFile);
                    return true;
                }
                else if (exs.ToLower() == ".ppt")
                {
                    Presentation pds = new Presentation(infile);
                    pds.Save(outFile, Aspose.Slides.Export.SaveFormat.Ppt);
                    return true;
                }
                return false;
            }
            catch (Exception ee)
            {
                Console.Write("error {0}", ee.Message);
                return false;
            }

        }

        /// <summary>
        /// args[0] is an existing input file, args[1] the output path and args[2] an integer
        /// quality. Returns 1 on success and 0 otherwise, including when there are fewer than three
        /// arguments.
        /// </summary>
        static int Main(string[] args)
        {
            if (args.Length >= 3 && File.Exists(args[0]))
            {
                string infile = args[0];
                int quality = int.Parse(args[2]);
                int zipCheck = IsXfile(infile);
                if (zipCheck < 0) return 0;
                if (zipCheck == 0)
                {
                    string convertedFile = Conver(infile);
                    if (string.IsNullOrEmpty(convertedFile)) return 0;
                    int result = 0;
                    // The && means ConverOut runs only after Compress succeeds. The temporary
                    // converted file is deleted either way.
                    if (Compress(convertedFile, quality) && ConverOut(convertedFile, args[1]))
                    {
                        result = 1;
                    }
                    System.IO.File.Delete(convertedFile);
                    return result;
                }
                else
                {
                    try
                    {
                        // The zip input is copied to args[1] first, so compression changes only
                        // the copy.
                        File.Copy(infile, args[1], true);
                    }
                    catch (Exception ee)
                    {
                        Console.Write("error {0}", ee.Message);
                        return 0;
                    }
                    if (Compress(args[1], quality))
                        return 1;
                    else return 0;
                }
            }
            return 0;

        }
    }
}
