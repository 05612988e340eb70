using System;
using System.Collections.Generic;

internal sealed partial class WipPropertyMap : BaseFieldMapping
{
    static WipPropertyMap() => wipType = typeof(Wip);
    public override void RegisterProperties()
    {
        fplc(StringTable.foup(620724619), BindingKind.ReadWrite);
        fplc(StringTable.foup(618906003), BindingKind.ReadWrite);
        fplc(StringTable.foup(619431210), BindingKind.ReadWrite);
        fplc(StringTable.foup(618910524), BindingKind.ReadWrite);
        fplc(StringTable.foup(619642690), BindingKind.ReadWrite);
    }

    public override Type TargetType() => wipType;
    protected override Type ProxyType() => ObjectPrototype2.ObjectType;
    protected override Attribute InvokeMember(string name, Attribute target, Attribute[] args)
    {
        Wip wip = (Wip)target.__ncbeaa896b9e9f4f17c068c5e();
        if (name == StringTable.foup(620724635) || name == StringTable.foup(619063176)) return dkpt(wip.fqsg());
        if (name == StringTable.foup(620724591) || name == StringTable.foup(619063192))
        {
            wip.fqsh(args[0].ToString());
            return dkpo();
        }
        return base.InvokeMember(name, target, args);
    }
}

internal sealed partial class TeltavanPropertyMap : BaseFieldMapping
{
    static TeltavanPropertyMap() => teltavanType = typeof(Teltavan);
    public override void RegisterProperties()
    {
        fplc(StringTable.foup(620724619), BindingKind.ReadWrite);
        fplc(StringTable.foup(619431210), BindingKind.ReadWrite);
        fplc(StringTable.foup(618910524), BindingKind.ReadWrite);
        fplc(StringTable.foup(619642690), BindingKind.ReadWrite);
    }

    public override Type TargetType() => teltavanType;
    protected override Type ProxyType() => ObjectPrototype2.ObjectType;
    protected override Attribute InvokeMember(string name, Attribute target, Attribute[] args)
    {
        Teltavan teltavan = (Teltavan)target.__ncbeaa896b9e9f4f17c068c5e();
        if (name == StringTable.foup(620724635) || name == StringTable.foup(619063176)) return dkpt(teltavan.bbuf());
        if (name == StringTable.foup(620724591) || name == StringTable.foup(619063192))
        {
            teltavan.bbug(args[0].ToString());
            return dkpo();
        }
        return base.InvokeMember(name, target, args);
    }
}

internal sealed partial class ZtvTypeMap : BaseFieldMapping
{
    static ZtvTypeMap() => ztvType = typeof(Ztv);
    public override void RegisterProperties()
    {
        fplc(StringTable.foup(619431210), BindingKind.ReadWrite);
        fplc(StringTable.foup(618910524), BindingKind.ReadWrite);
    }

    public override Type TargetType() => ztvType;
    protected override Type ProxyType() => ObjectPrototype2.ObjectType;
}

internal abstract partial class Logger2
{
    internal sealed class NullLogger : Logger2
    {
        public override void Log(LogContext context, EventKey eventKey, Exception exception, string message, params object[] args)
        {
        }

        public override bool IsEnabled(LogContext context) => false;
    }
}

internal sealed partial class DqgPropertyMap : BaseFieldMapping
{
    static DqgPropertyMap() => dqgType = typeof(Dqg);
    public override void RegisterProperties()
    {
        fplc(StringTable.foup(619349985), BindingKind.ReadWrite);
        fplc(StringTable.foup(619444292), BindingKind.ReadWrite);
        fplc(StringTable.foup(619682128), BindingKind.ReadWrite);
        fplc(StringTable.foup(619431210), BindingKind.ReadWrite);
        fplc(StringTable.foup(618910524), BindingKind.ReadWrite);
    }

    public override Type TargetType() => dqgType;
    protected override Type ProxyType() => ObjectPrototype2.ObjectType;
}

