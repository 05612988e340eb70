// GarlaZo.NetworkSecurity: the KH products' file-access layer, used by 027 (IxdeNia), 028 (LorroRix)
// and 030 (KHPreviewControl). Written from its callers: the file and folder members wrap System.IO
// (read-only files are made writable before they are deleted or overwritten), the timed copy works in
// chunks and gives up when the caller's stopwatch passes the timeout or when the caller clears
// FastCopyThread, and FileText asks the host for a document's text through GetDocumentText.
// The KH document store (documents by track reference and version) is the product's database, which
// is not here; its stand-in is a folder named by DocumentStore (the environment variable
// KH_DOCUMENT_STORE unless the host sets it): a document is put there as the one file in
// <store>/<track reference>/<version>/, e.g. <store>/1001/0/letter.docx (the callers ask for
// version 0). A version that is not there fails with an InvalidOperationException.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace GarlaZo
{
    public static class NetworkSecurity
    {
        private const int CopyBufferSize = 81920;

        public delegate void StartStopwatchEventHandler();
        public delegate void GetStopwatchMillisecondsEventHandler(ref int nMilliseconds);
        public delegate void GetDocumentTextEventHandler(string sFile, ref string sDocumentText);

        /// <summary>Raised when a timed copy starts, so the host can start its stopwatch for this thread.</summary>
        public static event StartStopwatchEventHandler StartStopwatch;
        /// <summary>Asked during a timed copy for the milliseconds elapsed on the host's stopwatch.</summary>
        public static event GetStopwatchMillisecondsEventHandler GetStopwatchMilliseconds;
        /// <summary>Asked by FileText for the text of a document (the host extracts it).</summary>
        public static event GetDocumentTextEventHandler GetDocumentText;

        /// <summary>Set when the program runs against a cloud-hosted database.</summary>
        public static bool IsAzureDatabase { get; set; }

        /// <summary>Set when documents are kept in cloud blob storage rather than on file shares.</summary>
        public static bool UseAzureBlobStorage { get; set; }

        /// <summary>The folder that stands in for the KH document store (see the top of this file).</summary>
        public static string DocumentStore { get; set; } = Environment.GetEnvironmentVariable("KH_DOCUMENT_STORE");

        /// <summary>
        /// The thread whose timed copy may run. A copy started on this thread stops as soon as the
        /// caller sets it to null or to another thread.
        /// </summary>
        public static Thread FastCopyThread { get; set; }

        #region Folders

        public static bool DirectoryExists(string sPath)
        {
            return Directory.Exists(sPath);
        }

        public static void DirectoryCreate(string sPath)
        {
            Directory.CreateDirectory(sPath);
        }

        public static void DirectoryDelete(string sPath, bool bRecursive)
        {
            Directory.Delete(sPath, bRecursive);
        }

        public static IEnumerable<string> DirectoryEnumerateFiles(string sPath)
        {
            return Directory.EnumerateFiles(sPath);
        }

        public static IEnumerable<string> DirectoryEnumerateDirectories(string sPath)
        {
            return Directory.EnumerateDirectories(sPath);
        }

        public static string[] DirectoryGetDirectories(string sPath)
        {
            return Directory.GetDirectories(sPath);
        }

        #endregion

        #region Files

        public static bool FileExists(string sPath)
        {
            return File.Exists(sPath);
        }

        public static long FileLength(string sPath)
        {
            return new FileInfo(sPath).Length;
        }

        public static DateTime FileGetLastWriteTime(string sPath)
        {
            return File.GetLastWriteTime(sPath);
        }

        public static void FileSetAttributes(string sPath, FileAttributes eAttributes)
        {
            File.SetAttributes(sPath, eAttributes);
        }

        public static string FileReadAllText(string sPath, Encoding oEncoding)
        {
            return File.ReadAllText(sPath, oEncoding);
        }

        public static void FileWriteAllText(string sPath, string sText)
        {
            MakeWritable(sPath);
            File.WriteAllText(sPath, sText);
        }

        public static void FileWriteAllText(string sPath, string sText, Encoding oEncoding)
        {
            MakeWritable(sPath);
            File.WriteAllText(sPath, sText, oEncoding);
        }

        /// <summary>Deletes a file even when it is read-only, hidden or a system file.</summary>
        public static void DeleteFileHard(string sPath)
        {
            if (!File.Exists(sPath))
                return;
            File.SetAttributes(sPath, FileAttributes.Normal);
            File.Delete(sPath);
        }

        /// <summary>True when the file exists and can be opened for reading and writing by nobody else.</summary>
        public static bool TryFileAccess(string sPath)
        {
            try
            {
                using (new FileStream(sPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The document's text as the host extracts it (GetDocumentText); empty when no host
        /// handler is set or it finds no text.
        /// </summary>
        public static string FileText(string sPath)
        {
            string sText = string.Empty;
            GetDocumentTextEventHandler oHandler = GetDocumentText;
            if (oHandler != null)
                oHandler(sPath, ref sText);
            return sText ?? string.Empty;
        }

        public static void FileCopy(string sFrom, string sTo, bool bOverwrite)
        {
            if (bOverwrite)
                MakeWritable(sTo);
            File.Copy(sFrom, sTo, bOverwrite);
        }

        /// <summary>Plain copy; the callers pass false for the last flag.</summary>
        public static void FileCopy(string sFrom, string sTo, bool bOverwrite, bool bReserved)
        {
            FileCopy(sFrom, sTo, bOverwrite);
        }

        /// <summary>
        /// Copies in chunks and stops with a TimeoutException once the elapsed time passes oTimeout
        /// (the host's stopwatch when it answers GetStopwatchMilliseconds, else our own), or with an
        /// OperationCanceledException when FastCopyThread no longer names this thread. A stopped copy
        /// leaves no partial file behind. The callers pass false for the last flag.
        /// </summary>
        public static void FileCopy(string sFrom, string sTo, bool bOverwrite, TimeSpan oTimeout, bool bReserved)
        {
            if (!bOverwrite && File.Exists(sTo))
                throw new IOException("The file '" + sTo + "' already exists.");
            MakeWritable(sTo);

            Thread oThread = Thread.CurrentThread;
            bool bWatched = FastCopyThread == oThread;
            Stopwatch oOwnWatch = Stopwatch.StartNew();
            StartStopwatch?.Invoke();

            bool bDone = false;
            try
            {
                using (var oIn = new FileStream(sFrom, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var oOut = new FileStream(sTo, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    var aBuffer = new byte[CopyBufferSize];
                    int nRead;
                    while ((nRead = oIn.Read(aBuffer, 0, aBuffer.Length)) > 0)
                    {
                        oOut.Write(aBuffer, 0, nRead);
                        if (bWatched && FastCopyThread != oThread)
                            throw new OperationCanceledException("The copy of '" + sFrom + "' was stopped.");
                        if (ElapsedMilliseconds(oOwnWatch) > oTimeout.TotalMilliseconds)
                            throw new TimeoutException("The copy of '" + sFrom + "' took longer than " + oTimeout.TotalMilliseconds + " ms.");
                    }
                }
                File.SetLastWriteTime(sTo, File.GetLastWriteTime(sFrom));
                bDone = true;
            }
            finally
            {
                if (!bDone)
                {
                    try { File.Delete(sTo); } catch (Exception) { }
                }
            }
        }

        /// <summary>Copies a version of a document from the KH document store.</summary>
        public static void FileCopy(int nTrackReference, int nVersion, string sTo, TimeSpan oTimeout)
        {
            FileCopy(StoredFile(nTrackReference, nVersion), sTo, true, oTimeout, false);
        }

        /// <summary>Fetches a version of a document from the KH document store into sFolder and returns its path.</summary>
        public static string FileGetForOpen(int nTrackReference, int nVersion, string sFolder)
        {
            string sFrom = StoredFile(nTrackReference, nVersion);
            string sTo = Path.Combine(sFolder, Path.GetFileName(sFrom));
            FileCopy(sFrom, sTo, true);
            return sTo;
        }

        #endregion

        private static string StoredFile(int nTrackReference, int nVersion)
        {
            string sFolder = Path.Combine(DocumentStore ?? string.Empty, nTrackReference.ToString(), nVersion.ToString());
            if (string.IsNullOrEmpty(DocumentStore) || !Directory.Exists(sFolder) || Directory.GetFiles(sFolder).Length == 0)
                throw new InvalidOperationException("Document " + nTrackReference + " version " + nVersion + " is not in the KH document store.");
            return Directory.GetFiles(sFolder)[0];
        }

        private static int ElapsedMilliseconds(Stopwatch oOwnWatch)
        {
            GetStopwatchMillisecondsEventHandler oHandler = GetStopwatchMilliseconds;
            if (oHandler == null)
                return (int)oOwnWatch.ElapsedMilliseconds;
            int nMilliseconds = 0;
            oHandler(ref nMilliseconds);
            return nMilliseconds;
        }

        private static void MakeWritable(string sPath)
        {
            if (File.Exists(sPath) && (File.GetAttributes(sPath) & FileAttributes.ReadOnly) != 0)
                File.SetAttributes(sPath, FileAttributes.Normal);
        }
    }
}
