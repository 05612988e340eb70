/*
 * Packs limit values and two texts into an object array, XOR-masking the bytes of the product name
 * and of any supplied text, and passes the array to a static sink object. SubmitDefault fills in
 * fixed values.
 */
using System.Text;

internal sealed class XorEncodedRecord
{
    private static readonly byte[] defaultText;
    private static readonly object recordSink;

    internal static void Submit(object executionDetails, bool isRestrictionEnabled, string productName, float minDocCountForRestriction, int minCharSupported, int lessCharOverallNum, string textForLessCharPi, int maxDocCountForWatermark, int lessDocOverallNum)
    {
        byte[] bName = Encoding.UTF8.GetBytes(productName);
        for (int i = 0; i < bName.Length; i++)
        {
            // The XOR is done as an int and cast back to byte, so only the low eight bits of 417
            // affect each byte.
            bName[i] = (byte)(bName[i] ^ 417);
        }

        // A null text uses the shared defaultText bytes unmasked, and only freshly encoded text is
        // masked.
        byte[] bLessCharPi = textForLessCharPi == null ? defaultText : Encoding.UTF8.GetBytes(textForLessCharPi);
        if (textForLessCharPi != null)
        {
            for (int i = 0; i < bLessCharPi.Length; i++)
            {
                bLessCharPi[i] = (byte)(bLessCharPi[i] ^ 417);
            }
        }
        object[] args = new object[]{executionDetails, isRestrictionEnabled, bName, minDocCountForRestriction, minCharSupported, lessCharOverallNum, bLessCharPi, maxDocCountForWatermark, lessDocOverallNum};
        recordSink.Equals(args);
    }

    internal static void SubmitDefault(object info)
    {
        Submit(info, true, string.Empty, 12, 0, 0, null, 1, 1);
        return;
    }
}
