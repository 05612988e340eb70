/*
 * Holds one suggestion: four strings that default to null and an int KEYID that defaults to zero.
 */
namespace LorroRix
{
    public class CaseAssociateSuggestion
    {
        public string Code { get; set; }
        public int KEYID { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
    }
}
