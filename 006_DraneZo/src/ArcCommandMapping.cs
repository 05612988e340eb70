/*
 * Maps the seven arc fields of an ArcCommand to named bindings under element "tu": the position,
 * both radii and the angle as floats, and the two flags as booleans. Each binding pairs a getter
 * that wraps the field with fazb and a setter that converts the incoming value with
 * Convert.ChangeType.
 */
using System;
using System.Xml.Serialization;

    internal  sealed class ArcCommandMapping : BindingBase<ArcCommand>
    {
        
        public override string ElementName
        {
            get
            {
                return "tu";
            }
        }
        
        public override string ElementNamespace
        {
            get
            {
                // The namespace is an assembly-qualified type name rather than a URI.
                return "DraneZo.Annotations.ReferencePoint, DraneZo, Version=19.3.0.0, Culture=neutral, PublicKeyToken=716fcc553a201e56";
            }
        }
        
        /// <summary>
        /// For the radii, the binding names differ from the field names: radiusX reads and writes
        /// R1, and radiusY reads and writes R2.
        /// </summary>
        protected override void RegisterBindings(BindingContext<ArcCommand>.PropertyBuilder datac)
        {
			
			datac.fazh("x", ValueKind.ReadWrite, (ArcCommand d) => {
			return fazb(d.X);
			}, (ArcCommand d, BindingValue l) => {
			{
			    // Convert.ChangeType parses strings with the current culture and throws
			    // InvalidCastException on null, so a missing value aborts the set rather than
			    // storing zero.
			    d.X = (float)Convert.ChangeType(l.abdk(), typeof(float));
			    }
			});
			datac.fazh("y", ValueKind.ReadWrite, (ArcCommand d) => {
			return fazb(d.Y);
			}, (ArcCommand d, BindingValue l) => {
			{
			    d.Y = (float)Convert.ChangeType(l.abdk(), typeof(float));
			    }
			});
			datac.fazh("radiusX", ValueKind.ReadWrite, (ArcCommand d) => {
			return fazb(d.R1);
			}, (ArcCommand d, BindingValue l) => {
			{
			    d.R1 = (float)Convert.ChangeType(l.abdk(), typeof(float));
			    }
			});
			datac.fazh("radiusY", ValueKind.ReadWrite, (ArcCommand d) => {
			return fazb(d.R2);
			}, (ArcCommand d, BindingValue l) => {
			{
			    d.R2 = (float)Convert.ChangeType(l.abdk(), typeof(float));
			    }
			});
			datac.fazh("angle", ValueKind.ReadWrite, (ArcCommand d) => {
			return fazb(d.Angle);
			}, (ArcCommand d, BindingValue l) => {
			{
			    d.Angle = (float)Convert.ChangeType(l.abdk(), typeof(float));
			    }
			});
			datac.fazh("largeArcFlag", ValueKind.ReadWrite, (ArcCommand d) => {
			return fazb(d.LargeArcFlag);
			}, (ArcCommand d, BindingValue l) => {
			{
			    d.LargeArcFlag = (bool)Convert.ChangeType(l.abdk(), typeof(bool));
			    }
			});
			datac.fazh("sweepFlag", ValueKind.ReadWrite, (ArcCommand d) => {
			return fazb(d.SweepFlag);
			}, (ArcCommand d, BindingValue l) => {
			{
			    d.SweepFlag = (bool)Convert.ChangeType(l.abdk(), typeof(bool));
			    }
			});
			
        }
    }
