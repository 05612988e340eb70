/*
 * Validates a key pair, activates metering with it and reads two decimal values from the shared
 * metering client. Empty keys are rejected like null ones, with ArgumentNullException, and a
 * failed activation raises InvalidOperationException.
 */
using System;

internal static class ArgumentChecks
{
    public static void ValidateArguments(string publicKey, string privateKey) {
        if (publicKey == null || publicKey.Length == 0) {
            throw new ArgumentNullException(StringTable.GetTagName(-510263746));
        }
        if (privateKey == null || privateKey.Length == 0) {
            throw new ArgumentNullException(StringTable.GetTagName(-510263797));
        }
        MeteringClient client = new MeteringClient();
        if (!client.TryActivate(publicKey, privateKey)) {
            throw new InvalidOperationException(StringTable.GetTagName(-510263792));
        }
    }
    public static decimal GetPrimaryDecimal() {
        return MeteringClient.GetInstance().GetBalance();
    }
    public static decimal GetSecondaryDecimal() {
        return MeteringClient.GetInstance().GetCredits();
    }

}
