/*
 * Enforces usage limits when no license or activation is present. Each check increments one of two
 * counters held by the SharedCounters instance and throws with a table message once that counter
 * passes a fixed threshold. The XBRL, inline XBRL and OFX variants first resolve a status from the
 * document or its config. That status counts as licensed when it reads back as Licensed, so the
 * counter is not touched. Calls that use the same limit share a single counter, whatever the
 * document type.
 */
using Aspose.Finance.Xbrl;
using Aspose.Finance.Xbrl.Inline;
using System;

internal sealed class DocumentSetup
{
    public DocumentSetup()
    {
    }

    public static readonly string firstLimitMessage = StringTable2.fmp(1901580242);
    public static readonly string secondLimitMessage = StringTable2.fmp(1901580167);
    /// <summary>
    /// True when the license loader reports Licensed or BalanceSync reports Activated.
    /// </summary>
    public static bool IsLicensed()
    {
        return ((LicenseLoader.CheckStatus() == LicenseStatus.Licensed) || (BalanceSync.IsActivated() == EnvironmentStatus.Activated));
    }

    public static bool IsLicensed(LicenseStatus2 productCode)
    {
        // Also accepts a status resolved from a document or config entry, when that status equals
        // Licensed.
        return ((LicenseLoader.CheckStatus() == LicenseStatus.Licensed) || (BalanceSync.IsActivated() == EnvironmentStatus.Activated) || (productCode == LicenseStatus2.Licensed));
    }

    internal static void CheckFirstLimit()
    {
        if (!IsLicensed())
        {
            SharedCounters.GetInstance().indices[0]++;
            // Throws once counter + 0xcd reaches 256. A count of 50 gives 255 and passes; the next
            // call gives 256 and throws. The counter keeps rising, so every later unlicensed call
            // throws as well.
            if ((SharedCounters.GetInstance().indices[0] + 0xcd) >> 8 != 0)
            {
                throw new Exception(firstLimitMessage);
            }
        }
    }

    internal static void CheckSecondLimit()
    {
        if (!IsLicensed())
        {
            // Same threshold as the first limit, counted on offsets[0] instead of indices[0].
            SharedCounters.GetInstance().offsets[0]++;
            if ((SharedCounters.GetInstance().offsets[0] + 0xcd) >> 8 != 0)
            {
                throw new Exception(secondLimitMessage);
            }
        }
    }

    /// <summary>
    /// The document and config are used only to resolve a status; a null document or config simply
    /// skips that source.
    /// </summary>
    internal static void EnforceXbrlFirstLimit(XbrlDocument doc, IOConfig conf)
    {
        LicenseStatus2 productCode = ResolveXbrlStatus(doc, conf);
        if (!IsLicensed(productCode))
        {
            SharedCounters.GetInstance().indices[0]++;
            if ((SharedCounters.GetInstance().indices[0] + 0xcd) >> 8 != 0)
            {
                throw new Exception(firstLimitMessage);
            }
        }
    }

    internal static void EnforceXbrlSecondLimit(XbrlDocument doc, IOConfig conf)
    {
        LicenseStatus2 productCode = ResolveXbrlStatus(doc, conf);
        if (!IsLicensed(productCode))
        {
            SharedCounters.GetInstance().offsets[0]++;
            if ((SharedCounters.GetInstance().offsets[0] + 0xcd) >> 8 != 0)
            {
                throw new Exception(secondLimitMessage);
            }
        }
    }

    internal static void EnforceInlineXbrlFirstLimit(InlineXbrlDocument doc, IOConfig conf)
    {
        LicenseStatus2 productCode = ResolveInlineXbrlStatus(doc, conf);
        if (!IsLicensed(productCode))
        {
            SharedCounters.GetInstance().indices[0]++;
            if ((SharedCounters.GetInstance().indices[0] + 0xcd) >> 8 != 0)
            {
                throw new Exception(firstLimitMessage);
            }
        }
    }

    internal static void EnforceInlineXbrlSecondLimit(InlineXbrlDocument doc, IOConfig conf)
    {
        LicenseStatus2 productCode = ResolveInlineXbrlStatus(doc, conf);
        if (!IsLicensed(productCode))
        {
            SharedCounters.GetInstance().offsets[0]++;
            if ((SharedCounters.GetInstance().offsets[0] + 0xcd) >> 8 != 0)
            {
                throw new Exception(secondLimitMessage);
            }
        }
    }

    internal static void EnforceOfxRequestFirstLimit(Aspose.Finance.Ofx.OfxRequestDocument doc, Aspose.Finance.Ofx.IOConfig conf)
    {
        LicenseStatus2 productCode = ResolveOfxRequestStatus(doc, conf);
        if (!IsLicensed(productCode))
        {
            SharedCounters.GetInstance().indices[0]++;
            if ((SharedCounters.GetInstance().indices[0] + 0xcd) >> 8 != 0)
            {
                throw new Exception(firstLimitMessage);
            }
        }
    }

