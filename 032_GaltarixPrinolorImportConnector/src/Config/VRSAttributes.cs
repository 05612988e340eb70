using System;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// VRS parameter description: the name the VRS engine knows the setting by, its Default and
    /// optional MinValue/MaxValue (as KFXParameterAttribute holds them for conversion settings).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class VRSParameterAttribute : Attribute
    {
        public VRSParameterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public object Default { get; set; }

        public object MinValue { get; set; }

        public object MaxValue { get; set; }

        public bool Local { get; set; }
    }

    /// <summary>
    /// A setting is only valid while the named property compares to the value with the operator.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class VRSConditionAttribute : Attribute
    {
        public VRSConditionAttribute(string propertyName, VRSPropertyOperator propertyOperator, object propertyValue)
        {
            PropertyName = propertyName;
            Operator = propertyOperator;
            PropertyValue = propertyValue;
        }

        public string PropertyName { get; set; }

        public object PropertyValue { get; set; }

        public VRSPropertyOperator Operator { get; set; }
    }
}
