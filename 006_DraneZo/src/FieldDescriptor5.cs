/// <summary>
/// Holds a name, a value, an optional handler list and a label, and serialises them into a new
/// DictionaryNode. The label starts as a default path reference, and the string constructor
/// replaces it only when given a non-empty label. The handler entry is written only when the
/// value's text equals one of two KindNames4 constants. In that case the supplied certificate list,
/// or a fresh JsonArrayNode when none is given, becomes the stored handler. The value must be set
/// before serialising, since its text is compared.
/// </summary>
internal sealed  class FieldDescriptor5: ElementFactory6
{
  
  private INamedValue name;

  
  private INamedValue value;

  
  private IMutableNodeList handler;

  
  private INamedValue label = (INamedValue) new PathReference(StringDecoder2.GetString(1581072409));

  
  public FieldDescriptor5()
  {
  }

  
  public FieldDescriptor5(string name, string value, string label)
  {
    this.name = (INamedValue) new PathReference(name);
    this.value = (INamedValue) new PathReference(value);
    if (string.IsNullOrEmpty(label))
      return;
    this.label = (INamedValue) new PathReference(label);
  }

  
  public INamedValue GetName()
  {
    return this.name;
  }

  
  public void SetName(INamedValue value)
  {
    this.name = value;
  }

  
  public INamedValue GetValue()
  {
    return this.value;
  }

  
  public void SetValue(INamedValue value)
  {
    this.value = value;
  }

  
  public IMutableNodeList GetHandler()
  {
    return this.handler;
  }

  
  public void SetHandler(IMutableNodeList value)
  {
    this.handler = value;
  }

  
  public INamedValue GetLabel()
  {
    return this.label;
  }

  
  public void SetLabel(INamedValue value)
  {
    this.label = value;
  }

  
  public override INamedValueMap __na9da9eac0c02df734c1add76(DocumentContext ds, IMutableNodeList certificate)
  {
    INamedValueMap dictionary = (INamedValueMap) new DictionaryNode(ds);
    dictionary.SetChild(StringDecoder2.GetString(1580725613), (IStreamObject) this.name);
    dictionary.SetChild(StringDecoder2.GetString(1581208669), (IStreamObject) this.value);
    if (this.value.ToString() == KindNames4.egrd || this.value.ToString() == KindNames4.egre)
    {
      if (certificate == null)
        certificate = (IMutableNodeList) new JsonArrayNode(ds);
      this.handler = certificate;
      dictionary.SetChild(StringDecoder2.GetString(1581156606), (IStreamObject) this.handler);
    }
    dictionary.SetChild(StringDecoder2.GetString(1580565914), (IStreamObject) this.label);
    return dictionary;
  }
}
