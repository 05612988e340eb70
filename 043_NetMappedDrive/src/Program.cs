/*
 * Publishes the machine's mapped network drives to an INI response file in the working directory,
 * then keeps watching for a request file asking for a refresh. Main writes the response once at
 * startup, then polls the order file every 20 ms. makeNetMappedDrive queries WMI for network
 * logical disks and writes one numbered section per drive.
 */
using System;
using System.IO;
using System.Management;

namespace NetMappedDrive
{
    class Program
    {

        static void Main(string[] args)
        {
            
            // Writes the response once at startup, before any order arrives.
            makeNetMappedDrive();

            while (true)
            {
                string CurrentDirectroy = Directory.GetCurrentDirectory();
                string fileOrder = Path.Combine(CurrentDirectroy, "netmappeddriveorder.ini");
                IniFile MyIni = new IniFile(fileOrder);
                string update = MyIni.IniReadValue("order", "update", null);
                // Any non-empty update value in the order section triggers a refresh.
                if (update != null && update != "")
                {
                    makeNetMappedDrive();
                    try
                    {
                        // Removing the order file stops the next pass from refreshing again; if
                        // the delete fails, the refresh repeats on every cycle.
                        File.Delete(fileOrder);
                    }
                    catch(Exception)
                    {

                    }
                }
                System.Threading.Thread.Sleep(20);
            }
        }

        static void makeNetMappedDrive()
        {
            // Any WMI or write failure is swallowed, so the response file may be missing or only
            // partly written.
            try
            {
                // A scope host of "." means the local machine.
                string endPoint = ".";
                ManagementScope scope = 
                    new ManagementScope(@"\\" + endPoint + @"\ROOT\CIMV2");

                ObjectQuery query = new ObjectQuery
                    ("SELECT * FROM Win32_LogicalDisk where drivetype =4");

                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query))
                using (ManagementObjectCollection queryCollection = searcher.Get())
                {

                string CurrentDirectroy = Directory.GetCurrentDirectory();
                string fullName 
                    = Path.Combine(CurrentDirectroy, "netmappeddriverespone.ini");
                try
                {
                    // The old response is removed first so drives no longer mapped do not linger
                    // as stale sections.
                    File.Delete(fullName);
                }
                catch(Exception)
                {
                }
                IniFile MyIni = new IniFile(fullName);

                // Sections are numbered in query order, so the second network drive goes in
                // mappeddrive1.
                int count = 0;


                foreach (ManagementObject m in queryCollection)
                {
                    // cet informations only for Network Drives 

                    UInt32 DriveType = (UInt32)m["DriveType"];

                    if (DriveType == 4)
                    {
                        // Drive letter

                        string DeviceID = m.Properties["DeviceID"].Value.ToString();

                        // Drive UNC path

                        string ProviderName =
                            m.Properties["ProviderName"].Value.ToString();

                        // For example, \\server\share is written as //server/share.
                        ProviderName = ProviderName.Replace(@"\", @"/");

                        // Convert.ToString turns a null property value into an empty string.
                        string FreeSpace = Convert.ToString(m.Properties["FreeSpace"].Value);

                        string Size = Convert.ToString(m.Properties["size"].Value);

                        string name = string.Format("mappeddrive{0}",count);
                        MyIni.IniWriteValue(name, "DeviceID", DeviceID);
                        MyIni.IniWriteValue(name, "ProviderName", ProviderName);
                        MyIni.IniWriteValue(name, "FreeSpace", FreeSpace);
                        MyIni.IniWriteValue(name ,"Size", Size);

                        ++count;
                    }
                }
                }
            }
            catch(Exception)
            {
            }
  
        }


    }
}
