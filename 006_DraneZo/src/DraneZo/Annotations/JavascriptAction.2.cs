using System;
using System.Text;
using IO = System.IO;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents JavaScript action.
    /// </summary>
    public sealed class JavascriptAction : PdfAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JavascriptAction"/> class.
        /// </summary>
        /// <param name="javaScript">Java script string.</param>
        public JavascriptAction(string javaScript)
        {
            // With no document given, the dictionary is created on the ServiceHost2 instance.
            var document = ServiceHost2.GetInstance();
            InitActionPrototype(PdfObjectFactory.CreateDictionary((INodeContainer)document, default(bool?)));
            GetPrototype().Add("S", PdfObjectFactory.CreateName("JavaScript"));
            GetPrototype().Add("JS", PdfObjectFactory.CreateString(javaScript, (INodeContainer)GetPrototype()));
        }

        internal JavascriptAction(INamedNodeCollection dict)
        {
            this.InitActionPrototype(dict);
        }

        /// <summary>
        /// The stream must be a MemoryStream, or the cast throws. ToArray returns the whole buffer
        /// regardless of position, so the two bytes read here are used only for the test.
        /// </summary>
        internal static string DecodeStringFromStream(IO::Stream stream)
        {
            var signature = new byte[2];
            // read zero mark and byte order mark
            stream.Read(signature, 0, 2);
            // Only FE FF is treated as a marker. Those two bytes are dropped, and the text is read
            // as big-endian, e.g. FE FF 00 41 gives "A", unless only its second byte is zero. Any
            // other data is decoded whole as ASCII, including its first two bytes, and bytes above
            // 0x7F become '?'.
            if (signature[0] == 0xFE && signature[1] == 0xFF)
            {
                byte[] bytes = ((IO::MemoryStream)stream).ToArray();
                // ignore byte order mark, it would be '0x00FE' or '0xFFFE'
                var array = new byte[bytes.Length - 2];
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = bytes[i + 2];
                }

                if (array.Length < 2 || array[0] == 0 || array[1] != 0)
                {
                    // big endian unicode encoding
                    return Encoding.BigEndianUnicode.GetString(array);
                }
                // little endian unicode encoding
                return Encoding.Unicode.GetString(array);
            }

            // ascii encoding
            return Encoding.ASCII.GetString(((IO::MemoryStream)stream).ToArray());
        }

        /// <summary>
        /// Gets or sets script to execute.
        /// </summary>
        public string Script
        {
            get
            {
                byte[] bytes;
                int i;
                IO.Stream stream;
                byte[] signature;
                // The script may be stored as a string or as a stream. The string form wins, and
                // null is returned when neither exists.
                string stringValue = PdfUtilities.ReadStringItem(GetPrototype(), "JS");
                if (stringValue == null)
                {
                    // The stream form is decoded by the same rules as DecodeStringFromStream.
                    stream = PdfUtilities.ReadStreamItem(GetPrototype(), "JS");
                    if (stream != null)
                    {
                        signature = new byte[2];
                        // read zero mark and byte order mark
                        stream.Read(signature, 0, 2);
                        if (signature[0] == 0xFE && signature[1] == 0xFF)
                        {
                            byte[] tmp = ((IO::MemoryStream)stream).ToArray();
                            // ignore byte order mark, it would be '0x00FE' or '0xFFFE'
                            bytes = new byte[tmp.Length - 2];
                            for (i = 0; i < bytes.Length; i++)
                            {
                                bytes[i] = tmp[i + 2];
                            }

                            if (bytes.Length < 2 || bytes[0] == 0 || bytes[1] != 0)
                            {
                                // big endian unicode encoding
                                return Encoding.BigEndianUnicode.GetString(bytes);
                            }
                            else
                            {
                                // little endian unicode encoding
                                return Encoding.Unicode.GetString(bytes);
                            }
                        }
                        else
                        {
                            // ascii encoding
                            return Encoding.ASCII.GetString(((IO::MemoryStream)stream).ToArray());
                        }
                    }
                    return null;
                }
                else
                {
                    return stringValue;
                }
            }

            set
            {
                // The script is always written as a string, which replaces a stream-form script.
                GetPrototype().Set("JS", new PdfString((INodeContainer)GetPrototype(), value));
            }
        }

        /// <summary>
        /// Binds scripts to document.
        /// </summary>
        /// <param name="document">The document to which scripts should be bound.</param>
        internal override void RunScript(Document document)
        {
            // Document-level scripts run with no field bound.
            this.RunScriptForField(document, null);
        }

        internal override void Initialize(INodeContainer doc)
        {
            if (this.IsInitialized)
            {
                return;
            }
            else
            {
                if (!GetPrototype().Contains("JS") || !GetPrototype()["JS"].CheckType())
                {
                    return;
                }

                var scrlit = (PdfString)GetPrototype()["JS"].ToPdfString();
                if (scrlit.Clone() is ServiceHost2)
                {
                    scrlit.EnsureType(doc);
                }

                base.Initialize(doc);
            }
        }


        internal void RunScriptForField(Document document, Forms.Field field)
        {
            FormFieldState fieldjs = null;
            try
            {
                JavascriptEngine jsDocument = new JavascriptEngine();

                // if form field is existed then this js should be related with a form field
                if (field != null)
                {
                    // The field state is wrapped so the script can change the value. The value is
                    // copied back to the field after processing.
                    FormFieldState jsField = new FormFieldState(field);
                    fieldjs = jsField;
                }

                // Registers the same handler set as CreateJavascriptEngine, plus the field state.
                jsDocument.AddObject(new JavascriptHandlerOne());
                jsDocument.AddObject(new JavascriptHandlerTwo());
                jsDocument.AddObject(new JavascriptHandlerThree());
                jsDocument.AddObject(new JavascriptHandlerFour());
                jsDocument.AddObject(new JavascriptDocumentHandler(document, fieldjs));
                jsDocument.AddObject(new JavascriptHandlerFive());
                jsDocument.AddObject(new JavascriptHandlerSix());
                jsDocument.AddObject(new JavascriptHandlerSeven());
                jsDocument.AddObject(new JavascriptHandlerEight());
                jsDocument.AddObject(new JavascriptHandlerNine());
                jsDocument.Process(Script);
            }
            catch (Exception e) // catch all exceptions
            {
                PdfUtilities.IgnoreError(e);
            }

            // if form field is existed then pass the value to field
            if (field != null && fieldjs != null)
            {
                // The field is assigned only when the script produced a different value.
                if (field.Value != fieldjs.GetValue())
                {
                    field.Value = fieldjs.GetValue();
                }
            }
        }

        /// <summary>
        /// Builds the same engine without a field. The caller runs Process itself.
        /// </summary>
        internal static JavascriptEngine CreateJavascriptEngine(Document document)
        {
            JavascriptEngine jsDocument = new JavascriptEngine();

            jsDocument.AddObject(new JavascriptHandlerOne());
            jsDocument.AddObject(new JavascriptHandlerTwo());
            jsDocument.AddObject(new JavascriptHandlerThree());
            jsDocument.AddObject(new JavascriptHandlerFour());
            jsDocument.AddObject(new JavascriptDocumentHandler(document));
            jsDocument.AddObject(new JavascriptHandlerFive());
            jsDocument.AddObject(new JavascriptHandlerSix());
            jsDocument.AddObject(new JavascriptHandlerSeven());
            jsDocument.AddObject(new JavascriptHandlerEight());
            jsDocument.AddObject(new JavascriptHandlerNine());
            return jsDocument;
        }
    }
}
