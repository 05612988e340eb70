/*
 * Grants licenses from a count stored as plain text in license.lic, in the folder given by
 * AEFImportConnector.GetExecPath(). Each check re-reads the file, and each commit writes back the
 * count minus one. Reservations are counted in a static field shared by all instances, so a
 * reservation holds its slot until it is committed or rolled back.
 */
using System.Collections.Generic;
using System.IO;
using Galtarix.PRINOLOR.ImportConnector.Config;

namespace Galtarix.PRINOLOR.ImportConnector.Licensing
{
    /// <summary>
    /// License provider which reads the number of available licenses from a file.
    /// </summary>
    class TestLicenseProvider : ILicenseProvider
    {
        private const int MAX_LICENSES = 2;

        private static int _reserved;
        /// <summary>
        /// Built once per instance from the executable's path.
        /// </summary>
        private string LICENSE_FILE = Path.Combine(AEFImportConnector.GetExecPath(), "license.lic");
        private object _schlussel = new object();

        private int ReadAvailable()
        {
            // A missing file counts as zero licenses.
            string content = "0";
            if (File.Exists(LICENSE_FILE))
            {
                content = File.ReadAllText(LICENSE_FILE);
            }
            int available = 0;
            // A failed parse leaves zero. int.TryParse allows surrounding whitespace, so a file
            // holding "3" plus a newline reads as 3.
            int.TryParse(content, out available);
            return available;
        }

        private void Decrement()
        {
            int available = ReadAvailable();
            // The file is rewritten only when the count is positive, so the stored count never
            // goes below zero.
            if (available > 0)
            {
                available--;
                File.WriteAllText(LICENSE_FILE, available.ToString());
            }
        }

        public bool IsLicenseOk()
        {
            return true;
        }

        public bool HasLicenses()
        {
            // The file count minus open reservations: a file holding "3" with one reservation
            // gives 2, so the result is true.
            return ReadAvailable() - _reserved > 0;
        }

        public bool ReserveLicense()
        {
            lock (_schlussel)
            {
                if (HasLicenses())
                {
                    _reserved++;
                    return true;
                }
            }
            return false;
        }

        public bool CommitLicense()
        {
            lock (_schlussel)
            {
                // The file is decremented first and the reservation released after, both under the
                // lock.
                Decrement();
                _reserved--;
            }
            return true;
        }

        public bool RollbackReservedLicense()
        {
            lock (_schlussel)
            {
                // The guard keeps the counter from going negative when nothing was reserved.
                if (_reserved > 0)
                {
                    _reserved--;
                }
            }
            return true;
        }

        public bool IsEvalLicense
        {
            get { return false; }
        }

        public bool ReserveFeatureLicense(string connection, eKICEDFeatures featureID)
        {
            return true;
        }

        public bool IsFeatureLicenseOk(string connection, eKICEDFeatures feature)
        {
            return true;
        }

        public bool CommitFeatureLicenses()
        {
            return true;
        }

        public void RollbackFeatureLicenses()
        {
        }

        public void InitLicense(string stationID)
        {
        }

        public void ResetFeatureLicenses()
        {
        }

        public KICEDLicenseInfo[] GetLicenseInfo()
        {
            List<KICEDLicenseInfo> licenseInfos = new List<KICEDLicenseInfo>();
            return licenseInfos.ToArray();
        }
    }
}
