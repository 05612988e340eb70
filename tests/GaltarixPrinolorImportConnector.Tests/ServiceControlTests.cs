using System;
using System.IO;
using System.ServiceProcess;
using System.Windows.Forms;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.ServiceControl;
using Xunit;

namespace GaltarixPrinolorImportConnector.Tests
{
    /// <summary>
    /// The connector's service (AEFI brand) in the service manager stand-in: a fresh folder named by
    /// SERVICE_MANAGER_DIR; NET is found on PATH in the test folder.
    /// </summary>
    public class ServiceControlTests
    {
        private const string Service = "GARDANIX-ED-KCPlugIn";
        private readonly string _services = Path.Combine(Path.GetTempPath(), "services-" + Guid.NewGuid().ToString("N"));

        public ServiceControlTests()
        {
            string folder = TestData.Folder;
            Directory.CreateDirectory(_services);
            Environment.SetEnvironmentVariable("SERVICE_MANAGER_DIR", _services);
            string bin = Path.GetDirectoryName(typeof(ServiceControlTests).Assembly.Location);
            if (!Environment.GetEnvironmentVariable("PATH").StartsWith(bin))
                Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        [Fact]
        public void StatusIsTheRegisteredServiceStateAndStoppedWhenNotInstalled()
        {
            using (Form owner = new Form())
            {
                Assert.Equal(ServiceStatus.Stopped, new AEFServiceController(() => { }, () => { }, () => { }, owner).GetServiceStatus());
                File.WriteAllText(Path.Combine(_services, Service), "Running 3");
                Assert.Equal(ServiceStatus.Running, new AEFServiceController(() => { }, () => { }, () => { }, owner).GetServiceStatus());
            }
        }

        [Fact]
        public void StartAndStopRunNetAndWaitForTheService()
        {
            File.WriteAllText(Path.Combine(_services, Service), "Stopped 3");
            using (Form owner = new Form())
            {
                AEFServiceController controller = new AEFServiceController(() => { }, () => { }, () => { }, owner);
                controller.StartService();
                Assert.Equal(ServiceStatus.Running, controller.GetServiceStatus());
                controller.StopService();
                Assert.Equal(ServiceStatus.Stopped, controller.GetServiceStatus());
            }
        }

        [Fact]
        public void StartModeChangeIsKeptByTheServiceManager()
        {
            File.WriteAllText(Path.Combine(_services, Service), "Stopped 3");
            Assert.Equal(3, ServiceHelper.GetServiceInfo(Service).startType);
            ServiceHelper.ChangeStartMode(Service, ServiceStartMode.Automatic);
            Assert.Equal((int)ServiceStartMode.Automatic, ServiceHelper.GetServiceInfo(Service).startType);
            Assert.Equal("Stopped 2", File.ReadAllText(Path.Combine(_services, Service)).Trim());
        }
    }
}
