namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public class SET_BLK_TXT {

        private int int_based_onField;

        private bool int_based_onFieldSpecified;

        private int int_bs_lf_offsField;

        private bool int_bs_lf_offsFieldSpecified;

        private int int_c_pitchField;

        private bool int_c_pitchFieldSpecified;

        private int int_codepageField;

        private bool int_codepageFieldSpecified;

        private int int_font_idField;

        private bool int_font_idFieldSpecified;

        private int int_l_pitchField;

        private bool int_l_pitchFieldSpecified;

        private int int_left_margField;

        private bool int_left_margFieldSpecified;

        private int int_linelenField;

        private bool int_linelenFieldSpecified;

        private int int_typeField;

        private bool int_typeFieldSpecified;

        private object itemField;

        public int int_based_on {
            get {
                return this.int_based_onField;
            }
            set {
                this.int_based_onField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_based_onSpecified {
            get {
                return this.int_based_onFieldSpecified;
            }
            set {
                this.int_based_onFieldSpecified = value;
            }
        }

        public int int_bs_lf_offs {
            get {
                return this.int_bs_lf_offsField;
            }
            set {
                this.int_bs_lf_offsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_bs_lf_offsSpecified {
            get {
                return this.int_bs_lf_offsFieldSpecified;
            }
            set {
                this.int_bs_lf_offsFieldSpecified = value;
            }
        }

        public int int_c_pitch {
            get {
                return this.int_c_pitchField;
            }
            set {
                this.int_c_pitchField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_c_pitchSpecified {
            get {
                return this.int_c_pitchFieldSpecified;
            }
            set {
                this.int_c_pitchFieldSpecified = value;
            }
        }

        public int int_codepage {
            get {
                return this.int_codepageField;
            }
            set {
                this.int_codepageField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_codepageSpecified {
            get {
                return this.int_codepageFieldSpecified;
            }
            set {
                this.int_codepageFieldSpecified = value;
            }
        }

        public int int_font_id {
            get {
                return this.int_font_idField;
            }
            set {
                this.int_font_idField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_font_idSpecified {
            get {
                return this.int_font_idFieldSpecified;
            }
            set {
                this.int_font_idFieldSpecified = value;
            }
        }

        public int int_l_pitch {
            get {
                return this.int_l_pitchField;
            }
            set {
                this.int_l_pitchField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_l_pitchSpecified {
            get {
                return this.int_l_pitchFieldSpecified;
            }
            set {
                this.int_l_pitchFieldSpecified = value;
            }
        }

        public int int_left_marg {
            get {
                return this.int_left_margField;
            }
            set {
                this.int_left_margField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_left_margSpecified {
            get {
                return this.int_left_margFieldSpecified;
            }
            set {
                this.int_left_margFieldSpecified = value;
            }
        }

        public int int_linelen {
            get {
                return this.int_linelenField;
            }
            set {
                this.int_linelenField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_linelenSpecified {
            get {
                return this.int_linelenFieldSpecified;
            }
            set {
                this.int_linelenFieldSpecified = value;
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

        [System.Xml.Serialization.XmlElementAttribute("un_content.blk_txt", typeof(BLK_TXT))]
        [System.Xml.Serialization.XmlElementAttribute("un_content.blk_txt_seq", typeof(BLK_TXT_SEQ))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
}
