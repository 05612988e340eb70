using System;
using System.Collections;
using System.Security;
using System.Xml;
using PdfConversion;
using ns15;
using PdfModel;
using DorroNix;
using DraneZo.InteractiveFeatures.Annotations;
using DraneZo.InteractiveFeatures;

namespace DraneZo.InteractiveFeatures.Forms
{
    /// <summary>
    /// Represents Rich Text Box form field.
    /// </summary>
    /// <example>
    /// <p>The following example demonstrates how to create a RichTextBoxField.</p>
    /// <code lang="C#">
    /// Document doc = new Document( INPUT_DOCUMENT );
    /// RichTextBoxField field6 = new RichTextBoxField( doc.Pages[2], new Rectangle( 20, 600, 580, 800 ));
    /// field6.BackgroundColor = System.Drawing.Color.Beige;
    /// field6.Border = new Border( field6, System.Drawing.Color.Blue );
    /// field6.Multiline = true;
    /// field6.RValue = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><body xfa:APIVersion=\"Acroform:2.7.0.0\" xfa:spec=\"2.1\" xmlns=\"http://www.w3.org/1999/xhtml\" xmlns:xfa=\"http://www.xfa.org/schema/xfa-data/1.0/\"><p style=\"text-align:right\">This is Bold<p style=\"font-family:'Courier New'\">This is Courier<p style=\"font-size:20pt\">This is 20pt<p style=\"color:blue\">This is Blue<p style=\"font-style:italic\">This is Italic</body>";
    /// doc.Form.Add( field6 );
    /// doc.Save( OUTPUT_DOCUMENT );
    /// </code>
    /// </example>
    /// <remarks>When setting value for special symbols have to use the escaping.</remarks>
    public sealed class RichTextBoxField : TextBoxField
    {
        /// <summary>
        /// Shared parse state, reset on each rendering of the appearance; AddText writes into
        /// textFlow.
        /// </summary>
        private double halfHeight;
        private IList lines;
        private IList segments;
        private TextFlow textFlow;

        /// <summary>
        /// Sets and gets the Style of RichTextBoxField.
        /// </summary>
        /// <example>
        /// <p>The following example demonstrates how to use the Style property in RichTextBoxField.</p>
        /// <code>
        /// RichTextBoxField textfield = new RichTextBoxField( doc.Pages[ 1 ], new Rectangle( 220, 300, 320, 400 ));
        /// textfield.Value = doc.Page[1].Text;        
        /// textfield.Style = "font-size:8pt";
        /// doc.Form.Add(textfield);
        /// doc.Save(OUTPUT_DOCUMENT);
        /// </code>
        /// </example>
        public string Style
        {
            get 
            {
                return PdfDictionaryHelper.smethod_0(GetEngineDictionary(), "DS");
            }
            set
            {
                GetEngineDictionary().imethod_46("DS", new PdfString((IPdfContext)GetEngineObject(), value));
            }
        }

        /// <summary>
        /// Gets or sets Rich Text Value.
        /// </summary>
        /// <example>
        /// <p>The following example demonstrates how to use RValue in RichTextBoxField.</p>
        /// <code>
        ///Document doc = new Document();
        ///doc.Pages.Add();
        ///RichTextBoxField m_rtbTest = new RichTextBoxField(doc.Pages[1], new DraneZo.Rectangle(200, 700, 400, 800));
        ///m_rtbTest.FullName = "RichText3";
        ///m_rtbTest.Multiline = true;
        ///m_rtbTest.Border = new Border(m_rtbTest);
        ///
        ///m_rtbTest.RValue = "Normal Text Initially <b xmlns=\"http://www.w3.org/1999/xhtml\">then some Bold</b><br />" +
        ///                    "<i xmlns=\"http://www.w3.org/1999/xhtml\">then some Italic<br /></i>" +
        ///                    "<p style=\"text-align:center\" xmlns=\"http://www.w3.org/1999/xhtml\">then centered</p>" +
        ///                    "<p style=\"font-size:20pt\" xmlns=\"http://www.w3.org/1999/xhtml\">then large font</p>" +
        ///                    "<p style=\"color:blue\" xmlns=\"http://www.w3.org/1999/xhtml\">then blue</p>" +
        ///                    "<p style=\"text-align:right\" xmlns=\"http://www.w3.org/1999/xhtml\">right-aligned<span xmlns=\"http://www.w3.org/1999/xhtml\"> partly left--aligned</span></p>";
        ///doc.Form.Add(m_rtbTest);
        ///return doc;
        /// </code>
        /// </example>
        public string RValue
        {
            get
            {
                if (GetEngineDictionary().imethod_47("RV"))
                {
                    return PdfDictionaryHelper.smethod_0(GetEngineDictionary(), "RV");
                }
                else
                {
                    return null;
                }
            }
            set
            {
                SetRichValue(value);
            }
        }

