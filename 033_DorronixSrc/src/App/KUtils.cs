using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;



namespace Dorronix.Src.App
{
    class KUtils
    {           

        /// <summary>
        /// Opening the existing file for writing checks write access without changing or creating
        /// it; this also fails when another process holds a lock on it or the file does not exist.
        /// </summary>
        public static bool IsFileWritable(string path)
        {
            try
            {
                FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Write);
                fileStream.Close();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Returns "" on failure or for files over 100 MB (104857600 bytes).
        /// </summary>
        public static string CopyToTempFolder(string path)
        {
            string resultPath = "";
            try
            {
                string tempFolder = System.Environment.GetEnvironmentVariable("TEMP");
                if (File.Exists(path))
                {
                    FileInfo fileInfo = new FileInfo(path);
                    if (fileInfo.Length <= 104857600)
                    {
                        // The name includes the size, so an existing copy with the same name,
                        // size and modification time is reused instead of copied again.
                        string tempFileName = fileInfo.Name + "_" + fileInfo.Length.ToString() + fileInfo.Extension;
                        string tempFilePath = tempFolder + "\\" + tempFileName;
                        if (File.Exists(tempFilePath) && File.GetLastWriteTimeUtc(tempFilePath) == fileInfo.LastWriteTimeUtc)
                        {
                            resultPath = tempFilePath;
                        }
                        else
                        {
                            fileInfo.CopyTo(tempFilePath, true);
                            resultPath = tempFilePath;
                        }
                    }
                }
            }
            catch (Exception)
            {
                resultPath = "";
            }
            return resultPath;
        }

        /// <summary>
        /// Seconds since 1970 by local time, not UTC, so calls within the same second return the
        /// same value.
        /// </summary>
        public static long GetTimeStamp()
        {
            TimeSpan span = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return (long)span.TotalSeconds;
        }
    }
}
