/*
 * Resource loader that reads from a stream and reports whether it has loaded. It has setters for
 * options, culture and a prioritized handler, and it can bind to targets, attachments and
 * bindings.
 */
using System.IO;
using System.Globalization;

interface IResourceLoader2 {
  string GetSourceName();
  void Load(Stream stream);
  void Close();
  IAttributeNode GetInfo();
  void SetOptions(EventOptions options);
  bool IsLoaded();
  void SetCulture(CultureInfo culture);
  void SetHandler(IPrioritized handler);
  void Bind(ResourceTarget target);
  void Attach(ResourceAttachment attachment);
  void Attach(ResourceBinding binding);
  /// <summary>
  /// Unbind takes only a ResourceTarget; neither Attach overload has a matching removal member
  /// here.
  /// </summary>
  void Unbind(ResourceTarget target);
}
