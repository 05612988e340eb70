/// <summary>
/// Event receiver extending aati with start and end callbacks for the whole, for attributes and for
/// elements, plus notices of indexed and named items, count, value and flag changes, and
/// completion. Each callback receives the sender and an IImageInfo.
/// </summary>
internal interface IEventBinder : aati {
  void OnStart(object sender, IImageInfo info);
  void OnEnd(object sender, IImageInfo info);
  void OnAttributeStart(object sender, string name, IImageInfo info);
  void OnAttributeEnd(object sender, string name, IImageInfo info);
  void OnElementStart(object sender, IImageInfo info);
  void OnElementEnd(object sender, IImageInfo info);
  void OnIndexed(object sender, string name, int index, IImageInfo info);
  void OnComplete(object sender, IImageInfo info);
  void OnNamed(object sender, string name, IImageInfo info);
  void OnCountChanged(object sender, string name, int count, IImageInfo info);
  void OnValueChanged(object sender, string name, object value, int index, IImageInfo info);
  void OnFlagChanged(object sender, string name, bool flag, IImageInfo info);
}
