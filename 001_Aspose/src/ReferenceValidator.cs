/*
 * Checks a certificate and candidate data sources against an export request, raising
 * CodedException on each failed rule and wrapping any underlying error as its inner exception. The
 * extension check, validity-time check, owner-list match, usage and depth limits, and signature
 * check each stand alone and return normally on success. BuildResult gathers candidate sources
 * from the request's stores by the issuer's names and resolves a chain for each one. RunQuery
 * hands the resulting context and the request to ChainResolver.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

internal static class ReferenceValidator
{
    /// <summary>
    /// Every OID the request excludes must be absent from the certificate, and every OID it
    /// requires must be present; the first violation stops the check.
    /// </summary>
    internal static void ValidateNameLists(CertificateWrapper2 certificate, ExportRequest request)
    {
        foreach (string oid in request.GetExcludedOids())
        {
            if (certificate.GetExtensionsByOid(oid) != null)
            {
                throw new CodedException(StringTable.GetString(-301618076) + oid + StringTable.GetString(-301356944));
            }
        }
        foreach (string oid in request.GetRequiredOids())
        {
            if (certificate.GetExtensionsByOid(oid) == null)
            {
                throw new CodedException(StringTable.GetString(-301617760) + oid + StringTable.GetString(-301356944));
            }
        }
    }

    /// <summary>
    /// Only DateRangeException and PatchException are converted here, both to the same message;
    /// other exceptions pass through unchanged.
    /// </summary>
    internal static void ApplyTimestamp(CertificateWrapper2 certificate, DateTime time)
    {
        try
        {
            certificate.CheckValidityAt(time);
        }
        catch (DateRangeException rangeError)
        {
            throw new CodedException(StringTable.GetString(-301617691), rangeError);
        }
        catch (PatchException patchError)
        {
            throw new CodedException(StringTable.GetString(-301617691), patchError);
        }
    }

    /// <summary>
    /// Succeeds as soon as one request source matches, either by the formatted subject name or by
    /// equality with the source itself; with no match, including an empty source list, it throws.
    /// </summary>
    internal static void CheckOwnerList(DataSource source, ExportRequest request)
    {
        foreach (ExpressionSource entry in request.GetSources())
        {
            IDictionary<ObjectIdentifier, string> names = ConfigDefaults.OidNames;
            if (source.GetSubject().Format(false, names).Equals(entry.GetName()) || source.Equals(entry.GetSource()))
            {
                return;
            }
        }
        throw new CodedException(StringTable.GetString(-301617869));
    }

    /// <summary>
    /// A null usage-flag array is accepted; otherwise at least one of the first two flags must be
    /// set.
    /// </summary>
    internal static void CheckLimits(DataSource source, ExportRequest request)
    {
        if (source.GetUsageFlags() != null && !source.GetUsageFlags()[0] && !source.GetUsageFlags()[1])
        {
            throw new CodedException(StringTable.GetString(-301617793));
        }
        // Only a depth of -1 is accepted.
        if (source.GetMaxDepth() != -1)
        {
            throw new CodedException(StringTable.GetString(-301620582));
        }
    }

    /// <summary>
    /// A CodedException from resolution is rewrapped with this method's own message; other
    /// exception types pass through.
    /// </summary>
    internal static DescriptorBase RunQuery(ExportContext2 context, ExportRequest request)
    {
        ChainResolver resolver = new ChainResolver();
        try
        {
            return resolver.Resolve(context, request);
        }
        catch (CodedException inner)
        {
            throw new CodedException(StringTable.GetString(-301620522), inner);
        }
    }

    /// <summary>
    /// A signature that verifies returns at once; a false result throws with a null inner
    /// exception, and a thrown error becomes the inner exception.
    /// </summary>
    internal static void CheckNameContains(CertificateWrapper2 certificate, DataSource source)
    {
        Exception failure = null;
        try
        {
            if (certificate.IsSignatureValid(source.GetKey()))
            {
                return;
            }
        }
        catch (Exception error)
        {
            failure = error;
        }
        throw new CodedException(StringTable.GetString(-301620619), failure);
    }

    /// <summary>
    /// Candidates are collected into one set, so a source found under several names is resolved
    /// only once.
    /// </summary>
    internal static ExportContext2 BuildResult(CertificateWrapper2 certificate, ExportRequest request)
    {
        HashSet<DataSource> candidates = new HashSet<DataSource>();
        if (certificate.GetIssuer().GetAlternateNames() != null)
        {
            Criteria criteria = new Criteria();
            criteria.SetValue(certificate.GetIssuer().GetPrimaryName());
            ConfigDefaults[] alternates = certificate.GetIssuer().GetAlternateNames();
            for (int index = 0; index < alternates.Length; index++)
            {
                try
                {
                    criteria.SetValue(alternates[index]);
                    ItemCollector.Collect(candidates, criteria, request.GetStores());
                }
                catch (Exception error) when (!(error is CodedException))
                {
                    throw new CodedException(StringTable.GetString(-301839493), error);
                }
            }
            // The count covers the whole set, so this only fails if no alternate name found
            // anything.
            if (candidates.Count < 1)
            {
                throw new CodedException(StringTable.GetString(-301620304));
            }
        }
        if (certificate.GetIssuer().GetFallbackNames() != null)
        {
            Criteria fallbackCriteria = new Criteria();
            ConfigDefaults[] fallbacks = certificate.GetIssuer().GetFallbackNames();
            for (int index = 0; index < fallbacks.Length; index++)
            {
                try
                {
                    fallbackCriteria.SetValue(fallbacks[index]);
                    ItemCollector.Collect(candidates, fallbackCriteria, request.GetStores());
                }
                catch (Exception error) when (!(error is CodedException))
                {
                    throw new CodedException(StringTable.GetString(-301839493), error);
                }
            }
            // Candidates from the alternate-name pass also count toward this check.
            if (candidates.Count < 1)
            {
                throw new CodedException(StringTable.GetString(-301620273));
            }
        }
        DiagnosticReport report = null;
        TraversalOptions options = TraversalOptions.CreateFrom(request);
        CodedException failure = null;
        // Each candidate overwrites the previous report, and a failure on any candidate is kept,
        // so one failed candidate makes the method throw after the loop even if another resolved.
        foreach (DataSource candidate in candidates)
        {
            Criteria target = new Criteria();
            target.SetValue(candidate);
            options.SetTargetSelector(target);
            FallbackResolver resolver = new FallbackResolver();
            try
            {
                report = resolver.Resolve(options);
            }
            catch (EvaluationException error)
            {
                failure = new CodedException(StringTable.GetString(-301620370), error);
            }
        }
        if (failure != null)
        {
            throw failure;
        }
        // The result is the owner taken from the report of the last candidate resolved.
        return report.GetOwner();
    }
}
