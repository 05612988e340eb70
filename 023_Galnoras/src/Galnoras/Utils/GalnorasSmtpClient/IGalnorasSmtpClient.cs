/*
 * SMTP sender exposing read-only Host, Port and EnableSsl, and Send for messages.
 */
namespace Galnoras.Utils.GalnorasSmtpClient
{
    public interface IGalnorasSmtpClient
    {
        string Host { get; }

        int Port { get; }

        bool EnableSsl { get; }

        void Send(GalnorasSmtpMessage message);
    }
}
