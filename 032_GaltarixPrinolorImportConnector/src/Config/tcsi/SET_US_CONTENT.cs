using System;
using System.Xml.Serialization;

namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public class SET_US_CONTENT {
        
        private L_ACTIONS l_actions_alertl_actionsField;
        
        private L_ACTIONS l_actions_backrl_actionsField;
        
        private L_ACTIONS l_actions_del_notifl_actionsField;
        
        private L_ACTIONS l_actions_in_maill_actionsField;
        
        private L_ACTIONS l_actions_in_releasel_actionsField;
        
        private L_ACTIONS l_actions_job_endl_actionsField;
        
        private L_ACTIONS l_actions_job_startl_actionsField;
        
        private L_ACTIONS l_actions_non_del_notifl_actionsField;
        
        private L_ACTIONS l_actions_out_releasel_actionsField;
        
        private SET_CLIENT_SETUP set_client_setupField;
        
        private SET_ENTRY_RS set_entry_rs_mwoffset_entry_rsField;
        
        private SET_ENTRY_RS set_entry_rs_mwonset_entry_rsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("l_actions_alert.l_actions")]
        public L_ACTIONS l_actions_alertl_actions {
            get {
                return this.l_actions_alertl_actionsField;
            }
            set {
                this.l_actions_alertl_actionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("l_actions_backr.l_actions")]
        public L_ACTIONS l_actions_backrl_actions {
            get {
                return this.l_actions_backrl_actionsField;
            }
            set {
                this.l_actions_backrl_actionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("l_actions_del_notif.l_actions")]
        public L_ACTIONS l_actions_del_notifl_actions {
            get {
                return this.l_actions_del_notifl_actionsField;
            }
            set {
                this.l_actions_del_notifl_actionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("l_actions_in_mail.l_actions")]
        public L_ACTIONS l_actions_in_maill_actions {
            get {
                return this.l_actions_in_maill_actionsField;
            }
            set {
                this.l_actions_in_maill_actionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("l_actions_in_release.l_actions")]
        public L_ACTIONS l_actions_in_releasel_actions {
            get {
                return this.l_actions_in_releasel_actionsField;
            }
            set {
                this.l_actions_in_releasel_actionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("l_actions_job_end.l_actions")]
        public L_ACTIONS l_actions_job_endl_actions {
            get {
                return this.l_actions_job_endl_actionsField;
            }
            set {
                this.l_actions_job_endl_actionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("l_actions_job_start.l_actions")]
        public L_ACTIONS l_actions_job_startl_actions {
            get {
                return this.l_actions_job_startl_actionsField;
            }
            set {
                this.l_actions_job_startl_actionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("l_actions_non_del_notif.l_actions")]
        public L_ACTIONS l_actions_non_del_notifl_actions {
            get {
                return this.l_actions_non_del_notifl_actionsField;
            }
            set {
                this.l_actions_non_del_notifl_actionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("l_actions_out_release.l_actions")]
        public L_ACTIONS l_actions_out_releasel_actions {
            get {
                return this.l_actions_out_releasel_actionsField;
            }
            set {
                this.l_actions_out_releasel_actionsField = value;
            }
        }
        
        /// <remarks/>
        public SET_CLIENT_SETUP set_client_setup {
            get {
                return this.set_client_setupField;
            }
            set {
                this.set_client_setupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("set_entry_rs_mwoff.set_entry_rs")]
        public SET_ENTRY_RS set_entry_rs_mwoffset_entry_rs {
            get {
                return this.set_entry_rs_mwoffset_entry_rsField;
            }
            set {
                this.set_entry_rs_mwoffset_entry_rsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("set_entry_rs_mwon.set_entry_rs")]
        public SET_ENTRY_RS set_entry_rs_mwonset_entry_rs {
            get {
                return this.set_entry_rs_mwonset_entry_rsField;
            }
            set {
                this.set_entry_rs_mwonset_entry_rsField = value;
            }
        }
    }
}
