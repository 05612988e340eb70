/*
 * Keeps one shared instance whose level number drives the license answers. At construction it also
 * picks a layout and two connection values from an environment check. GetLicenseType,
 * IsTrialEdition and GetLicenseTypeFor read the level of the current instance. ResetInstance
 * builds a new instance; ResetLevel only sets the level back to 4096. GetBalance queries a view
 * built from the layout and the two values, using the stored account id and key, and then looks up
 * an amount by title. Several members forward to ResourceLoader7 and pass this instance along.
 */
using System;

internal sealed class LicenseManager
{
    private string accountId;
    private string accountKey;

    private ColorLayout mode;
    private string primaryValue;
    private string secondaryValue;

    /// <summary>
    /// GetLicenseType reports gebq only at exactly 256, and IsTrialEdition needs 257 to 271, so
    /// 4096 gives gebr and no trial.
    /// </summary>
    private int level = 4096;

    /// <summary>
    /// the constructor
    /// </summary>
    public LicenseManager()
    {
        // The result of gjue picks one layout and its matching pair of values; nothing else
        // differs between the branches.
        if (EnvironmentCheck.gjue())
        {
            this.mode = ColorLayout.Cmyk;
            this.primaryValue = StringDecoder2.GetString(1581225331);
            this.secondaryValue = StringDecoder2.GetString(1581225236);
        }
        else
        {
            this.mode = ColorLayout.Lab;
            this.primaryValue = StringDecoder2.GetString(1580478045);
            this.secondaryValue = StringDecoder2.GetString(1580478054);
        }
    }

    /// <summary>
    /// Created by the static initializer before first use; ResetInstance replaces it with a new
    /// one.
    /// </summary>
    internal static LicenseManager instance = new LicenseManager();

    /// <summary>
    /// singleton
    /// </summary>
    public static LicenseManager GetInstance()
    {
        return instance;
    }

    internal bool CheckConnection(string mode, string path)
    {
        // The result is unboxed to bool, so a return value that isn't a bool throws
        // InvalidCastException.
        return (bool)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "/8K!9Ci+(9", new object[] { this, mode, path });
    }

    private bool IsKnownLabel(SearchResultList results)
    {
        bool flag = false;

        if (results != null && results.Count > 0)
        {
            // Only the first result's label is checked. A null or empty list, or a null label,
            // gives false.
            string o = results[0].GetLabel();

            if (o != null)
            {
                // ToLower uses the current culture's casing rules before the three substring
                // checks.
                o = o.ToLower();
                if (o.IndexOf(StringDecoder2.GetString(1580477963)) != -1)
                {
                    flag = true;
                }
                else if (o.IndexOf(StringDecoder2.GetString(1580477982)) != -1)
                {
                    flag = true;
                }
                else if (o.IndexOf(StringDecoder2.GetString(1580477999)) != -1)
                {
                    flag = true;
                }
            }
        }

        return flag;
    }


    /// <summary>
    /// Returns the current license type.
    /// </summary>
    internal static LicenseType GetLicenseType()
    {
        // A null instance is reported as gebr.
        if (instance == null) return LicenseType.gebr;

        return instance.level == 256 ? LicenseType.gebq : LicenseType.gebr;
    }

    internal static bool IsTrialEdition()
    {
        return instance.level > 256 && instance.level < 272;
    }

    internal static LicenseType GetLicenseTypeFor(LicenseRequestKind kind)
    {
        // Gives gebq at level 256 or at exactly 256 plus the kind's value; a kind of 3 needs level
        // 259, which IsTrialEdition also counts as trial.
        return (LicenseManager.GetLicenseType() == LicenseType.gebq ? LicenseType.gebq : (LicenseManager.instance.level == 256 + (int)kind ? LicenseType.gebq : LicenseType.gebr));
    }

    /// <summary>
    /// Reset the singleton object
    /// </summary>
    internal static void ResetInstance()
    {
        instance = new LicenseManager();
    }

    internal decimal GetPrice()
    {
        return (decimal)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "en]#9Ci+(,", new object[] { this });
    }

    /// <summary>
    /// Returns the remaining balance for the stored account.
    /// </summary>
    internal decimal GetBalance()
    {
        // Both account fields must be non-null, or the exception is thrown before any query is
        // made.
        if (this.accountId == null || this.accountKey == null)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580478159));
        }

        // Stays 0 when the item list is null or empty, or has no entry with the matching title.
        decimal li = 0.0M;

        try
        {
            ConfigWrapper arSignature = new ConfigWrapper(this.mode, this.primaryValue, this.secondaryValue);

            SearchResultList ewWithResponse = arSignature.CreateView().gicg(StringDecoder2.GetString(1580717323), null, null, null, this.accountId, this.accountKey);

            if (ewWithResponse != null && ewWithResponse.Count > 0)
            {
                SessionState item = ewWithResponse[0];

                // The first result's revision selects the item list that is searched for the
                // title.
                ItemListSerializer unit = arSignature.CreateView().gicj(item.GetRevision());
                if (unit != null && unit.Count > 0)
                {
                    foreach (StyleValues ad in unit)
                    {
                        if (ad.GetTitle().Equals(StringDecoder2.GetString(1580478120)))
                        {
                            li = ad.GetAmount();
                            break;
                        }
                    }
                }
            }
            else
            {
                // A null or empty result list throws, whereas a missing title only returns 0.
                throw new InvalidOperationException(StringDecoder2.GetString(1580478088));
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }

        return li;
    }

    internal void WriteLog()
    {
        ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnie(ResourceLoader7.dzdk(), "@;BUnCi+(P", new object[] { this });
    }

    internal string GetDisplayName()
    {
        return (string)ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi(ResourceLoader7.dzdk(), "BkqI!Ci+(H", new object[] { this });
    }

    internal static void ResetLevel()
    {
        // Only the level changes; the layout and values chosen at construction are kept.
        instance.level = 4096;
    }
}
