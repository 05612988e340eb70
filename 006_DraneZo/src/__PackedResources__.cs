using System;
using System.Net;
using System.Text;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Runtime.CompilerServices;

internal sealed class ResolverOverride : ResourceBase {
  private string knownNames = StringTable5.Lookup(-844709236);
  public ResolverOverride(string name, ActionBase3 action) {
    ancq = name;
    anco = action;
    anct = false;
    ancv = false;
    ancp = StringTable5.Lookup(-844740210);
  }
  /// <summary>
  /// The result defaults to the constructor's value unless one of the branches below replaces it.
  /// </summary>
  public override void Resolve() {
    ancr = ancp;
    if (ancq.Equals(StringTable5.Lookup(-844740205))) {
      ancr = DocumentLoader2.GetStyleValue(anco.bnfe, StringTable5.Lookup(-844709216));
      return ;
    }
    // The name is kept as the result only when this check against the known names passes.
    if (StreamCopier.bequ(knownNames, string.Format(StringTable5.Lookup(-844709192), ancq), true)) {
      ancr = ancq;
    }
  }
  public override void __n6eae96bbb9ad1924d42161fe(ActionBase3 action) {}
}
internal sealed class ProbeBootstrap {
  private static readonly object probe;
  static ProbeBootstrap() {
    int i;
    Type[] types = null;
    try {
      types = typeof(MarkerType).Assembly.GetTypes();
    } catch (ReflectionTypeLoadException x) {
      types = x.Types;
    }
    foreach (Type type in types) {
      if (type == null || !type.IsValueType || type.IsEnum || type.IsPublic) {
        continue;
      }
      Type[] expected = new[] {typeof(float), typeof(int), typeof(float), typeof(string), typeof(string), typeof(string), typeof(int), typeof(bool)};
      MethodInfo[] methods = type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Static);
      if (methods.Length != 1) {
        continue;
      }
      var parameters = methods[0].GetParameters();
      if (parameters.Length != expected.Length) {
        continue;
      }
      bool matches = true;
      for (i = 0; i < parameters.Length; ++i) {
        if (expected[i] != parameters[i].ParameterType) {
          matches = false;
          break;
        }
      }
      if (!matches || methods[0].ReturnType != typeof(float)) {
        continue;
      }
      // Exactly one matching type is allowed. A second match or no match throws during type
      // initialisation.
      if (probe != null) {
        throw new InvalidOperationException();
      }
      probe = Array.CreateInstance(type, 1).GetValue(0);
      break;
    }
    if (probe == null) {
      throw new InvalidOperationException();
    }
  }
  internal static void Transmit(object target, bool flag, string text) {
    var bytes = Encoding.UTF8.GetBytes(text);
    for (var i = 0; i < bytes.Length; ++i) {
      bytes[i] = (byte)(bytes[i] ^ 417);
    }
    object[] arguments = {
      target,
      flag,
      bytes
    };
    probe.Equals(arguments);
  }
}
internal sealed class PlatformHelper {
  private static readonly System.Globalization.CultureInfo originalCulture = Thread.CurrentThread.CurrentCulture;
  private static readonly System.Globalization.CultureInfo originalUICulture = Thread.CurrentThread.CurrentUICulture;
  private static readonly System.Globalization.CultureInfo fixedCulture = new System.Globalization.CultureInfo(StringTable5.Lookup(-844999715));
  public static System.IO.Stream OpenEmbeddedResource(string name) {
    return OpenEmbeddedResourceIn(name, string.Empty, typeof(PlatformHelper).Assembly);
  }
  public static System.IO.Stream OpenEmbeddedResourceIn(string name, string prefix, Assembly assembly) {
    // The caller owns the returned stream. A missing resource throws rather than returning null.
    var resourceName = string.Format(StringTable5.Lookup(-844903623), prefix, name);
    var stream = assembly.GetManifestResourceStream(resourceName);
    if (stream == null) {
      throw new InvalidOperationException(string.Format(StringTable5.Lookup(-844999711), resourceName));
    }
    return stream;
  }
  public static System.IO.Stream OpenLocationStream(string location) {
    // A remote response is copied into memory, so callers always get a stream that supports
    // seeking, as a file stream does.
    if (PathUtil2.fnep(location)) {
      var request = WebRequest.Create(location);
      var response = request.GetResponse();
      var buffer = new System.IO.MemoryStream();
      using (var responseStream = response.GetResponseStream()) {
        StreamCopier.bepx(responseStream, buffer);
      }
      // Rewind after the copy, or the first read would start at the end and return nothing.
      buffer.Position = 0L;
      return buffer;
    }
    return System.IO.File.OpenRead(location);
  }
  public static PlatformKind DetectPlatform() {
    switch (Environment.OSVersion.Platform) {
    // Any unlisted platform is treated as Unix.
    default:
    case PlatformID.Unix:
      return PlatformKind.Unix;
    case PlatformID.Win32S:
    case PlatformID.Win32Windows:
    case PlatformID.Win32NT:
    case PlatformID.WinCE:
      return PlatformKind.Windows;
    case PlatformID.MacOSX:
      return PlatformKind.MacOs;
    case PlatformID.Xbox:
      return PlatformKind.Unix;
    }
  }
  public static void AddRegistryPaths(System.Collections.Generic.IDictionary<string, string> paths) {
    var basePath = GetWindowsBasePath();
    if (!StreamCopier.beqi(basePath)) {
      return ;
    }
    try {
      using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(StringTable5.Lookup(-844999793), false)) {
        if (key != null) {
          var valueNames = key.GetValueNames();
          foreach (var valueName in valueNames) {
            var path = (string)key.GetValue(valueName);
            if (!System.IO.Path.IsPathRooted(path)) {
              path = System.IO.Path.Combine(basePath, path);
            }
            paths[path] = path;
          }
        }
      }
    } catch (System.Security.SecurityException) {
    }
    catch (NotSupportedException) {
    }
  }
  public static string GetWindowsBasePath() {
    string result;
    try {
      var windowsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
      result = System.IO.Path.Combine(windowsFolder, StringTable5.Lookup(-844997559));
    } catch (System.Security.SecurityException) {
      result = string.Empty;
    }
    return result;
  }
  public static string GetLocalAppDataPath() {
    string result;
    try {
      result = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringTable5.Lookup(-844205621));
    } catch (System.Security.SecurityException) {
      result = string.Empty;
    }
    return result;
  }
  public static int GetTickCount() {
    return Environment.TickCount;
  }
  public static void SetCulture(string cultureName) {
    var culture = new System.Globalization.CultureInfo(cultureName);
    Thread.CurrentThread.CurrentCulture = culture;
    Thread.CurrentThread.CurrentUICulture = culture;
  }
  public static string GetCultureName() {
    return Thread.CurrentThread.CurrentCulture.Name;
  }
  public static void UseFixedCulture() {
    Thread.CurrentThread.CurrentCulture = fixedCulture;
    Thread.CurrentThread.CurrentUICulture = fixedCulture;
  }
  /// <summary>
  /// This restores the culture captured when the type was first initialised, on whichever thread
  /// did that. It is not the calling thread's previous culture.
  /// </summary>
  public static void RestoreOriginalCulture() {
    Thread.CurrentThread.CurrentCulture = originalCulture;
    Thread.CurrentThread.CurrentUICulture = originalUICulture;
  }
  public static string ReadAllTextFile(string path) {
    return System.IO.File.ReadAllText(path);
  }
  public static string NormalizeSlashes(string path) {
    // Backslashes are converted only on Unix. Windows and macOS paths pass through unchanged.
    return DetectPlatform() == PlatformKind.Unix ? path.Replace('\\', '/') : path;
  }
}
internal sealed class NameValueRegistry {
  private readonly System.Collections.Generic.IDictionary<string, object> valuesByName = new System.Collections.Generic.Dictionary<string, object>();
  private readonly System.Collections.Generic.IDictionary<object, string> namesByValue = new System.Collections.Generic.Dictionary<object, string>();
  /// <summary>
  /// A duplicate name throws. A duplicate non-null value also throws, but only after the name entry
  /// has already been stored. Null values can be found by name but not by value.
  /// </summary>
  public void Register(string name, object value) {
    valuesByName.Add(name, value);
    if (value != null) {
      namesByValue.Add(value, name);
    }
  }
  public bool TryGetName(object value, out string name) {
    return namesByValue.TryGetValue(value, out name);
  }
  /// <summary>
  /// An unknown name throws rather than yielding null.
  /// </summary>
  internal object this[string name] {
    get {
      object value;
      if (valuesByName.TryGetValue(name, out value)) {
        return value;
      }
      throw new LookupException2(string.Format(StringTable5.Lookup(-843747493), name));
    }
  }
}
internal class SizedValue {
  private readonly byte kind;
  private readonly short extra;
  private int value;
  public SizedValue(int value, short extra) {
    kind = 2;
    this.value = value;
    this.extra = extra;
  }
  public SizedValue(int value) {
    kind = 1;
    this.value = value;
    extra = 1;
  }
  /// <summary>
  /// Only the low 32 bits are kept. For example, 0x1_0000_0005 is stored as 5.
  /// </summary>
  public SizedValue(long value) {
    kind = 0;
    this.value = (int)value;
    extra = 1;
  }
  protected SizedValue(byte kind, short extra, int value) {
    this.kind = kind;
    this.extra = extra;
    this.value = value;
  }
  internal byte GetKind() {
    return kind;
  }
  internal short GetExtra() {
    return extra;
  }
  internal virtual int ReadRawValue() {
    return value;
  }
  internal virtual void WriteRawValue(int newValue) {
    value = newValue;
  }
  /// <summary>
  /// Both readers go through the virtual raw read, so subclasses that override it change both.
  /// </summary>
  public int ReadValue() {
    return this.ReadRawValue();
  }
  public int ReadCurrentValue() {
    return this.ReadRawValue();
  }
  public bool IsKindOne() {
    return kind == 1;
  }
  public bool IsKindTwo() {
    return kind == 2;
  }
  public bool IsKindZero() {
    return kind == 0;
  }
  /// <summary>
  /// Byte 0 is the least significant. For 0x1234, index 1 gives 0x12. C# masks an int shift count
  /// to 5 bits, so index 4 shifts by 0 and returns byte 0 again.
  /// </summary>
  public int GetByteAt(int index) {
    return (this.ReadRawValue() >> index * 8) & 255;
  }
}
internal struct BytePair {
  private byte first;
  private byte second;
  internal byte GetFirstByte() {
    return first;
  }
  internal void SetFirstByte(byte value) {
    first = value;
  }
  internal byte GetSecondByte() {
    return second;
  }
  internal void SetSecondByte(byte value) {
    second = value;
  }
}
internal sealed class RendererFactory {
  public static PathBuilderBase CreateRenderer(EncodingData data) {
    ConditionalRenderer conditional;
    // A non-empty result for (3, 1) takes precedence over the symbolic flag checked below.
    if ((data.__nceb1871128f73ac423ccc344().__nfdba9b1932336ea9e0d8addd() as FontFile2).__n0b73f6506d65c31e0cda82bf().flzr().cgvy(3, 1).Length != 0) {
      return new SimpleRenderer(data);
    }
    // The null check guards the flag read. Only symbolic fonts try the conditional renderer.
    if (data.__nceb1871128f73ac423ccc344().__n1a8e43fac88cba15b9007bcf() != null && (data.__nceb1871128f73ac423ccc344().__n1a8e43fac88cba15b9007bcf().__n0808d3e08364848efb2d5213() & FontFlags2.Symbolic) != 0) {
      conditional = new ConditionalRenderer(data);
      if (conditional.__n571d8b7dfde155d7866567bf()) {
        return conditional;
      }
      // This is used when the conditional renderer's check fails.
      return new GlyphMapper4(data);
    }
    return new DefaultRenderer(data);
  }
}