internal sealed partial class ZvqPropertyMap : BaseFieldMapping
{
    static ZvqPropertyMap() => zvqType = typeof(Zvq);
    public override void RegisterProperties()
    {
        fplc(StringTable.foup(618905707), BindingKind.ReadWrite);
        fplc(StringTable.foup(619373442), BindingKind.ReadWrite);
        fplc(StringTable.foup(619431210), BindingKind.ReadWrite);
        fplc(StringTable.foup(618910524), BindingKind.ReadWrite);
    }

    public override Type TargetType() => zvqType;
    protected override Type ProxyType() => ObjectPrototype2.ObjectType;
}

internal sealed partial class DlmPropertyMap : BaseFieldMapping
{
    static DlmPropertyMap() => dlmType = typeof(Dlm);
    public override void RegisterProperties()
    {
        fplc(StringTable.foup(618910086), BindingKind.ReadWrite);
        fplc(StringTable.foup(619045770), BindingKind.ReadWrite);
        fplc(StringTable.foup(618913612), BindingKind.ReadWrite);
        fplc(StringTable.foup(619431210), BindingKind.ReadWrite);
        fplc(StringTable.foup(618910524), BindingKind.ReadWrite);
    }

    public override Type TargetType() => dlmType;
    protected override Type ProxyType() => ObjectPrototype2.ObjectType;
}

internal sealed partial class ExpressionFunctions : BaseSetFunction
{
    internal ExpressionFunctions(Context context, ExecutionAgent agent, MapPrototype prototype, FunctionLibrary2 registry) : base(context, agent)
    {
        sourceRegistry = registry;
        sourceValue = prototype;
    }

    protected override void RegisterFunctions()
    {
        BindingTable table = new BindingTable(12, false);
        table[StringTable.foup(619620897)] = new CellValue((Value)0, BindingMode.NonEnumerable);
        table[StringTable.foup(618869798)] = new CellValue(sourceValue, BindingMode.Constructor);
        table[StringTable.foup(619614131)] = new CellValue(new NativeFunction(hkxo(), StringTable.foup(619614131), ClearEntries, 0, BindingMode.NonEnumerable), BindingMode.Method);
        table[StringTable.foup(619371905)] = new CellValue(new NativeFunction(hkxo(), StringTable.foup(619371905), ContainsEntry, 1, BindingMode.NonEnumerable), BindingMode.Method);
        table[StringTable.foup(620530236)] = new CellValue(new NativeFunction(hkxo(), StringTable.foup(620530236), GetEntries, 0, BindingMode.NonEnumerable), BindingMode.Method);
        table[StringTable.foup(618876513)] = new CellValue(new NativeFunction(hkxo(), StringTable.foup(618876513), ForEachEntry, 1, BindingMode.NonEnumerable), BindingMode.Method);
        table[StringTable.foup(619496749)] = new CellValue(new NativeFunction(hkxo(), StringTable.foup(619496749), GetEntry, 1, BindingMode.NonEnumerable), BindingMode.Method);
        table[StringTable.foup(619371883)] = new CellValue(new NativeFunction(hkxo(), StringTable.foup(619371883), RemoveEntry, 1, BindingMode.NonEnumerable), BindingMode.Method);
        table[StringTable.foup(619255765)] = new CellValue(new NativeFunction(hkxo(), StringTable.foup(619255765), GetKeys, 0, BindingMode.NonEnumerable), BindingMode.Method);
        table[StringTable.foup(619371877)] = new CellValue(new NativeFunction(hkxo(), StringTable.foup(619371877), SetEntry, 2, BindingMode.NonEnumerable), BindingMode.Method);
        table[StringTable.foup(619421632)] = new CellValue(new NativeFunction(hkxo(), StringTable.foup(619421632), GetValues, 0, BindingMode.NonEnumerable), BindingMode.Method);
        table[StringTable.foup(619612123)] = new PropertyDescriptor(new NativeFunction(hkxo(), StringTable.foup(620517118), GetSize, 0, BindingMode.NonEnumerable), null, BindingMode.NonEnumerable);
        hkxx(table);
        AttributeList attributes = new AttributeList(2);
        attributes[AttributeKeys.edco] = new CellValue(new NativeFunction(hkxo(), StringTable.foup(620530507), GetEntries, 1, BindingMode.NonEnumerable), BindingMode.Method);
        attributes[AttributeKeys.edcw] = new CellValue(StringTable.foup(620525667), false, false, true);
        hkxy(attributes);
    }

