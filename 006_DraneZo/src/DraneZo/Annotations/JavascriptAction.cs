/*
 * Wraps an action dictionary that holds a script, reads the script back from either a text entry
 * or a stream, and runs it. Execution builds a script context from a fixed list of sources and
 * loads the script text into it. When a field is given, the value left in the field wrapper is
 * then copied back to the field. CreateScriptHandlers builds the same sources without a field.
 */
using System.IO;
using DraneZo.Forms;
using System.Text;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents the action of processing the current document with the help of JavaScript functions.
    /// </summary>
    public sealed class JavascriptAction : PdfAction
    {
        /// <summary>
        /// Creates a new dictionary in the context from ServiceContainer4.GetInstance() and writes
        /// two entries: a fixed name entry and the script text.
        /// </summary>
        public JavascriptAction(string javaScript)
        {
            var d = ServiceContainer4.GetInstance();
            Dict = PdfObjectFactory.CreateStreamDictionary((DocumentContext)d, null);

            Dict.SetChild(MessageLookup.DecodeString(1580566002), PdfObjectFactory.CreateName(MessageLookup.DecodeString(1581218486)));
            Dict.SetChild(MessageLookup.DecodeString(1581203682), PdfObjectFactory.CreateStringObjectFromText(javaScript, (DocumentContext)Dict));
        }

        internal JavascriptAction(INamedValueMap action)
        {
            Dict = action;
        }

        /// <summary>
        /// Method to read JavaScript from Stream (can be single-byte or Unicode.
        /// </summary>
        /// <param name="stream">Stream to read from</param>
        /// <returns>String containing JavaScript.</returns>
        internal static string DecodeScriptText(Stream stream)
        {
            // The stream must be a MemoryStream, or the casts below throw InvalidCastException.
            // ToArray returns the whole buffer regardless of position, so the two bytes read here
            // serve only the byte-order test.
            var bytes = new byte[2];
            
            stream.Read(bytes, 0, 2);
            // FE FF is the UTF-16 big-endian byte order mark. Without it, including when fewer
            // than two bytes are read and the buffer stays zero, the whole content is decoded as
            // ASCII.
            if (bytes[0] == 0xFE && bytes[1] == 0xFF)
            {
                var temp = ((MemoryStream)stream).ToArray();
                
                // re-read array, skipping bom
                var bytesString = new byte[temp.Length - 2];
                for (int i = 0; i < bytesString.Length; i++)
                {
                    bytesString[i] = temp[i + 2];
                }
               

                // determine byte order: little-endian only when the second byte alone is null
                if (bytesString.Length < 2 || bytesString[0] == 0 || bytesString[1] != 0)
                {
                    // For example, bytes 00 41 after the mark decode as "A" big-endian, while 41
                    // 00 decode as "A" through Encoding.Unicode, which is little-endian.
                    return Encoding.BigEndianUnicode.GetString(bytesString);
                }

                return Encoding.Unicode.GetString(bytesString);
            }

            return Encoding.ASCII.GetString(((MemoryStream)stream).ToArray());
        }

        /// <summary>
        /// Gets/sets text of the JavaScript associated with current action.
        /// </summary>
        public string Script
        {
            get
            {
                // The text entry is tried first; if it is missing, the same key is tried as a
                // stream, and null is returned if neither is present.
                string script = CommonHelpers.GetStringEntry(Dict, MessageLookup.DecodeString(1581203682));
                if (script == null)
                {
                    Stream stream = CommonHelpers.GetStreamEntry(Dict, MessageLookup.DecodeString(1581203682));
                    if (stream != null)
                    {
                        return DecodeScriptText(stream);
                    }
                    return null;
                }
                return script;
            }
            set { Dict.AddChild(MessageLookup.DecodeString(1581203682), new EncodedText2((DocumentContext)Dict, value)); }
        }

        internal override void Execute(Document doc)
        {
            Execute(doc, null);
        }

        internal override void Initialize(DocumentContext doc)
        {
            // Runs once per instance; later calls return at once.
            if (IsInitialized)
            {
                return;
            }

            if (Dict.ContainsKey(MessageLookup.DecodeString(1581203682)) && Dict[MessageLookup.DecodeString(1581203682)].HasEpg())
            {
                var obj = (EncodedText2) Dict[MessageLookup.DecodeString(1581203682)].GetEpg();
                // Only script text owned by ServiceContainer4 is initialized against doc; the cast
                // throws if the entry holds another object type.
                if (obj.GetOwner() is ServiceContainer4)
                {
                    obj.Initialize(doc);
                }
            }
            base.Initialize(doc);
        }


        /// <summary>
        /// Runs the JavaScript against the specified document and, if given, the field.
        /// </summary>
        internal void Execute(Document doc, Field field)
        {
            FormFieldWrapper nfp = null;
            try
            {
                var interpreter = new ScriptContext2();

                if (field != null)
                {
                    var proxy = new FormFieldWrapper(field);
                    nfp = proxy;
                }
                
                interpreter.AddSource(new FieldPropertyAdapter());
                interpreter.AddSource(new TextBoxFieldDescriptor());
                interpreter.AddSource(new ComboBoxFieldTypeBinding());
                interpreter.AddSource(new CheckboxFieldDescriptor());
                // The evaluator gets the field wrapper, or null when no field was given.
                interpreter.AddSource(new PdfFormFunctionEvaluator(doc, nfp ));                
                interpreter.AddSource(new NumericConstantEvaluator());
                interpreter.AddSource(new DefaultHolder());
                interpreter.AddSource(new PointerTypeDescriptor());
                interpreter.AddSource(new NamedColorResolver());
                interpreter.AddSource(new DefaultBindings());

                interpreter.LoadFromText(Script);
            }
            catch (System.Exception ex)
            {
                // Any exception, including one from setting up the sources, goes to
                // CommonHelpers.IgnoreException, and execution continues to the copy-back step.
                CommonHelpers.IgnoreException(ex);
            }

            if (field != null && nfp!=null)
            {
                // The value is copied back only when the wrapper's value differs from the field's
                // current one.
                if (field.Value != nfp.GetValue())
                {
                    field.Value = nfp.GetValue();
                }
            }
            
        }
        
        internal static ScriptContext2 CreateScriptHandlers(Document doc)
        {
            // Uses the same sources in the same order as Execute, but the evaluator gets no field
            // wrapper and no script is loaded.
            var result = new ScriptContext2();
            result.AddSource(new FieldPropertyAdapter());
            result.AddSource(new TextBoxFieldDescriptor());
            result.AddSource(new ComboBoxFieldTypeBinding());
            result.AddSource(new CheckboxFieldDescriptor());
            result.AddSource(new PdfFormFunctionEvaluator(doc));
            result.AddSource(new NumericConstantEvaluator());
            result.AddSource(new DefaultHolder());
            result.AddSource(new PointerTypeDescriptor());
            result.AddSource(new NamedColorResolver());
            result.AddSource(new DefaultBindings());
            return result;
        }
    }
}