        /// <summary>
        /// Sets and gets FormattedValue of RichTextBoxField.
        /// </summary>
        /// <example>
        /// <code>
        ///Document doc = new Document();
        ///doc.Pages.Add();
        ///RichTextBoxField m_rtbTest = new RichTextBoxField(doc.Pages[1], new DraneZo.Rectangle(200, 700, 400, 800));
        ///m_rtbTest.FullName = "RichText3";
        ///m_rtbTest.Multiline = true;
        ///m_rtbTest.Border = new Border(m_rtbTest);
        ///
        ///m_rtbTest.FormattedValue = "Normal Text Initially <b xmlns=\"http://www.w3.org/1999/xhtml\">then some Bold</b><br />" +
        ///                           "<i xmlns=\"http://www.w3.org/1999/xhtml\">then some Italic<br /></i>" +
        ///                           "<p style=\"text-align:center\" xmlns=\"http://www.w3.org/1999/xhtml\">then centered</p>" +
        ///                           "<p style=\"font-size:20pt\" xmlns=\"http://www.w3.org/1999/xhtml\">then large font</p>" +
        ///                           "<p style=\"color:blue\" xmlns=\"http://www.w3.org/1999/xhtml\">then blue</p>" +
        ///                           "<p style=\"text-align:right\" xmlns=\"http://www.w3.org/1999/xhtml\">right-aligned<span xmlns=\"http://www.w3.org/1999/xhtml\"> partly left--aligned</span></p>";
        ///doc.Form.Add(m_rtbTest);
        /// </code>
        /// </example>
        public string FormattedValue
        {
            get
            {
                return RValue;
            }
            set
            {
                RValue = value;
            }
        }

        /// <summary>
        /// Resolving external entities is turned off. Any parse failure simply gives false.
        /// </summary>
        private bool IsWellFormedXml(string text)
        {
            bool flag = false;
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            try
            {
                document.LoadXml(text);
                flag = true;
            }
            catch { }
            return flag;
        }

        /// <summary>
        /// A CR is put after each LF that is not already followed by one; for example, "a\nb"
        /// becomes "a\n\rb".
        /// </summary>
        private string NormalizeLineBreaks(string text)
        {
            char previous;
            char current;
            string result;
            previous = '\0';
            current = '\0';
            result = "";
            for (int i = 0; i < text.Length; i++)
            {
                previous = current;
                current = text[i];
                if  (previous == '\n' && current != '\r')
				{
					result = result + '\r';
				}
				result = result + current;
			}
            return result;
		}

