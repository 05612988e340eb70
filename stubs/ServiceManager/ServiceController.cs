// Stand-in for System.ServiceProcess.ServiceController (the Windows service manager) on Linux/Mono:
// only the members its callers use. The registered services are the files of one folder, the
// environment variable SERVICE_MANAGER_DIR or /var/lib/service-manager: a file named by the service
// name holds one line "<state> <start type>", e.g. "Stopped 3" (state as ServiceControllerStatus,
// start type as Windows numbers it: 2 automatic, 3 manual, 4 disabled). The NET stand-in beside this
// file sets the state; stubs/advapi32 reads and sets the start type.
using System.IO;
using System.Linq;
using System.Threading;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4
    }

    public enum ServiceStartMode
    {
        Automatic = 2
    }

    public class ServiceController
    {
        private static string Folder
        {
            get { return Environment.GetEnvironmentVariable("SERVICE_MANAGER_DIR") ?? "/var/lib/service-manager"; }
        }

        private ServiceController(string name)
        {
            ServiceName = name;
            Refresh();
        }

        public string ServiceName { get; private set; }

        /// <summary>The state as of the last Refresh.</summary>
        public ServiceControllerStatus Status { get; private set; }

        public static ServiceController[] GetServices()
        {
            if (!Directory.Exists(Folder))
                return new ServiceController[0];
            return Directory.GetFiles(Folder).Select(Path.GetFileName).Where(n => !n.StartsWith(".")).Select(n => new ServiceController(n)).ToArray();
        }

        public void Refresh()
        {
            string state = File.ReadAllText(Path.Combine(Folder, ServiceName)).Split((char[])null, StringSplitOptions.RemoveEmptyEntries)[0];
            Status = (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), state);
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            for (Refresh(); Status != desiredStatus; Refresh())
            {
                if (DateTime.UtcNow > end)
                    throw new TimeoutException("The service " + ServiceName + " did not reach " + desiredStatus + ".");
                Thread.Sleep(250);
            }
        }
    }
}
