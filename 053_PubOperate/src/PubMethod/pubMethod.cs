using System;
using System.Drawing;
using System.IO;

namespace PubMethod
{
    /// <summary>
    /// 公共方法：日志、路径、字符串拆分、文件大小、图片。
    /// </summary>
    public class pubMethod
    {
        /// <summary>追加一行日志到 strLogPath。</summary>
        public static void writelog(string strLogPath, string strLogInfo)
        {
            try
            {
                File.AppendAllText(strLogPath, strLogInfo + Environment.NewLine);
            }
            catch
            {
            }
        }

        public static void memoryDispose(object objClass = null)
        {
            PubOperate.Util.memoryDispose(objClass);
        }

        public static void DeleteFolder(string folderName)
        {
            PubOperate.Util.DeleteFolder(folderName);
        }

        /// <summary>
        /// 目录 strPath 下名为 strName 的路径；整个路径超过 nMaxLength 个字符时截短名称。
        /// nType：0 文件夹，1 文件（两者同样处理）。
        /// </summary>
        public static string SubFilePathStr(string strPath, string strName, int nType, int nMaxLength)
        {
            string strFull = Path.Combine(strPath, strName);
            if (strFull.Length > nMaxLength)
            {
                int nKeep = strName.Length - (strFull.Length - nMaxLength);
                strFull = Path.Combine(strPath, strName.Substring(0, Math.Max(1, nKeep)));
            }
            return strFull;
        }

        /// <summary>把文件名中的半角方括号换成全角方括号。</summary>
        public static string ReplaceFileNameStr(string strFileName)
        {
            strFileName = strFileName.Replace("[", "【");
            strFileName = strFileName.Replace("]", "】");
            return strFileName;
        }

        /// <summary>按 cSeparator 拆分，非空的各段依次覆盖 arrValues 中的默认值（多余的段忽略）。</summary>
        public static void commonAnalyzeSplitStr(string strInfo, char cSeparator, string[] arrValues)
        {
            if (string.IsNullOrEmpty(strInfo) || arrValues == null)
            {
                return;
            }
            string[] temp = strInfo.Split(new char[] { cSeparator });
            for (int i = 0; i < temp.Length && i < arrValues.Length; i++)
            {
                if (!string.IsNullOrEmpty(temp[i]))
                {
                    arrValues[i] = temp[i];
                }
            }
        }

        /// <summary>"页码:角度" 拆为页码串和角度；角度不能解析时为 0。</summary>
        public static void AnalyzeRotateInfoSplitStr(string strFilelist, char cSeparator, out string strFilename, out int nRoteteDegree)
        {
            strFilename = string.Empty;
            nRoteteDegree = 0;
            if (string.IsNullOrEmpty(strFilelist))
            {
                return;
            }
            string[] temp = strFilelist.Split(new char[] { cSeparator });
            strFilename = temp[0];
            if (temp.Length > 1)
            {
                int.TryParse(temp[1], out nRoteteDegree);
            }
        }

        /// <summary>"纸张类型:方向:尺寸" 拆为三段，缺少的段为空串。</summary>
        public static void AnalyzePageInfoSplitStr(string strPageInfo, char cSeparator, out string strPageType, out string strPageOrient, out string strPageSize)
        {
            string[] values = { string.Empty, string.Empty, string.Empty };
            commonAnalyzeSplitStr(strPageInfo, cSeparator, values);
            strPageType = values[0];
            strPageOrient = values[1];
            strPageSize = values[2];
        }

        /// <summary>文件大小（字节），文件不存在时为 0。</summary>
        public static long GetFileSize(string strFilePath)
        {
            return File.Exists(strFilePath) ? new FileInfo(strFilePath).Length : 0;
        }

        /// <summary>目录（含子目录）下所有文件的大小之和，目录不存在时为 0。</summary>
        public static long GetDirectoryFileSize(string strDirPath)
        {
            if (string.IsNullOrEmpty(strDirPath) || !Directory.Exists(strDirPath))
            {
                return 0;
            }
            long lngSize = 0;
            foreach (string file in Directory.GetFiles(strDirPath, "*", SearchOption.AllDirectories))
            {
                lngSize += new FileInfo(file).Length;
            }
            return lngSize;
        }

        /// <summary>读取图片的像素宽高；不能读取时返回 false。</summary>
        public static bool GetPicResolution(string strPicPath, ref int nWidth, ref int nHeight)
        {
            try
            {
                using (Image img = Image.FromStream(new MemoryStream(File.ReadAllBytes(strPicPath))))
                {
                    nWidth = img.Width;
                    nHeight = img.Height;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>按顺时针角度（90/180/270，其他值不旋转）旋转图片，输出新图片。</summary>
        public static void BitmapFlip(Image img, int nTurnAngle, out Bitmap imgRotate)
        {
            imgRotate = new Bitmap(img);
            switch (((nTurnAngle % 360) + 360) % 360)
            {
                case 90:
                    imgRotate.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                case 180:
                    imgRotate.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case 270:
                    imgRotate.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
            }
        }
    }
}