		/// <summary>
		/// A value with exactly one body element is stored as it is. Any other value is wrapped in
		/// an XHTML body, and plain text is escaped first so that the RV stays well-formed XML.
		/// </summary>
		private void SetRichValue( string value )
		{
			value = value ?? string.Empty;
			string plainText;
			plainText = ExtractBodyText(value);
			string richValue;
			richValue = value;

			if  (plainText == null)
			{
				XmlDocument xmlDocument;
				if  (this.IsWellFormedXml( value ))
				{
					xmlDocument = new XmlDocument();
					xmlDocument.XmlResolver = null;
					xmlDocument.LoadXml(value);
					plainText = ExtractText(xmlDocument);
				}
				else
				{
					// Non-XML input is used as the plain value without change.
					plainText = value;
				}

				string body = value;
				if  (   (!this.IsWellFormedXml( value )) && !this.IsWellFormedXml( "<body>" + value + "</body>" ))
                {
                    body = SecurityElement.Escape(value);
                }
                richValue = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><body xfa:APIVersion=\"Acroform:2.7.0.0\" xfa:spec=\"2.1\" xmlns=\"http://www.w3.org/1999/xhtml\" xmlns:xfa=\"http://www.xfa.org/schema/xfa-data/1.0/\">" + body + "</body>";
            }

			GetEngineDictionary().imethod_46("RV", new PdfString((IPdfContext) GetEngineObject(), richValue));

			// The plain V value is set after RV, passing through TextBoxField's MaxLen truncation.
			base.Value = this.NormalizeLineBreaks(plainText);
		}

