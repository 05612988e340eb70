/*
 * Outbound SMTP settings that reuse Pop3MailBox.eProtocol, fixed by default to SMTPOUTBOUND, with
 * SSL set to ONREQUEST by default.
 */
namespace Galtarix.PRINOLOR.ImportConnector.Config
{
  public class SmtpOutboundMailBox : PassiveInput
  {
    public enum eSmtpOutboundSSL
    {
      NEVER = 0,
      ALWAYS,
      ONREQUEST
    };

    public bool OverrideSmtpOutboundMCConfig = false;
    public string Host;
    public int Port;
    public eSmtpOutboundSSL SSL = eSmtpOutboundSSL.ONREQUEST;
    public Pop3MailBox.eProtocol Protocol = Pop3MailBox.eProtocol.SMTPOUTBOUND;
  }
}