    private Value GetSize(Value thisValue, Value[] args) { ExpressionTarget target = ToTarget(thisValue); return ValueFactory.erfg(0); }
    private Value GetEntry(Value thisValue, Value[] args) { ExpressionTarget target = ToTarget(thisValue); return target.bajq(ArgumentHelper.eyqe(args, 0)); }
    private Value ClearEntries(Value thisValue, Value[] args) { ExpressionTarget target = ToTarget(thisValue); target.bajl(); return Value.fxtt; }
    private Value ContainsEntry(Value thisValue, Value[] args) { ExpressionTarget target = ToTarget(thisValue); return target.bajn(ArgumentHelper.eyqe(args, 0)) ? BoolResults.bolv : BoolResults.bolu; }
    private Value SetEntry(Value thisValue, Value[] args) { ExpressionTarget target = ToTarget(thisValue); target.bajo(ArgumentHelper.eyqe(args, 0), ArgumentHelper.eyqe(args, 1)); return thisValue; }
    private Value RemoveEntry(Value thisValue, Value[] args) { ExpressionTarget target = ToTarget(thisValue); return target.bajm(ArgumentHelper.eyqe(args, 0)) ? BoolResults.bolv : BoolResults.bolu; }

    private Value ForEachEntry(Value thisValue, Value[] args)
    {
        ExpressionTarget target = ToTarget(thisValue);
        Value callbackValue = ArgumentHelper.eyqe(args, 0);
        Value thisArgument = ArgumentHelper.eyqe(args, 1);
        ChildElement callback = hkyp(callbackValue);
        target.bajp(callback, thisArgument);
        return Value.fxtt;
    }

    private dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd GetEntries(Value thisValue, Value[] args) { ExpressionTarget target = ToTarget(thisValue); return target.bajr(); }
    private dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd GetKeys(Value thisValue, Value[] args) { ExpressionTarget target = ToTarget(thisValue); return target.bajs(); }
    private dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd GetValues(Value thisValue, Value[] args) { ExpressionTarget target = ToTarget(thisValue); return target.bajt(); }

    private ExpressionTarget ToTarget(Value value)
    {
        if (value is ExpressionTarget target && target != null) return target;
        Logger3.ecmp(gpqv, StringTable.foup(620517069));
        return null!;
    }
}

internal sealed partial class TransformMatrix : AnchorBase
{
    internal TransformMatrix(PageContext context, float m11, float m12, float m21, float m22, float offsetX, float offsetY) : base(context) => matrixValue = new MatrixValue(m11, m12, m21, m22, offsetX, offsetY);
    static TransformMatrix() => hashSeed = new MatrixKey().GetHashCode();

    internal static MatrixValue ParseElement(System.Xml.XmlElement element)
    {
        if (element.Name != StringTable.foup(619091288)) throw new ArgumentException(string.Format(StringTable.foup(619109963), StringTable.foup(619308295), element.ParentNode.Name));
        if (!element.HasAttribute(StringTable.foup(619405620))) throw new ArgumentException(string.Format(StringTable.foup(619109963), StringTable.foup(619308295), element.ParentNode.Name));
        MatrixValue matrix = ElementFactory.ebdw(element.GetAttribute(StringTable.foup(619405620)));
        return matrix;
    }

    internal static MatrixValue ParseNode(System.Xml.XmlNode node, PageContext context)
    {
        if (node is System.Xml.XmlAttribute)
        {
            return ElementFactory.ebdw(((System.Xml.XmlAttribute)node).Value);
        }
        if (!node.HasChildNodes) throw new ArgumentException(string.Format(StringTable.foup(619109963), StringTable.foup(619091288), node.ParentNode.Name));
        System.Xml.XmlNodeList nodes = ((System.Xml.XmlElement)node).SelectNodes(StringTable.foup(619091246), context.gdzh().Value.dkfi().flrm());
        if (nodes.Count == 0 || nodes.Count > 1) throw new ArgumentException(string.Format(StringTable.foup(619109963), StringTable.foup(619091288), node.ParentNode.Name));
        System.Xml.XmlElement element = (System.Xml.XmlElement)nodes[0];
        return ParseElement(element);
    }

