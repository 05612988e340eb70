/*
 * Grants licenses from a fixed in-memory pool of two. A caller reserves one, then either commits
 * it, which uses it up, or rolls the reservation back. The counters are static, so every instance
 * draws on the same pool for the life of the process. Feature licenses are not tracked; those
 * methods succeed without doing anything.
 */
using System.Collections.Generic;
using Galtarix.PRINOLOR.ImportConnector.Config;

namespace Galtarix.PRINOLOR.ImportConnector.Licensing
{
    /// <summary>
    /// License provider with a fixed number of licenses held in memory.
    /// </summary>
    class MessageLicenseProvider : ILicenseProvider
    {
        private const int MAX_LICENSES = 2;

        private static int _available = MAX_LICENSES;
        private static int _reserved = 0;
        private object _schlussel = new object();

        public bool HasLicenses()
        {
            // Free licenses are available minus reserved. With 2 available and 1 reserved the
            // result is true; with 2 reserved it is false.
            return _available - _reserved > 0;
        }

        public bool IsLicenseOk()
        {
            return true;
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
                // Commit lowers both counters, so the license stays used. After two commits
                // HasLicenses is false until the process restarts.
                _available--;
                _reserved--;
            }
            return true;
        }

        public bool RollbackReservedLicense()
        {
            lock (_schlussel)
            {
                // Only the reservation is released; the available count is unchanged.
                _reserved--;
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
