/*
 * Grants every request: reservations, commits, rollbacks and feature checks all succeed, and no
 * count is kept, so callers are never refused a license.
 */
using System.Collections.Generic;
using Galtarix.PRINOLOR.ImportConnector.Config;

namespace Galtarix.PRINOLOR.ImportConnector.Licensing
{
    /// <summary>
    /// License provider which always grants licenses.
    /// </summary>
    class TWSLicenseProvider : ILicenseProvider
    {
        /// <summary>
        /// Because nothing is counted, CommitLicense and RollbackReservedLicense have nothing to
        /// consume or undo.
        /// </summary>
        public bool ReserveLicense()
        {
            return true;
        }

        public bool CommitLicense()
        {
            return true;
        }

        public bool RollbackReservedLicense()
        {
            return true;
        }

        public bool IsLicenseOk()
        {
            return true;
        }

        /// <summary>
        /// Reports a non-evaluation license unconditionally.
        /// </summary>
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

        public void Dispose()
        {
        }

        /// <summary>
        /// Returns a new empty array on each call.
        /// </summary>
        public KICEDLicenseInfo[] GetLicenseInfo()
        {
            List<KICEDLicenseInfo> licenseInfos = new List<KICEDLicenseInfo>();
            return licenseInfos.ToArray();
        }
    }
}
