using System;
using System.Xml.Serialization;

namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.commserver.example/XMLSchema/2004/tcsi")]
    public class SET_ENTRY_SS
    {
        private int int_address_typeField;
        private bool int_address_typeFieldSpecified;
        private int int_doc_classField;
        private bool int_doc_classFieldSpecified;
        private int int_file_idField;
        private bool int_file_idFieldSpecified;
        private int int_file_sizeField;
        private bool int_file_sizeFieldSpecified;
        private L_CONT_TYPES l_cont_typesField;
        private System.DateTime time_createdField;
        private bool time_createdFieldSpecified;
        private string ts_descriptionField;
        private string ts_nameField;
        private string ts_prefixField;

        public int int_address_type
        {
            get
            {
                return int_address_typeField;
            }
            set
            {
                int_address_typeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_address_typeSpecified
        {
            get
            {
                return int_address_typeFieldSpecified;
            }
            set
            {
                int_address_typeFieldSpecified = value;
            }
        }

        public int int_doc_class
        {
            get
            {
                return int_doc_classField;
            }
            set
            {
                int_doc_classField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_doc_classSpecified
        {
            get
            {
                return int_doc_classFieldSpecified;
            }
            set
            {
                int_doc_classFieldSpecified = value;
            }
        }

        public int int_file_id
        {
            get
            {
                return int_file_idField;
            }
            set
            {
                int_file_idField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_file_idSpecified
        {
            get
            {
                return int_file_idFieldSpecified;
            }
            set
            {
                int_file_idFieldSpecified = value;
            }
        }

        public int int_file_size
        {
            get
            {
                return int_file_sizeField;
            }
            set
            {
                int_file_sizeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_file_sizeSpecified
        {
            get
            {
                return int_file_sizeFieldSpecified;
            }
            set
            {
                int_file_sizeFieldSpecified = value;
            }
        }

        public L_CONT_TYPES l_cont_types
        {
            get
            {
                return l_cont_typesField;
            }
            set
            {
                l_cont_typesField = value;
            }
        }

        public System.DateTime time_created
        {
            get
            {
                return time_createdField;
            }
            set
            {
                time_createdField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_createdSpecified
        {
            get
            {
                return time_createdFieldSpecified;
            }
            set
            {
                time_createdFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_description
        {
            get
            {
                return ts_descriptionField;
            }
            set
            {
                ts_descriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_name
        {
            get
            {
                return ts_nameField;
            }
            set
            {
                ts_nameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_prefix
        {
            get
            {
                return ts_prefixField;
            }
            set
            {
                ts_prefixField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.commserver.example/XMLSchema/2004/tcsi")]
    public class L_CONT_TYPES
    {
        private SET_CONT_TYPE[] itemsField;

        [System.Xml.Serialization.XmlElementAttribute("set_cont_type")]
        public SET_CONT_TYPE[] Items
        {
            get
            {
                return itemsField;
            }
            set
            {
                itemsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.commserver.example/XMLSchema/2004/tcsi")]
    public class SET_CONT_TYPE
    {
        private string ts_content_typeField;
        private L_CONT_TYPES l_cont_typesField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_content_type
        {
            get
            {
                return ts_content_typeField;
            }
            set
            {
                ts_content_typeField = value;
            }
        }

        public L_CONT_TYPES l_cont_types
        {
            get
            {
                return l_cont_typesField;
            }
            set
            {
                l_cont_typesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.commserver.example/XMLSchema/2004/tcsi")]
    public class SET_VOLUME
    {
        private int int_actionsField;
        private bool int_actionsFieldSpecified;
        private int int_errorField;
        private bool int_errorFieldSpecified;
        private int int_last_user_actionField;
        private bool int_last_user_actionFieldSpecified;
        private int int_n_of_cdsField;
        private bool int_n_of_cdsFieldSpecified;
        private int int_n_of_cds_oldField;
        private bool int_n_of_cds_oldFieldSpecified;
        private int int_n_of_entriesField;
        private bool int_n_of_entriesFieldSpecified;
        private int int_n_of_file_entriesField;
        private bool int_n_of_file_entriesFieldSpecified;
        private int int_org_idxField;
        private bool int_org_idxFieldSpecified;
        private int int_state_archiveField;
        private bool int_state_archiveFieldSpecified;
        private int int_state_archive_uField;
        private bool int_state_archive_uFieldSpecified;
        private int int_valid_pgcntField;
        private bool int_valid_pgcntFieldSpecified;
        private int int_valid_pgnoField;
        private bool int_valid_pgnoFieldSpecified;
        private int int_volumeField;
        private bool int_volumeFieldSpecified;
        private System.DateTime time_actionField;
        private bool time_actionFieldSpecified;
        private System.DateTime time_createdField;
        private bool time_createdFieldSpecified;
        private string ts_pathField;
        private string ts_sectionField;

        public int int_actions
        {
            get
            {
                return int_actionsField;
            }
            set
            {
                int_actionsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_actionsSpecified
        {
            get
            {
                return int_actionsFieldSpecified;
            }
            set
            {
                int_actionsFieldSpecified = value;
            }
        }

        public int int_error
        {
            get
            {
                return int_errorField;
            }
            set
            {
                int_errorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_errorSpecified
        {
            get
            {
                return int_errorFieldSpecified;
            }
            set
            {
                int_errorFieldSpecified = value;
            }
        }

        public int int_last_user_action
        {
            get
            {
                return int_last_user_actionField;
            }
            set
            {
                int_last_user_actionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_last_user_actionSpecified
        {
            get
            {
                return int_last_user_actionFieldSpecified;
            }
            set
            {
                int_last_user_actionFieldSpecified = value;
            }
        }

        public int int_n_of_cds
        {
            get
            {
                return int_n_of_cdsField;
            }
            set
            {
                int_n_of_cdsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_n_of_cdsSpecified
        {
            get
            {
                return int_n_of_cdsFieldSpecified;
            }
            set
            {
                int_n_of_cdsFieldSpecified = value;
            }
        }

        public int int_n_of_cds_old
        {
            get
            {
                return int_n_of_cds_oldField;
            }
            set
            {
                int_n_of_cds_oldField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_n_of_cds_oldSpecified
        {
            get
            {
                return int_n_of_cds_oldFieldSpecified;
            }
            set
            {
                int_n_of_cds_oldFieldSpecified = value;
            }
        }

        public int int_n_of_entries
        {
            get
            {
                return int_n_of_entriesField;
            }
            set
            {
                int_n_of_entriesField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_n_of_entriesSpecified
        {
            get
            {
                return int_n_of_entriesFieldSpecified;
            }
            set
            {
                int_n_of_entriesFieldSpecified = value;
            }
        }

        public int int_n_of_file_entries
        {
            get
            {
                return int_n_of_file_entriesField;
            }
            set
            {
                int_n_of_file_entriesField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_n_of_file_entriesSpecified
        {
            get
            {
                return int_n_of_file_entriesFieldSpecified;
            }
            set
            {
                int_n_of_file_entriesFieldSpecified = value;
            }
        }

        public int int_org_idx
        {
            get
            {
                return int_org_idxField;
            }
            set
            {
                int_org_idxField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_org_idxSpecified
        {
            get
            {
                return int_org_idxFieldSpecified;
            }
            set
            {
                int_org_idxFieldSpecified = value;
            }
        }

        public int int_state_archive
        {
            get
            {
                return int_state_archiveField;
            }
            set
            {
                int_state_archiveField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_state_archiveSpecified
        {
            get
            {
                return int_state_archiveFieldSpecified;
            }
            set
            {
                int_state_archiveFieldSpecified = value;
            }
        }

        public int int_state_archive_u
        {
            get
            {
                return int_state_archive_uField;
            }
            set
            {
                int_state_archive_uField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_state_archive_uSpecified
        {
            get
            {
                return int_state_archive_uFieldSpecified;
            }
            set
            {
                int_state_archive_uFieldSpecified = value;
            }
        }

        public int int_valid_pgcnt
        {
            get
            {
                return int_valid_pgcntField;
            }
            set
            {
                int_valid_pgcntField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_valid_pgcntSpecified
        {
            get
            {
                return int_valid_pgcntFieldSpecified;
            }
            set
            {
                int_valid_pgcntFieldSpecified = value;
            }
        }

        public int int_valid_pgno
        {
            get
            {
                return int_valid_pgnoField;
            }
            set
            {
                int_valid_pgnoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_valid_pgnoSpecified
        {
            get
            {
                return int_valid_pgnoFieldSpecified;
            }
            set
            {
                int_valid_pgnoFieldSpecified = value;
            }
        }

        public int int_volume
        {
            get
            {
                return int_volumeField;
            }
            set
            {
                int_volumeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_volumeSpecified
        {
            get
            {
                return int_volumeFieldSpecified;
            }
            set
            {
                int_volumeFieldSpecified = value;
            }
        }

        public System.DateTime time_action
        {
            get
            {
                return time_actionField;
            }
            set
            {
                time_actionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_actionSpecified
        {
            get
            {
                return time_actionFieldSpecified;
            }
            set
            {
                time_actionFieldSpecified = value;
            }
        }

        public System.DateTime time_created
        {
            get
            {
                return time_createdField;
            }
            set
            {
                time_createdField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_createdSpecified
        {
            get
            {
                return time_createdFieldSpecified;
            }
            set
            {
                time_createdFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_path
        {
            get
            {
                return ts_pathField;
            }
            set
            {
                ts_pathField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_section
        {
            get
            {
                return ts_sectionField;
            }
            set
            {
                ts_sectionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.commserver.example/XMLSchema/2004/tcsi")]
    public class SET_FOLDER_ARCVOL
    {
        private int int_folder_typeField;
        private bool int_folder_typeFieldSpecified;
        private int int_ind_x_posField;
        private bool int_ind_x_posFieldSpecified;
        private int int_maxdisp_dirField;
        private bool int_maxdisp_dirFieldSpecified;
        private int int_sort_byField;
        private bool int_sort_byFieldSpecified;
        private SET_VOLUME set_disp_filterset_volumeField;
        private SET_FOLDER_DISPLAY set_folder_displayField;
        private SET_VOLUME set_start_entryset_volumeField;

        public int int_folder_type
        {
            get
            {
                return int_folder_typeField;
            }
            set
            {
                int_folder_typeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_folder_typeSpecified
        {
            get
            {
                return int_folder_typeFieldSpecified;
            }
            set
            {
                int_folder_typeFieldSpecified = value;
            }
        }

        public int int_ind_x_pos
        {
            get
            {
                return int_ind_x_posField;
            }
            set
            {
                int_ind_x_posField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_ind_x_posSpecified
        {
            get
            {
                return int_ind_x_posFieldSpecified;
            }
            set
            {
                int_ind_x_posFieldSpecified = value;
            }
        }

        public int int_maxdisp_dir
        {
            get
            {
                return int_maxdisp_dirField;
            }
            set
            {
                int_maxdisp_dirField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_maxdisp_dirSpecified
        {
            get
            {
                return int_maxdisp_dirFieldSpecified;
            }
            set
            {
                int_maxdisp_dirFieldSpecified = value;
            }
        }

        public int int_sort_by
        {
            get
            {
                return int_sort_byField;
            }
            set
            {
                int_sort_byField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_sort_bySpecified
        {
            get
            {
                return int_sort_byFieldSpecified;
            }
            set
            {
                int_sort_byFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_volume")]
        public SET_VOLUME set_disp_filterset_volume
        {
            get
            {
                return set_disp_filterset_volumeField;
            }
            set
            {
                set_disp_filterset_volumeField = value;
            }
        }

        public SET_FOLDER_DISPLAY set_folder_display
        {
            get
            {
                return set_folder_displayField;
            }
            set
            {
                set_folder_displayField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("set_start_entry.set_volume")]
        public SET_VOLUME set_start_entryset_volume
        {
            get
            {
                return set_start_entryset_volumeField;
            }
            set
            {
                set_start_entryset_volumeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.commserver.example/XMLSchema/2004/tcsi")]
    public class SET_PS_CONT_ARCHIVE
    {
        private SET_ENTRY_ARCHIVE set_entry_archiveField;

        public SET_ENTRY_ARCHIVE set_entry_archive
        {
            get
            {
                return set_entry_archiveField;
            }
            set
            {
                set_entry_archiveField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.commserver.example/XMLSchema/2004/tcsi")]
    public class SET_PS_LICENSE_STORE
    {
        private SET_FOLDER_LICENSE set_folderset_folder_licenseField;
        private SET_PS_CONT_LICENSE set_ps_contset_ps_cont_licenseField;
        private SET_STATE_LICENSE_STORE set_state_license_storeField;

        [System.Xml.Serialization.XmlElementAttribute("set_folder.set_folder_license")]
        public SET_FOLDER_LICENSE set_folderset_folder_license
        {
            get
            {
                return set_folderset_folder_licenseField;
            }
            set
            {
                set_folderset_folder_licenseField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("set_ps_cont.set_ps_cont_license")]
        public SET_PS_CONT_LICENSE set_ps_contset_ps_cont_license
        {
            get
            {
                return set_ps_contset_ps_cont_licenseField;
            }
            set
            {
                set_ps_contset_ps_cont_licenseField = value;
            }
        }

        public SET_STATE_LICENSE_STORE set_state_license_store
        {
            get
            {
                return set_state_license_storeField;
            }
            set
            {
                set_state_license_storeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.commserver.example/XMLSchema/2004/tcsi")]
    public class SET_FOLDER_LICENSE
    {
        private int int_folder_typeField;
        private bool int_folder_typeFieldSpecified;
        private int int_ind_x_posField;
        private bool int_ind_x_posFieldSpecified;
        private int int_maxdisp_dirField;
        private bool int_maxdisp_dirFieldSpecified;
        private int int_sort_byField;
        private bool int_sort_byFieldSpecified;
        private SET_FILTER_LICENSE set_disp_filterset_filter_licenseField;
        private SET_FOLDER_DISPLAY set_folder_displayField;
        private SET_ENTRY_LICENSE set_start_entryset_entry_licenseField;

        public int int_folder_type
        {
            get
            {
                return int_folder_typeField;
            }
            set
            {
                int_folder_typeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_folder_typeSpecified
        {
            get
            {
                return int_folder_typeFieldSpecified;
            }
            set
            {
                int_folder_typeFieldSpecified = value;
            }
        }

        public int int_ind_x_pos
        {
            get
            {
                return int_ind_x_posField;
            }
            set
            {
                int_ind_x_posField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_ind_x_posSpecified
        {
            get
            {
                return int_ind_x_posFieldSpecified;
            }
            set
            {
                int_ind_x_posFieldSpecified = value;
            }
        }

        public int int_maxdisp_dir
        {
            get
            {
                return int_maxdisp_dirField;
            }
            set
            {
                int_maxdisp_dirField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_maxdisp_dirSpecified
        {
            get
            {
                return int_maxdisp_dirFieldSpecified;
            }
            set
            {
                int_maxdisp_dirFieldSpecified = value;
            }
        }

        public int int_sort_by
        {
            get
            {
                return int_sort_byField;
            }
            set
            {
                int_sort_byField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_sort_bySpecified
        {
            get
            {
                return int_sort_byFieldSpecified;
            }
            set
            {
                int_sort_byFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_filter_license")]
        public SET_FILTER_LICENSE set_disp_filterset_filter_license
        {
            get
            {
                return set_disp_filterset_filter_licenseField;
            }
            set
            {
                set_disp_filterset_filter_licenseField = value;
            }
        }

        public SET_FOLDER_DISPLAY set_folder_display
        {
            get
            {
                return set_folder_displayField;
            }
            set
            {
                set_folder_displayField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("set_start_entry.set_entry_license")]
        public SET_ENTRY_LICENSE set_start_entryset_entry_license
        {
            get
            {
                return set_start_entryset_entry_licenseField;
            }
            set
            {
                set_start_entryset_entry_licenseField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.commserver.example/XMLSchema/2004/tcsi")]
    public class SET_PS_CONT_LICENSE
    {
        private SET_ENTRY_LICENSE set_entry_licenseField;

        public SET_ENTRY_LICENSE set_entry_license
        {
            get
            {
                return set_entry_licenseField;
            }
            set
            {
                set_entry_licenseField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.commserver.example/XMLSchema/2004/tcsi")]
    public class SET_STATE_LICENSE_STORE
    {
        private int int_max_entriesField;
        private bool int_max_entriesFieldSpecified;
        private int int_n_of_entriesField;
        private bool int_n_of_entriesFieldSpecified;
        private int int_statusField;
        private bool int_statusFieldSpecified;
        private System.DateTime time_end_of_testField;
        private bool time_end_of_testFieldSpecified;

        public int int_max_entries
        {
            get
            {
                return int_max_entriesField;
            }
            set
            {
                int_max_entriesField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_max_entriesSpecified
        {
            get
            {
                return int_max_entriesFieldSpecified;
            }
            set
            {
                int_max_entriesFieldSpecified = value;
            }
        }

        public int int_n_of_entries
        {
            get
            {
                return int_n_of_entriesField;
            }
            set
            {
                int_n_of_entriesField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_n_of_entriesSpecified
        {
            get
            {
                return int_n_of_entriesFieldSpecified;
            }
            set
            {
                int_n_of_entriesFieldSpecified = value;
            }
        }

        public int int_status
        {
            get
            {
                return int_statusField;
            }
            set
            {
                int_statusField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_statusSpecified
        {
            get
            {
                return int_statusFieldSpecified;
            }
            set
            {
                int_statusFieldSpecified = value;
            }
        }

        public System.DateTime time_end_of_test
        {
            get
            {
                return time_end_of_testField;
            }
            set
            {
                time_end_of_testField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_end_of_testSpecified
        {
            get
            {
                return time_end_of_testFieldSpecified;
            }
            set
            {
                time_end_of_testFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.commserver.example/XMLSchema/2004/tcsi")]
    public class SET_PS_MAIL_ARCHIVE
    {
        private SET_FOLDER_MAIL_ARC set_folderset_folder_mail_arcField;
        private SET_PS_CONT_MAIL_ARC set_ps_contset_ps_cont_mail_arcField;

        [System.Xml.Serialization.XmlElementAttribute("set_folder.set_folder_mail_arc")]
        public SET_FOLDER_MAIL_ARC set_folderset_folder_mail_arc
        {
            get
            {
                return set_folderset_folder_mail_arcField;
            }
            set
            {
                set_folderset_folder_mail_arcField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("set_ps_cont.set_ps_cont_mail_arc")]
        public SET_PS_CONT_MAIL_ARC set_ps_contset_ps_cont_mail_arc
        {
            get
            {
                return set_ps_contset_ps_cont_mail_arcField;
            }
            set
            {
                set_ps_contset_ps_cont_mail_arcField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.commserver.example/XMLSchema/2004/tcsi")]
    public class SET_FOLDER_MAIL_ARC
    {
        private int int_folder_typeField;
        private bool int_folder_typeFieldSpecified;
        private int int_ind_x_posField;
        private bool int_ind_x_posFieldSpecified;
        private int int_maxdisp_dirField;
        private bool int_maxdisp_dirFieldSpecified;
        private int int_sort_byField;
        private bool int_sort_byFieldSpecified;
        private SET_FILTER_MS_MAIL_ARC set_disp_filterset_filter_ms_mail_arcField;
        private SET_FILTER_MS_MAIL set_disp_filterset_filter_ms_mailField;
        private SET_FOLDER_DISPLAY set_folder_displayField;
        private SET_ENTRY_MS_MAIL_ARC set_start_entryset_entry_ms_mail_arcField;
        private SET_ENTRY_MS_MAIL set_start_entryset_entry_ms_mailField;

        public int int_folder_type
        {
            get
            {
                return int_folder_typeField;
            }
            set
            {
                int_folder_typeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_folder_typeSpecified
        {
            get
            {
                return int_folder_typeFieldSpecified;
            }
            set
            {
                int_folder_typeFieldSpecified = value;
            }
        }

        public int int_ind_x_pos
        {
            get
            {
                return int_ind_x_posField;
            }
            set
            {
                int_ind_x_posField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_ind_x_posSpecified
        {
            get
            {
                return int_ind_x_posFieldSpecified;
            }
            set
            {
                int_ind_x_posFieldSpecified = value;
            }
        }

        public int int_maxdisp_dir
        {
            get
            {
                return int_maxdisp_dirField;
            }
            set
            {
                int_maxdisp_dirField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_maxdisp_dirSpecified
        {
            get
            {
                return int_maxdisp_dirFieldSpecified;
            }
            set
            {
                int_maxdisp_dirFieldSpecified = value;
            }
        }

        public int int_sort_by
        {
            get
            {
                return int_sort_byField;
            }
            set
            {
                int_sort_byField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_sort_bySpecified
        {
            get
            {
                return int_sort_byFieldSpecified;
            }
            set
            {
                int_sort_byFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_filter_ms_mail_arc")]
        public SET_FILTER_MS_MAIL_ARC set_disp_filterset_filter_ms_mail_arc
        {
            get
            {
                return set_disp_filterset_filter_ms_mail_arcField;
            }
            set
            {
                set_disp_filterset_filter_ms_mail_arcField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_filter_ms_mail")]
        public SET_FILTER_MS_MAIL set_disp_filterset_filter_ms_mail
        {
            get
            {
                return set_disp_filterset_filter_ms_mailField;
            }
            set
            {
                set_disp_filterset_filter_ms_mailField = value;
            }
        }

        public SET_FOLDER_DISPLAY set_folder_display
        {
            get
            {
                return set_folder_displayField;
            }
            set
            {
                set_folder_displayField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("set_start_entry.set_entry_ms_mail_arc")]
        public SET_ENTRY_MS_MAIL_ARC set_start_entryset_entry_ms_mail_arc
        {
            get
            {
                return set_start_entryset_entry_ms_mail_arcField;
            }
            set
            {
                set_start_entryset_entry_ms_mail_arcField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("set_start_entry.set_entry_ms_mail")]
        public SET_ENTRY_MS_MAIL set_start_entryset_entry_ms_mail
        {
            get
            {
                return set_start_entryset_entry_ms_mailField;
            }
            set
            {
                set_start_entryset_entry_ms_mailField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.commserver.example/XMLSchema/2004/tcsi")]
    public class SET_PS_CONT_MAIL_ARC
    {
        private SET_ENTRY_MS set_entry_msField;
        private SET_ENTRY_MS_MAIL set_entry_ms_mailField;
        private SET_ENTRY_MS_MAIL_ARC set_entry_ms_mail_arcField;

        public SET_ENTRY_MS set_entry_ms
        {
            get
            {
                return set_entry_msField;
            }
            set
            {
                set_entry_msField = value;
            }
        }

        public SET_ENTRY_MS_MAIL set_entry_ms_mail
        {
            get
            {
                return set_entry_ms_mailField;
            }
            set
            {
                set_entry_ms_mailField = value;
            }
        }

        public SET_ENTRY_MS_MAIL_ARC set_entry_ms_mail_arc
        {
            get
            {
                return set_entry_ms_mail_arcField;
            }
            set
            {
                set_entry_ms_mail_arcField = value;
            }
        }
    }
}
