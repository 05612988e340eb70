/*
 * Holds one document type's description and whether it is selected, as plain settable properties.
 */
namespace LorroRix
{
    public class CaseDocumentType
    {
        private bool _Selected;
        private string _Description;
        public CaseDocumentType()
        {
        }

        public bool Selected { get => _Selected; set => _Selected = value; }
        public string Description { get => _Description; set => _Description = value; }
    }
}
