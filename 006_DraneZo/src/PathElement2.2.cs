/// <summary>
/// Turns a path attribute into points appended to the render context's current state, and writes it
/// back as operator 147 followed by its raw data. VisitNode sorts parsed attributes into five
/// fields. ApplyEntry prefers packed point data described by a point count and a scalar type.
/// Otherwise it builds one six-value array from two control points and an end point.
/// </summary>
internal sealed class PathElement2 : AttributeValue2 {
    private Attribute3 controlPoint1;
    private Attribute3 controlPoint2;
    private Attribute3 endPoint;
    private Attribute3 numberOfPoints;
    private Attribute3 pointType;

        public override void ApplyEntry(RenderContext2 context) {
            float[] points = null;
            // The packed form wins whenever count, type and data are all present. If its size
            // check then fails, no points are appended, because the three-point form sits in the
            // else branch.
            if (this.numberOfPoints != null && this.pointType != null && GetData() != null) {
                int count = AttributeValue2.GetIntValue(this.numberOfPoints);
                int type = AttributeValue2.GetIntValue(this.pointType);
                // Integer bytes per point must be 2 or 4. For example, 12 bytes for 3 points gives
                // 4 and passes. 13 bytes for 3 points also gives 4. A count of zero is skipped.
                if (count != 0 && (GetData().Length / count == 2 || GetData().Length / count == 4)) {
                    // Each point has an x and a y, so 3 points ask ConvertPoints for 6 scalars,
                    // read as the given ScalarType.
                    points = PathUtils.ConvertPoints(GetData(), count * 2, (ScalarType)type);
                }
            } else if (this.controlPoint1 != null && this.controlPoint2 != null && this.endPoint != null) {
                // The layout is x and y of the first control point, then of the second, then of
                // the end point.
                points = new float[6];
                float[] first = AttributeValue2.GetFloatPair(this.controlPoint1);
                points[0] = first[0];
                points[1] = first[1];
                float[] second = AttributeValue2.GetFloatPair(this.controlPoint2);
                points[2] = second[0];
                points[3] = second[1];
                float[] end = AttributeValue2.GetFloatPair(this.endPoint);
                points[4] = end[0];
                points[5] = end[1];
            }
            if (points != null) {
                // Nothing is appended when neither form is complete.
                context.GetState().AppendPoints(points, false);
            }
        }

        public override string ResolveKey() {
            return AttributeValue2.ToHexString(147);
        }

        /// <summary>
        /// All five attributes are written before the operator, and the raw data follows it.
        /// </summary>
        public override void Write(Emitter4 emitter) {
            AttributeValue2.WriteAttribute(this.controlPoint1, emitter);
            AttributeValue2.WriteAttribute(this.controlPoint2, emitter);
            AttributeValue2.WriteAttribute(this.endPoint, emitter);
            AttributeValue2.WriteAttribute(this.numberOfPoints, emitter);
            AttributeValue2.WriteAttribute(this.pointType, emitter);
            emitter.WriteOperator(147);
            if (GetData() != null) {
                AttributeValue2.WriteByteArray(GetData(), emitter);
            }
        }

        /// <summary>
        /// Each recognized name replaces its field, and unrecognized names are ignored.
        /// </summary>
        protected internal override void VisitNode(Attribute3 attribute) {
            if (attribute.GetAttrName() == Aspose.Pcl.Creader.Attr.AttrName.ControlPoint1) {
                this.controlPoint1 = attribute;
                return;
            }
            if (attribute.GetAttrName() == Aspose.Pcl.Creader.Attr.AttrName.ControlPoint2) {
                this.controlPoint2 = attribute;
                return;
            }
            if (attribute.GetAttrName() == Aspose.Pcl.Creader.Attr.AttrName.EndPoint) {
                this.endPoint = attribute;
                return;
            }
            if (attribute.GetAttrName() == Aspose.Pcl.Creader.Attr.AttrName.NumberOfPoints) {
                this.numberOfPoints = attribute;
            } else if (attribute.GetAttrName() == Aspose.Pcl.Creader.Attr.AttrName.PointType) {
                this.pointType = attribute;
            }
        }

        public Attribute3 GetControlPoint1() {
            return this.controlPoint1;
        }

        public void SetControlPoint1(Attribute3 attribute) {
            this.controlPoint1 = attribute;
        }

        public Attribute3 GetControlPoint2() {
            return this.controlPoint2;
        }

        public void SetControlPoint2(Attribute3 attribute) {
            this.controlPoint2 = attribute;
        }

        public Attribute3 GetEndPoint() {
            return this.endPoint;
        }

        public void SetEndPoint(Attribute3 attribute) {
            this.endPoint = attribute;
        }

        public Attribute3 GetNumberOfPoints() {
            return this.numberOfPoints;
        }

        /// <summary>
        /// Setting the count together with the point type moves ApplyEntry to the packed-data form
        /// whenever data is present.
        /// </summary>
        public void SetNumberOfPoints(Attribute3 attribute) {
            this.numberOfPoints = attribute;
        }

        public Attribute3 GetPointType() {
            return this.pointType;
        }

        public void SetPointType(Attribute3 attribute) {
            this.pointType = attribute;
        }
}
