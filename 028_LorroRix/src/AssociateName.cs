/*
 * Holds one associate record as thirteen string properties with public get and set; it has no
 * logic, so every value stays null until a caller assigns it.
 */
namespace LorroRix
{
    public class AssociateName
    {
        public string AssociateDisplayName { get; set; }
        public string AssociateTypeCode { get; set; }
        public string AssociateType { get; set; }
        public string LinkedToThisCase { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string Forename { get; set; }
        public string Surname { get; set; }
        public string Company { get; set; }
        public string LegalName { get; set; }
        public string LegalAddress { get; set; }
        public string SearchString { get; set; }
    }
}
