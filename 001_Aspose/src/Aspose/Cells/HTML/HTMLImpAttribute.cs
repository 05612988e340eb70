/*
 * Holds one attribute as a mutable name and value pair; HtmlNodeData.AddAttribute stores every
 * attribute except style, class, id, width and height this way.
 */
namespace Aspose.Cells.HTML
{
    class HTMLImpAttribute
    {
        private string _strName;
        private string _strValue;

        public HTMLImpAttribute(string name, string value)
        {
            _strName = name;
            _strValue = value;
        }

        public string Name
        {
            get { return _strName; }
            set { _strName = value; }
        }

        public string Value
        {
            get { return _strValue; }
            set { _strValue = value; }
        }
    }
}
