/*
 * Tracks a metered subscription and reports usage to a subscription service through
 * ContextInitializer's client. TryActivate checks the given key pair against the service. On
 * success it stores the keys, marks the object licensed and installs it as the shared Instance
 * that GetLicenseStatus inspects. ReportConsumption later sends the quantity gathered by
 * ConsumptionTracker. When the subscription is no longer active or reporting keeps failing, it
 * replaces Instance with a fresh unlicensed object. GetRemainingQuantity reads the first usage
 * item's price for the stored keys.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Checks and reports metered license usage.
/// </summary>
internal sealed class MeteredLicense
{
    private string publicKey;
    private string privateKey;
    /// <summary>
    /// 256 marks an activated license. Any other value, including this starting 4096, makes
    /// GetLicenseStatus report Unlicensed.
    /// </summary>
    private int state = 4096;
    private Mode mode = Mode.Quaternary;
    private string servicePublicKey = "YOUR_PUBLIC_KEY";
    private string servicePrivateKey = "YOUR_PRIVATE_KEY";
    /// <summary>
    /// Start of the current run of reporting failures in DateTime ticks, or -1 when no failure is
    /// pending. It is guarded together with failureCount by syncRoot.
    /// </summary>
    private long[] firstFailureTicks = new long[1];
    /// <summary>
    /// Number of failed reports since the last successful pass.
    /// </summary>
    private int[] failureCount = new int[1];
    private readonly object syncRoot = new object();

    public MeteredLicense()
    {
        mode = Mode.Quaternary;
        servicePublicKey = "YOUR_PUBLIC_KEY";
        servicePrivateKey = "YOUR_PRIVATE_KEY";
        firstFailureTicks[0] = -1L;
        failureCount[0] = 0;
    }

    /// <summary>
    /// Shared instance that other calls replace: TryActivate installs the activated object, while
    /// ResetInstance or a lost subscription installs a new unlicensed one.
    /// </summary>
    internal static MeteredLicense Instance = new MeteredLicense();

    public static MeteredLicense GetInstance()
    {
        return Instance;
    }

    internal bool TryActivate(string publicKey, string privateKey)
    {
        try
        {
            // Null or empty keys fail at once, without contacting the service.
            if (publicKey == null || privateKey == null || publicKey.Length == 0 || privateKey.Length == 0)
            {
                return false;
            }

            ContextInitializer initializer = new ContextInitializer(mode, servicePublicKey, servicePrivateKey);
            // Subscriptions are fetched with the caller's keys under the product name GalnoRas.
            // Any exception here makes activation return false.
            UserList users = initializer.GetClient().GetSubscriptions("GalnoRas", (List<string>)null, null, null, publicKey, privateKey);
            bool active = this.IsActive(users);
            if (active)
            {
                this.publicKey = publicKey;
                this.privateKey = privateKey;
                state = 256;
                Instance = this;
            }
            return active;
        }
        catch (Exception)
        {
            return false;
        }
    }

    private bool IsActive(UserList users)
    {
        bool active = false;
        if (users != null && users.Count > 0)
        {
            // Only the first subscription's label is checked, case-insensitively, for one of three
            // accepted status substrings.
            string status = users[0].GetLabel();
            if (status != null)
            {
                status = status.ToLower();
                if (status.IndexOf("active") != -1 || status.IndexOf("trialing") != -1 || status.IndexOf("billnotpaidontimeretrying") != -1)
                {
                    active = true;
                }
            }
        }
        return active;
    }

    internal static LicenseStatus GetLicenseStatus()
    {
        // Licensed only when an instance exists and its state is 256.
        bool unlicensed = Instance == null || Instance.state != 256;
        if (!unlicensed)
        {
            return LicenseStatus.Licensed;
        }
        return LicenseStatus.Unlicensed;
    }

    internal static void ResetInstance()
    {
        Instance = new MeteredLicense();
    }

    internal decimal GetRemainingQuantity()
    {
        if (publicKey == null || privateKey == null)
        {
            // The keys are set only by a successful TryActivate, so this call must come after
            // activation.
            throw new InvalidOperationException("You should set metered key firstly.");
        }

        decimal quantity = new decimal(0);
        try
        {
            ContextInitializer initializer = new ContextInitializer(mode, servicePublicKey, servicePrivateKey);
            UserList users = initializer.GetClient().GetSubscriptions("GalnoRas", (List<string>)null, null, null, publicKey, privateKey);
            if (users != null && users.Count > 0)
            {
                DocumentMarkupState subscription = users[0];
                SubscriptionItemList items = initializer.GetClient().GetUsageItems(subscription.GetId());
                if (items != null && items.Count > 0)
                {
                    // Returns the first usage item's price, or 0 when the subscription has no
                    // usage items.
                    quantity = items[0].GetPrice();
                }
            }
            else
            {
                throw new InvalidOperationException("There is no subscription.");
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return quantity;
    }

    internal void ReportConsumption()
    {
        // Without activated keys there is nothing to report, and the failure counters are left
        // untouched.
        if (publicKey == null || privateKey == null)
        {
            return;
        }

        bool failed = false;
        try
        {
            ContextInitializer initializer = new ContextInitializer(mode, servicePublicKey, servicePrivateKey);
            UserList users = initializer.GetClient().GetSubscriptions("GalnoRas", (List<string>)null, null, null, publicKey, privateKey);
            if (!this.IsActive(users))
            {
                // A subscription that is no longer active drops the license at once by installing
                // a fresh unlicensed instance.
                Instance = new MeteredLicense();
                return;
            }

            if (users != null && users.Count > 0 && users[0].GetFormat() != null && users[0].GetFormat().GetItems() != null && users[0].GetFormat().GetItems().Count > 0 && users[0].GetFormat().GetItems()[0].GetEntries() != null)
            {
                EntityCollection fields = new EntityCollection();
                foreach (IdentifierInfo field in users[0].GetFormat().GetItems()[0].GetEntries())
                {
                    // Only entries labelled exactly "Processed Quantity" receive a usage record.
                    if (field.GetLabel().Equals("Processed Quantity"))
                    {
                        fields.Add(field);
                    }
                }

                if (fields != null && fields.Count > 0)
                {
                    decimal consumed = ConsumptionTracker.GetInstance().GetConsumedQuantity();
                    // Nothing is sent when no quantity has been consumed. This counts as success
                    // and clears the failure counters below.
                    if (consumed > new decimal(0))
                    {
                        SubscriptionItemList records = new SubscriptionItemList();
                        foreach (IdentifierInfo field in fields)
                        {
                            Ledger record = new Ledger();
                            // Each record carries the entry id, the consumed quantity, the
                            // subscription id and the unit label MB.
                            record.SetFinish(field.GetId());
                            record.SetPrice(consumed);
                            record.SetStart(users[0].GetId());
                            record.SetIsActive(true);
                            record.SetDescription("MB");
                            records.Add(record);
                        }

                        try
                        {
                            initializer.GetClient().ReportUsage(users[0].GetId(), records);
                        }
                        catch (Exception)
                        {
                            // If sending fails, the consumed quantity is passed back to
                            // ConsumptionTracker through AddConsumption, and the attempt counts as
                            // failed.
                            ConsumptionTracker.GetInstance().AddConsumption(consumed, false);
                            failed = true;
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
            failed = true;
        }

        if (failed)
        {
            lock (syncRoot)
            {
                if (firstFailureTicks[0] == -1L)
                {
                    firstFailureTicks[0] = DateTime.Now.Ticks;
                }
                failureCount[0]++;
                // 864000000000 ticks of 100 ns is one day. The license is dropped only after more
                // than ten failures in a run that began over a day ago, e.g. an eleventh failure
                // 25 hours after the first.
                if (DateTime.Now.Ticks - firstFailureTicks[0] > 864000000000L && failureCount[0] > 10)
                {
                    Instance = new MeteredLicense();
                }
            }
        }
        else
        {
            lock (syncRoot)
            {
                // Any successful pass clears the current run of failures.
                firstFailureTicks[0] = -1L;
                failureCount[0] = 0;
            }
        }
    }
}
