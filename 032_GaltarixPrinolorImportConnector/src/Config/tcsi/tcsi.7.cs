// Generated-proxy leftovers of the tcsi (cyroto) SOAP service that the first commit lacks: the
// async completion delegates/argument classes and the request/record types it names. Only the
// names are known from their users, so the record types carry no members.
namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class set_save_at {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class set_save_obj {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class BLK_BINARY {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class ok {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class BLK_TXT_SEQ {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class BLK_HUF {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class set_write_at {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class set_get_time {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class set_get_tc_msg_id {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class set_get_sys_resources {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class set_get_registr_state {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class set_get_program_version {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class set_get_number_series {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class set_get_nodes {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class set_get_n_of_user_sessions {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class set_get_channel_status {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class set_get_alerting_active {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class set_delete_obj {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class set_alerting_active {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class OBJ_BODY_PART {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class L_SU_GRID {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class L_SETUP_WS_CLIENT {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class L_KEY {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class BLK_G4 {
    }

    public delegate void tcsiClearDiskCompletedEventHandler(object sender, tcsiClearDiskCompletedEventArgs e);

    public partial class tcsiClearDiskCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiClearDiskCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ok Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ok)(this.results[0]));
            }
        }
    }

    public delegate void tcsiDeleteObjectCompletedEventHandler(object sender, tcsiDeleteObjectCompletedEventArgs e);

    public partial class tcsiDeleteObjectCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiDeleteObjectCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ok Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ok)(this.results[0]));
            }
        }
    }

    public delegate void tcsiGetAlertingActiveCompletedEventHandler(object sender, tcsiGetAlertingActiveCompletedEventArgs e);

    public partial class tcsiGetAlertingActiveCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiGetAlertingActiveCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }

    public delegate void tcsiGetChannelStatusCompletedEventHandler(object sender, tcsiGetChannelStatusCompletedEventArgs e);

    public partial class tcsiGetChannelStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiGetChannelStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public L_CHANNEL_STATUS Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((L_CHANNEL_STATUS)(this.results[0]));
            }
        }
    }

    public delegate void tcsiGetLicenseFolderCompletedEventHandler(object sender, tcsiGetLicenseFolderCompletedEventArgs e);

    public partial class tcsiGetLicenseFolderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiGetLicenseFolderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_FOLDER_DISPLAY Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_FOLDER_DISPLAY)(this.results[0]));
            }
        }
    }

    public delegate void tcsiGetLicenseStateCompletedEventHandler(object sender, tcsiGetLicenseStateCompletedEventArgs e);

    public partial class tcsiGetLicenseStateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiGetLicenseStateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_STATE_LICENSE_STORE Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_STATE_LICENSE_STORE)(this.results[0]));
            }
        }
    }

    public delegate void tcsiGetMailArchiveFolderCompletedEventHandler(object sender, tcsiGetMailArchiveFolderCompletedEventArgs e);

    public partial class tcsiGetMailArchiveFolderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiGetMailArchiveFolderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_FOLDER_DISPLAY Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_FOLDER_DISPLAY)(this.results[0]));
            }
        }
    }

    public delegate void tcsiGetMailFolderCompletedEventHandler(object sender, tcsiGetMailFolderCompletedEventArgs e);

    public partial class tcsiGetMailFolderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiGetMailFolderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_FOLDER_DISPLAY Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_FOLDER_DISPLAY)(this.results[0]));
            }
        }
    }

    public delegate void tcsiGetMessageFolderCompletedEventHandler(object sender, tcsiGetMessageFolderCompletedEventArgs e);

    public partial class tcsiGetMessageFolderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiGetMessageFolderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_FOLDER_DISPLAY Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_FOLDER_DISPLAY)(this.results[0]));
            }
        }
    }

    public delegate void tcsiGetNodesCompletedEventHandler(object sender, tcsiGetNodesCompletedEventArgs e);

    public partial class tcsiGetNodesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiGetNodesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_NODE Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_NODE)(this.results[0]));
            }
        }
    }

    public delegate void tcsiGetNumberOfSessionsCompletedEventHandler(object sender, tcsiGetNumberOfSessionsCompletedEventArgs e);

    public partial class tcsiGetNumberOfSessionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiGetNumberOfSessionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }

    public delegate void tcsiGetNumberSeriesCompletedEventHandler(object sender, tcsiGetNumberSeriesCompletedEventArgs e);

    public partial class tcsiGetNumberSeriesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiGetNumberSeriesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public L_NUMBER_SERIES Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((L_NUMBER_SERIES)(this.results[0]));
            }
        }
    }

    public delegate void tcsiGetProgramVersionCompletedEventHandler(object sender, tcsiGetProgramVersionCompletedEventArgs e);

    public partial class tcsiGetProgramVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiGetProgramVersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    public delegate void tcsiGetRecipientFolderCompletedEventHandler(object sender, tcsiGetRecipientFolderCompletedEventArgs e);

    public partial class tcsiGetRecipientFolderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiGetRecipientFolderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_FOLDER_DISPLAY Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_FOLDER_DISPLAY)(this.results[0]));
            }
        }
    }

    public delegate void tcsiGetRegistrationFolderCompletedEventHandler(object sender, tcsiGetRegistrationFolderCompletedEventArgs e);

    public partial class tcsiGetRegistrationFolderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiGetRegistrationFolderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_FOLDER_DISPLAY Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_FOLDER_DISPLAY)(this.results[0]));
            }
        }
    }

    public delegate void tcsiGetRegistrationStateCompletedEventHandler(object sender, tcsiGetRegistrationStateCompletedEventArgs e);

    public partial class tcsiGetRegistrationStateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiGetRegistrationStateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_STATE_N_MAX_REG Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_STATE_N_MAX_REG)(this.results[0]));
            }
        }
    }

    public delegate void tcsiGetServiceFolderCompletedEventHandler(object sender, tcsiGetServiceFolderCompletedEventArgs e);

    public partial class tcsiGetServiceFolderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiGetServiceFolderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_FOLDER_DISPLAY Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_FOLDER_DISPLAY)(this.results[0]));
            }
        }
    }

    public delegate void tcsiGetSystemResourcesCompletedEventHandler(object sender, tcsiGetSystemResourcesCompletedEventArgs e);

    public partial class tcsiGetSystemResourcesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiGetSystemResourcesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_SYS_RESOURCES Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_SYS_RESOURCES)(this.results[0]));
            }
        }
    }

    public delegate void tcsiGetTcMsgIdCompletedEventHandler(object sender, tcsiGetTcMsgIdCompletedEventArgs e);

    public partial class tcsiGetTcMsgIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiGetTcMsgIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    public delegate void tcsiGetTimeCompletedEventHandler(object sender, tcsiGetTimeCompletedEventArgs e);

    public partial class tcsiGetTimeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiGetTimeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.DateTime Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.DateTime)(this.results[0]));
            }
        }
    }

    public delegate void tcsiGetTimeZoneFolderCompletedEventHandler(object sender, tcsiGetTimeZoneFolderCompletedEventArgs e);

    public partial class tcsiGetTimeZoneFolderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiGetTimeZoneFolderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_FOLDER_DISPLAY Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_FOLDER_DISPLAY)(this.results[0]));
            }
        }
    }

    public delegate void tcsiGetUserFolderCompletedEventHandler(object sender, tcsiGetUserFolderCompletedEventArgs e);

    public partial class tcsiGetUserFolderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiGetUserFolderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_FOLDER_DISPLAY Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_FOLDER_DISPLAY)(this.results[0]));
            }
        }
    }

    public delegate void tcsiNodeRestartCompletedEventHandler(object sender, tcsiNodeRestartCompletedEventArgs e);

    public partial class tcsiNodeRestartCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiNodeRestartCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ok Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ok)(this.results[0]));
            }
        }
    }

    public delegate void tcsiOpenDistributionListCompletedEventHandler(object sender, tcsiOpenDistributionListCompletedEventArgs e);

    public partial class tcsiOpenDistributionListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiOpenDistributionListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_DL Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_DL)(this.results[0]));
            }
        }
    }

    public delegate void tcsiOpenForTransferCompletedEventHandler(object sender, tcsiOpenForTransferCompletedEventArgs e);

    public partial class tcsiOpenForTransferCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiOpenForTransferCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_TRANSFER_ENV Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_TRANSFER_ENV)(this.results[0]));
            }
        }
    }

    public delegate void tcsiOpenLicenseCompletedEventHandler(object sender, tcsiOpenLicenseCompletedEventArgs e);

    public partial class tcsiOpenLicenseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiOpenLicenseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_ENTRY_LICENSE Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_ENTRY_LICENSE)(this.results[0]));
            }
        }
    }

    public delegate void tcsiOpenMailCompletedEventHandler(object sender, tcsiOpenMailCompletedEventArgs e);

    public partial class tcsiOpenMailCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiOpenMailCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_ENTRY_MS_MAIL Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_ENTRY_MS_MAIL)(this.results[0]));
            }
        }
    }

    public delegate void tcsiOpenMailArchiveCompletedEventHandler(object sender, tcsiOpenMailArchiveCompletedEventArgs e);

    public partial class tcsiOpenMailArchiveCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiOpenMailArchiveCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_ENTRY_MS_MAIL_ARC Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_ENTRY_MS_MAIL_ARC)(this.results[0]));
            }
        }
    }

    public delegate void tcsiOpenMessageCompletedEventHandler(object sender, tcsiOpenMessageCompletedEventArgs e);

    public partial class tcsiOpenMessageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiOpenMessageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_ENTRY_MS Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_ENTRY_MS)(this.results[0]));
            }
        }
    }

    public delegate void tcsiOpenRecipientCompletedEventHandler(object sender, tcsiOpenRecipientCompletedEventArgs e);

    public partial class tcsiOpenRecipientCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiOpenRecipientCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_ENTRY_RS Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_ENTRY_RS)(this.results[0]));
            }
        }
    }

    public delegate void tcsiOpenRegistrationCompletedEventHandler(object sender, tcsiOpenRegistrationCompletedEventArgs e);

    public partial class tcsiOpenRegistrationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiOpenRegistrationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_ENTRY_REGS Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_ENTRY_REGS)(this.results[0]));
            }
        }
    }

    public delegate void tcsiOpenUserCompletedEventHandler(object sender, tcsiOpenUserCompletedEventArgs e);

    public partial class tcsiOpenUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiOpenUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_ENTRY_US Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_ENTRY_US)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSaveDistributionListCompletedEventHandler(object sender, tcsiSaveDistributionListCompletedEventArgs e);

    public partial class tcsiSaveDistributionListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSaveDistributionListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_DL Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_DL)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSaveDistributionListAtCompletedEventHandler(object sender, tcsiSaveDistributionListAtCompletedEventArgs e);

    public partial class tcsiSaveDistributionListAtCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSaveDistributionListAtCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_DL Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_DL)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSaveLicenseCompletedEventHandler(object sender, tcsiSaveLicenseCompletedEventArgs e);

    public partial class tcsiSaveLicenseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSaveLicenseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_ENTRY_LICENSE Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_ENTRY_LICENSE)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSaveLicenseAtCompletedEventHandler(object sender, tcsiSaveLicenseAtCompletedEventArgs e);

    public partial class tcsiSaveLicenseAtCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSaveLicenseAtCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_ENTRY_LICENSE Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_ENTRY_LICENSE)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSaveMailCompletedEventHandler(object sender, tcsiSaveMailCompletedEventArgs e);

    public partial class tcsiSaveMailCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSaveMailCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_ENTRY_MS_MAIL Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_ENTRY_MS_MAIL)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSaveMailLogCompletedEventHandler(object sender, tcsiSaveMailLogCompletedEventArgs e);

    public partial class tcsiSaveMailLogCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSaveMailLogCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_ENTRY_MS_MAIL_ARC Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_ENTRY_MS_MAIL_ARC)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSaveMailTransferCompletedEventHandler(object sender, tcsiSaveMailTransferCompletedEventArgs e);

    public partial class tcsiSaveMailTransferCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSaveMailTransferCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_TRANSFER_ENV Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_TRANSFER_ENV)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSaveMessageCompletedEventHandler(object sender, tcsiSaveMessageCompletedEventArgs e);

    public partial class tcsiSaveMessageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSaveMessageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_ENTRY_MS Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_ENTRY_MS)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSaveMessageAtCompletedEventHandler(object sender, tcsiSaveMessageAtCompletedEventArgs e);

    public partial class tcsiSaveMessageAtCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSaveMessageAtCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_ENTRY_MS Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_ENTRY_MS)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSaveRecipientCompletedEventHandler(object sender, tcsiSaveRecipientCompletedEventArgs e);

    public partial class tcsiSaveRecipientCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSaveRecipientCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_ENTRY_RS Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_ENTRY_RS)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSaveRecipientAtCompletedEventHandler(object sender, tcsiSaveRecipientAtCompletedEventArgs e);

    public partial class tcsiSaveRecipientAtCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSaveRecipientAtCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_ENTRY_RS Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_ENTRY_RS)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSaveServiceCompletedEventHandler(object sender, tcsiSaveServiceCompletedEventArgs e);

    public partial class tcsiSaveServiceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSaveServiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_ENTRY_SS Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_ENTRY_SS)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSaveServiceAtCompletedEventHandler(object sender, tcsiSaveServiceAtCompletedEventArgs e);

    public partial class tcsiSaveServiceAtCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSaveServiceAtCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_ENTRY_SS Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_ENTRY_SS)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSaveUserCompletedEventHandler(object sender, tcsiSaveUserCompletedEventArgs e);

    public partial class tcsiSaveUserCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSaveUserCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_ENTRY_US Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_ENTRY_US)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSaveUserAtCompletedEventHandler(object sender, tcsiSaveUserAtCompletedEventArgs e);

    public partial class tcsiSaveUserAtCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSaveUserAtCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public SET_ENTRY_US Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SET_ENTRY_US)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSetAlertingActiveCompletedEventHandler(object sender, tcsiSetAlertingActiveCompletedEventArgs e);

    public partial class tcsiSetAlertingActiveCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSetAlertingActiveCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ok Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ok)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSetChannelStatusCompletedEventHandler(object sender, tcsiSetChannelStatusCompletedEventArgs e);

    public partial class tcsiSetChannelStatusCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSetChannelStatusCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ok Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ok)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSetLicenseStateCompletedEventHandler(object sender, tcsiSetLicenseStateCompletedEventArgs e);

    public partial class tcsiSetLicenseStateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSetLicenseStateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ok Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ok)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSetNumberSerieCompletedEventHandler(object sender, tcsiSetNumberSerieCompletedEventArgs e);

    public partial class tcsiSetNumberSerieCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSetNumberSerieCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ok Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ok)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSetSystemResourcesCompletedEventHandler(object sender, tcsiSetSystemResourcesCompletedEventArgs e);

    public partial class tcsiSetSystemResourcesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSetSystemResourcesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ok Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ok)(this.results[0]));
            }
        }
    }

    public delegate void tcsiSetTimeCompletedEventHandler(object sender, tcsiSetTimeCompletedEventArgs e);

    public partial class tcsiSetTimeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiSetTimeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ok Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ok)(this.results[0]));
            }
        }
    }

    public delegate void tcsiWriteObjectCompletedEventHandler(object sender, tcsiWriteObjectCompletedEventArgs e);

    public partial class tcsiWriteObjectCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiWriteObjectCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ok Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ok)(this.results[0]));
            }
        }
    }

    public delegate void tcsiWriteObjectAtCompletedEventHandler(object sender, tcsiWriteObjectAtCompletedEventArgs e);

    public partial class tcsiWriteObjectAtCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;

        internal tcsiWriteObjectAtCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public ok Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ok)(this.results[0]));
            }
        }
    }
}
