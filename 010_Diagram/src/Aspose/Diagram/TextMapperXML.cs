/*
 * Reads a shape's Text element into the Text object's ordered value list, where plain runs and Cp,
 * Pp, Tp and Fld markers are appended in the order they occur. ReadChildElements drives the read:
 * text is wrapped as Txt, and each tag is sent to its loader through PropKeyMapperXML. Writing
 * emits only the Text property of that list as the element's string content.
 */
using System;

namespace Aspose.Diagram
{
    internal class TextMapperXML : StorageListMapperXML
    {
        #region Fields

        private Text m_Text;
        private Shape m_Shape; // Needed for Fld

        #endregion

        #region Constructors

        /// <summary>
        /// The base is given shape.Text.Element, so both shape and its Text must be non-null.
        /// </summary>
        public TextMapperXML(Shape shape, XmlHelper xmlHelper)
            : base(shape.Text.Element, xmlHelper)
        {
            m_Text = shape.Text;
            m_Shape = shape;
        }

        #endregion

        #region Methods

        protected override void FillKeyFunc()
        {
            // Only loaders are registered here, each in slot 0, which is the index
            // ReadChildElements invokes.
            PropKeyMapperXML.Add(VisioConstants.TAG_CP, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadCp") });
            PropKeyMapperXML.Add(VisioConstants.TAG_PP, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadPp") });
            PropKeyMapperXML.Add(VisioConstants.TAG_TP, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadTp") });
            PropKeyMapperXML.Add(VisioConstants.TAG_FLD, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadFld") });
        }


        protected override void ReadChildElements()
        {
            // The helper fills param with either the next text run or the next tag name, and sets
            // textRead to say which one it is.
            StringOutParameter param = new StringOutParameter();
            param.Value = string.Empty;

            BoolInParameter textRead = new BoolInParameter();
            textRead.Value = false;

            // Start to read //Text
            this.XmlHelper.GetString(true);
            // The Text element's own name is passed so the loop stops at that element's end. For
            // example, a text run, then a Cp tag, then another run yields three calls: Txt,
            // LoadCp, Txt.
            while (this.XmlHelper.GetString(textRead, param, m_Text.Element.NameXml))
            {
                try
                {
                    if (textRead.Value)
                    {
                        // Read Text
                        m_Text.Value.Add(new Txt(param.Value));
                    }
                    else
                    {
                        // Call processing procedures for local values.
                        PropKeyMapperXML.Invoke(param.Value, 0, new object[0]);
                    }
                }
                catch (Exception ex)
                {
                    // A failing child is logged by name and skipped with GetBool(false), so one
                    // bad tag does not stop the rest of the text from loading.
                    ErrorLoggerServices.GetLogger().Error("The next tag was ignored: " + param.Value + " in " + m_Text.Element.Name + ". " + ex.Message);
                    this.XmlHelper.GetBool(false);
                }
            }
            // termination reading process of //Text
            this.XmlHelper.GetBool(false);
        }


        protected override void SaveChildElements()
        {
            // Only the Text of the value list is written as string content; no markers are written
            // here.
            XmlPIWriter.WriteString(m_Text.Value.Text);
        }


        #region Loads


        public void LoadCp()
        {
            // int.MinValue is the fallback and serves as a marker for a missing IX, in which case
            // no Cp is added.
            int tmp = this.XmlHelper.GetInt(VisioConstants.TAG_IX, int.MinValue);
            if (tmp != int.MinValue)
            {
                m_Text.Value.Add(new Cp(tmp));
            }
        }


        public void LoadPp()
        {
            int tmp = this.XmlHelper.GetInt(VisioConstants.TAG_IX, int.MinValue);
            if (tmp != int.MinValue)
            {
                m_Text.Value.Add(new Pp(tmp));
            }
        }


        public void LoadTp()
        {
            int tmp = this.XmlHelper.GetInt(VisioConstants.TAG_IX, int.MinValue);
            if (tmp != int.MinValue)
            {
                m_Text.Value.Add(new Tp(tmp));
            }
        }


        public void LoadFld()
        {

            // Fld uses the same IX check as the other markers but also receives the owning shape.
            int tmp = this.XmlHelper.GetInt(VisioConstants.TAG_IX, int.MinValue);
            if (tmp != int.MinValue)
            {
                m_Text.Value.Add(new Fld(tmp, m_Shape));
            }

            StringOutParameter param = new StringOutParameter();
            param.Value = string.Empty;

            BoolInParameter read = new BoolInParameter();
            // Reads on up to the Fld tag with a fresh flag and holder whose values are not used,
            // so the field's inner content does not become a Txt run in the main loop.
            this.XmlHelper.GetString(read, param, VisioConstants.TAG_FLD);
        }


        #endregion

        #endregion  //Methods

    }
}
