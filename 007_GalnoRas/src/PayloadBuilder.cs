/*
 * Derives a DocumentPayload from fixed tables in CipherTables. For each character of
 * CipherTables.KeyRetention, the constructor picks one of ten CipherBase providers from
 * coefficient differences. It stores a fresh cipher for that character, keyed by a coefficient
 * byte. BuildResult then uses that table twice: ConvertToString joins the ciphers' hex encodings
 * into the payload title, and GetBytes interleaves two derived bytes per cipher into the payload
 * content. Create builds a new instance and its result in one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// Provides crypt pattern helpers.
/// </summary>
internal sealed class PayloadBuilder
{
    /// <summary>
    /// Ten prototype ciphers, built once per process. The constructor only clones them through
    /// CreateCipher with the table key.
    /// </summary>
    internal static readonly List<CipherBase> Providers;
    /// <summary>
    /// Static, but set from each constructor to the provider count, which bounds the index probing.
    /// </summary>
    private static int MaskStep;
    /// <summary>
    /// Maps a coefficient byte to the cipher chosen for it. Dictionary order drives both
    /// ConvertToString and GetBytes.
    /// </summary>
    private Dictionary<byte, CipherBase> KeyClassCollection;

    static PayloadBuilder()
    {
        Providers = new List<CipherBase>();
        Providers.Add(new WordsCipher("ZenbeMex"));
        Providers.Add(new CharCipher("Aspose.Cells"));
        Providers.Add(new XorStringEncoder("DraneZo"));
        Providers.Add(new KeyedStringTransform("Aspose.Images"));
        Providers.Add(new CharDecoder("Aspose.Emails"));
        Providers.Add(new TableCipher("Aspose.Slides"));
        Providers.Add(new ReversedCipher("Aspose.Diagram"));
        Providers.Add(new CommonCipher("Aspose.Base"));
        Providers.Add(new KeyTableDecoder("Aspose.License"));
        Providers.Add(new ReverseStringEncoder("Aspose.Barcode"));
    }

    /// <summary>
    /// Provider indices already taken by this instance, consulted so that each character gets a
    /// different provider while free ones remain.
    /// </summary>
    private readonly List<int> UsedIndex = new List<int>();

    #region Static Methods
    internal static DocumentPayload Create()
    {
        PayloadBuilder crypt = new PayloadBuilder();
        return crypt.BuildResult();
    }
    #endregion


    #region Constructor
    internal PayloadBuilder()
        : this(CipherTables.KeyRetention)
    {
    }

    private PayloadBuilder(string key)
    {
        UsedIndex.Clear();
        MaskStep = Providers.Count;

        int ClassIndex;
        int generalFormutaBase, firstStep, secondStep, currentLetter;
        CipherBase Outgoing;

        int MaskBase = key.Length;
        SetTable(new Dictionary<byte, CipherBase>());

        for (int z = 0; z < MaskBase; z++)
        {
            firstStep = CipherTables.Coeffs[0, z];
            secondStep = CipherTables.Coeffs[1, z];

            // Absolute difference of the first two coefficients for this position.
            generalFormutaBase = secondStep > firstStep ? secondStep - firstStep : firstStep - secondStep;

            // Isolates the lowest set bit, which is 1 exactly when the difference is odd. Odd 13
            // picks index 13 % 10 = 3, while even 14 picks 9 - 4 = 5.
            if ((generalFormutaBase & ~(generalFormutaBase & (generalFormutaBase - 1))) == 1)
            {
                currentLetter = generalFormutaBase % MaskStep;
                currentLetter = GenerateRandomUniqueIndex_LinearRandomPattern(currentLetter);
                Outgoing = Providers[currentLetter];
                // Dictionary.Add throws if two positions share the same third coefficient.
                GetTable().Add(CipherTables.Coeffs[2, z], Outgoing.CreateCipher(key));
            }
            else
            {
                ClassIndex = 9 - (generalFormutaBase % MaskStep);
                ClassIndex = GenerateRandomUniqueIndex_LinearRandomPattern(ClassIndex);
                Outgoing = Providers[ClassIndex];
                GetTable().Add(CipherTables.Coeffs[2, z], Outgoing.CreateCipher(key));
            }
        }
    }
    #endregion

    internal Dictionary<byte, CipherBase> GetTable()
    {
        return KeyClassCollection;
    }

    internal void SetTable(Dictionary<byte, CipherBase> value)
    {
        KeyClassCollection = value;
    }

    #region Private Methods

    /// <summary>
    /// Unique sub-pattern.
    /// </summary>
    /// <param name="index">The index.</param>
    private int GenerateRandomUniqueIndex_LinearRandomPattern(int index)
    {
        int calculatedIndex = index;
        int passed = 0;

        // Probes forward from the requested index for an unused one, wrapping to 0 once. With {3,
        // 4} already used, a request for 3 returns 5.
        while (UsedIndex.Contains(calculatedIndex))
        {
            calculatedIndex++;
            if (calculatedIndex >= MaskStep)
            {
                calculatedIndex = 0;
                // A second wrap means every index is taken, so the original index is returned and
                // recorded again.
                if (passed != 0)
                {
                    calculatedIndex = index;
                    break;
                }
                passed++;
            }
        }
        UsedIndex.Add(calculatedIndex);
        return calculatedIndex;
    }

    /// <summary>
    /// Converts to string.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="yieldSize">Size of the yield.</param>
    /// <returns>Returns key string.</returns>
    string ConvertToString(string key, int yieldSize)
    {
        string yieldString = string.Empty;

        foreach (var selectedClass in GetTable().Keys)
        {
            CipherBase keyClass = GetTable()[selectedClass];
            // Encode also sets the cipher's block size to a divisor of the hex length, so the
            // chunks below split it evenly.
            string hexString = keyClass.Encode(key);

            while (!string.IsNullOrEmpty(hexString))
            {
                string data = hexString.Substring(0, keyClass.GetBlockSize());

                // A chunk already present anywhere in the result is skipped.
                if (!yieldString.Contains(data))
                    yieldString += data;

                hexString = hexString.Remove(0, keyClass.GetBlockSize());
            }
        }

        // Trims alternately from either end: an even length loses its first character, an odd
        // length its last. Seven characters cut to five drop the last, then the first.
        while (yieldString.Length > yieldSize)
            yieldString = yieldString.Length % 2 == 0 ? yieldString.Remove(0, 1) : yieldString.Remove(yieldString.Length - 1, 1);

        return yieldString;
    }

    /// <summary>
    /// Gets key bytes.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="yieldSize">Size of the yield.</param>
    /// <returns>Returns key bytes.</returns>
    byte[] GetBytes(string key, int yieldSize)
    {
        int index = 0;
        int SourceKeyStepIndex = 0;
        byte[] yieldInBytes = new byte[yieldSize];

        CipherBase keyClass;
        do
        {
            foreach (var selectedClass in GetTable().Keys)
            {
                keyClass = GetTable()[selectedClass];

                // Each cipher writes two bytes per pass, cycling through the table until the
                // buffer is filled.
                yieldInBytes[index] = keyClass.GetCoefficient1FromHexBytes(key, SourceKeyStepIndex);
                yieldInBytes[index + 1] = keyClass.MaskByte(key, SourceKeyStepIndex);

                SourceKeyStepIndex++;
                // The key position wraps to 0 when it would reach the last index, so positions run
                // from 0 to key.Length - 2.
                SourceKeyStepIndex = SourceKeyStepIndex < key.Length - 1 ? SourceKeyStepIndex : 0;

                index += 2;

                // Stops once fewer than two bytes remain. For an odd yieldSize such as 5, bytes 0
                // to 3 are written and byte 4 stays 0.
                if (index >= yieldSize - 1)
                    break;
            }
        }
        while (index < yieldSize - 1);

        return yieldInBytes;
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Gets the key payload.
    /// </summary>
    /// <returns>Returns key payload.</returns>
    internal DocumentPayload BuildResult()
    {
        DocumentPayload crypto = new DocumentPayload();
        // Title and content use the same provider key but different target sizes from
        // CipherTables.
        crypto.SetTitle(this.ConvertToString(CipherTables.KeyClassProvider, CipherTables.Size));
        crypto.SetContent(this.GetBytes(CipherTables.KeyClassProvider, CipherTables.SizeBlock));
        return crypto;
    }
    #endregion
}
