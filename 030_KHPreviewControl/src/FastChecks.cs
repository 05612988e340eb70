using System;
using System.Threading;
using GarlaZo;

namespace KHPreviewControl
{
	internal class FastChecks
	{
		/// <summary>
		/// Time limit in milliseconds for each worker thread in FastFileExists and FastFileInfo; it
		/// is not applied to the copies.
		/// </summary>
		public static int Timeout = 10000; // 10 secs
		// create a thread and check 
		public static bool FastFileExists(string path)
        {
			// I require the use of a lamda expresson a closure
			// but in the code sample below the path could be modified
			// during the lifetime for the thread - it not required as the
			// thread function waits for thread termination

			FileExistClass oExists = new FileExistClass();

			oExists.bExists = false;
			Thread t = null;
			try
			{
				// The thread only writes into oExists, so a worker that outlives the timeout
				// writes to an object the caller has already dropped.
				t = new Thread(() => CheckFileFunction(path, oExists));
				t.IsBackground = true;
			}
			catch (Exception ex1)
			{

			}
			if (t == null)
			{
				oExists = null;
				return false;
			}

			// set apt
			try
			{
				// The worker runs in an STA apartment; if this cannot be set, the result is false,
				// as though the file were missing.
				t.SetApartmentState(ApartmentState.STA);
			} catch (Exception ex)
            {
				oExists = null;
				return false;
            }

            // start task
            try
            {
                oExists.bExists = false;
                t.Start();
            }
            catch (Exception ex)
            {
                oExists = null;
                t = null;
                return false;
            }

            bool bJoined = true;
			try
			{
				// Join returns false on timeout, and the thread is left running rather than
				// aborted. If Join throws, bJoined stays true and whatever the worker has written so
				// far is returned.
				bJoined = t.Join(Timeout);
			}
			catch (Exception ex)
			{

			}
			if (!bJoined)
			{
                try
                {
                    bool bExists = false; // false due to timeout
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
			else
			{
                bool bExists = oExists.bExists;
                t = null;
                oExists = null;
				return bExists;
			}
			// Only reached on timeout, so a timeout and a missing file both give false.
			return false;
		}

		private static void CheckFileFunction(String path, FileExistClass oExists)
		{
			try
			{
				oExists.bExists = NetworkSecurity.FileExists(path);
			} catch (Exception ex)
            {

            }
		}
		// now the file info version
		public static FastFileInfo FastFileInfo(String path)
        {
			// I require the use of a lamda expresson a closure
			// but in the code sample below the path could be modified
			// during the lifetime for the thread - it not required as the
			// thread function waits for thread termination

			FastFileInfo oExists = new FastFileInfo();

			Thread t = null;
            try
            {
                t = new Thread(() => CheckFileInfo(path, oExists));
                t.IsBackground = true;
            }
            catch (Exception ex1)
            {

            }
            if (t == null)
            {
                oExists = null;
                return null;
            }


			// set app
			try
            {
                t.SetApartmentState(ApartmentState.STA);
            } catch (Exception ex)
            {
				oExists = null;
				return null;
            }

			// start task
			try
			{
				// Reported if the worker throws before it writes anything.
				oExists.nExists = KHPreviewControl.FastFileInfo.ExistResult.DoesNotExist;
				t.Start();
			} catch (Exception ex)
            {
				oExists = null;
				t = null;
				return null;
            }
			bool bJoined = true;
			try
			{
				bJoined = t.Join(Timeout);
			} catch (Exception ex)
            {

            }
			// On timeout, a separate result is returned with nExists TimedOut and the default
			// DateTime; the still-running worker writes only to its own object.
			if (!bJoined)
			{
                try
                {
                    bool bExists = false;
                    FastFileInfo oTimedOut = new FastFileInfo();
                    oTimedOut.nExists = KHPreviewControl.FastFileInfo.ExistResult.TimedOut; // times out
                    return oTimedOut;
                }
                catch (Exception ex)
                {
                    return null;
                }
            }
			else
			{
				t = null;
				return oExists;
			}
		}
		private static void CheckFileInfo(String path, FastFileInfo oExists)
		{
            try
            {
                // A provisional value. If FileExists throws, the result stays TimedOut instead of
                // being read as missing.
                oExists.nExists = KHPreviewControl.FastFileInfo.ExistResult.TimedOut;
                if (NetworkSecurity.FileExists(path))
					oExists.nExists = KHPreviewControl.FastFileInfo.ExistResult.Exists;
				else
				{
					oExists.nExists = KHPreviewControl.FastFileInfo.ExistResult.DoesNotExist;
				}
				// Read even when the file does not exist, so a caller must check nExists before
				// trusting dOrgDate.
				oExists.dOrgDate = NetworkSecurity.FileGetLastWriteTime(path);
			} catch (Exception ex)
            {
				if (oExists.nExists == KHPreviewControl.FastFileInfo.ExistResult.Exists)
					oExists.nExists = KHPreviewControl.FastFileInfo.ExistResult.TimedOut;
            }
		}
		// copy file
		public static bool FastFileCopy(String path, String sTo)
        {
			FastFileCopyResult oSuccess = null;
			try
			{
				oSuccess = new FastFileCopyResult();
				
                FastFileCopy(path, sTo, oSuccess);
				// A copy only counts when the destination exists and is not empty. Example: a
				// 0-byte target gives false even when FileCopy reported no error.
				if (oSuccess.bSuccess)
					if (!NetworkSecurity.FileExists(sTo))
						oSuccess.bSuccess = false;
					else
					if (NetworkSecurity.FileLength(sTo) == 0L)
						oSuccess.bSuccess = false;
                

                return oSuccess.bSuccess;
			}
			catch (Exception ex)
			{
				return false;
			}
        }
		// version using track reference and version
		public static bool FastFileCopy(int nTrackReference, int nVersion, String sTo)
        {
			FastFileCopyResult oSuccess = null;
			try
			{
				oSuccess = new FastFileCopyResult();
				
                FastFileCopy(nTrackReference, nVersion, sTo, oSuccess);
				// Unlike the path overload, this does not check that the target exists first. If
				// FileLength throws for a missing file, the catch below returns false.
				if (oSuccess.bSuccess)
					if (NetworkSecurity.FileLength( sTo ) == 0L )
						oSuccess.bSuccess = false;


                return oSuccess.bSuccess;
			}
			catch (Exception ex)
			{
				return false;
			}

        }


        // copy
        private static void FastFileCopy(String path, String sTo, FastFileCopyResult oSuccess)
		{
            try
            {
				// Records the calling thread; the copy runs on it, not on a separate worker, and
				// is limited by FileCopy's own 5000 ms timeout.
				NetworkSecurity.FastCopyThread = System.Threading.Thread.CurrentThread;
				NetworkSecurity.FileCopy(path, sTo, true, TimeSpan.FromMilliseconds(5000.0), false );
                
			}
			catch (Exception ex)
			{
                try
                {
                    // After an exception the copy still counts as a success if the target exists,
                    // for example a partial write. The caller's length check then rejects empty
                    // files.
                    if (NetworkSecurity.FileExists(sTo))
                        oSuccess.bSuccess = true;
                    else
                    {
                        oSuccess.bSuccess = false;
                    }
                }
                catch (Exception ex99)
                {
                    oSuccess.bSuccess = false;
                }
                return;  
			}

            // set success
            oSuccess.bSuccess = true;
        }
		// version using track reference and version
        private static void FastFileCopy(int nTrackReference, int nVersion, String sTo, FastFileCopyResult oSuccess)
        {
            try
            {
				NetworkSecurity.FastCopyThread = System.Threading.Thread.CurrentThread;
				NetworkSecurity.FileCopy(nTrackReference, nVersion, sTo, TimeSpan.FromMilliseconds(5000.0));
                
			}
            catch (Exception ex)
            {
                try
                {
                    if (NetworkSecurity.FileExists(sTo))
                        oSuccess.bSuccess = true;
                    else
                    {
                        oSuccess.bSuccess = false;
                    }
                }
                catch (Exception ex99)
                {
                    oSuccess.bSuccess = false;
                }
                return;
            }

            // set success
            oSuccess.bSuccess = true;
        }
    }

    internal class FileExistClass
	{
		private bool _bExists;
		public FileExistClass()
		{
		}

		public bool bExists
		{
			get
			{
				return _bExists;
			}
			set
			{
				_bExists = value;
			}
		}
	}
    internal class FastFileInfo
    {
		/// <summary>
		/// TimedOut also covers a check that threw partway through, not only a real timeout.
		/// </summary>
		public enum ExistResult
        {
			Exists,
			DoesNotExist,
			TimedOut
        }
		private ExistResult _nExists;
		private System.DateTime _dOrgDate;

		public FastFileInfo()
		{
		}

		public ExistResult nExists
        {
			get
            {
				return _nExists;
            }
			set
            {
				_nExists = value;
            }
        }
		public System.DateTime dOrgDate
		{
			get
			{
				return _dOrgDate;
			}
			set
			{
				_dOrgDate = value;
			}
		}


	}
	// fast file copy result object
	internal class FastFileCopyResult
	{
		private bool _bSuccess;
		public FastFileCopyResult()
		{
		}

		public bool bSuccess
		{
			get
			{
				return _bSuccess;
			}
			set
			{
				_bSuccess = value;
			}
		}
	}
}
