/// <summary>
/// Picks the smallest CodeBits whose capacity 8^CodeBits reaches numLiterals, then puts four
/// consecutive codes at 256 + 8·CodeBits. Example: 100 literals give 8, 64, then 512, so CodeBits 3
/// and codes 280 to 283.
/// </summary>
internal sealed class DictionaryPlanner
{
    public int BaseCode;
    public int LengthCode;
    public int DistanceCode;
    public int MaxDictionarySize;
    public int EndCode;
    public int CodeBits;

    public DictionaryPlanner(int numLiterals)
    {
        this.CodeBits = 1;
        this.MaxDictionarySize = 1 + (1 << (3 * this.CodeBits)) - 1;
        while (this.MaxDictionarySize < numLiterals)
        {
            this.CodeBits++;
            this.MaxDictionarySize = 1 + (1 << (3 * this.CodeBits)) - 1;
        }
        this.BaseCode = 256 + (this.CodeBits * 8);
        this.LengthCode = this.BaseCode + 1;
        this.DistanceCode = this.LengthCode + 1;
        this.EndCode = this.DistanceCode + 1;
    }
}
