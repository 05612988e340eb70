/// <summary>
/// Builds the fill element for the current visual node. The first request for a provider key
/// creates a HatchFill and stores it in the context. Later requests get a FillElement bound to the
/// stored element's name. isShared records which path was taken, and every result is passed to
/// Register.
/// </summary>
internal sealed class PatternFillBuilder:FillBase {
  public PatternFillBuilder(FillProvider provider) : base(provider) {
    fillProvider = provider;
  }
  public override GraphicElement CreateFill(RequestArgs args) {
    fill = BuildFill(visualNode);

    return fill;
  }

  private GraphicElement BuildFill(IVisualNode node) {
    FillElement element = null;
    var fillIndex = GetFillIndex();

    if (!GetContext().Contains(fillProvider.GetKey())) {
      element = new HatchFill(fillProvider.GetKey(),pattern,HatchFill.Default);
      GetContext().Add(fillProvider.GetKey(),element);
      var resourceIndex = GetResourceIndex(ResourceStrings.GetString(8427454));

      (element).SetFillIndex(fillIndex);
      (element).SetResourceIndex(resourceIndex);
      isShared = false;
    }
    else {
      // Reuses the stored element's name, so only one hatch exists for each key.
      var name = GetContext().Get(fillProvider.GetKey()).GetName();

      element = new FillElement();
      var resourceIndex = GetResourceIndex(name);

      (element).SetFillIndex(fillIndex);
      (element).Bind(name,0,fillIndex);
      (element).SetResourceIndex(resourceIndex);
      isShared = true;
    }

    Register(element);
    return element;
  }
}
