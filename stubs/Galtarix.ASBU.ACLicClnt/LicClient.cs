// Stand-in for the capture system's licence-server client (Galtarix.ASBU.ACLicClnt). The licence
// server it stands for always refuses: connecting fails as with no valid licence, so every
// licence check of the callers stays in force and fails.
using System;

namespace Galtarix.ASBU.ACLicClnt
{
    public class LicClientException : Exception
    {
        public LicClientException(int error, string message)
            : base(message)
        {
            Error = error;
        }

        public int Error { get; private set; }
    }

    public class LicClientInfo
    {
        public int GetAvailableVolume() { return 0; }
        public int ID { get; set; }
        public string Name { get; set; }
        public int FeatureCountCurrent { get; set; }
        public int FeatureCountMax { get; set; }
    }

    /// <summary>
    /// Station environment reported to the licence server.
    /// </summary>
    public class EnvironmentData
    {
        public string StationID { get; set; }
        public string UserName { get; set; }
    }

    /// <summary>
    /// Connection of one station to the clustered licence server.
    /// </summary>
    public class LicClientClusteredConnection
    {
        /// <summary>
        /// The error the refusing licence server reports: no licence is available.
        /// </summary>
        public const int NO_LICENSE = 8000;

        private readonly string _stationId;

        public LicClientClusteredConnection(string stationId)
        {
            _stationId = stationId;
        }

        private LicClientException Refused()
        {
            return new LicClientException(NO_LICENSE, "The licence server refused station '" + _stationId + "': no valid licence is installed.");
        }

        public void Init() { throw Refused(); }

        public bool IsEvaluationMode() { throw Refused(); }

        public void CheckForBackgroundException() { throw Refused(); }

        public string GetSystemLicenseName(int featureId) { throw Refused(); }

        public void SetLicenseName(int featureId, string name) { throw Refused(); }

        public LicClientInfo GetLicenseInfoFromID(int featureId) { throw Refused(); }

        public string GetExpireSoonWarning() { throw Refused(); }

        public void RequestClusteredFeatureLicenses(int featureId, int count, ref int challenge) { throw Refused(); }

        public int GetLicenseCount() { throw Refused(); }

        public LicClientInfo GetLicenseInfoFromIndex(int index) { throw Refused(); }
    }

    /// <summary>
    /// Single-station connection to the licence server (volume licences).
    /// </summary>
    public class LicClientConnection : IDisposable
    {
        private static LicClientException Refused()
        {
            return new LicClientException(LicClientClusteredConnection.NO_LICENSE, "The licence server refused this station: no valid licence is installed.");
        }

        public void Init() { throw Refused(); }

        public bool IsEvaluationMode() { throw Refused(); }

        public void CheckForBackgroundException() { throw Refused(); }

        public LicClientInfo GetLicenseInfoFromID(int featureId) { throw Refused(); }

        public void SetLicenseName(int featureId, string name) { throw Refused(); }

        public string GetExpireSoonWarning() { throw Refused(); }

        public int UseVolumeLicense(int featureId, int count, ref int challenge) { throw Refused(); }

        public void Dispose() { }
    }
}
