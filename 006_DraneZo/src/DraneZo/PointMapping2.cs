/*
 * Exposes a point's Y coordinate as one read-write style property, read through CreateValue and
 * written back as a float.
 */
using System;
using System.Xml.Schema;

namespace DraneZo
{
    internal sealed class PointMapping2 : StylePropertyGroupBase<PointData>
    {
        public override String MappingName
        {
            get
            {
                return ResourceStrings.GetString(990701547);
            }
        }

        public override String TargetName
        {
            get
            {
                return ResourceStrings.GetString(990702064);
            }
        }

        protected override void ConfigureMappings(PropertyCollectionBase<PointData>.PropertyRegistrar registrar)
        {
            PropertyGetter<PointData, CssValue> getter = new PropertyGetter<PointData, CssValue>(GetY);
            registrar.AddProperty(ResourceStrings.GetString(990437339), ValueKind.ReadWrite, getter, new PropertySetter<PointData, CssValue>(SetY));
        }

        private CssValue GetY(PointData point)
        {
            return CreateValue(point.Y);
        }

        private void SetY(PointData point, CssValue value)
        {
            // The CSS value's raw content is converted with Convert.ChangeType, so a number such
            // as 2.5 becomes 2.5f. Content that cannot be converted throws before Y is assigned,
            // which leaves Y unchanged.
            point.Y = (Single)System.Convert.ChangeType(value.GetValue(), typeof(Single));
        }
    }
}
