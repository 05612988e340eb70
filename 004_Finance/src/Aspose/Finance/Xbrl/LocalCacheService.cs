/*
 * Opens XBRL resources by URI: local paths become read-only file streams, and remote ones are
 * downloaded into memory. After EnableService, downloads are also mirrored into a directory tree
 * under the cache folder and read back from there on later requests. Cache files are guarded by 30
 * striped reader-writer locks chosen by path hash. Before each remote fetch, the process-wide TLS
 * protocols are widened for URIs with certain prefixes, and a non-public System.Net setting is
 * switched on by reflection.
 */
using System;
using System.Threading;
using System.IO;
using System.Net;

using System.Reflection;
namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Represents a static class that provides services locally caching remote files.
	/// </summary>
	public static class LocalCacheService
	{
        /// <summary>
        /// Created only by EnableService; GetLockForPath indexes it, so the cache path must not run
        /// before enabling.
        /// </summary>
        private static System.Threading.ReaderWriterLock[] locks;

        private static int lockCount = 30;
        private static string cacheDirectory = null;
        private static bool enabled = false;

        private static string[] tlsPrefixes = new string[]{
						StringTable2.fmp(1901477040),
						StringTable2.fmp(1901477040),
						StringTable2.fmp(1901477036)

					};

        /// <summary>
        /// Enables caching remote files to local directory.
        /// </summary>
        /// <param name="cacheDir"></param>
        public static void EnableService(string cacheDir)
		{

			if(string.IsNullOrEmpty(cacheDir))
				return;

			// Enabling happens once: a later call with another directory is ignored, and nothing
			// here disables the service.
			if(enabled)
				return;

			locks = new ReaderWriterLock[lockCount];

			for(int ii = 0; ii < lockCount; ii++)
			{
				locks[ii] = new ReaderWriterLock();
			}

			if(!Directory.Exists(cacheDir))
				Directory.CreateDirectory(cacheDir);

			cacheDirectory = cacheDir;
			enabled = true;
		}

		/// <summary>
		/// Matches by string prefix against tlsPrefixes; a match only adds protocols and never
		/// removes any.
		/// </summary>
		private static bool RequiresTls(string uri)
        {

			
            bool needProxy = false;
		
			foreach(string whiteList in tlsPrefixes)
			{
				if(uri.StartsWith(whiteList))
				{
					needProxy = true;
					break;
				}
			}

            return needProxy;
        }

        internal static Stream GetCachedStream(string uriString)
        {

            // Build the file path
            Uri uri = new Uri(uriString);
            string uriAbsPath = uri.AbsolutePath;
            string[] comps = uriAbsPath.Split(new char[]{'/'});

			string dir1 = Path.Combine(uri.Scheme, uri.Host);
			for(int ii = 0; ii < comps.Length - 1; ii++)
			{
				if(!string.IsNullOrEmpty(comps[ii]))
				{
					dir1 = Path.Combine(dir1, comps[ii]);
				}
			}

			String dirpath = Path.Combine(cacheDirectory, dir1);
            string filepath = Path.Combine(dirpath, comps[comps.Length - 1].ToString());


            Stream resStream;
            if (File.Exists(filepath))
            {
                // Search in local cache
                ReaderWriterLock rwl = GetLockForPath(filepath);
                // If the 10000 ms timeout expires, AcquireReaderLock throws ApplicationException.
                // The whole file is read into memory, so the lock is held only for the read.
                rwl.AcquireReaderLock(10000);
                try
                {
                    resStream = new MemoryStream(File.ReadAllBytes(filepath));
                }
                finally
                {
                    rwl.ReleaseReaderLock();
                }
            }
            else
            {
                // Send web request, and retrieve the input stream
                if (RequiresTls(uriString))
				{
					// SecurityProtocol is global to the process, so this widening affects every
					// later request.
					ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
				}

                SetHttpSettingOverride(true);

                HttpWebRequest wr = (HttpWebRequest)HttpWebRequest.Create(uriString);
                wr.Method = StringTable2.fmp(1901476940);
                wr.UserAgent = StringTable2.fmp(1901476982);
                // The full response is buffered before the cache write, so a failed download
                // throws before anything reaches disk.
                HttpWebResponse hwr = (HttpWebResponse)wr.GetResponse();
                MemoryStream ms = new MemoryStream();
                try
                {
                    Stream httpStream = hwr.GetResponseStream();

                    LocalCacheService.CopyStream(httpStream, ms);
                }
                finally
                {
                    hwr.Close();
                }

                // Write output to local cache file
                ReaderWriterLock rwl = GetLockForPath(filepath);
                // The directory is created under the writer lock. The buffer is written to the
                // file, then rewound and returned as the result.
                rwl.AcquireWriterLock(10000);
                try
                {
                    if (!Directory.Exists(dirpath))
                        Directory.CreateDirectory(dirpath);

                    File.WriteAllBytes(filepath, ms.ToArray());

                    ms.Seek(0, SeekOrigin.Begin);
                }
                finally
                {
                    rwl.ReleaseWriterLock();
                }

                return ms;
            }

            return resStream;
        }

        internal static void CopyStream(Stream input, Stream output)
        {
            byte[] buffer = new byte[32768];

            while (true)
            {
                // Copies in 32 KB chunks until Read returns 0; the output stays at its end, so
                // callers rewind it.
                int read = input.Read(buffer, 0, buffer.Length);
                if (read <= 0)
                    return;
                output.Write(buffer, 0, read);
            }
        }

        internal static ReaderWriterLock GetLockForPath(string key)
        {
            // Using a hash lock to minimize contention for reading and writing
            int hashCode = key.GetHashCode() % locks.Length;
            if (hashCode < 0)
                hashCode += locks.Length;

            ReaderWriterLock rwl = locks[hashCode];

            return rwl;
        }

        /// <summary>
        /// Gets a value indicating whether local caching service is enabled.
        /// </summary>
        public static bool Enable
        {
            get
            {
                return enabled;
            }
        }

        internal static Stream OpenStream(string uriString)
        {
            Stream resStream = null;
            // With caching enabled, the cache handles remote reads entirely.
            if (XbrlNames2.IsRemoteLocation(uriString))
            {

                if (Enable)
                {
                    resStream = GetCachedStream(uriString);
                    return resStream;
                }

				// Send web request, and retrieve the input stream
				SetHttpSettingOverride(true);

				if (RequiresTls(uriString))
				{
					ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
				}


                HttpWebRequest wr = (HttpWebRequest)HttpWebRequest.Create(uriString);
                wr.Method = StringTable2.fmp(1901476940);
                wr.UserAgent = StringTable2.fmp(1901476982);

                HttpWebResponse hwr = (HttpWebResponse)wr.GetResponse();
                try
                {
                    Stream httpStream = hwr.GetResponseStream();
                    resStream = new MemoryStream();

                    LocalCacheService.CopyStream(httpStream, resStream);
                    resStream.Seek(0, SeekOrigin.Begin);
                }
                finally
                {
                    hwr.Close();
                }
				

                return resStream;
            }
            else
            {
                // Case insensitivity for local files
                if (uriString.StartsWith(StringTable2.fmp(1901544192)))
                {
                    // Drops the first 8 characters when the string starts with the table prefix,
                    // leaving a path that FileStream can open.
                    uriString = uriString.Substring(8);
                }

                // FileShare.Read lets other readers open the file at the same time; the caller
                // owns the stream and must dispose it.
                resStream = new FileStream(uriString, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            return resStream;
        }

		internal static bool SetHttpSettingOverride(bool enable)
		{
			// Finds a named type in the System.Net configuration assembly, reads a static
			// non-public property to get an instance, and sets a non-public boolean field on it.
			// It returns false if any step finds nothing, and the callers shown ignore the result.
			Assembly netAssembly = Assembly.GetAssembly(typeof(System.Net.Configuration.SettingsSection));
			if (netAssembly != null)
			{
				Type configurationManagerType = netAssembly.GetType(StringTable2.fmp(1901476848));
				if (configurationManagerType != null)
				{
					object obj;

					 obj = configurationManagerType.InvokeMember(StringTable2.fmp(1901476745), BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetProperty, null, null, new object[0]);


					if (obj != null)
					{
						FieldInfo fieldInfo = configurationManagerType.GetField(StringTable2.fmp(1901476791), BindingFlags.Instance | BindingFlags.NonPublic);
						if (fieldInfo != null)
						{
							fieldInfo.SetValue(obj, enable);
							return true;
						}

					}

				}

			}
			return false;
		}
	}
}
