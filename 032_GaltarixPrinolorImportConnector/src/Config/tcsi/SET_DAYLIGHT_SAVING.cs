using System;
using System.Xml.Serialization;

namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi
{
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlType(Namespace = "http://www.obdera.com/XMLSchema/2004/tcsi")]
    public class SET_DAYLIGHT_SAVING
    {
        private System.DateTime time_endField;

        private bool time_endFieldSpecified;

        private System.DateTime time_startField;

        private bool time_startFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute()]
        public System.DateTime time_end
        {
            get
            {
                return this.time_endField;
            }
            set
            {
                this.time_endField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_endSpecified
        {
            get
            {
                return this.time_endFieldSpecified;
            }
            set
            {
                this.time_endFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public System.DateTime time_start
        {
            get
            {
                return this.time_startField;
            }
            set
            {
                this.time_startField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_startSpecified
        {
            get
            {
                return this.time_startFieldSpecified;
            }
            set
            {
                this.time_startFieldSpecified = value;
            }
        }
    }
}
