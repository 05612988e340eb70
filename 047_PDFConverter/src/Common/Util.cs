/*
 * Static helpers with no shared state. They map a file name's extension to a FileType, collect the
 * files under a directory tree, and detect Windows XP. They also create the missing folders of a
 * file path and post a JSON string over HTTP, returning the response text. The path helpers build
 * and split paths with backslashes.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace Common
{
    /// <summary>
    /// UNKNOWN is 0 and the rest count up from 1 in declaration order, so reordering members
    /// changes their numeric values.
    /// </summary>
    public enum FileType
    {
        UNKNOWN = 0,//未知文件
        PDF,
        XLS,
        XLSX,
        DOC,
        DOCX,
        PPT,
        PPTX,
        JPG,
        GIF,
        BMP,
        PNG,
        TIF,
        CGM,
        EPUM,
        HTML,
        MHT,
        PCL,
        PDFA,
        SVG,
        TEX,
        TXT,
        XML,
        XPS,
    }

    /// <summary>
    /// GetOsVersion in Util only ever produces OS_XP or OS_UNKNOWN.
    /// </summary>
    public enum OsVersionType
    {
        OS_UNKNOWN = 0,//未知版本
        OS_XP,
        OS_WIN7,
        OS_WIN8,
        OS_WIN8_1,
        OS_WIN10,
    }

    class Util
    {
        public static FileType GetFileTypeByName(String filePathName)
        {
            // Lower-casing makes the match case-insensitive, so "Report.PDF" maps to PDF. Only the
            // last extension counts ("a.tar.pdf" is PDF). A name with no extension yields "" and
            // stays UNKNOWN.
            String ext = Path.GetExtension(filePathName).ToLower();
            FileType ret = FileType.UNKNOWN;
            switch (ext)
            {
                case ".pdf":
                    ret = FileType.PDF;
                    break;
                case ".xls":
                    ret = FileType.XLS;
                    break;
                case ".xlsx":
                    ret = FileType.XLSX;
                    break;
                case ".doc":
                    ret = FileType.DOC;
                    break;
                case ".docx":
                    ret = FileType.DOCX;
                    break;
                case ".ppt":
                    ret = FileType.PPT;
                    break;
                case ".pptx":
                    ret = FileType.PPTX;
                    break;
                case ".jpg":
                    ret = FileType.JPG;
                    break;
                case ".gif":
                    ret = FileType.GIF;
                    break;
                case ".bmp":
                    ret = FileType.BMP;
                    break;
                case ".png":
                    ret = FileType.PNG;
                    break;
                case ".tif":
                    ret = FileType.TIF;
                    break;
                case ".cgm":
                    ret = FileType.CGM;
                    break;
                case ".epum":
                    ret = FileType.EPUM;
                    break;
                case ".html":
                    ret = FileType.HTML;
                    break;
                case ".mht":
                    ret = FileType.MHT;
                    break;
                case ".pcl":
                    ret = FileType.PCL;
                    break;
                case ".pdfa":
                    ret = FileType.PDFA;
                    break;
                case ".svg":
                    ret = FileType.SVG;
                    break;
                case ".tex":
                    ret = FileType.TEX;
                    break;
                case ".txt":
                    ret = FileType.TXT;
                    break;
                case ".xml":
                    ret = FileType.XML;
                    break;
                case ".xps":
                    ret = FileType.XPS;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Appends to fileSet the files directly in dirPath, then the files found in its
        /// subdirectories, recursively and in subdirectory order. Each path is built as the
        /// directory, a backslash and the name.
        /// </summary>
        static public void FindFiles(string dirPath, List<string> fileSet)
        {
            DirectoryInfo dir = new DirectoryInfo(dirPath);

            try
            {
                List<string> fileSetTmp = new List<string>();
                foreach (DirectoryInfo d in dir.GetDirectories())
                {
                    // Subdirectory results go into fileSetTmp rather than fileSet, so that this
                    // directory's own files are appended before its descendants' files.
                    FindFiles(dir + "\\" + d.ToString(), fileSetTmp);
                }
                foreach (FileInfo f in dir.GetFiles())
                {
                    //获取目录下(不包含子目录)的文件
                    fileSet.Add(dir + "\\" + f.ToString());
                }

                foreach (string strLine in fileSetTmp)
                {
                    fileSet.Add(strLine);
                }
            }
            catch (Exception ex)
            {
                // An error stops only this level. Files already added to fileSet stay, but
                // anything gathered in fileSetTmp is dropped. Each recursive call catches its own
                // errors, so a failing subdirectory does not stop its parent.
                Console.WriteLine("{0}", ex.Message);
            }
        }

        /// <summary>
        /// Only Platform Win32NT with version 5.1 is recognized, giving OS_XP. Every other system,
        /// including later Windows versions, gives OS_UNKNOWN.
        /// </summary>
        public static OsVersionType GetOsVersion()
        {
            OperatingSystem osInfo = System.Environment.OSVersion;
            OsVersionType osVer = OsVersionType.OS_UNKNOWN;

            //判断是否为XP系统
            if (osInfo.Platform == PlatformID.Win32NT && osInfo.Version.Major == 5 && osInfo.Version.Minor == 1)
            {
                osVer = OsVersionType.OS_XP;
            }

            return osVer;
        }

        /// <summary>
        /// Creates each missing folder on the file's path, starting from the second segment, which
        /// skips a leading drive such as "C:". For "C:\a\b\f.txt", "C:\a" and then "C:\a\b" are
        /// checked and created. Nothing happens if the file already exists or the folder has one
        /// segment. A path with no backslash makes Substring throw.
        /// </summary>
        public static void RecursiveCreateDir(string filefullpath)
        {
            if (!(File.Exists(filefullpath)))
            {
                string dir = filefullpath.Substring(0, filefullpath.LastIndexOf('\\'));
                //create from first level
                string[] allDir = dir.Split('\\');
                if (allDir.Length > 1)
                {
                    string tmp = allDir[0];
                    for (int i = 1; i < allDir.Length; ++i)
                    {
                        tmp = tmp + "\\" + allDir[i];
                        if (!Directory.Exists(tmp))
                        {
                            Directory.CreateDirectory(tmp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Posts param as a UTF-8 JSON body and returns the response read line by line, with CRLF
        /// after every line, so a trailing CRLF appears even if the body had none. Nothing is
        /// caught: connection failures and non-success statuses surface from GetResponse as
        /// WebException.
        /// </summary>
        public static string PostUrl(string url, string param)
        {
            string strURL = url;
            //创建一个HTTP请求  
            System.Net.HttpWebRequest request;
            request = (System.Net.HttpWebRequest)WebRequest.Create(strURL);
            //Post请求方式  
            request.Method = "POST";
            //内容类型
            request.ContentType = "application/json;charset=UTF-8";


            //设置参数  
            string paraUrlCoded = param;

            byte[] payload;
            //将Json字符串转化为字节  
            payload = System.Text.Encoding.UTF8.GetBytes(paraUrlCoded);
            //设置请求的ContentLength   
            request.ContentLength = payload.Length;
            //发送请求，获得请求流   

            Stream writer;
            // The body is written and the stream closed before GetResponse, which completes the
            // request and reads the reply.
            writer = (request.GetRequestStream());
            writer.Write(payload, 0, payload.Length);
            writer.Close();

            System.Net.HttpWebResponse response;
            response = (System.Net.HttpWebResponse)request.GetResponse();
            //获得响应流
            Stream responseStream;
            responseStream = response.GetResponseStream();


            string sLine = "";
            string sReturn = "";
            StreamReader sRead = new StreamReader(responseStream, System.Text.Encoding.UTF8);
            while ((sLine = sRead.ReadLine()) != null)
            {
                sReturn += sLine + "\r\n";
            }
            sRead.Close();
            responseStream.Close();
            response.Close();
            return sReturn;
        }
    }
}
