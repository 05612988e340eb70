using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

/// <summary>
/// Contains a certificate verification algorithm based on certificates from the same collection.
/// </summary>
internal sealed class CertificateChainBuilder
{
    private readonly X509Certificate2Collection certificates;

    public CertificateChainBuilder(X509Certificate2Collection certificates)
    {
        this.certificates = certificates;
    }

    /// <summary>
    /// Searches for the root certificate and collects the chain of certificates leading to it.
    /// </summary>
    /// <returns>The root certificate or chain has been verified.</returns>
    internal bool TryBuildChain(X509Certificate2 certificate, out List<X509Certificate2> chain)
    {
        chain = new List<X509Certificate2>();
        return BuildVerifiedChain(certificate, chain);
    }

    /// <summary>
    /// A version of TryBuildChain that only verifies the chain without collecting it.
    /// </summary>
    /// <param name="certificate">Certificate.</param>
    /// <returns>Has been validated.</returns>
    internal bool IsChainValid(X509Certificate2 certificate)
    {
        return BuildVerifiedChain(certificate, null);
    }

    private bool BuildVerifiedChain(X509Certificate2 certificate, List<X509Certificate2> elements)
    {
        if (certificate == null)
        {
            return false;
        }

        using (X509Chain x509Chain = new X509Chain())
        {
            X509ChainPolicy policy = x509Chain.ChainPolicy;
            policy.TrustMode = X509ChainTrustMode.CustomRootTrust;
            policy.RevocationMode = X509RevocationMode.NoCheck;
            policy.DisableCertificateDownloads = true;
            policy.VerificationFlags = X509VerificationFlags.IgnoreNotTimeValid |
                                       X509VerificationFlags.IgnoreCtlNotTimeValid |
                                       X509VerificationFlags.IgnoreNotTimeNested |
                                       X509VerificationFlags.IgnoreInvalidBasicConstraints |
                                       X509VerificationFlags.IgnoreInvalidName |
                                       X509VerificationFlags.IgnoreInvalidPolicy |
                                       X509VerificationFlags.IgnoreWrongUsage;
            // Issuers and roots are taken only from the given collection.
            foreach (X509Certificate2 item in certificates)
            {
                policy.ExtraStore.Add(item);
                if (IsSelfSigned(item))
                {
                    policy.CustomTrustStore.Add(item);
                }
            }

            if (IsSelfSigned(certificate))
            {
                policy.CustomTrustStore.Add(certificate);
            }

            bool built;
            try
            {
                built = x509Chain.Build(certificate);
            }
            catch (CryptographicException)
            {
                built = false;
            }

            if (elements != null)
            {
                foreach (X509ChainElement element in x509Chain.ChainElements)
                {
                    elements.Add(element.Certificate);
                }
            }

            return built;
        }
    }

    internal static bool IsSelfSigned(X509Certificate2 cert)
    {
        return cert.Issuer == cert.Subject;
    }
}
