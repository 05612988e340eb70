#pragma warning disable 1591

namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_SYSTEM {
        private int int_alerting_activeField;
        private bool int_alerting_activeFieldSpecified;
        private int int_n_of_user_sessionsField;
        private bool int_n_of_user_sessionsFieldSpecified;
        private L_CHANNEL_STATUS l_channel_statusField;
        private L_NUMBER_SERIES l_number_seriesField;
        private SET_LICENSE set_licenseField;
        private SET_LICENSE_PRO set_license_proField;
        private SET_NODE set_nodeField;
        private SET_SYS_RESOURCES set_sys_resourcesField;
        private System.DateTime time_serverField;
        private bool time_serverFieldSpecified;
        private string ts_program_versionField;
        private string ts_tc_msg_idField;
        public int int_alerting_active {
            get {
                return this.int_alerting_activeField;
            }
            set {
                this.int_alerting_activeField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_alerting_activeSpecified {
            get {
                return this.int_alerting_activeFieldSpecified;
            }
            set {
                this.int_alerting_activeFieldSpecified = value;
            }
        }
        public int int_n_of_user_sessions {
            get {
                return this.int_n_of_user_sessionsField;
            }
            set {
                this.int_n_of_user_sessionsField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_n_of_user_sessionsSpecified {
            get {
                return this.int_n_of_user_sessionsFieldSpecified;
            }
            set {
                this.int_n_of_user_sessionsFieldSpecified = value;
            }
        }
        public L_CHANNEL_STATUS l_channel_status {
            get {
                return this.l_channel_statusField;
            }
            set {
                this.l_channel_statusField = value;
            }
        }
        public L_NUMBER_SERIES l_number_series {
            get {
                return this.l_number_seriesField;
            }
            set {
                this.l_number_seriesField = value;
            }
        }
        public SET_LICENSE set_license {
            get {
                return this.set_licenseField;
            }
            set {
                this.set_licenseField = value;
            }
        }
        public SET_LICENSE_PRO set_license_pro {
            get {
                return this.set_license_proField;
            }
            set {
                this.set_license_proField = value;
            }
        }
        public SET_NODE set_node {
            get {
                return this.set_nodeField;
            }
            set {
                this.set_nodeField = value;
            }
        }
        public SET_SYS_RESOURCES set_sys_resources {
            get {
                return this.set_sys_resourcesField;
            }
            set {
                this.set_sys_resourcesField = value;
            }
        }
        public System.DateTime time_server {
            get {
                return this.time_serverField;
            }
            set {
                this.time_serverField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_serverSpecified {
            get {
                return this.time_serverFieldSpecified;
            }
            set {
                this.time_serverFieldSpecified = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_program_version {
            get {
                return this.ts_program_versionField;
            }
            set {
                this.ts_program_versionField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_tc_msg_id {
            get {
                return this.ts_tc_msg_idField;
            }
            set {
                this.ts_tc_msg_idField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class L_CHANNEL_STATUS {
        private SET_CHANNEL_STATUS[] itemsField;
        [System.Xml.Serialization.XmlElementAttribute("set_channel_status")]
        public SET_CHANNEL_STATUS[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_CHANNEL_STATUS {
        private int int_activityField;
        private bool int_activityFieldSpecified;
        private int int_errorField;
        private bool int_errorFieldSpecified;
        private int int_node_nrField;
        private bool int_node_nrFieldSpecified;
        private int int_optionsField;
        private bool int_optionsFieldSpecified;
        private int int_statusField;
        private bool int_statusFieldSpecified;
        private int int_status_inField;
        private bool int_status_inFieldSpecified;
        private int int_status_outField;
        private bool int_status_outFieldSpecified;
        private int int_typeField;
        private bool int_typeFieldSpecified;
        private string ts_answerbackField;
        private string ts_channelField;
        private string ts_nameField;
        private string ts_represents_1Field;
        private string ts_serviceField;
        public int int_activity {
            get {
                return this.int_activityField;
            }
            set {
                this.int_activityField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_activitySpecified {
            get {
                return this.int_activityFieldSpecified;
            }
            set {
                this.int_activityFieldSpecified = value;
            }
        }
        public int int_error {
            get {
                return this.int_errorField;
            }
            set {
                this.int_errorField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_errorSpecified {
            get {
                return this.int_errorFieldSpecified;
            }
            set {
                this.int_errorFieldSpecified = value;
            }
        }
        public int int_node_nr {
            get {
                return this.int_node_nrField;
            }
            set {
                this.int_node_nrField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_node_nrSpecified {
            get {
                return this.int_node_nrFieldSpecified;
            }
            set {
                this.int_node_nrFieldSpecified = value;
            }
        }
        public int int_options {
            get {
                return this.int_optionsField;
            }
            set {
                this.int_optionsField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_optionsSpecified {
            get {
                return this.int_optionsFieldSpecified;
            }
            set {
                this.int_optionsFieldSpecified = value;
            }
        }
        public int int_status {
            get {
                return this.int_statusField;
            }
            set {
                this.int_statusField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_statusSpecified {
            get {
                return this.int_statusFieldSpecified;
            }
            set {
                this.int_statusFieldSpecified = value;
            }
        }
        public int int_status_in {
            get {
                return this.int_status_inField;
            }
            set {
                this.int_status_inField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_status_inSpecified {
            get {
                return this.int_status_inFieldSpecified;
            }
            set {
                this.int_status_inFieldSpecified = value;
            }
        }
        public int int_status_out {
            get {
                return this.int_status_outField;
            }
            set {
                this.int_status_outField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_status_outSpecified {
            get {
                return this.int_status_outFieldSpecified;
            }
            set {
                this.int_status_outFieldSpecified = value;
            }
        }
        public int int_type {
            get {
                return this.int_typeField;
            }
            set {
                this.int_typeField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_typeSpecified {
            get {
                return this.int_typeFieldSpecified;
            }
            set {
                this.int_typeFieldSpecified = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_answerback {
            get {
                return this.ts_answerbackField;
            }
            set {
                this.ts_answerbackField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_channel {
            get {
                return this.ts_channelField;
            }
            set {
                this.ts_channelField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_name {
            get {
                return this.ts_nameField;
            }
            set {
                this.ts_nameField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_represents_1 {
            get {
                return this.ts_represents_1Field;
            }
            set {
                this.ts_represents_1Field = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_service {
            get {
                return this.ts_serviceField;
            }
            set {
                this.ts_serviceField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class L_NUMBER_SERIES {
        private SET_NUMBER_SERIE[] itemsField;
        [System.Xml.Serialization.XmlElementAttribute("set_number_serie")]
        public SET_NUMBER_SERIE[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_NUMBER_SERIE {
        private string ts_cycleField;
        private string ts_fromField;
        private string ts_nrs_idField;
        private string ts_orderField;
        private string ts_toField;
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_cycle {
            get {
                return this.ts_cycleField;
            }
            set {
                this.ts_cycleField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_from {
            get {
                return this.ts_fromField;
            }
            set {
                this.ts_fromField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_nrs_id {
            get {
                return this.ts_nrs_idField;
            }
            set {
                this.ts_nrs_idField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_order {
            get {
                return this.ts_orderField;
            }
            set {
                this.ts_orderField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_to {
            get {
                return this.ts_toField;
            }
            set {
                this.ts_toField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_NODE {
        private int int_activityField;
        private bool int_activityFieldSpecified;
        private int int_link_downField;
        private bool int_link_downFieldSpecified;
        private int int_link_upField;
        private bool int_link_upFieldSpecified;
        private int int_node_nrField;
        private bool int_node_nrFieldSpecified;
        private L_DISKS l_disksField;
        private SET_MEMORY set_memoryField;
        private string ts_typeField;
        private L_SUBNODES l_subnodesField;
        public int int_activity {
            get {
                return this.int_activityField;
            }
            set {
                this.int_activityField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_activitySpecified {
            get {
                return this.int_activityFieldSpecified;
            }
            set {
                this.int_activityFieldSpecified = value;
            }
        }
        public int int_link_down {
            get {
                return this.int_link_downField;
            }
            set {
                this.int_link_downField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_link_downSpecified {
            get {
                return this.int_link_downFieldSpecified;
            }
            set {
                this.int_link_downFieldSpecified = value;
            }
        }
        public int int_link_up {
            get {
                return this.int_link_upField;
            }
            set {
                this.int_link_upField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_link_upSpecified {
            get {
                return this.int_link_upFieldSpecified;
            }
            set {
                this.int_link_upFieldSpecified = value;
            }
        }
        public int int_node_nr {
            get {
                return this.int_node_nrField;
            }
            set {
                this.int_node_nrField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_node_nrSpecified {
            get {
                return this.int_node_nrFieldSpecified;
            }
            set {
                this.int_node_nrFieldSpecified = value;
            }
        }
        public L_DISKS l_disks {
            get {
                return this.l_disksField;
            }
            set {
                this.l_disksField = value;
            }
        }
        public SET_MEMORY set_memory {
            get {
                return this.set_memoryField;
            }
            set {
                this.set_memoryField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_type {
            get {
                return this.ts_typeField;
            }
            set {
                this.ts_typeField = value;
            }
        }
        public L_SUBNODES l_subnodes {
            get {
                return this.l_subnodesField;
            }
            set {
                this.l_subnodesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class L_DISKS {
        private SET_DISK_STATUS[] itemsField;
        [System.Xml.Serialization.XmlElementAttribute("set_disk_status")]
        public SET_DISK_STATUS[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_DISK_STATUS {
        private int int_blks_not_mirrorField;
        private bool int_blks_not_mirrorFieldSpecified;
        private int int_disk_nrField;
        private bool int_disk_nrFieldSpecified;
        private int int_disk_statusField;
        private bool int_disk_statusFieldSpecified;
        private int int_sectab_writesField;
        private bool int_sectab_writesFieldSpecified;
        private int int_sector_writesField;
        private bool int_sector_writesFieldSpecified;
        private System.DateTime time_last_mirrorField;
        private bool time_last_mirrorFieldSpecified;
        public int int_blks_not_mirror {
            get {
                return this.int_blks_not_mirrorField;
            }
            set {
                this.int_blks_not_mirrorField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_blks_not_mirrorSpecified {
            get {
                return this.int_blks_not_mirrorFieldSpecified;
            }
            set {
                this.int_blks_not_mirrorFieldSpecified = value;
            }
        }
        public int int_disk_nr {
            get {
                return this.int_disk_nrField;
            }
            set {
                this.int_disk_nrField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_disk_nrSpecified {
            get {
                return this.int_disk_nrFieldSpecified;
            }
            set {
                this.int_disk_nrFieldSpecified = value;
            }
        }
        public int int_disk_status {
            get {
                return this.int_disk_statusField;
            }
            set {
                this.int_disk_statusField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_disk_statusSpecified {
            get {
                return this.int_disk_statusFieldSpecified;
            }
            set {
                this.int_disk_statusFieldSpecified = value;
            }
        }
        public int int_sectab_writes {
            get {
                return this.int_sectab_writesField;
            }
            set {
                this.int_sectab_writesField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_sectab_writesSpecified {
            get {
                return this.int_sectab_writesFieldSpecified;
            }
            set {
                this.int_sectab_writesFieldSpecified = value;
            }
        }
        public int int_sector_writes {
            get {
                return this.int_sector_writesField;
            }
            set {
                this.int_sector_writesField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_sector_writesSpecified {
            get {
                return this.int_sector_writesFieldSpecified;
            }
            set {
                this.int_sector_writesFieldSpecified = value;
            }
        }
        public System.DateTime time_last_mirror {
            get {
                return this.time_last_mirrorField;
            }
            set {
                this.time_last_mirrorField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_last_mirrorSpecified {
            get {
                return this.time_last_mirrorFieldSpecified;
            }
            set {
                this.time_last_mirrorFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_MEMORY {
        private int int_largest_blockField;
        private bool int_largest_blockFieldSpecified;
        private int int_total_freeField;
        private bool int_total_freeFieldSpecified;
        public int int_largest_block {
            get {
                return this.int_largest_blockField;
            }
            set {
                this.int_largest_blockField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_largest_blockSpecified {
            get {
                return this.int_largest_blockFieldSpecified;
            }
            set {
                this.int_largest_blockFieldSpecified = value;
            }
        }
        public int int_total_free {
            get {
                return this.int_total_freeField;
            }
            set {
                this.int_total_freeField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_total_freeSpecified {
            get {
                return this.int_total_freeFieldSpecified;
            }
            set {
                this.int_total_freeFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class L_SUBNODES {
        private SET_NODE[] itemsField;
        [System.Xml.Serialization.XmlElementAttribute("set_node")]
        public SET_NODE[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_SYS_RESOURCES {
        private SET_AREA set_area_mailset_areaField;
        private SET_AREA set_area_techset_areaField;
        private SET_AREA set_area_totalset_areaField;
        private SET_AREA set_area_userset_areaField;
        private SET_STATE_ARCHIVE set_state_archiveField;
        private SET_STATE_N_MAX set_state_mailset_state_n_maxField;
        private SET_STATE_N_MAX set_state_rsset_state_n_maxField;
        [System.Xml.Serialization.XmlElementAttribute("set_area_mail.set_area")]
        public SET_AREA set_area_mailset_area {
            get {
                return this.set_area_mailset_areaField;
            }
            set {
                this.set_area_mailset_areaField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute("set_area_tech.set_area")]
        public SET_AREA set_area_techset_area {
            get {
                return this.set_area_techset_areaField;
            }
            set {
                this.set_area_techset_areaField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute("set_area_total.set_area")]
        public SET_AREA set_area_totalset_area {
            get {
                return this.set_area_totalset_areaField;
            }
            set {
                this.set_area_totalset_areaField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute("set_area_user.set_area")]
        public SET_AREA set_area_userset_area {
            get {
                return this.set_area_userset_areaField;
            }
            set {
                this.set_area_userset_areaField = value;
            }
        }
        public SET_STATE_ARCHIVE set_state_archive {
            get {
                return this.set_state_archiveField;
            }
            set {
                this.set_state_archiveField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute("set_state_mail.set_state_n_max")]
        public SET_STATE_N_MAX set_state_mailset_state_n_max {
            get {
                return this.set_state_mailset_state_n_maxField;
            }
            set {
                this.set_state_mailset_state_n_maxField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute("set_state_rs.set_state_n_max")]
        public SET_STATE_N_MAX set_state_rsset_state_n_max {
            get {
                return this.set_state_rsset_state_n_maxField;
            }
            set {
                this.set_state_rsset_state_n_maxField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_AREA {
        private int int_max_file_entriesField;
        private bool int_max_file_entriesFieldSpecified;
        private int int_max_size_filesField;
        private bool int_max_size_filesFieldSpecified;
        private int int_n_of_file_entriesField;
        private bool int_n_of_file_entriesFieldSpecified;
        private int int_size_of_filesField;
        private bool int_size_of_filesFieldSpecified;
        public int int_max_file_entries {
            get {
                return this.int_max_file_entriesField;
            }
            set {
                this.int_max_file_entriesField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_max_file_entriesSpecified {
            get {
                return this.int_max_file_entriesFieldSpecified;
            }
            set {
                this.int_max_file_entriesFieldSpecified = value;
            }
        }
        public int int_max_size_files {
            get {
                return this.int_max_size_filesField;
            }
            set {
                this.int_max_size_filesField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_max_size_filesSpecified {
            get {
                return this.int_max_size_filesFieldSpecified;
            }
            set {
                this.int_max_size_filesFieldSpecified = value;
            }
        }
        public int int_n_of_file_entries {
            get {
                return this.int_n_of_file_entriesField;
            }
            set {
                this.int_n_of_file_entriesField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_n_of_file_entriesSpecified {
            get {
                return this.int_n_of_file_entriesFieldSpecified;
            }
            set {
                this.int_n_of_file_entriesFieldSpecified = value;
            }
        }
        public int int_size_of_files {
            get {
                return this.int_size_of_filesField;
            }
            set {
                this.int_size_of_filesField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_size_of_filesSpecified {
            get {
                return this.int_size_of_filesFieldSpecified;
            }
            set {
                this.int_size_of_filesFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_STATE_ARCHIVE {
        private int int_activeField;
        private bool int_activeFieldSpecified;
        private int int_max_entriesField;
        private bool int_max_entriesFieldSpecified;
        private int int_max_file_entriesField;
        private bool int_max_file_entriesFieldSpecified;
        private int int_n_of_entriesField;
        private bool int_n_of_entriesFieldSpecified;
        private int int_n_of_file_entriesField;
        private bool int_n_of_file_entriesFieldSpecified;
        private int int_size_of_envsField;
        private bool int_size_of_envsFieldSpecified;
        private int int_volumeField;
        private bool int_volumeFieldSpecified;
        private System.DateTime time_actionField;
        private bool time_actionFieldSpecified;
        private System.DateTime time_createdField;
        private bool time_createdFieldSpecified;
        private System.DateTime time_oldest_entryField;
        private bool time_oldest_entryFieldSpecified;
        private System.DateTime time_oldest_envField;
        private bool time_oldest_envFieldSpecified;
        public int int_active {
            get {
                return this.int_activeField;
            }
            set {
                this.int_activeField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_activeSpecified {
            get {
                return this.int_activeFieldSpecified;
            }
            set {
                this.int_activeFieldSpecified = value;
            }
        }
        public int int_max_entries {
            get {
                return this.int_max_entriesField;
            }
            set {
                this.int_max_entriesField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_max_entriesSpecified {
            get {
                return this.int_max_entriesFieldSpecified;
            }
            set {
                this.int_max_entriesFieldSpecified = value;
            }
        }
        public int int_max_file_entries {
            get {
                return this.int_max_file_entriesField;
            }
            set {
                this.int_max_file_entriesField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_max_file_entriesSpecified {
            get {
                return this.int_max_file_entriesFieldSpecified;
            }
            set {
                this.int_max_file_entriesFieldSpecified = value;
            }
        }
        public int int_n_of_entries {
            get {
                return this.int_n_of_entriesField;
            }
            set {
                this.int_n_of_entriesField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_n_of_entriesSpecified {
            get {
                return this.int_n_of_entriesFieldSpecified;
            }
            set {
                this.int_n_of_entriesFieldSpecified = value;
            }
        }
        public int int_n_of_file_entries {
            get {
                return this.int_n_of_file_entriesField;
            }
            set {
                this.int_n_of_file_entriesField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_n_of_file_entriesSpecified {
            get {
                return this.int_n_of_file_entriesFieldSpecified;
            }
            set {
                this.int_n_of_file_entriesFieldSpecified = value;
            }
        }
        public int int_size_of_envs {
            get {
                return this.int_size_of_envsField;
            }
            set {
                this.int_size_of_envsField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_size_of_envsSpecified {
            get {
                return this.int_size_of_envsFieldSpecified;
            }
            set {
                this.int_size_of_envsFieldSpecified = value;
            }
        }
        public int int_volume {
            get {
                return this.int_volumeField;
            }
            set {
                this.int_volumeField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_volumeSpecified {
            get {
                return this.int_volumeFieldSpecified;
            }
            set {
                this.int_volumeFieldSpecified = value;
            }
        }
        public System.DateTime time_action {
            get {
                return this.time_actionField;
            }
            set {
                this.time_actionField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_actionSpecified {
            get {
                return this.time_actionFieldSpecified;
            }
            set {
                this.time_actionFieldSpecified = value;
            }
        }
        public System.DateTime time_created {
            get {
                return this.time_createdField;
            }
            set {
                this.time_createdField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_createdSpecified {
            get {
                return this.time_createdFieldSpecified;
            }
            set {
                this.time_createdFieldSpecified = value;
            }
        }
        public System.DateTime time_oldest_entry {
            get {
                return this.time_oldest_entryField;
            }
            set {
                this.time_oldest_entryField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_oldest_entrySpecified {
            get {
                return this.time_oldest_entryFieldSpecified;
            }
            set {
                this.time_oldest_entryFieldSpecified = value;
            }
        }
        public System.DateTime time_oldest_env {
            get {
                return this.time_oldest_envField;
            }
            set {
                this.time_oldest_envField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_oldest_envSpecified {
            get {
                return this.time_oldest_envFieldSpecified;
            }
            set {
                this.time_oldest_envFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_STATE_N_MAX {
        private int int_max_entriesField;
        private bool int_max_entriesFieldSpecified;
        private int int_n_of_entriesField;
        private bool int_n_of_entriesFieldSpecified;
        public int int_max_entries {
            get {
                return this.int_max_entriesField;
            }
            set {
                this.int_max_entriesField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_max_entriesSpecified {
            get {
                return this.int_max_entriesFieldSpecified;
            }
            set {
                this.int_max_entriesFieldSpecified = value;
            }
        }
        public int int_n_of_entries {
            get {
                return this.int_n_of_entriesField;
            }
            set {
                this.int_n_of_entriesField = value;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_n_of_entriesSpecified {
            get {
                return this.int_n_of_entriesFieldSpecified;
            }
            set {
                this.int_n_of_entriesFieldSpecified = value;
            }
        }
    }
}

#pragma warning restore 1591
