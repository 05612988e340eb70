using System;


using System.Windows.Forms;
using System.Xml.Serialization;

using System.ServiceProcess;






using Galtarix.PRINOLOR.ImportConnector.Config;




namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// AllowMultiple lets one property carry several conditions; the code here does not say how
    /// they combine.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property,AllowMultiple=true)]
    public class KFXConditionAttribute:Attribute
    {
        string _propteryName = String.Empty;
        private object _propertyValue;
        private KFXPropertyOperator _propertyOperator;

        /// <summary>
        /// All three values are stored exactly as given; nothing checks that the property name
        /// exists or that the value suits the operator.
        /// </summary>
        public KFXConditionAttribute(string propteryName, KFXPropertyOperator propertyOperator, object propertyValue)
        {
            _propteryName = propteryName;
            _propertyValue = propertyValue;
            _propertyOperator = propertyOperator;
        }

        public string PropertyName
        {
            get
            {
                return _propteryName;
            }
            set
            {
                _propteryName = value;
            }
        }

        public object PropertyValue
        {
            get
            {
                return _propertyValue;
            }
            set
            {
                _propertyValue = value;
            }
        }

        public KFXPropertyOperator Operator
        {
            get
            {
                return _propertyOperator;
            }
            set
            {
                _propertyOperator = value;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class KFXParameterAttribute : Attribute
    {
        /// <summary>
        /// MinValue and MaxValue are typed object, so nothing here checks that they match the
        /// property's type or that the lower limit is below the upper one.
        /// </summary>
        object _minValue;
        object _maxValue;
        private string _name;
        /// <summary>
        /// Which of these fields holds the meaningful value depends on which constructor was used;
        /// the others read as zero or null.
        /// </summary>
        private int _val;
        private double _value;
        private decimal _valueDec;
        private object _default;

        /// <summary>
        /// False unless set by a named argument; true marks the setting as applying to one session
        /// only.
        /// </summary>
        private bool _local;

        public object MinValue
        {
            get
            {
                return _minValue;
            }
            set
            {
                _minValue = value;
            }
        }

        public object MaxValue
        {
            get
            {
                return _maxValue;
            }
            set
            {
                _maxValue = value;
            }
        }

        /// <summary>
        /// Parameter interface for where the param attribute is the parameter value
        /// </summary>
        /// <param name="name"></param>
        public KFXParameterAttribute(string name)
        {
            // Each constructor fills only its own field, so the others keep their type defaults: a
            // name-only attribute reports Val 0, Value 0.0, ValueDec 0 and a null Default.
            _name = name;
        }

        /// <summary>
        /// Name Attribute for the param.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Parameter interface where parameter is int value
        /// </summary>
        /// <param name="val"></param>
        public KFXParameterAttribute(int val)
        {
            _val = val;
        }
        /// <summary>
        /// Value for Parameter that is an Int Value
        /// </summary>
        public int Val
        {
            get
            {
                return _val;
            }
        }

        /// <summary>
        /// Attribute interface that takes the double value
        /// </summary>
        /// <param name="value"></param>
        public KFXParameterAttribute(double value)
        {
            _value = value;
        }
        /// <summary>
        /// Attribute interface that takes an object value
        /// </summary>
        /// <param name="value"></param>
        public KFXParameterAttribute(object value)
        {
            _default = value;
        }
        /// <summary>
        /// Attribute value for parameter of double type
        /// </summary>
        public double Value
        {
            get
            {
                return _value;
            }
        }
        /// <summary>
        /// Attribute interface that takes a value of type decimal
        /// </summary>
        /// <param name="value"></param>
        public KFXParameterAttribute(decimal value)
        {
            _valueDec = value;
        }
        /// <summary>
        /// Value for param attribute of type decimal
        /// </summary>
        public decimal ValueDec
        {
            get
            {
                return _valueDec;
            }
        }

        /// <summary>
        /// Default Attribute Value.
        /// </summary>
        public object Default
        {
            get
            {
                return _default;
            }
            // Default and Local have setters, so they can also be given as named arguments, for
            // example [KFXParameter("Timeout", Default = 30, Local = true)].
            set
            {
                _default = value;
            }
        }

        public bool Local
        {
            get
            {
                return _local;
            }
            set
            {
                _local = value;
            }
        }
    }
}
