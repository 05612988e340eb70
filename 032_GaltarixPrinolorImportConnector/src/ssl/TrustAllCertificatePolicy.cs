/*
 * Certificate policy whose constructor changes process-wide ServicePointManager protocols and
 * whose check accepts a certificate only when no problem is reported.
 */
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;


namespace Galtarix.PRINOLOR.ImportConnector.ssl
{
    public class TrustAllCertificatePolicy : ICertificatePolicy
    {

        public TrustAllCertificatePolicy()
        {

            // Turns on TLS 1.1 and 1.2, then clears SSL 3 and TLS 1.0; this applies to every later
            // connection in the process.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            ServicePointManager.SecurityProtocol &= ~SecurityProtocolType.Ssl3;
            ServicePointManager.SecurityProtocol &= ~SecurityProtocolType.Tls;

        }

        public bool CheckValidationResult(ServicePoint sp,
                                                                                 X509Certificate cert,
                                                                                 WebRequest req,
                                                                                 int problem)
        {


            // Any nonzero problem code rejects the certificate.
            return problem == 0;


        }
    }

}
