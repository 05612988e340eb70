using System;
using System.Text;
using System.Web;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Security.Cryptography;

[Serializable()]
internal sealed class SerializableValueHandler : LazyTypeBase
{
    private bool initialized = false;
    public SerializableValueHandler() : base()
    {
        if (!initialized)
        {
            this.InitializeAllowedTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// Serialization constructor: no state is restored and allowedTypes is not initialized.
    /// </summary>
    public SerializableValueHandler(System.Runtime.Serialization.SerializationInfo info,
           System.Runtime.Serialization.StreamingContext context) : base()
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580473778);
    }

    private void InitializeAllowedTypes()
    {
        allowedTypes = new Type[] { typeof(ProtocolMessage) };
    }

    public override bool Process(ExecutionContext context)
    {
        context.__n8c4763d5e04cbe367d5eecd8();

        return true;
    }
}
