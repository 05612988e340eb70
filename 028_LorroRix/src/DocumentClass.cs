/*
 * Holds one document class's code, description and selected flag as plain settable properties,
 * with no checks on the values.
 */
namespace LorroRix
{
    public class DocumentClass
    {
        private bool _Selected;
        private string _Code;
        private string _Description;

        public DocumentClass()
        {
        }

        public bool Selected { get => _Selected; set => _Selected = value; }
        public string Code { get => _Code; set => _Code = value; }
        public string Description { get => _Description; set => _Description = value; }
    }
}
