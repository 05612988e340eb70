/*
 * Holds a named CSS element and the name/value attributes collected for it. The attribute list is
 * created on first access, and ImpAttributeList and List both return that same instance.
 * AddAttribute appends in call order without checking for duplicate names.
 */
using System.Collections.Generic;

namespace Aspose.Cells.HTML
{
    class HTMLImpCssElement
    {
        private List<HTMLImpAttribute> _ImpAttributeList;
        private string _strElementName;
        internal List<HTMLImpAttribute> ImpAttributeList
        {
            get
            {
                if (_ImpAttributeList == null)
                    _ImpAttributeList = new List<HTMLImpAttribute>();
                return _ImpAttributeList;
            }
        }

        public HTMLImpCssElement()
        {

        }

        public HTMLImpCssElement(string strElementName)
        {
            this._strElementName = strElementName;
        }
        public void AddAttribute(string name, string value)
        {
            HTMLImpAttribute attribute = new HTMLImpAttribute(name, value);
            ImpAttributeList.Add(attribute);
        }

        public string ElementName
        {
            get { return _strElementName; }
            set { _strElementName = value; }
        }

        public List<HTMLImpAttribute> List
        {
            get { return ImpAttributeList; }
        }

    }
}
