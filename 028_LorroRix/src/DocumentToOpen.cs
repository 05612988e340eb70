/*
 * Holds the details of a document to open: its text, a track reference and a version number. Each
 * is a plain property with no validation, so any value, including null text or negative numbers,
 * is stored as given.
 */
namespace LorroRix
{
    /// <summary>
    /// Callers set all three values themselves, because the class has only the default constructor.
    /// </summary>
    public class DocumentToOpen
    {
        private string _sDocument;

        private int _nTrackReference;

        private int _nVersion;

        public string sDocument
        {
            get
            {
                return _sDocument;
            }

            set
            {
                _sDocument = value;
            }
        }

        public int nTrackReference
        {
            get
            {
                return _nTrackReference;
            }

            set
            {
                _nTrackReference = value;
            }
        }

        public int nVersion
        {
            get
            {
                return _nVersion;
            }

            set
            {
                _nVersion = value;
            }
        }
    }
}
