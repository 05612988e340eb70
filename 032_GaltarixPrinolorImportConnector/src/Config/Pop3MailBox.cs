/*
 * Mailbox input settings covering POP3, IMAP, EWS, MSGraph and SMTP outbound through eProtocol,
 * plus the SSL mode, folder names and polling options. The defaults are port 110 and the folder
 * "Inbox".
 */
namespace Galtarix.PRINOLOR.ImportConnector.Config
{
  public class Pop3MailBox : PassiveInput
  {
    public enum eUseSSL
    {
      NO = 0,
      YES,
      STARTTSL
    }
    public enum eProtocol
    {
      POP3=0,
      IMAP,
      EWS,
      MSGraph,
      SMTPOUTBOUND
    }
    public enum eIMAPMode
    {
      SingleInstance =0,
      MultiInstance
    }
    public string Host;
    public eUseSSL SSL;
    public int Port = 110;
    public string ProcessedFolderName = string.Empty;
    public string PollFolderName = "Inbox";
    public eProtocol Protocol;
    public bool KeepOnServer;
    public bool EnableImpersonation;
    public bool PollSubFolders;
    public eIMAPMode ImapMode;
    public bool EwsEnableNTLM;
    public bool LeaveMessagesUnread;
  }




}
