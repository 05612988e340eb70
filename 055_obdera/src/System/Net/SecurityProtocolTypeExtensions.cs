/*
 * Exposes the framework's SecurityProtocolType values as static fields, so the TLS and SSL
 * protocol choices can be read by name.
 */
namespace System.Net
{
    class SecurityProtocolTypeExtensions
    {
        public static SecurityProtocolType Tls12 = SecurityProtocolType.Tls12;

        public static SecurityProtocolType Tls11 = SecurityProtocolType.Tls11;

        public static SecurityProtocolType Tls = SecurityProtocolType.Tls;

        public static SecurityProtocolType Ssl3 = SecurityProtocolType.Ssl3;

        public static SecurityProtocolType SystemDefault = SecurityProtocolType.SystemDefault;
    }
}