    internal override void ReadXml(System.Xml.XmlElement element)
    {
    }

    public float GetElement0()
    {
        float value = matrixValue.bugo();
        return value;
    }

    public float GetElement1()
    {
        float value = matrixValue.bugp();
        return value;
    }

    public float GetElement2()
    {
        float value = matrixValue.bugq();
        return value;
    }

    public float GetElement3()
    {
        float value = matrixValue.bugr();
        return value;
    }

    public float GetOffsetX()
    {
        float value = matrixValue.bugs();
        return value;
    }

    public float GetOffsetY()
    {
        float value = matrixValue.bugt();
        return value;
    }

    public bool IsInvertible()
    {
        bool result = matrixValue.bufq();
        return result;
    }

    public void TransformPoints(System.Drawing.PointF[] points, int index, int count)
    {
        matrixValue.bufu(points, index, count);
    }

    public System.Drawing.PointF TransformPoint(System.Drawing.PointF point)
    {
        System.Drawing.PointF result = matrixValue.bufv(point);
        return result;
    }

    public void TransformPoints(System.Drawing.PointF[] points)
    {
        matrixValue.bufu(points);
    }

    public System.Drawing.RectangleF TransformRectangle(System.Drawing.RectangleF rectangle)
    {
        System.Drawing.RectangleF result = matrixValue.bufw(rectangle);
        return result;
    }

    public void Scale(float scaleX, float scaleY, System.Drawing.Drawing2D.MatrixOrder order)
    {
        matrixValue.bufx(scaleX, scaleY, order);
    }

    public void Scale(float scaleX, float scaleY)
    {
        matrixValue.bufx(scaleX, scaleY);
    }

    public void Translate(float offsetX, float offsetY, System.Drawing.Drawing2D.MatrixOrder order)
    {
        matrixValue.bufy(offsetX, offsetY, order);
    }

    public void Translate(float offsetX, float offsetY)
    {
        matrixValue.bufy(offsetX, offsetY);
    }

    public void Multiply(System.Drawing.Drawing2D.Matrix matrix, System.Drawing.Drawing2D.MatrixOrder order)
    {
        matrixValue.bufz(new MatrixValue(matrix.Elements[0], matrix.Elements[1], matrix.Elements[2], matrix.Elements[3], matrix.OffsetX, matrix.OffsetY), order);
    }

    public void Multiply(System.Drawing.Drawing2D.Matrix matrix)
    {
        matrixValue.bufz(new MatrixValue(matrix.Elements[0], matrix.Elements[1], matrix.Elements[2], matrix.Elements[3], matrix.OffsetX, matrix.OffsetY));
    }

    public void Multiply(TransformMatrix matrix, System.Drawing.Drawing2D.MatrixOrder order)
    {
        matrixValue.bufz(matrix.ToNativeMatrix(), order);
    }

    public void Multiply(TransformMatrix matrix)
    {
        matrixValue.bufz(matrix.ToNativeMatrix());
    }

    public void Shear(double shearX, double shearY)
    {
        matrixValue.buga(shearX, shearY);
    }

    public void Rotate(float angle, System.Drawing.Drawing2D.MatrixOrder order)
    {
        matrixValue.bugd(angle, order);
    }

    public void Rotate(float angle)
    {
        matrixValue.bugd(angle);
    }

    public void RotateAt(float angle, System.Drawing.PointF point, System.Drawing.Drawing2D.MatrixOrder order)
    {
        matrixValue.buge(angle, point, order);
    }

    public void RotateAt(float angle, System.Drawing.PointF point)
    {
        matrixValue.buge(angle, point);
    }

    public void Invert()
    {
        matrixValue.bugl();
    }

    public override int GetHashCode()
    {
        int hash = matrixValue.GetHashCode();
        return hash;
    }

    public override bool Equals(object? obj)
    {
        if (!(obj is TransformMatrix other && other != null)) return false;
        return AreEqual(this, other);
    }