        /// <summary>
        /// Sets and gets Value of RichTextBoxField.
        /// </summary>
        /// <example>
        /// <p>The following example demonstrates how to use Value of RichTextBoxField.</p>
        /// <code>
        /// RichTextBoxField textfield = new RichTextBoxField( doc.Pages[ 1 ], new Rectangle( 220, 300, 320, 400 ));
        /// textfield.Value = doc.Page[0].Text;
        /// doc.Form.Add(textfield);
        /// doc.Save(OUTPUT_DOCUMENT);
        /// </code>
        /// </example>
        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                SetRichValue(value);
            }
        }

		private string ExtractText( XmlNode node )
		{
			string text;
			text = "";
            foreach (XmlNode child in node.ChildNodes)
			{
                if (child.NodeType == XmlNodeType.Text)
				{
                    text += child.Value;
				}
				else
				{
                    text += ExtractText(child);
				}
			}
			return text;
		}

        private string ExtractBodyText(string value)
		{
			string text;
			text = null;
			try
			{
				XmlDocument xmlDocument;
                xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(value);

                XmlNodeList bodies;
                bodies = xmlDocument.GetElementsByTagName("body");

                if (bodies.Count == 1)
				{
				    text = ExtractText(bodies[0]);
				}
			}
			catch (Exception )
			{
			}
			return text;
		}

        /// <summary>
        /// Only p, span, body, i, b and br are handled. Other elements pass their children through
        /// with the current style, and comments and other node types are ignored.
        /// </summary>
        private void ProcessNode(XmlNode node, TextFlow.TextStyle style)
		{
			if  (node.NodeType == XmlNodeType.Text)
			{
				AddText(node.InnerText, style);
				return;
			}
			if  (node.NodeType == XmlNodeType.Element)
			{
				if  (node.Name == "p")
				{
					ProcessParagraph(node, style);
					return;
				}
				if  (node.Name == "span")
				{
					ProcessSpan(node, style);
					return;
				}
				if  (node.Name == "body")
				{
					ProcessBody(node, style);
					return;
				}
				if  (node.Name == "i")
				{
					// The style is cloned so that bold or italic applies only inside this element
					// and not to the siblings that follow.
					style = (TextFlow.TextStyle) style.Clone();
					style.method_9(true);
					ProcessSpan(node, style);
					return;
				}
                if (node.Name == "b")
				{
					style = (TextFlow.TextStyle) style.Clone();
					style.method_6(true);
					ProcessSpan(node, style);
					return;
				}
                if (node.Name == "br")
				{
                    AddText("\n", style);
					return;
				}
                foreach (XmlNode child in node)
				{
                    ProcessNode(child, style);
				}
			}
		}

        private void AddText(string text, TextFlow.TextStyle style)
		{
			string segment;
			int i;
			segment = "";
			for (i = 0; i < text.Length; i++)
			{
                char character = text[i];
                // CR is dropped, and each LF becomes its own segment in the flow.
                if (character != '\r')
				{
                    if (character == '\n')
                    {
                        if (segment != "")
						{
							textFlow.method_2(segment, style);
						}
						textFlow.method_2("\n", style);
						segment = "";
					}
					else
					{
						segment = segment + character;
					}
				}
			}
			if  (segment != "")
			{
				textFlow.method_2(segment, style);
			}
		}

        private void ProcessBody(XmlNode node, TextFlow.TextStyle style)
		{
            foreach (XmlNode child in node.ChildNodes)
            {
                ProcessNode(child, style);
            }
		}

        private void ProcessParagraph(XmlNode node, TextFlow.TextStyle style)
		{
			string styleText;
			styleText = "";
			if  (node.Attributes["style"] != null)
			{
				styleText = node.Attributes["style"].InnerText;
				style = style.method_1(styleText);
			}
            foreach (XmlNode child in node.ChildNodes)
            {
                ProcessNode(child, style);
            }
		}

        private void ProcessSpan(XmlNode node, TextFlow.TextStyle style)
		{
			string styleText;
			styleText = "";
			if  (node.Attributes["style"] != null)
			{
				styleText = node.Attributes["style"].InnerText;
				style = style.method_1(styleText);
			}
            foreach (XmlNode child in node.ChildNodes)
            {
                ProcessNode(child, style);
            }
		}

		protected internal override IList createAppearanceProgram( Annotation.AppearanceParameters parameters, Annotation annotation )
		{
			IPdfDictionary resources;
			IPdfDictionary defaultResources;
			if  (this.ownerDocument.interface101_0.imethod_1().imethod_47() != null && this.ownerDocument.interface101_0.imethod_1().imethod_47().imethod_47("DR") )
			{
				defaultResources = this.ownerDocument.interface101_0.imethod_1().imethod_47()["DR"].imethod_18();
				if  (defaultResources.imethod_47("Font"))
				{
					defaultResources["Font"].imethod_18();
				}
			}
	
			if  (this.Appearance["N"].interface14_0.imethod_18().imethod_47("Resources"))
			{
				resources = this.Appearance["N"].interface14_0.imethod_18()["Resources"].imethod_18();
				if  (resources != null && resources.imethod_47("Font"))
				{
					resources["Font"].imethod_18();
				}
			}
	
			// The DR and resource font lookups above do not keep their results.
			halfHeight = annotation.Rect.Height / 2;

			ArrayList operators;
			operators = new ArrayList();

			if  (this.RValue == null)
			{
				return operators;
			}

			this.textFlow = new TextFlow( annotation, this.Multiline );
			XmlDocument xmlDocument;
			xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			// SetRichValue produces XML with a body element, but a raw RV from a file may not; such
			// an RV gets an empty appearance.
			try
			{
				xmlDocument.LoadXml(this.RValue);
			}
			catch (XmlException)
			{
				return operators;
			}

			XmlNode body;
			body = xmlDocument.GetElementsByTagName("body")[ 0 ];
			if  (body == null)
			{
				return operators;
			}

			TextFlow.TextStyle style;
			style = new TextFlow.TextStyle();

			// A DS style string overrides every font, size and colour taken from the default
			// appearance.
			if  (this.Style != null)
			{
				style = style.method_1(this.Style);
			}
			else
			{
                if (this.DefaultAppearance != null)
				{
                    if (this.DefaultAppearance.FontName != "" && this.DefaultAppearance.FontName != null)
                    {
                        style.method_11(this.DefaultAppearance.FontName);
					}

                    if (this.DefaultAppearance.FontSize > 0)
					{
                        style.method_15(this.DefaultAppearance.FontSize);
					}

                    style.method_20(this.DefaultAppearance.TextColor);
				}
			}
            if (IsRichTextEnabled())
            {
                style.hashtable_0["text-align"] = "justify";
            }
			ProcessNode(body, style);

            segments = new ArrayList();
            lines = new ArrayList();
            operators.Add(new Operator.BMC("Tx"));
            operators.Add(new Operator.GSave());
            operators.AddRange(base.createFrame(parameters, annotation));
            operators.AddRange(textFlow.method_4());
            operators.Add(new Operator.EMC());
            operators.Add(new Operator.GRestore());

            return operators;
		}

        /// <summary>
        /// Sets and gets Justification of RichTextBoxField.
        /// </summary>
        /// <example>
        /// <code>
        /// RichTextBoxField m_rtbTest = new RichTextBoxField(doc.Pages[1], new DraneZo.Rectangle(200, 700, 400, 800));
        /// m_rtbTest.FullName = "RichText3";
        /// m_rtbTest.Multiline = true;
        /// m_rtbTest.Border = new Border(m_rtbTest);
        ///
        /// m_rtbTest.FormattedValue = "Normal Text Initially <b xmlns=\"http://www.w3.org/1999/xhtml\">then some Bold</b><br />" +
        ///                             "<i xmlns=\"http://www.w3.org/1999/xhtml\">then some Italic<br /></i>";
        /// m_rtbTest.Justify = DraneZo.Justification.Center;
        /// doc.Form.Add(m_rtbTest);
        /// </code>
        /// </example>
        public Justification Justify
        {
            get
            {
                // Q 0 is the default when it is missing; the stored number is cast straight to
                // Justification.
                return (Justification)PdfDictionaryHelper.smethod_6(GetEngineDictionary(), "Q", 0);
            }
            set
            {
                GetEngineDictionary().imethod_46("Q", new PdfNumber((int)value));
            }
        }

        protected override void Initialize(Page page)
        {
            base.Initialize(page);
            // Bit 33554432 of Ff marks a rich text field. This call replaces the whole Ff value,
            // so any flag bits already set are lost.
            this.GetEngineDictionary().imethod_46("Ff", new PdfNumber(33554432));
        }

        internal RichTextBoxField(IAnnotationDictionary dictionary, Document document) : base(dictionary, document) 
        {
        }

        /// <summary>
        /// Represents constructor with page and retangle fields
        /// </summary>
        /// <param name="page">Page</param>
        /// <param name="rect">Rectangle</param>
        /// <example>
        /// <code>
        /// RichTextBoxField m_rtbTest = new RichTextBoxField(doc.Pages[1], new DraneZo.Rectangle(200, 700, 400, 800));
        /// m_rtbTest.FullName = "RichText3";
        /// m_rtbTest.Multiline = true;
        /// m_rtbTest.Border = new Border(m_rtbTest);
        /// m_rtbTest.FormattedValue = "Normal Text Initially <b xmlns=\"http://www.w3.org/1999/xhtml\">then some Bold</b><br />" +
        ///                             "<i xmlns=\"http://www.w3.org/1999/xhtml\">then some Italic<br /></i>" +
        ///                             "<p style=\"text-align:center\" xmlns=\"http://www.w3.org/1999/xhtml\">then centered</p>" +
        ///                             "<p style=\"font-size:20pt\" xmlns=\"http://www.w3.org/1999/xhtml\">then large font</p>" +
        ///                             "<p style=\"color:blue\" xmlns=\"http://www.w3.org/1999/xhtml\">then blue</p>" +
        ///                             "<p style=\"text-align:right\" xmlns=\"http://www.w3.org/1999/xhtml\">right-aligned<span xmlns=\"http://www.w3.org/1999/xhtml\">aplly left--aligned</span></p>";
        /// doc.Form.Add(m_rtbTest);
        /// </code>
        /// </example>
        public RichTextBoxField(Page page, Rectangle rect) : base( page, rect )
        {
        }
    }
}
