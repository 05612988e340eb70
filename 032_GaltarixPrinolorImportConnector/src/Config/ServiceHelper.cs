/*
 * Reads and changes the configuration of an installed Windows service through the Service Control
 * Manager functions in advapi32. Both public methods follow the same sequence: open the local
 * manager database, open the named service with the access rights they need, call the
 * configuration function, then close the service handle and the manager handle on every exit path,
 * including failures. ChangeStartMode rewrites only the start type and passes the no-change marker
 * for every other setting. GetServiceInfo queries twice, first to learn the buffer size and then
 * to fill an unmanaged buffer, and copies the string pointers in that buffer into managed strings
 * before freeing it.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.ServiceProcess;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public static class ServiceHelper
    {
        #region Constants declaration.
        /// <summary>
        /// Passing this for a numeric ChangeServiceConfig argument leaves that setting unchanged;
        /// the null string arguments in ChangeStartMode do the same for the string settings.
        /// </summary>
        private const UInt32 SERVICE_NO_CHANGE = 0xFFFFFFFF;
        /// <summary>
        /// Access rights requested on the service handle: ChangeStartMode asks for query and
        /// change, GetServiceInfo only for query.
        /// </summary>
        private const UInt32 SERVICE_QUERY_CONFIG = 0x00000001;
        private const UInt32 SERVICE_CHANGE_CONFIG = 0x00000002;
        /// <summary>
        /// Both public methods request full access on the manager handle, so OpenSCManager can
        /// return zero for a process without sufficient rights.
        /// </summary>
        private const UInt32 SC_MANAGER_ALL_ACCESS = 0x000F003F;
        #endregion

        #region DLL Imports.

        /// <summary>
        /// SetLastError lets ChangeStartMode read the failure code with Marshal.GetLastWin32Error
        /// after a false return.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool ChangeServiceConfig(
            IntPtr hService,
            UInt32 nServiceType,
            UInt32 nStartType,
            UInt32 nErrorControl,
            String lpBinaryPathName,
            String lpLoadOrderGroup,
            IntPtr lpdwTagId,
            [In] char[] lpDependencies,
            String lpServiceStartName,
            String lpPassword,
            String lpDisplayName);
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr OpenService(
        IntPtr hSCManager, string lpServiceName, uint dwDesiredAccess);

        /// <summary>
        /// Null machine and database names select the active services database on the local
        /// computer.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "OpenSCManagerW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr OpenSCManager(string machineName, string databaseName, uint dwAccess);

        [DllImport("advapi32.dll")]
        private static extern bool CloseServiceHandle(IntPtr hSCObject);

        /// <summary>
        /// Returns zero on failure; a call with a zero-length buffer fails and reports the required
        /// size through bytesNeeded.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern int QueryServiceConfig(
            IntPtr service,
            IntPtr queryServiceConfig,
            int bufferSize,
            ref int bytesNeeded);


        /// <summary>
        /// struct that stores service configuration
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct QueryServiceConfigStruct
        {
            /// <summary>
            /// Field order and sequential layout must match the native configuration record,
            /// because PtrToStructure copies it field by field out of the buffer.
            /// </summary>
            public int serviceType;
            public int startType;
            public int errorControl;
            /// <summary>
            /// These pointers reference strings inside the same unmanaged buffer that
            /// QueryServiceConfig filled, so they are valid only until that buffer is freed.
            /// </summary>
            public IntPtr binaryPathName;
            public IntPtr loadOrderGroup;
            public int tagID;
            public IntPtr dependencies;
            public IntPtr startName;
            public IntPtr displayName;
        }
        #endregion

        #region Public structures.

        /// <summary>
        /// struct that we return with information about the service.
        /// </summary>
        public struct ServiceInfo
        {
            /// <summary>
            /// Managed copy of the configuration; startType holds the same numeric code that
            /// ChangeStartMode writes.
            /// </summary>
            public int serviceType;
            public int startType;
            public int errorControl;
            public String binaryPathName;
            public String loadOrderGroup;
            public int tagID;
            public String dependencies;
            public String startName;
            public String displayName;
        }
        #endregion

        #region Public Methods.

        /// <summary>
        /// Chamge the service StartMode : Automatic, Disabled, Manual
        /// </summary>
        /// <param name="svc">The Service Controller.</param>
        /// <param name="mode">The new mode.</param>
        public static void ChangeStartMode(ServiceController svc, ServiceStartMode mode)
        {
            // Only the controller's ServiceName is used.
            ChangeStartMode(svc.ServiceName, mode);
        }

        /// <summary>
        /// Chamge the service StartMode : Automatic, Disabled, Manual
        /// </summary>
        /// <param name="servicename">The ServiceName to change.</param>
        /// <param name="mode">The new mode.</param>
        public static void ChangeStartMode(string servicename, ServiceStartMode mode)
        {
            // Only the empty string is rejected here; a null name throws from the Equals call
            // itself.
            if (servicename.Equals(""))
                throw new NullReferenceException("ServiceName must contain a valid service name.");
            IntPtr scman = OpenSCManager(null,
                null,
                SC_MANAGER_ALL_ACCESS);

            if (scman == IntPtr.Zero)
                throw new ExternalException("Open Service Manager Error");
            IntPtr hService = OpenService(scman,
                servicename,
                SERVICE_QUERY_CONFIG | SERVICE_CHANGE_CONFIG);

            // The manager handle is closed before throwing so it is not left open.
            if (hService == IntPtr.Zero)
            {
                CloseServiceHandle(scman);
                throw new ExternalException("Open Service Error");
            }

            // The cast relies on ServiceStartMode values equalling the Win32 start-type codes, for
            // example Manual is 3 and Disabled is 4.
            if (!ChangeServiceConfig(hService,
                SERVICE_NO_CHANGE,
                (uint)mode,
                SERVICE_NO_CHANGE,
                null, null, IntPtr.Zero, null, null, null, null))
            {
                // The error code is read right after the failing call and before any cleanup, then
                // turned into its system message text for the exception.
                int nError = Marshal.GetLastWin32Error();
                Win32Exception win32Exception = new Win32Exception(nError);
                CloseServiceHandle(hService);
                CloseServiceHandle(scman);
                throw new ExternalException("Could not change service start type: "
                    + win32Exception.Message);
            }
            // On success the service handle is closed first, then the manager handle that opened
            // it.
            CloseServiceHandle(hService);
            CloseServiceHandle(scman);
        }

        /// <summary>
        /// Retrieves the service information. 
        /// </summary>
        /// <param name="servicename">The ServiceName to retrieves the information</param>
        /// <returns>The ServiceInfo struct </returns>
        public static ServiceInfo GetServiceInfo(String servicename)
        {
            if (servicename.Equals(""))
                throw new NullReferenceException("ServiceName must contain a valid service name.");
            IntPtr scman = OpenSCManager(null,
                null,
                SC_MANAGER_ALL_ACCESS);

            if (scman == IntPtr.Zero)
                throw new ExternalException("Open Service Manager Error");
            IntPtr hService = OpenService(scman,
                servicename,
                SERVICE_QUERY_CONFIG);

            if (hService == IntPtr.Zero)
            {
                CloseServiceHandle(scman);
                throw new ExternalException("Open Service Error");
            }

            // Overwritten by the first query with the size actually required.
            int bufSizeNeeded = 5;
            var info = new QueryServiceConfigStruct();
            int retVal;

            // A zero-byte block gives the first query a valid pointer and gives the finally block
            // something to free.
            IntPtr ptr = Marshal.AllocCoTaskMem(0);
            try
            {
                // Sizing call: it fails with a zero-length buffer but sets bufSizeNeeded, so only
                // a failure that also reports no size is treated as an error.
                retVal = ServiceHelper.QueryServiceConfig(hService, ptr, 0, ref bufSizeNeeded);
                if (retVal == 0 && bufSizeNeeded == 0)
                {
                    throw new Win32Exception();
                }
                Marshal.FreeCoTaskMem(ptr);
                ptr = IntPtr.Zero;
                // ptr is zeroed before this allocation so that the finally block cannot free the
                // old block a second time if the allocation throws.
                ptr = Marshal.AllocCoTaskMem(bufSizeNeeded);
                // The second call fills the buffer with the record followed by the strings its
                // pointer fields reference.
                if (0 == ServiceHelper.QueryServiceConfig(hService, ptr, bufSizeNeeded, ref bufSizeNeeded))
                {
                    throw new Win32Exception();
                }
                info.binaryPathName = IntPtr.Zero;
                info.dependencies = IntPtr.Zero;
                info.displayName = IntPtr.Zero;
                info.loadOrderGroup = IntPtr.Zero;
                info.startName = IntPtr.Zero;

                // This must happen while ptr is still allocated, and so must the string copies
                // below.
                info = (QueryServiceConfigStruct)Marshal.PtrToStructure(ptr, info.GetType());
                ServiceInfo retInfo = new ServiceInfo();
                retInfo.binaryPathName = Marshal.PtrToStringAuto(info.binaryPathName);
                retInfo.dependencies = Marshal.PtrToStringAuto(info.dependencies);
                retInfo.displayName = Marshal.PtrToStringAuto(info.displayName);
                retInfo.loadOrderGroup = Marshal.PtrToStringAuto(info.loadOrderGroup);
                retInfo.startName = Marshal.PtrToStringAuto(info.startName);
                retInfo.errorControl = info.errorControl;
                retInfo.serviceType = info.serviceType;
                retInfo.startType = info.startType;
                retInfo.tagID = info.tagID;

                // Freed here on the success path; the finally block frees whatever block is still
                // held if an exception is thrown above.
                Marshal.FreeCoTaskMem(ptr);
                // Zeroed so that the FreeCoTaskMem in the finally block does nothing on this path.
                ptr = IntPtr.Zero;
                return retInfo;
            }
            finally
            {
                // Runs on every exit, so the handles are closed even when a Win32Exception is
                // thrown above.
                Marshal.FreeCoTaskMem(ptr);
                CloseServiceHandle(hService);
                CloseServiceHandle(scman);
            }
        }

        #endregion


    }
}
