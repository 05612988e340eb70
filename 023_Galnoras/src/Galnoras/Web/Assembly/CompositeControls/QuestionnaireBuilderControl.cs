using System;
using System.ComponentModel;
using System.IO;
using System.Security.Permissions;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Galnoras.Assembly;
using Galnoras.Web.Assembly.CompositeControls;
using Galnoras.Web.Assembly.Widgets;
using Galnoras.Web.Assembly.Widgets.QuestionnaireBuilder;

namespace Galnoras.Web.Assembly.CompositeControls
{
    /// <summary>
    /// Composite control that renders the questionnaire builder widget. In self-hosted mode it also
    /// emits the style and script load blocks, which are served through the HTTP handlers.
    /// </summary>
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    [DefaultProperty("TemplatePath")]
    [DefaultEvent("SavingQuestionnaire")]
    [ToolboxData("<{0}:QuestionnaireBuilder runat=\"server\" />")]
    public class QuestionnaireBuilderControl : CompositeControl
    {
        #region events

        /// <summary>
        /// Called when saving of document.
        /// </summary>
        public event SavingEventHandler SavingQuestionnaire;

        #endregion

        #region properties

        /// <summary>
        /// ID is kept in this field and also passed to the base control. OnInit passes this value to
        /// WidgetFactory.AddWidget.
        /// </summary>
        private string _id;
        /// <summary>
        /// Gets or sets the control id.
        /// </summary>
        /// <value>The id.</value>
        public override string ID
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
                base.ID = value;
            }
        }


        private string _templatePath;
        /// <summary>
        /// Gets or sets the template path.
        /// </summary>
        /// <value>The template path.</value>
        [Description("Path to the merge template")]
        public string TemplatePath
        {
            get { return _templatePath; }
            set { _templatePath = value; }
        }

        private string _questionnaireName;
        /// <summary>
        /// Gets or sets the name of the output document to download.
        /// </summary>
        /// <value>The name of the output.</value>
        [Description("Questionnaire name")]
        public string QuestionnaireName
        {
            get { return _questionnaireName; }
            set { _questionnaireName = value; }
        }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        [Description("Output xml name")]
        public string OutputXml
        {
            get
            {
                string res = (string) this.ViewState["OutputXml"];
                // The derived name is stored in view state on first read, so later changes to
                // TemplatePath do not change it. For example, TemplatePath
                // "templates/Invoice.docx" gives "Invoice.xml", and a null TemplatePath gives
                // ".xml".
                if (string.IsNullOrEmpty(res))
                {
                    string templateName = Path.GetFileNameWithoutExtension(this.TemplatePath);
                    this.ViewState["OutputXml"] = string.Format("{0}.xml", templateName);
                }

                return (string) this.ViewState["OutputXml"];
            }
            set
            {
                this.ViewState["OutputXml"] = value;
            }
        }

        private byte _imagesQuality = 90;
        /// <summary>
        /// Gets or sets the images quality.
        /// </summary>
        [DefaultValue((byte)90)]
        [Description("Images quality render by Assembly engine. Default value is 90")]
        public byte ImagesQuality
        {
            get { return _imagesQuality; }
            set { _imagesQuality = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selfhosted embedded.
        /// </summary>
        /// <value><c>true</c> if this instance is selfhosted embedded; otherwise, <c>false</c>.</value>
        [DefaultValue(true)]
        [Description("")]
        public bool IsSelfHosted
        {
            get
            {
                // A control with no view state entry counts as self-hosted.
                object viewState = this.ViewState["IsSelfHosted"];
                if (viewState == null)
                {
                    return true;
                }
                return (bool)this.ViewState["IsSelfHosted"];
            }
            set
            {
                this.ViewState["IsSelfHosted"] = value;
            }
        }

        private string _storagePath;
        [Description("Path to the documents storage")]
        public string StoragePath
        {
            get { return _storagePath; }
            set { _storagePath = value; }
        }

        private bool IsRegistered
        {
            get
            {
                // Reads as false when view state has no entry.
                object value = this.ViewState["IsRegistered"];
                if (value == null)
                {
                    return false;
                }
                return (bool)this.ViewState["IsRegistered"];
            }
            set
            {
                this.ViewState["IsRegistered"] = value;
            }
        }

        #endregion

        /// <summary>
        /// Raises the <see cref="E:Init"/> event and registers the widget when it is not registered yet.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // Registration is recorded in view state, so it runs at most once while that view
            // state persists. The flag is set even when the control is not self-hosted, in which
            // case nothing is registered.
            if (!IsRegistered)
            {
                if (this.IsSelfHosted)
                {
                    // Set Widgets storage path
                    WidgetFactory.SetRootStoragePath(this.StoragePath);
                    // Self-hosted mode
                    WidgetFactory.Initialize();
                    WidgetFactory.AddWidget(this.ID);
                }

                this.IsRegistered = true;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// Raises the <see cref="E:Load"/> event.
        /// </summary>
        /// <param name="e"> The <see cref="EventArgs"/> instance containing the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Event Bubble handler.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="args">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected override bool OnBubbleEvent(object source, EventArgs args)
        {
            bool handled = base.OnBubbleEvent(source, args);

            return handled;
        }

        /// <summary>
        /// Renders the contents of the control to the specified writer. This method is used primarily by control developers.
        /// </summary>
        /// <param name="writer">
        /// A <see cref="T:System.Web.UI.HtmlTextWriter"/> that represents the output stream to render HTML content on the client.
        /// </param>
        protected override void Render(HtmlTextWriter writer)
        {
            StringBuilder controlBuilder = new StringBuilder();

            // add StyleSheets and JavaScripts link block only onced
            if (this.IsSelfHosted)
            {
                controlBuilder.Append(WidgetFactory.CreateStylesLoadBlock().UseHttpHandlers(true));
                controlBuilder.Append(WidgetFactory.CreateScriptsLoadBlock().UseHttpHandlers(true));
            }
            // Doubled braces are escapes for string.Format. The output defines window[UniqueID] as
            // an empty function, e.g. window['ctl00$Builder1'] = function(){};.
            controlBuilder.Append(string.Format("<script type='text/javascript'>window['{0}'] = function(){{}};</script>", this.UniqueID));

            // The widget id is prefixed with "builder_", e.g. "builder_ctl00$Builder1", so it
            // differs from the window entry defined above.
            QuestionnaireBuilderWidget widget = (QuestionnaireBuilderWidget)WidgetFactory.
                AssemblyBuilder("builder_" + this.UniqueID).TemplateName(this.TemplatePath).OutputName(this.QuestionnaireName).OutputXml(this.OutputXml).Quality(this.ImagesQuality);
            controlBuilder.Append(widget.ToHtmlString());

            writer.Write(controlBuilder.ToString());

            // Child controls render after the widget markup already written.
            base.Render(writer);
        }
    }
}
