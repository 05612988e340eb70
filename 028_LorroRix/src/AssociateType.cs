/*
 * Pairs a type code with its description; both strings default to null.
 */
namespace LorroRix
{
    public class AssociateType
    {
        public string TypeCode { get; set; }
        public string TypeDescription { get; set; }
    }
}