    internal static void EnforceOfxRequestSecondLimit(Aspose.Finance.Ofx.OfxRequestDocument doc, Aspose.Finance.Ofx.IOConfig conf)
    {
        LicenseStatus2 productCode = ResolveOfxRequestStatus(doc, conf);
        if (!IsLicensed(productCode))
        {
            SharedCounters.GetInstance().offsets[0]++;
            if ((SharedCounters.GetInstance().offsets[0] + 0xcd) >> 8 != 0)
            {
                throw new Exception(secondLimitMessage);
            }
        }
    }

    internal static void EnforceOfxResponseFirstLimit(Aspose.Finance.Ofx.OfxResponseDocument doc, Aspose.Finance.Ofx.IOConfig conf)
    {
        LicenseStatus2 productCode = ResolveOfxResponseStatus(doc, conf);
        if (!IsLicensed(productCode))
        {
            SharedCounters.GetInstance().indices[0]++;
            if ((SharedCounters.GetInstance().indices[0] + 0xcd) >> 8 != 0)
            {
                throw new Exception(firstLimitMessage);
            }
        }
    }

    internal static void EnforceOfxResponseSecondLimit(Aspose.Finance.Ofx.OfxResponseDocument doc, Aspose.Finance.Ofx.IOConfig conf)
    {
        LicenseStatus2 productCode = ResolveOfxResponseStatus(doc, conf);
        if (!IsLicensed(productCode))
        {
            SharedCounters.GetInstance().offsets[0]++;
            if ((SharedCounters.GetInstance().offsets[0] + 0xcd) >> 8 != 0)
            {
                throw new Exception(secondLimitMessage);
            }
        }
    }

    /// <summary>
    /// The document's entry is checked after the config's and overrides it. NoVenture is returned
    /// when neither source has an entry.
    /// </summary>
    internal static LicenseStatus2 ResolveXbrlStatus(XbrlDocument doc, IOConfig conf)
    {
        CacheEntry check = null;
        if ((conf != null) && (conf.options != null))
        {
            check = conf.options;
        }
        if ((doc != null) && (doc.cache != null))
        {
            check = doc.cache;
        }
        if (check != null)
        {
            return ReadStatus(check);
        }
        return LicenseStatus2.NoVenture;
    }

    internal static LicenseStatus2 ResolveInlineXbrlStatus(InlineXbrlDocument doc, IOConfig conf)
    {
        CacheEntry check = null;
        if ((conf != null) && (conf.options != null))
        {
            check = conf.options;
        }
        if ((doc != null) && (doc.validationState != null))
        {
            check = doc.validationState;
        }
        if (check != null)
        {
            return ReadStatus(check);
        }
        return LicenseStatus2.NoVenture;
    }

    internal static LicenseStatus2 ResolveOfxRequestStatus(Aspose.Finance.Ofx.OfxRequestDocument doc, Aspose.Finance.Ofx.IOConfig conf)
    {
        CacheEntry check = null;
        if ((conf != null) && (conf.ioOptions != null))
        {
            check = conf.ioOptions;
        }
        if ((doc != null) && (doc.contentHandler != null))
        {
            check = doc.contentHandler;
        }
        if (check != null)
        {
            return ReadStatus(check);
        }
        return LicenseStatus2.NoVenture;
    }

    internal static LicenseStatus2 ResolveOfxResponseStatus(Aspose.Finance.Ofx.OfxResponseDocument doc, Aspose.Finance.Ofx.IOConfig conf)
    {
        CacheEntry check = null;
        if ((conf != null) && (conf.ioOptions != null))
        {
            check = conf.ioOptions;
        }
        if ((doc != null) && (doc.licenseInfo != null))
        {
            check = doc.licenseInfo;
        }
        if (check != null)
        {
            return ReadStatus(check);
        }
        return LicenseStatus2.NoVenture;
    }

    /// <summary>
    /// Combines the entry's hash code by XOR with the pairwise sums of a local array. The entry's
    /// key is cast to a status only when the result equals its timestamp; otherwise, or for a null
    /// entry, the result is NoVenture.
    /// </summary>
    private static LicenseStatus2 ReadStatus(CacheEntry L)
    {
        LicenseStatus2 status = LicenseStatus2.NoVenture;
        if (L != null)
        {
            long[] numArray = new long[] { 0L, 0L, 0L, 0L, 0L, 0L, 0L, 0L };
            long num5 = numArray[0] + numArray[1];
            long num6 = numArray[2] + numArray[3];
            long num8 = numArray[4] + numArray[5];
            long num7 = numArray[6] + numArray[7];
            long num = (((((long) L.GetHashCode()) ^ num5) ^ num6) ^ num8) ^ num7;
            if (num == L.timestamp)
            {
                status = (LicenseStatus2) L.key;
            }
        }
        return status;
    }
}
