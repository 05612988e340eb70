/*
 * A script-visible error event that carries the message, file name, line, column and error object
 * of a failure. Each of these is a read-only property with a private setter. The private
 * constructor copies all five values out of an ErrorInfo init record. The internal constructor
 * sets only Error from the exception and leaves the others at their defaults. ErrorInfo stores the
 * values under decoded string keys through the base EventInit indexer.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("ErrorEvent")]
[Scope(ElementKind.Global)]
internal partial class ParseError2 : DomEvent
{

    [ConstructorMarker]
    private ParseError2(ParseError2.ErrorInfo data) : base(StringDecoder2.GetString(1580488331), data)
    {
        this.Message = data.GetMessage();
        this.FileName = data.GetFileName();
        this.ColNo = data.GetColumnNumber();
        this.LineNo = data.GetLineNumber();
        this.Error = data.GetError();
    }

    /// <summary>
    /// Message, FileName, LineNo and ColNo stay null or zero here, even though data is still passed
    /// to the base event.
    /// </summary>
    internal ParseError2(Exception ex, ParseError2.ErrorInfo data) : base(StringDecoder2.GetString(1580488331), data)
    {
        this.Error = ex;
    }

    [Tag("message")]
    public string Message
    {
        get
        {
            return this.message;
        }
        private set
        {
            this.message = value;
        }
    }

    [Tag("filename")]
    public string FileName
    {
        get
        {
            return this.fileName;
        }
        private set
        {
            this.fileName = value;
        }
    }

    [Tag("lineno")]
    public uint LineNo
    {
        get
        {
            return this.lineNo;
        }
        private set
        {
            this.lineNo = value;
        }
    }

    [Tag("colno")]
    public uint ColNo
    {
        get
        {
            return this.colNo;
        }
        private set
        {
            this.colNo = value;
        }
    }

    [Tag("error")]
    public object Error
    {
        get
        {
            return this.error;
        }
        private set
        {
            this.error = value;
        }
    }

    private string message;

    private string fileName;

    private uint lineNo;

    private uint colNo;

    private object error;

    internal sealed partial class ErrorInfo : DomEvent.EventInit
    {

        /// <summary>
        /// Each setter stores its value through the base EventInit indexer, and the private
        /// constructor reads it back through the matching getter.
        /// </summary>
        public void SetMessage(string value)
        {
            base[StringDecoder2.GetString(1580488351)] = value;
        }

        public void SetFileName(string value)
        {
            base[StringDecoder2.GetString(1580437074)] = value;
        }

        public void SetLineNumber(uint value)
        {
            base[StringDecoder2.GetString(1580437091)] = value;
        }

        public void SetColumnNumber(uint value)
        {
            base[StringDecoder2.GetString(1580437110)] = value;
        }

        public void SetError(object value)
        {
            // Uses the same decoded key as the event type string passed to the base constructor.
            base[StringDecoder2.GetString(1580488331)] = value;
        }
    }
}
