namespace LorroRix
{
    /// <summary>One associate of a case as listed by SelectCaseAssociates (searched by name, code,
    /// e-mail address and full name; the e-mail address goes onto the recipient lists).</summary>
    public class CaseAssociate
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
    }
}