    public static bool AreEqual(TransformMatrix left, TransformMatrix right)
    {
        if ((object?)left == (object?)right) return true;
        if ((object?)left == null) return false;
        if ((object?)right == null) return false;
        float value;
        value = left.GetElement0();
        if (value.Equals(right.GetElement0()))
        {
            value = left.GetElement1();
            if (value.Equals(right.GetElement1()))
            {
                value = left.GetElement2();
                if (value.Equals(right.GetElement2()))
                {
                    value = left.GetElement3();
                    if (value.Equals(right.GetElement3()))
                    {
                        value = left.GetOffsetX();
                        if (value.Equals(right.GetOffsetX()))
                        {
                            value = left.GetOffsetY();
                            return value.Equals(right.GetOffsetY());
                        }
                    }
                }
            }
        }
        return false;
    }

    public static bool operator ==(TransformMatrix left, TransformMatrix right)
    {
        bool result = AreEqual(left, right);
        return result;
    }

    public static bool operator !=(TransformMatrix left, TransformMatrix right)
    {
        bool result = !AreEqual(left, right);
        return result;
    }

    public override string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append(Formatter.fswy(GetElement0())).Append(',').Append(Formatter.fswy(GetElement1())).Append(',').Append(Formatter.fswy(GetElement2())).Append(',').Append(Formatter.fswy(GetElement3())).Append(',').Append(Formatter.fswy(GetOffsetX())).Append(',').Append(Formatter.fswy(GetOffsetY()));
        string text = builder.ToString();
        return text;
    }

    internal override void WriteTo(ShapeVisitor visitor)
    {
        visitor.__n1db966ab779ffbb4855055e5(this);
    }

    internal MatrixValue ToNativeMatrix()
    {
        MatrixValue value = matrixValue;
        return value;
    }

    public TransformMatrix Clone()
    {
        TransformMatrix copy = (TransformMatrix)__n8a01598f886420f771a285e5(true, emmu);
        return copy;
    }

    internal override AnchorBase CreateCopy(bool deep, PageContext context)
    {
        emne();
        AnchorBase copy = new TransformMatrix(context, matrixValue);
        return copy;
    }

    internal override void Attach(AnchorBase anchor)
    {
    }
}

internal sealed partial class DictionaryPropertyMap : BaseFieldMapping
{
    static DictionaryPropertyMap() => zuoType = typeof(PropertyBag);
    public override void RegisterProperties()
    {
        fplc(StringTable.foup(619431210), BindingKind.ReadWrite);
        fplc(StringTable.foup(618910524), BindingKind.ReadWrite);
        fplc(StringTable.foup(620727744), BindingKind.Read);
    }

    public override Type TargetType() => zuoType;

    protected override void ApplyState(Attribute attribute)
    {
        base.ApplyState(attribute);
        if (attribute.__ncbeaa896b9e9f4f17c068c5e() is not PropertyBag bag || bag.gpzp() == null || bag.gpzr()) return;
        foreach (KeyValuePair<string, hiv> entry in bag.gpzp()) fplc(entry.Key, BindingKind.ReadWrite);
        bag.gpzs(true);
    }

    protected override Attribute InvokeMember(string name, Attribute target, Attribute[] args)
    {
        PropertyBag bag = (PropertyBag)target.__ncbeaa896b9e9f4f17c068c5e();
        if (name == StringTable.foup(620727773))
        {
            yns value = bag.bmsn().bkdj();
            return dkps(value, value.GetType());
        }
        if (bag.gpzp() != null)
        {
            if (name.StartsWith(StringTable.foup(619062812)))
            {
                string key = name.Substring(4);
                if (bag.gpzp().TryGetValue(key, out hiv field)) return dkps(field, field.GetType());
            }
            else if (name.StartsWith(StringTable.foup(618869855)))
            {
                string key = name.Substring(4);
                if (bag.gpzp().TryGetValue(key, out hiv field)) field.bwrj = args[0].ToString();
            }
        }
        return base.InvokeMember(name, target, args);
    }

    protected override Type ProxyType() => ObjectPrototype2.ObjectType;
}
