/*
 * Plain data classes that System.Xml.Serialization.XmlSerializer maps to and from XML elements of
 * one schema namespace, with no logic beyond field-backed properties. Four folder shapes (RS,
 * REGS, SS, US) share the same four optional integers and a SET_FOLDER_DISPLAY, and differ in the
 * filter and start-entry types they carry. The three store classes each group a folder and a
 * container, and the registry store adds a counters record. Optional integers follow the
 * serializer's XSpecified convention, so a value reaches the XML only when its paired flag is
 * true. set_open_read and set_write_obj each carry one object Item: its runtime type picks the
 * element name on write, and the element name picks the type created on read.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    /// <summary>
    /// Folder settings for the RS variant: four optional integers, a display filter, the shared
    /// SET_FOLDER_DISPLAY, and a start entry that may be a SET_ENTRY_RS or a SET_DL.
    /// DebuggerStepThrough makes the debugger step over these accessors. Serializable lets runtime
    /// serializers copy the private fields, including the Specified flags.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.tcsi.example/XMLSchema/2004/tcsi")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    public class SET_FOLDER_RS {

        /// <summary>
        /// Backing store for int_folder_type, defaulting to 0. A read that finds no such element
        /// leaves 0 here and the paired flag false, so callers tell that apart from an explicit 0
        /// only by checking int_folder_typeSpecified.
        /// </summary>
        private int int_folder_typeField;

        /// <summary>
        /// XmlSerializer sets this to true when the int_folder_type element is present on read; on
        /// write, the element is emitted only while this is true.
        /// </summary>
        private bool int_folder_typeFieldSpecified;

        private int int_ind_x_posField;

        private bool int_ind_x_posFieldSpecified;

        private int int_maxdisp_dirField;

        private bool int_maxdisp_dirFieldSpecified;

        private int int_sort_byField;

        private bool int_sort_byFieldSpecified;

        private SET_FILTER_RS set_disp_filterset_filter_rsField;

        private SET_FOLDER_DISPLAY set_folder_displayField;

        private SET_ENTRY_RS set_start_entryset_entry_rsField;

        private SET_DL set_start_entryset_dlField;

        /// <summary>
        /// There is no XmlElement attribute, so the element name is the property name itself;
        /// renaming this property changes the XML it reads and writes.
        /// </summary>
        public int int_folder_type {
            get {
                return this.int_folder_typeField;
            }
            set {
                this.int_folder_typeField = value;
            }
        }
        
        /// <summary>
        /// XmlSerializer finds this flag by the name pattern &lt;member&gt;Specified, and XmlIgnore
        /// keeps the flag itself out of the XML. Example: setting int_folder_type = 5 while leaving
        /// this false writes no int_folder_type element, so setters must raise both.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_folder_typeSpecified {
            get {
                return this.int_folder_typeFieldSpecified;
            }
            set {
                this.int_folder_typeFieldSpecified = value;
            }
        }

        /// <summary>
        /// Same optional-integer pattern as int_folder_type, paired with int_ind_x_posSpecified.
        /// </summary>
        public int int_ind_x_pos {
            get {
                return this.int_ind_x_posField;
            }
            set {
                this.int_ind_x_posField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_ind_x_posSpecified {
            get {
                return this.int_ind_x_posFieldSpecified;
            }
            set {
                this.int_ind_x_posFieldSpecified = value;
            }
        }

        /// <summary>
        /// Paired with int_maxdisp_dirSpecified. The class puts no bounds on the value, so negative
        /// or zero values are stored and written as given.
        /// </summary>
        public int int_maxdisp_dir {
            get {
                return this.int_maxdisp_dirField;
            }
            set {
                this.int_maxdisp_dirField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_maxdisp_dirSpecified {
            get {
                return this.int_maxdisp_dirFieldSpecified;
            }
            set {
                this.int_maxdisp_dirFieldSpecified = value;
            }
        }

        /// <summary>
        /// Paired with int_sort_bySpecified. Only the flag decides presence, so an int_sort_by of 0
        /// with the flag true is written as an element holding 0.
        /// </summary>
        public int int_sort_by {
            get {
                return this.int_sort_byField;
            }
            set {
                this.int_sort_byField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_sort_bySpecified {
            get {
                return this.int_sort_byFieldSpecified;
            }
            set {
                this.int_sort_byFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// The XML element name contains a dot, which a C# identifier cannot, so the property name
        /// drops it and this attribute restores the real name. A null value writes no element, and
        /// an absent element leaves null on read.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_filter_rs")]
        public SET_FILTER_RS set_disp_filterset_filter_rs {
            get {
                return this.set_disp_filterset_filter_rsField;
            }
            set {
                this.set_disp_filterset_filter_rsField = value;
            }
        }
        
        /// <summary>
        /// SET_FOLDER_DISPLAY is the one class-typed member shared by all four folder classes here,
        /// so a change to it affects RS, REGS, SS and US folders alike.
        /// </summary>
        public SET_FOLDER_DISPLAY set_folder_display {
            get {
                return this.set_folder_displayField;
            }
            set {
                this.set_folder_displayField = value;
            }
        }
        
        /// <summary>
        /// Start entry as a SET_ENTRY_RS under the dotted element name
        /// set_start_entry.set_entry_rs.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("set_start_entry.set_entry_rs")]
        public SET_ENTRY_RS set_start_entryset_entry_rs {
            get {
                return this.set_start_entryset_entry_rsField;
            }
            set {
                this.set_start_entryset_entry_rsField = value;
            }
        }
        
        /// <summary>
        /// This is independent of set_start_entryset_entry_rs rather than a choice member: nothing
        /// here stops both being non-null, and in that case both elements are written. Only the RS
        /// folder offers this SET_DL start entry.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("set_start_entry.set_dl")]
        public SET_DL set_start_entryset_dl {
            get {
                return this.set_start_entryset_dlField;
            }
            set {
                this.set_start_entryset_dlField = value;
            }
        }
    }

    /// <summary>
    /// Container for the RS variant holding a SET_DL and a SET_ENTRY_RS. The REGS, SS and US
    /// containers each hold a single entry, while this one carries two independent members, each
    /// written only when non-null.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.tcsi.example/XMLSchema/2004/tcsi")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    public class SET_PS_CONT_RS {

        /// <summary>
        /// The element name set_dl comes from the property name, as does set_entry_rs below.
        /// </summary>
        private SET_DL set_dlField;

        private SET_ENTRY_RS set_entry_rsField;

        public SET_DL set_dl {
            get {
                return this.set_dlField;
            }
            set {
                this.set_dlField = value;
            }
        }
        
        public SET_ENTRY_RS set_entry_rs {
            get {
                return this.set_entry_rsField;
            }
            set {
                this.set_entry_rsField = value;
            }
        }
    }

    /// <summary>
    /// Registry store that groups the REGS folder settings, the REGS container and a
    /// SET_STATE_N_MAX_REG counters record, each under a dotted element name. Any of the three may
    /// be null, in which case its element is left out.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.tcsi.example/XMLSchema/2004/tcsi")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    public class SET_PS_REGISTRY_STORE {

        private SET_FOLDER_REGS set_folderset_folder_regsField;

        private SET_PS_CONT_REGS set_ps_contset_ps_cont_regsField;

        private SET_STATE_N_MAX_REG set_stateset_state_n_max_regField;

        /// <summary>
        /// Element set_folder.set_folder_regs. The part before the dot repeats in the SS and US
        /// stores, so only the suffix and the CLR type distinguish the variants.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("set_folder.set_folder_regs")]
        public SET_FOLDER_REGS set_folderset_folder_regs {
            get {
                return this.set_folderset_folder_regsField;
            }
            set {
                this.set_folderset_folder_regsField = value;
            }
        }
        
        /// <summary>
        /// Element set_ps_cont.set_ps_cont_regs, holding a SET_PS_CONT_REGS.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("set_ps_cont.set_ps_cont_regs")]
        public SET_PS_CONT_REGS set_ps_contset_ps_cont_regs {
            get {
                return this.set_ps_contset_ps_cont_regsField;
            }
            set {
                this.set_ps_contset_ps_cont_regsField = value;
            }
        }
        
        /// <summary>
        /// Only the registry store carries this counters element; the services and user stores have
        /// no equivalent member.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("set_state.set_state_n_max_reg")]
        public SET_STATE_N_MAX_REG set_stateset_state_n_max_reg {
            get {
                return this.set_stateset_state_n_max_regField;
            }
            set {
                this.set_stateset_state_n_max_regField = value;
            }
        }
    }

    /// <summary>
    /// REGS variant of the folder settings, with the same four optional integers and
    /// SET_FOLDER_DISPLAY as SET_FOLDER_RS, REGS filter and entry types, and no SET_DL start entry.
    /// The folder classes share no base type or interface, so code that copies between variants
    /// must map each member by hand.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.tcsi.example/XMLSchema/2004/tcsi")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    public class SET_FOLDER_REGS {

        /// <summary>
        /// Paired with int_folder_typeFieldSpecified below, under the same Specified rule as in
        /// SET_FOLDER_RS.
        /// </summary>
        private int int_folder_typeField;

        private bool int_folder_typeFieldSpecified;

        private int int_ind_x_posField;

        private bool int_ind_x_posFieldSpecified;

        private int int_maxdisp_dirField;

        private bool int_maxdisp_dirFieldSpecified;

        private int int_sort_byField;

        private bool int_sort_byFieldSpecified;

        private SET_FILTER_REGS set_disp_filterset_filter_regsField;

        private SET_FOLDER_DISPLAY set_folder_displayField;

        private SET_ENTRY_REGS set_start_entryset_entry_regsField;

        public int int_folder_type {
            get {
                return this.int_folder_typeField;
            }
            set {
                this.int_folder_typeField = value;
            }
        }
        
        /// <summary>
        /// Must be set to true along with int_folder_type for the value to be serialized; XmlIgnore
        /// keeps this flag out of the XML.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_folder_typeSpecified {
            get {
                return this.int_folder_typeFieldSpecified;
            }
            set {
                this.int_folder_typeFieldSpecified = value;
            }
        }

        public int int_ind_x_pos {
            get {
                return this.int_ind_x_posField;
            }
            set {
                this.int_ind_x_posField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_ind_x_posSpecified {
            get {
                return this.int_ind_x_posFieldSpecified;
            }
            set {
                this.int_ind_x_posFieldSpecified = value;
            }
        }

        public int int_maxdisp_dir {
            get {
                return this.int_maxdisp_dirField;
            }
            set {
                this.int_maxdisp_dirField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_maxdisp_dirSpecified {
            get {
                return this.int_maxdisp_dirFieldSpecified;
            }
            set {
                this.int_maxdisp_dirFieldSpecified = value;
            }
        }

        public int int_sort_by {
            get {
                return this.int_sort_byField;
            }
            set {
                this.int_sort_byField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_sort_bySpecified {
            get {
                return this.int_sort_byFieldSpecified;
            }
            set {
                this.int_sort_byFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Dotted element set_disp_filter.set_filter_regs holding the REGS filter type; null omits
        /// the element.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_filter_regs")]
        public SET_FILTER_REGS set_disp_filterset_filter_regs {
            get {
                return this.set_disp_filterset_filter_regsField;
            }
            set {
                this.set_disp_filterset_filter_regsField = value;
            }
        }
        
        /// <summary>
        /// The same shared SET_FOLDER_DISPLAY as the other folder variants, under the element name
        /// set_folder_display.
        /// </summary>
        public SET_FOLDER_DISPLAY set_folder_display {
            get {
                return this.set_folder_displayField;
            }
            set {
                this.set_folder_displayField = value;
            }
        }
        
        /// <summary>
        /// Dotted element set_start_entry.set_entry_regs. SET_ENTRY_REGS is also one of the Item
        /// types that set_open_read accepts, though set_write_obj does not list it.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("set_start_entry.set_entry_regs")]
        public SET_ENTRY_REGS set_start_entryset_entry_regs {
            get {
                return this.set_start_entryset_entry_regsField;
            }
            set {
                this.set_start_entryset_entry_regsField = value;
            }
        }
    }

    /// <summary>
    /// REGS container with a single SET_ENTRY_REGS member, written as set_entry_regs when non-null.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.tcsi.example/XMLSchema/2004/tcsi")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    public class SET_PS_CONT_REGS {

        private SET_ENTRY_REGS set_entry_regsField;

        public SET_ENTRY_REGS set_entry_regs {
            get {
                return this.set_entry_regsField;
            }
            set {
                this.set_entry_regsField = value;
            }
        }
    }

    /// <summary>
    /// Counters record made of four optional integers, each with its own Specified flag. The class
    /// keeps no relation between them: for example, int_n_of_entries = 12 with int_max_entries = 10
    /// is stored and written unchanged.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.tcsi.example/XMLSchema/2004/tcsi")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    public class SET_STATE_N_MAX_REG {

        /// <summary>
        /// Defaults to 0. Only int_max_entriesSpecified tells whether a 0 came from the XML or from
        /// an absent element.
        /// </summary>
        private int int_max_entriesField;

        private bool int_max_entriesFieldSpecified;

        private int int_n_of_entriesField;

        private bool int_n_of_entriesFieldSpecified;

        private int int_nreg_proField;

        private bool int_nreg_proFieldSpecified;

        private int int_nreg_tcfwField;

        private bool int_nreg_tcfwFieldSpecified;

        /// <summary>
        /// The element name int_max_entries comes from the property name, so renaming the property
        /// changes the XML.
        /// </summary>
        public int int_max_entries {
            get {
                return this.int_max_entriesField;
            }
            set {
                this.int_max_entriesField = value;
            }
        }
        
        /// <summary>
        /// Flag for int_max_entries; when false, the value is dropped on write whatever it holds.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_max_entriesSpecified {
            get {
                return this.int_max_entriesFieldSpecified;
            }
            set {
                this.int_max_entriesFieldSpecified = value;
            }
        }

        /// <summary>
        /// Paired with int_n_of_entriesSpecified, under the same presence rule.
        /// </summary>
        public int int_n_of_entries {
            get {
                return this.int_n_of_entriesField;
            }
            set {
                this.int_n_of_entriesField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_n_of_entriesSpecified {
            get {
                return this.int_n_of_entriesFieldSpecified;
            }
            set {
                this.int_n_of_entriesFieldSpecified = value;
            }
        }

        /// <summary>
        /// Paired with int_nreg_proSpecified; the property name is used as the element name as it
        /// stands.
        /// </summary>
        public int int_nreg_pro {
            get {
                return this.int_nreg_proField;
            }
            set {
                this.int_nreg_proField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_nreg_proSpecified {
            get {
                return this.int_nreg_proFieldSpecified;
            }
            set {
                this.int_nreg_proFieldSpecified = value;
            }
        }

        /// <summary>
        /// Paired with int_nreg_tcfwSpecified; the property name is used as the element name as it
        /// stands.
        /// </summary>
        public int int_nreg_tcfw {
            get {
                return this.int_nreg_tcfwField;
            }
            set {
                this.int_nreg_tcfwField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_nreg_tcfwSpecified {
            get {
                return this.int_nreg_tcfwFieldSpecified;
            }
            set {
                this.int_nreg_tcfwFieldSpecified = value;
            }
        }
    }

    /// <summary>
    /// Services store that groups the SS folder settings and the SS container under dotted element
    /// names; unlike the registry store, it has no counters member.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.tcsi.example/XMLSchema/2004/tcsi")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    public class SET_PS_SERVICES_STORE {

        private SET_FOLDER_SS set_folderset_folder_ssField;

        private SET_PS_CONT_SS set_ps_contset_ps_cont_ssField;

        /// <summary>
        /// Element set_folder.set_folder_ss; null omits it.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("set_folder.set_folder_ss")]
        public SET_FOLDER_SS set_folderset_folder_ss {
            get {
                return this.set_folderset_folder_ssField;
            }
            set {
                this.set_folderset_folder_ssField = value;
            }
        }
        
        /// <summary>
        /// Element set_ps_cont.set_ps_cont_ss, holding the SS container.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("set_ps_cont.set_ps_cont_ss")]
        public SET_PS_CONT_SS set_ps_contset_ps_cont_ss {
            get {
                return this.set_ps_contset_ps_cont_ssField;
            }
            set {
                this.set_ps_contset_ps_cont_ssField = value;
            }
        }
    }

    /// <summary>
    /// SS variant of the folder settings with SS filter and entry types; its integer members and
    /// Specified flags behave as in SET_FOLDER_RS.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.tcsi.example/XMLSchema/2004/tcsi")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    public class SET_FOLDER_SS {

        private int int_folder_typeField;

        private bool int_folder_typeFieldSpecified;

        private int int_ind_x_posField;

        private bool int_ind_x_posFieldSpecified;

        private int int_maxdisp_dirField;

        private bool int_maxdisp_dirFieldSpecified;

        private int int_sort_byField;

        private bool int_sort_byFieldSpecified;

        private SET_FILTER_SS set_disp_filterset_filter_ssField;

        private SET_FOLDER_DISPLAY set_folder_displayField;

        private SET_ENTRY_SS set_start_entryset_entry_ssField;

        public int int_folder_type {
            get {
                return this.int_folder_typeField;
            }
            set {
                this.int_folder_typeField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_folder_typeSpecified {
            get {
                return this.int_folder_typeFieldSpecified;
            }
            set {
                this.int_folder_typeFieldSpecified = value;
            }
        }

        public int int_ind_x_pos {
            get {
                return this.int_ind_x_posField;
            }
            set {
                this.int_ind_x_posField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_ind_x_posSpecified {
            get {
                return this.int_ind_x_posFieldSpecified;
            }
            set {
                this.int_ind_x_posFieldSpecified = value;
            }
        }

        public int int_maxdisp_dir {
            get {
                return this.int_maxdisp_dirField;
            }
            set {
                this.int_maxdisp_dirField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_maxdisp_dirSpecified {
            get {
                return this.int_maxdisp_dirFieldSpecified;
            }
            set {
                this.int_maxdisp_dirFieldSpecified = value;
            }
        }

        public int int_sort_by {
            get {
                return this.int_sort_byField;
            }
            set {
                this.int_sort_byField = value;
            }
        }
        
        /// <summary>
        /// Flag for int_sort_by; XmlSerializer sets it on read when the element appears.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_sort_bySpecified {
            get {
                return this.int_sort_byFieldSpecified;
            }
            set {
                this.int_sort_byFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Element set_disp_filter.set_filter_ss, holding the SS filter type.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_filter_ss")]
        public SET_FILTER_SS set_disp_filterset_filter_ss {
            get {
                return this.set_disp_filterset_filter_ssField;
            }
            set {
                this.set_disp_filterset_filter_ssField = value;
            }
        }
        
        public SET_FOLDER_DISPLAY set_folder_display {
            get {
                return this.set_folder_displayField;
            }
            set {
                this.set_folder_displayField = value;
            }
        }
        
        /// <summary>
        /// Dotted element set_start_entry.set_entry_ss. SET_ENTRY_SS is accepted as an Item by
        /// set_write_obj but is not among the types that set_open_read lists.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("set_start_entry.set_entry_ss")]
        public SET_ENTRY_SS set_start_entryset_entry_ss {
            get {
                return this.set_start_entryset_entry_ssField;
            }
            set {
                this.set_start_entryset_entry_ssField = value;
            }
        }
    }

    /// <summary>
    /// SS container with a single SET_ENTRY_SS, written as set_entry_ss when non-null.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.tcsi.example/XMLSchema/2004/tcsi")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    public class SET_PS_CONT_SS {

        private SET_ENTRY_SS set_entry_ssField;

        public SET_ENTRY_SS set_entry_ss {
            get {
                return this.set_entry_ssField;
            }
            set {
                this.set_entry_ssField = value;
            }
        }
    }

    /// <summary>
    /// User store that pairs the US folder settings with the US container, mirroring the services
    /// store.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.tcsi.example/XMLSchema/2004/tcsi")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    public class SET_PS_USER_STORE {

        private SET_FOLDER_US set_folderset_folder_usField;

        private SET_PS_CONT_US set_ps_contset_ps_cont_usField;

        /// <summary>
        /// Element set_folder.set_folder_us.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("set_folder.set_folder_us")]
        public SET_FOLDER_US set_folderset_folder_us {
            get {
                return this.set_folderset_folder_usField;
            }
            set {
                this.set_folderset_folder_usField = value;
            }
        }
        
        /// <summary>
        /// Element set_ps_cont.set_ps_cont_us, holding the US container.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("set_ps_cont.set_ps_cont_us")]
        public SET_PS_CONT_US set_ps_contset_ps_cont_us {
            get {
                return this.set_ps_contset_ps_cont_usField;
            }
            set {
                this.set_ps_contset_ps_cont_usField = value;
            }
        }
    }

    /// <summary>
    /// US variant of the folder settings with US filter and entry types; its other members match
    /// SET_FOLDER_SS one for one.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.tcsi.example/XMLSchema/2004/tcsi")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    public class SET_FOLDER_US {

        private int int_folder_typeField;

        private bool int_folder_typeFieldSpecified;

        private int int_ind_x_posField;

        private bool int_ind_x_posFieldSpecified;

        private int int_maxdisp_dirField;

        private bool int_maxdisp_dirFieldSpecified;

        private int int_sort_byField;

        private bool int_sort_byFieldSpecified;

        private SET_FILTER_US set_disp_filterset_filter_usField;

        private SET_FOLDER_DISPLAY set_folder_displayField;

        private SET_ENTRY_US set_start_entryset_entry_usField;

        public int int_folder_type {
            get {
                return this.int_folder_typeField;
            }
            set {
                this.int_folder_typeField = value;
            }
        }
        
        /// <summary>
        /// Flag for int_folder_type in the US folder, with the same write and read rule as in the
        /// other folder variants.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_folder_typeSpecified {
            get {
                return this.int_folder_typeFieldSpecified;
            }
            set {
                this.int_folder_typeFieldSpecified = value;
            }
        }

        public int int_ind_x_pos {
            get {
                return this.int_ind_x_posField;
            }
            set {
                this.int_ind_x_posField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_ind_x_posSpecified {
            get {
                return this.int_ind_x_posFieldSpecified;
            }
            set {
                this.int_ind_x_posFieldSpecified = value;
            }
        }

        public int int_maxdisp_dir {
            get {
                return this.int_maxdisp_dirField;
            }
            set {
                this.int_maxdisp_dirField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_maxdisp_dirSpecified {
            get {
                return this.int_maxdisp_dirFieldSpecified;
            }
            set {
                this.int_maxdisp_dirFieldSpecified = value;
            }
        }

        public int int_sort_by {
            get {
                return this.int_sort_byField;
            }
            set {
                this.int_sort_byField = value;
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_sort_bySpecified {
            get {
                return this.int_sort_byFieldSpecified;
            }
            set {
                this.int_sort_byFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Element set_disp_filter.set_filter_us.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_filter_us")]
        public SET_FILTER_US set_disp_filterset_filter_us {
            get {
                return this.set_disp_filterset_filter_usField;
            }
            set {
                this.set_disp_filterset_filter_usField = value;
            }
        }
        
        public SET_FOLDER_DISPLAY set_folder_display {
            get {
                return this.set_folder_displayField;
            }
            set {
                this.set_folder_displayField = value;
            }
        }
        
        /// <summary>
        /// Element set_start_entry.set_entry_us. SET_ENTRY_US is accepted by both set_open_read and
        /// set_write_obj.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("set_start_entry.set_entry_us")]
        public SET_ENTRY_US set_start_entryset_entry_us {
            get {
                return this.set_start_entryset_entry_usField;
            }
            set {
                this.set_start_entryset_entry_usField = value;
            }
        }
    }

    /// <summary>
    /// AnonymousType maps this class to the complex type declared inline in its element rather than
    /// to a named schema type; it carries one server time value.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.tcsi.example/XMLSchema/2004/tcsi")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    public class set_time {

        /// <summary>
        /// A non-nullable DateTime with no Specified flag, so it is always written. If never
        /// assigned, it holds DateTime.MinValue, and that value is what gets serialized.
        /// </summary>
        private System.DateTime time_serverField;

        /// <summary>
        /// XmlSerializer writes a DateTime as xs:dateTime text, and the value's Kind affects
        /// whether an offset or a trailing Z appears in that text.
        /// </summary>
        public System.DateTime time_server {
            get {
                return this.time_serverField;
            }
            set {
                this.time_serverField = value;
            }
        }
    }

    /// <summary>
    /// Anonymous type carrying one selector item, whose XML element name depends on the item's
    /// runtime type.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.tcsi.example/XMLSchema/2004/tcsi")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    public class set_open_read {

        /// <summary>
        /// Holds an instance of one of the fourteen types listed on Item, or null; it is typed as
        /// object because the element is a choice.
        /// </summary>
        private object itemField;

        /// <summary>
        /// Each XmlElement pairs a dotted element name with a type. On write, the serializer picks
        /// the name that matches Item's runtime type, so a SET_DL is written as
        /// set_selector_entry.set_dl; on read, the element name picks the type to create. Assigning
        /// an instance of any type not listed makes serialization fail with
        /// InvalidOperationException.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("set_selector_entry.set_action", typeof(SET_ACTION))]
        [global::System.Xml.Serialization.XmlElementAttribute("set_selector_entry.set_aspect_ms_mail", typeof(SET_ASPECT_MS_MAIL))]
        [global::System.Xml.Serialization.XmlElementAttribute("set_selector_entry.set_dl", typeof(SET_DL))]
        [global::System.Xml.Serialization.XmlElementAttribute("set_selector_entry.set_entry_archive", typeof(SET_ENTRY_ARCHIVE))]
        [global::System.Xml.Serialization.XmlElementAttribute("set_selector_entry.set_entry_license", typeof(SET_ENTRY_LICENSE))]
        [global::System.Xml.Serialization.XmlElementAttribute("set_selector_entry.set_entry_ms", typeof(SET_ENTRY_MS))]
        [global::System.Xml.Serialization.XmlElementAttribute("set_selector_entry.set_entry_ms_mail", typeof(SET_ENTRY_MS_MAIL))]
        [global::System.Xml.Serialization.XmlElementAttribute("set_selector_entry.set_entry_ms_mail_arc", typeof(SET_ENTRY_MS_MAIL_ARC))]
        [global::System.Xml.Serialization.XmlElementAttribute("set_selector_entry.set_entry_regs", typeof(SET_ENTRY_REGS))]
        [global::System.Xml.Serialization.XmlElementAttribute("set_selector_entry.set_entry_rs", typeof(SET_ENTRY_RS))]
        [global::System.Xml.Serialization.XmlElementAttribute("set_selector_entry.set_entry_us", typeof(SET_ENTRY_US))]
        [global::System.Xml.Serialization.XmlElementAttribute("set_selector_entry.set_filter_ms_mail", typeof(SET_FILTER_MS_MAIL))]
        [global::System.Xml.Serialization.XmlElementAttribute("set_selector_entry.set_full_address", typeof(SET_FULL_ADDRESS))]
        [global::System.Xml.Serialization.XmlElementAttribute("set_selector_entry.set_selector_ms_mail", typeof(SET_SELECTOR_MS_MAIL))]
        public object Item {
            // Callers reading a deserialized object must test Item's runtime type, for example
            // with is SET_ENTRY_MS, to learn which element was present.
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }

    /// <summary>
    /// Anonymous type for a write request: an optional int_overwrite value and one entry item
    /// chosen from eight types by runtime type.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.tcsi.example/XMLSchema/2004/tcsi")]
    [global::System.SerializableAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    public class set_write_obj {

        /// <summary>
        /// Value of int_overwrite, written only when int_overwriteSpecified is true; leaving the
        /// flag false omits the element even if this holds 1.
        /// </summary>
        private int int_overwriteField;

        private bool int_overwriteFieldSpecified;

        private object itemField;

        public int int_overwrite {
            get {
                return this.int_overwriteField;
            }
            set {
                this.int_overwriteField = value;
            }
        }
        
        /// <summary>
        /// Specified flag for int_overwrite, set by XmlSerializer on read when the element appears;
        /// XmlIgnore keeps it out of the XML.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_overwriteSpecified {
            get {
                return this.int_overwriteFieldSpecified;
            }
            set {
                this.int_overwriteFieldSpecified = value;
            }
        }

        /// <summary>
        /// Same choice mapping as set_open_read.Item, but with the set_entry prefix and a different
        /// type list: SET_TRANSFER_ENV and SET_ENTRY_SS appear only here, and SET_ENTRY_REGS,
        /// SET_ACTION and the other selector-only types are not accepted. Example: an Item of type
        /// SET_ENTRY_RS is written as set_entry.set_entry_rs.
        /// </summary>
        [global::System.Xml.Serialization.XmlElementAttribute("set_entry.set_dl", typeof(SET_DL))]
        [global::System.Xml.Serialization.XmlElementAttribute("set_entry.set_entry_license", typeof(SET_ENTRY_LICENSE))]
        [global::System.Xml.Serialization.XmlElementAttribute("set_entry.set_entry_ms", typeof(SET_ENTRY_MS))]
        [global::System.Xml.Serialization.XmlElementAttribute("set_entry.set_entry_ms_mail", typeof(SET_ENTRY_MS_MAIL))]
        [global::System.Xml.Serialization.XmlElementAttribute("set_entry.set_entry_rs", typeof(SET_ENTRY_RS))]
        [global::System.Xml.Serialization.XmlElementAttribute("set_entry.set_entry_ss", typeof(SET_ENTRY_SS))]
        [global::System.Xml.Serialization.XmlElementAttribute("set_entry.set_entry_us", typeof(SET_ENTRY_US))]
        [global::System.Xml.Serialization.XmlElementAttribute("set_entry.set_transfer_env", typeof(SET_TRANSFER_ENV))]
        public object Item {
            // A null Item writes no entry element, since nothing in the class requires one.
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
}
