namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi
{
	using System.Xml.Serialization;
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThrough()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
	public partial class SET_PAGE {
		
		private int int_bottom_marg_txtField;
		
		private bool int_bottom_marg_txtFieldSpecified;
		
		private int int_bs_lf_offsField;
		
		private bool int_bs_lf_offsFieldSpecified;
		
		private int int_c_pitchField;
		
		private bool int_c_pitchFieldSpecified;
		
		private int int_font_idField;
		
		private bool int_font_idFieldSpecified;
		
		private int int_l_pitchField;
		
		private bool int_l_pitchFieldSpecified;
		
		private int int_left_margField;
		
		private bool int_left_margFieldSpecified;
		
		private int int_left_marg_hlineField;
		
		private bool int_left_marg_hlineFieldSpecified;
		
		private int int_left_marg_hlogoField;
		
		private bool int_left_marg_hlogoFieldSpecified;
		
		private int int_linelenField;
		
		private bool int_linelenFieldSpecified;
		
		private int int_lines_per_pageField;
		
		private bool int_lines_per_pageFieldSpecified;
		
		private int int_page_formatField;
		
		private bool int_page_formatFieldSpecified;
		
		private int int_top_marg_graphField;
		
		private bool int_top_marg_graphFieldSpecified;
		
		private int int_top_marg_hlineField;
		
		private bool int_top_marg_hlineFieldSpecified;
		
		private int int_top_marg_txtField;
		
		private bool int_top_marg_txtFieldSpecified;
		
		private string ts_headerl_bField;
		
		private string ts_headerl_nField;
		
		public int int_bottom_marg_txt {
			get {
				return this.int_bottom_marg_txtField;
			}
			set {
				this.int_bottom_marg_txtField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool int_bottom_marg_txtSpecified {
			get {
				return this.int_bottom_marg_txtFieldSpecified;
			}
			set {
				this.int_bottom_marg_txtFieldSpecified = value;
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
		
		public int int_left_marg_hline {
			get {
				return this.int_left_marg_hlineField;
			}
			set {
				this.int_left_marg_hlineField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool int_left_marg_hlineSpecified {
			get {
				return this.int_left_marg_hlineFieldSpecified;
			}
			set {
				this.int_left_marg_hlineFieldSpecified = value;
			}
		}
		
		public int int_left_marg_hlogo {
			get {
				return this.int_left_marg_hlogoField;
			}
			set {
				this.int_left_marg_hlogoField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool int_left_marg_hlogoSpecified {
			get {
				return this.int_left_marg_hlogoFieldSpecified;
			}
			set {
				this.int_left_marg_hlogoFieldSpecified = value;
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
		
		public int int_lines_per_page {
			get {
				return this.int_lines_per_pageField;
			}
			set {
				this.int_lines_per_pageField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool int_lines_per_pageSpecified {
			get {
				return this.int_lines_per_pageFieldSpecified;
			}
			set {
				this.int_lines_per_pageFieldSpecified = value;
			}
		}
		
		public int int_page_format {
			get {
				return this.int_page_formatField;
			}
			set {
				this.int_page_formatField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool int_page_formatSpecified {
			get {
				return this.int_page_formatFieldSpecified;
			}
			set {
				this.int_page_formatFieldSpecified = value;
			}
		}
		
		public int int_top_marg_graph {
			get {
				return this.int_top_marg_graphField;
			}
			set {
				this.int_top_marg_graphField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool int_top_marg_graphSpecified {
			get {
				return this.int_top_marg_graphFieldSpecified;
			}
			set {
				this.int_top_marg_graphFieldSpecified = value;
			}
		}
		
		public int int_top_marg_hline {
			get {
				return this.int_top_marg_hlineField;
			}
			set {
				this.int_top_marg_hlineField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool int_top_marg_hlineSpecified {
			get {
				return this.int_top_marg_hlineFieldSpecified;
			}
			set {
				this.int_top_marg_hlineFieldSpecified = value;
			}
		}
		
		public int int_top_marg_txt {
			get {
				return this.int_top_marg_txtField;
			}
			set {
				this.int_top_marg_txtField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool int_top_marg_txtSpecified {
			get {
				return this.int_top_marg_txtFieldSpecified;
			}
			set {
				this.int_top_marg_txtFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
		public string ts_headerl_b {
			get {
				return this.ts_headerl_bField;
			}
			set {
				this.ts_headerl_bField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
		public string ts_headerl_n {
			get {
				return this.ts_headerl_nField;
			}
			set {
				this.ts_headerl_nField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThrough()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
	public partial class SET_SIGNATURE {
		
		private int int_page_formatField;
		
		private bool int_page_formatFieldSpecified;
		
		private SET_BLK_IMG set_blk_imgField;
		
		private System.DateTime time_actionField;
		
		private bool time_actionFieldSpecified;
		
		private string ts_user_idField;
		
		public int int_page_format {
			get {
				return this.int_page_formatField;
			}
			set {
				this.int_page_formatField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool int_page_formatSpecified {
			get {
				return this.int_page_formatFieldSpecified;
			}
			set {
				this.int_page_formatFieldSpecified = value;
			}
		}
		
		public SET_BLK_IMG set_blk_img {
			get {
				return this.set_blk_imgField;
			}
			set {
				this.set_blk_imgField = value;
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
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
		public string ts_user_id {
			get {
				return this.ts_user_idField;
			}
			set {
				this.ts_user_idField = value;
			}
		}
	}
}
