/*
 * Pairs an action code with its description; both strings default to null.
 */
namespace LorroRix
{
    public class TemplateAction
    {
        public string ActionCode { get; set; }
        public string Desc { get; set; }
    }
}
