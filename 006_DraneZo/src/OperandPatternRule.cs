/*
 * Checks whether the execution context holds one of two accepted operand shapes and, if so, makes
 * the same three calls on it; otherwise it reports an error through ProtocolMessage.
 */
using System;
using System.Text;
using System.Threading;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using DraneZo;
using DraneZo.Text;
using DraneZo.Facades;

[Serializable()]
internal sealed class OperandPatternRule : ConfigurableComponent
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581232058);
    }
    public override bool Process(ExecutionContext b)
    {
        // Both accepted shapes, two NumericValue3 followed by either an ArrayNode or a
        // ConfigTable, get identical handling of three calls.
        if (b.__neda80eac4ea34327848de079(typeof(NumericValue3), typeof(NumericValue3), typeof(ArrayNode)))
        {
            b.__n8c4763d5e04cbe367d5eecd8();
            b.__n8c4763d5e04cbe367d5eecd8();
            b.__n8c4763d5e04cbe367d5eecd8();
        }
        else if (b.__neda80eac4ea34327848de079(typeof(NumericValue3), typeof(NumericValue3), typeof(ConfigTable)))
        {
            b.__n8c4763d5e04cbe367d5eecd8();
            b.__n8c4763d5e04cbe367d5eecd8();
            b.__n8c4763d5e04cbe367d5eecd8();
        }
        else
            ProtocolMessage.SendError(b, new NameOnlyHandler());
        // Returns true in every case, including after an error has been sent.
        return true;
    }
}
