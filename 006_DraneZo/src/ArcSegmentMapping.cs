/*
 * Binds an ArcSegment's position, radii, rotation angle and two flags to named read-write entries
 * under element "w", mirroring ArcCommandMapping field for field.
 */
using System;
using System.Xml.Serialization;

    internal  sealed class ArcSegmentMapping : BindingBase<ArcSegment>
    {
        
        public override string ElementName
        {
            get
            {
                return "w";
            }
        }
        
        public override string ElementNamespace
        {
            get
            {
                return "DraneZo.Annotations.ReferencePoint, DraneZo, Version=19.3.0.0, Culture=neutral, PublicKeyToken=716fcc553a201e56";
            }
        }
        
        /// <summary>
        /// Each fazh call pairs a read lambda that returns fazb of the field with a write lambda;
        /// radiusX and radiusY target R1 and R2 rather than fields with the same names.
        /// </summary>
        protected override void RegisterBindings(BindingContext<ArcSegment>.PropertyBuilder datac)
        {
			
			datac.fazh("x", ValueKind.ReadWrite, (ArcSegment d) => {
			return fazb(d.X);
			}, (ArcSegment d, BindingValue l) => {
			{
			    // The unbox to float succeeds because ChangeType has already returned a boxed
			    // float; an out-of-range double such as 1e40 becomes infinity instead of throwing.
			    d.X = (float)Convert.ChangeType(l.abdk(), typeof(float));
			    }
			});
			datac.fazh("y", ValueKind.ReadWrite, (ArcSegment d) => {
			return fazb(d.Y);
			}, (ArcSegment d, BindingValue l) => {
			{
			    d.Y = (float)Convert.ChangeType(l.abdk(), typeof(float));
			    }
			});
			datac.fazh("radiusX", ValueKind.ReadWrite, (ArcSegment d) => {
			return fazb(d.R1);
			}, (ArcSegment d, BindingValue l) => {
			{
			    d.R1 = (float)Convert.ChangeType(l.abdk(), typeof(float));
			    }
			});
			datac.fazh("radiusY", ValueKind.ReadWrite, (ArcSegment d) => {
			return fazb(d.R2);
			}, (ArcSegment d, BindingValue l) => {
			{
			    d.R2 = (float)Convert.ChangeType(l.abdk(), typeof(float));
			    }
			});
			datac.fazh("angle", ValueKind.ReadWrite, (ArcSegment d) => {
			return fazb(d.Angle);
			}, (ArcSegment d, BindingValue l) => {
			{
			    d.Angle = (float)Convert.ChangeType(l.abdk(), typeof(float));
			    }
			});
			datac.fazh("largeArcFlag", ValueKind.ReadWrite, (ArcSegment d) => {
			return fazb(d.LargeArcFlag);
			}, (ArcSegment d, BindingValue l) => {
			{
			    // For flags, ChangeType accepts a boxed number, where any nonzero value gives
			    // true, or the strings True or False in any case; a string such as "1" throws
			    // FormatException.
			    d.LargeArcFlag = (bool)Convert.ChangeType(l.abdk(), typeof(bool));
			    }
			});
			datac.fazh("sweepFlag", ValueKind.ReadWrite, (ArcSegment d) => {
			return fazb(d.SweepFlag);
			}, (ArcSegment d, BindingValue l) => {
			{
			    d.SweepFlag = (bool)Convert.ChangeType(l.abdk(), typeof(bool));
			    }
			});
			
        }
    }
