using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;

internal sealed class SettingsRecord3 : BlockBase {
    private short priority;
    private int capacity;
    private short padding;
    private short spacing;
    private int revision;
    private byte level;
    private bool enabled;
    private Dictionary<int, byte[]> lookup;

    public override bool IsLengthMatched() {
        return this.dataLength == this.priority;
    }

    public short GetPriority()
    {
        return this.priority;
    }

    public void SetPriority(short value)
    {
        this.priority = value;
    }

    public int GetCapacity()
    {
        return this.capacity;
    }

    public void SetCapacity(int value)
    {
        this.capacity = value;
    }

    public short GetPadding()
    {
        return this.padding;
    }

    public void SetPadding(short value)
    {
        this.padding = value;
    }

    public short GetSpacing()
    {
        return this.spacing;
    }

    public void SetSpacing(short value)
    {
        this.spacing = value;
    }

    public int GetRevision()
    {
        return this.revision;
    }

    public void SetRevision(int value)
    {
        this.revision = value;
    }

    public byte GetLevel()
    {
        return this.level;
    }

    public void SetLevel(byte value)
    {
        this.level = value;
    }

    public bool GetEnabled()
    {
        return this.enabled;
    }

    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }

    public IDictionary<int, byte[]> GetLookup()
    {
        return this.lookup;
    }

    public void AddLookupEntry(int key, byte[] data)
    {
        if (lookup == null)
        {
            lookup = new Dictionary<int, byte[]>();
        }
        lookup.Add(key, data);
    }
}
internal sealed class ObjectFactory10 : IValueHolder4 {
    public IGraphicsState3 GetValue()
    {
        return new PathBuilder10();
    }

    public IGraphicsState3 GetValue(IGraphicsState3 state)
    {
        return new PathBuilder10(state as PathBuilder10);
    }

    public void Reset()
    {
    }
}
internal sealed class MessageHandler : ModelBase {
    public MessageHandler(string name, ReportElement target)
    {
        this.name = name;
        this.target = target;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void Complete()
    {
    }
}
internal static class ResourceCatalog2 {
    internal static class EmbeddedResourceLookup {
        private static readonly Dictionary<string, string> resources;
        private static Assembly assembly;
        static EmbeddedResourceLookup()
        {
            assembly = Assembly.GetExecutingAssembly();
            resources = new Dictionary<string, string>();
            resources.Add(StringDecoder2.GetString(1580701508), StringDecoder2.GetString(1580701565));
            resources.Add(StringDecoder2.GetString(1580701066), StringDecoder2.GetString(1580701480));
            resources.Add(StringDecoder2.GetString(1580701677), StringDecoder2.GetString(1580701572));
            resources.Add(StringDecoder2.GetString(1580701261), StringDecoder2.GetString(1580701280));
            resources.Add(StringDecoder2.GetString(1580701202), StringDecoder2.GetString(1580701377));
            resources.Add(StringDecoder2.GetString(1580701324), StringDecoder2.GetString(1580701365));
            resources.Add(StringDecoder2.GetString(1580700028), StringDecoder2.GetString(1580699948));
            resources.Add(StringDecoder2.GetString(1580700119), StringDecoder2.GetString(1580700036));
            resources.Add(StringDecoder2.GetString(1580699727), StringDecoder2.GetString(1580699770));
            resources.Add(StringDecoder2.GetString(1580699681), StringDecoder2.GetString(1580699886));
            resources.Add(StringDecoder2.GetString(1580699799), StringDecoder2.GetString(1580700511));
            resources.Add(StringDecoder2.GetString(1580700420), StringDecoder2.GetString(1580700464));
            resources.Add(StringDecoder2.GetString(1580700670), StringDecoder2.GetString(1580700582));
            resources.Add(StringDecoder2.GetString(1580700268), StringDecoder2.GetString(1580700166));
            resources.Add(StringDecoder2.GetString(1580700210), StringDecoder2.GetString(1580700387));
            resources.Add(StringDecoder2.GetString(1580700330), StringDecoder2.GetString(1580703071));
            resources.Add(StringDecoder2.GetString(1580702987), StringDecoder2.GetString(1580703024));
            resources.Add(StringDecoder2.GetString(1580703227), StringDecoder2.GetString(1580703138));
            resources.Add(StringDecoder2.GetString(1580702827), StringDecoder2.GetString(1580702743));
            resources.Add(StringDecoder2.GetString(1580702943), StringDecoder2.GetString(1580702853));
            resources.Add(StringDecoder2.GetString(1580703564), StringDecoder2.GetString(1580703604));
            resources.Add(StringDecoder2.GetString(1580703549), StringDecoder2.GetString(1580703726));
            resources.Add(StringDecoder2.GetString(1580703638), StringDecoder2.GetString(1580703304));
            resources.Add(StringDecoder2.GetString(1580703348), StringDecoder2.GetString(1580703270));
            resources.Add(StringDecoder2.GetString(1580703468), StringDecoder2.GetString(1580703381));
            resources.Add(StringDecoder2.GetString(1580702017), StringDecoder2.GetString(1580702068));
            resources.Add(StringDecoder2.GetString(1580701984), StringDecoder2.GetString(1580702189));
            resources.Add(StringDecoder2.GetString(1580702104), StringDecoder2.GetString(1580701770));
            resources.Add(StringDecoder2.GetString(1580701814), StringDecoder2.GetString(1580701756));
            resources.Add(StringDecoder2.GetString(1580701928), StringDecoder2.GetString(1580701869));
            resources.Add(StringDecoder2.GetString(1580702558), StringDecoder2.GetString(1580702473));
            resources.Add(StringDecoder2.GetString(1580702515), StringDecoder2.GetString(1580702692));
            resources.Add(StringDecoder2.GetString(1580702608), StringDecoder2.GetString(1580702274));
            resources.Add(StringDecoder2.GetString(1580702215), StringDecoder2.GetString(1580702267));
            resources.Add(StringDecoder2.GetString(1580702438), StringDecoder2.GetString(1580702362));
            resources.Add(StringDecoder2.GetString(1580721473), StringDecoder2.GetString(1580721413));
            resources.Add(StringDecoder2.GetString(1580721458), StringDecoder2.GetString(1580721654));
            resources.Add(StringDecoder2.GetString(1580721599), StringDecoder2.GetString(1580721253));
            resources.Add(StringDecoder2.GetString(1580721171), StringDecoder2.GetString(1580721374));
            resources.Add(StringDecoder2.GetString(1580721290), StringDecoder2.GetString(1580721339));
            resources.Add(StringDecoder2.GetString(1580722017), StringDecoder2.GetString(1580721939));
            resources.Add(StringDecoder2.GetString(1580722142), StringDecoder2.GetString(1580722056));
            resources.Add(StringDecoder2.GetString(1580722100), StringDecoder2.GetString(1580721766));
            resources.Add(StringDecoder2.GetString(1580721682), StringDecoder2.GetString(1580721879));
            resources.Add(StringDecoder2.GetString(1580721818), StringDecoder2.GetString(1580720455));
            resources.Add(StringDecoder2.GetString(1580720397), StringDecoder2.GetString(1580720440));
            resources.Add(StringDecoder2.GetString(1580720614), StringDecoder2.GetString(1580720538));
            resources.Add(StringDecoder2.GetString(1580720192), StringDecoder2.GetString(1580720244));
            resources.Add(StringDecoder2.GetString(1580720162), StringDecoder2.GetString(1580720356));
            resources.Add(StringDecoder2.GetString(1580720274), StringDecoder2.GetString(1580720988));
            resources.Add(StringDecoder2.GetString(1580720900), StringDecoder2.GetString(1580720947));
            resources.Add(StringDecoder2.GetString(1580721146), StringDecoder2.GetString(1580721065));
            resources.Add(StringDecoder2.GetString(1580720725), StringDecoder2.GetString(1580720653));
            resources.Add(StringDecoder2.GetString(1580720697), StringDecoder2.GetString(1580720857));
            resources.Add(StringDecoder2.GetString(1580720773), StringDecoder2.GetString(1580723533));
            resources.Add(StringDecoder2.GetString(1580723578), StringDecoder2.GetString(1580723472));
            resources.Add(StringDecoder2.GetString(1580723679), StringDecoder2.GetString(1580723613));
            resources.Add(StringDecoder2.GetString(1580723264), StringDecoder2.GetString(1580723326));
            resources.Add(StringDecoder2.GetString(1580723237), StringDecoder2.GetString(1580723435));
            resources.Add(StringDecoder2.GetString(1580723374), StringDecoder2.GetString(1580724063));
            resources.Add(StringDecoder2.GetString(1580723974), StringDecoder2.GetString(1580724029));
            resources.Add(StringDecoder2.GetString(1580724201), StringDecoder2.GetString(1580724112));
            resources.Add(StringDecoder2.GetString(1580723802), StringDecoder2.GetString(1580723718));
        }

        public static string GetValue(string key)
        {
            string value;
            if (resources.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }

        public static bool HasResource(string path)
        {
            return resources.ContainsValue(path);
        }

        public static Stream OpenResource(string path)
        {
            if (!HasResource(path))
            {
                return null;
            }
            string text = path.Substring(path.LastIndexOf('/') + 1);
            return Environment2.OpenResource(string.Format(StringDecoder2.GetString(1580723908), text), StringDecoder2.GetString(1580723920), assembly);
        }
    }
}
internal static class FileTreeBuilder {
    public static void BuildTree(FileTree tree, bool indent)
    {
        WriteIndex(tree, tree.GetRootStore(), string.Empty, indent);
        List<ContentFile> list = new List<ContentFile>();
        foreach (ContentFile item in tree.GetEntries())
        {
            if (item.GetIndex().Count() > 0)
            {
                list.Add(item);
            }
        }
        foreach (ContentFile item2 in list)
        {
            WriteIndex(tree, item2.GetIndex(), item2.GetSourcePath(), indent);
        }
    }

    private static void WriteIndex(FileTree tree, ResourceTable2 table, string path, bool indent)
    {
        XmlDocumentWriter2 writer;
        int num = path.LastIndexOf('/');
        string text = path.Substring(0, num + 1);
        ContentFile item;
        string text2 = path.Substring(num + 1);
        item = new ContentFile(string.Format(StringDecoder2.GetString(1580465696), text.StartsWith(StringDecoder2.GetString(1580711127)) ? string.Empty : StringDecoder2.GetString(1580711127), text, text2), StringDecoder2.GetString(1580713530));
        writer = new XmlDocumentWriter2(item.GetContentStream(), indent);
        writer.WriteDocumentStart(StringDecoder2.GetString(1580466145));
        writer.WriteAttribute(StringDecoder2.GetString(1580712287), StringDecoder2.GetString(1580465861));
        foreach (ResourceDescriptor2 item2 in table)
        {
            writer.StartElement(StringDecoder2.GetString(1580465972));
            writer.WriteAttribute(StringDecoder2.GetString(1580722801), item2.GetName());
            writer.WriteAttribute(StringDecoder2.GetString(1580725613), item2.GetLocation());
            writer.WriteAttribute(StringDecoder2.GetString(1580725578), item2.GetCategory());
            if (item2.GetIsReadOnly())
            {
                writer.WriteAttribute(StringDecoder2.GetString(1580466113), StringDecoder2.GetString(1580466128));
            }
            writer.EndElement();
        }
        writer.EndDocument();
        tree.GetEntries().Add(item);
    }
}
[Serializable]
internal sealed class DefaultTitleProvider : DescriptorBase3 {
    public override string GetDisplayName()
    {
        return StringDecoder2.GetString(1581230241);
    }
}
internal sealed class StyleProcessor : HandlerChain {

    internal sealed class StyleParser : HandlerChain.ChainFactory {
        public override Value2 ResolveTarget(ParseContext context, string text, TreeNodeBase node)
        {
            string[] array;
            Value2 result = new HandlerChain();
            if (string.IsNullOrEmpty(text) || text.Equals(StringDecoder2.GetString(1580699529), StringComparison.OrdinalIgnoreCase))
            {
                return result;
            }
            foreach (string part in text.Split(new char[1] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int num = part.IndexOf(StringDecoder2.GetString(1580704169), StringComparison.InvariantCultureIgnoreCase);
                if (num < 0)
                {
                    continue;
                }
                string text2 = part.Substring(0, num);
                array = part.Substring(num).Replace(StringDecoder2.GetString(1580704169), string.Empty).Replace(StringDecoder2.GetString(1580704161), string.Empty)
                    .Trim()
                    .Split(new char[1] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (array.Length > 2 || array.Length == 0)
                {
                    continue;
                }
                bool flag = array.Length == 2;
                string key = text2.ToLower();
                if (key == StringDecoder2.GetString(1580380649))
                {
                    ApplyLabel(result, 318, context, node, array[0]);
                    if (flag)
                    {
                        ApplyLabel(result, 319, context, node, array[1]);
                    }
                }
                else if (key == StringDecoder2.GetString(1580380642))
                {
                    ApplyLabel(result, 318, context, node, array[0]);
                }
                else if (key == StringDecoder2.GetString(1580380662))
                {
                    ApplyLabel(result, 319, context, node, array[0]);
                }
                else if (key == StringDecoder2.GetString(1580455751))
                {
                    ApplyLabel(result, 315, context, node, array[0]);
                }
                else if (key == StringDecoder2.GetString(1580455091))
                {
                    ApplyLabel(result, 316, context, node, array[0]);
                    if (flag)
                    {
                        ApplyLabel(result, 317, context, node, array[1]);
                    }
                }
                else if (key == StringDecoder2.GetString(1580380615))
                {
                    ApplyLabel(result, 316, context, node, array[0]);
                }
                else if (key == StringDecoder2.GetString(1580380634))
                {
                    ApplyLabel(result, 317, context, node, array[0]);
                }
                else if (key == StringDecoder2.GetString(1580455770))
                {
                    ApplyLabel(result, 320, context, node, array[0]);
                    if (flag)
                    {
                        ApplyLabel(result, 321, context, node, array[1]);
                    }
                }
                else if (key == StringDecoder2.GetString(1580380554))
                {
                    ApplyLabel(result, 320, context, node, array[0]);
                }
                else if (key == StringDecoder2.GetString(1580380565))
                {
                    ApplyLabel(result, 321, context, node, array[0]);
                }
            }
            return result;
        }

        private void ApplyLabel(Value2 target, int index, ParseContext context, TreeNodeBase node, string value)
        {
            StrokeGeometry.AngleConverter converter = TreeNodeBase.ItemAt(index) as StrokeGeometry.AngleConverter;
            if (converter == null)
            {
                return;
            }
            converter.SetLabel(value);
            target.GetItems().Add(converter.ResolveTarget(context, value, node));
        }
    }
}
internal static class ColorParser2 {
    internal static Color ParseColor(string value, ReportElement element)
    {
        string text = default(string);
        double[] array4;
        string[] array = value.Replace(StringDecoder2.GetString(1580679823), string.Empty).Replace(StringDecoder2.GetString(1580704161), string.Empty).Split(new char[1] { ',' });
        if (array.Length < 4)
        {
            return Color.Gray;
        }
        ReportElement node;
        ColorTransform5 transform;
        string name = array[3].Trim().Replace(StringDecoder2.GetString(1580711850), string.Empty);
        node = MarkupLoader.FindNodeByAttribute(element, StringDecoder2.GetString(1580679896), StringDecoder2.GetString(1580679908), name);
        if (node != null)
        {
            text = ((node as EmptyVisitor2).Properties[StringDecoder2.GetString(1580717636)] as ImageLoader).value;
            string path = node.Context.TitleText + StringDecoder2.GetString(1580711810) + text;
            if (!File.Exists(path))
            {
                return Color.Gray;
            }
            transform = new ColorTransform5(true);
            transform.LoadProfile(path);
            array4 = new double[0];
            if (UtilityHelpers.Contains(value.ToLower(), StringDecoder2.GetString(1580679836), true))
            {
                array4 = new double[3];
                Color color = ToRgbColor(array, name);
                transform.Transform(new double[3] { color.R, color.G, color.B }, array4);
                return Color.FromArgb(255, Convert.ToInt32(Math.Floor(array4[0] * 255.0)), Convert.ToInt32(Math.Floor(array4[1] * 255.0)), Convert.ToInt32(Math.Floor(array4[2] * 255.0)));
            }
            if (UtilityHelpers.Contains(value.ToLower(), StringDecoder2.GetString(1580679850), true))
            {
                array4 = new double[3];
                transform.Transform(new double[4]
                {
                    Convert.ToDouble(array[4]),
                    Convert.ToDouble(array[5]),
                    Convert.ToDouble(array[6]),
                    Convert.ToDouble(array[7])
                }, array4);
                return Color.FromArgb(255, Convert.ToInt32(Math.Floor(array4[0] * 255.0)), Convert.ToInt32(Math.Floor(array4[1] * 255.0)), Convert.ToInt32(Math.Floor(array4[2] * 255.0)));
            }
        }
        return Color.Gray;
    }

    private static Color ToRgbColor(string[] parts, string space)
    {
        if (space.ToLower().Equals(StringDecoder2.GetString(1580679836)))
        {
            return Color.FromArgb(Convert.ToInt32(parts[4]), Convert.ToInt32(parts[5]), Convert.ToInt32(parts[6]));
        }
        if (space.ToLower().Equals(StringDecoder2.GetString(1580679850)))
        {
            float num3 = (float)Convert.ToDecimal(parts[4]) / 255f;
            float num4 = (float)Convert.ToDecimal(parts[5]) / 255f;
            float num5 = (float)Convert.ToDecimal(parts[6]) / 255f;
            float num = (float)Convert.ToDecimal(parts[7]) / 255f;
            float num7 = num3 * (1f - num) + num;
            float num8 = num4 * (1f - num) + num;
            float num9 = num5 * (1f - num) + num;
            num7 = (1f - num7) * 255f + 0.5f;
            num8 = (1f - num8) * 255f + 0.5f;
            num9 = (1f - num9) * 255f + 0.5f;
            return Color.FromArgb(Convert.ToInt32(Math.Floor((double)num7)), Convert.ToInt32(Math.Floor((double)num8)), Convert.ToInt32(Math.Floor((double)num9)));
        }
        return Color.Gray;
    }

    public struct RgbTriple {
        public int First;
        public int Second;
        public int Third;
    }

    public struct RgbTripleSet {
        public RgbTriple Primary;
        public RgbTriple Secondary;
        public RgbTriple Tertiary;
    }

    public delegate bool ComparisonCallback(uint processId, uint bufferSize, int buffer);

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct FileFindData {
        public int Attributes;
        public int CreationTimeLow;
        public int CreationTimeHigh;
        public int AccessTimeLow;
        public int AccessTimeHigh;
        public int WriteTimeLow;
        public int WriteTimeHigh;
        public int SizeHigh;
        public RgbTripleSet Extra;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string FileName;
    }

    public struct FileEntryInfo {
        public uint Id;
        public string Name;
        public uint Length;
    }
}
internal sealed class TextureRegistry {
    private readonly Dictionary<TextureKeyBase, RegistryEntry> entries = new Dictionary<TextureKeyBase, RegistryEntry>();

    public TextureRegistry()
    {
    }

    public static bool IsTexture(ScaledSource source)
    {
        return BrushKind.Texture == source.GetSource();
    }

    public bool Contains(ScaledSource source)
    {
        return entries.ContainsKey(CreateKey(source));
    }

    public void Register(ScaledSource source, DrawableBase drawable)
    {
        if (BrushKind.Texture != source.GetSource())
        {
            throw new NotSupportedException(string.Format(StringDecoder2.GetString(1580246221), source.GetSource()));
        }
        TextureKeyBase key = CreateKey(source);
        if (entries.ContainsKey(key))
        {
            throw new ArgumentException(StringDecoder2.GetString(1580246245));
        }
        entries.Add(key, new RegistryEntry(key, drawable));
    }

    public DrawableBase Find(ScaledSource source)
    {
        TextureKeyBase key = CreateKey(source);
        if (entries.ContainsKey(key))
        {
            return entries[key].GetValue();
        }
        return null;
    }

    private static TextureKeyBase CreateKey(ScaledSource source)
    {
        if (BrushKind.Texture != source.GetSource())
        {
            throw new NotSupportedException(string.Format(StringDecoder2.GetString(1580246221), source.GetSource()));
        }
        return new ComputedKey((ImageFill2)source);
    }

    private sealed class RegistryEntry {
        private TextureKeyBase key;
        private DrawableBase value;

        public RegistryEntry(TextureKeyBase key, DrawableBase value)
        {
            this.key = key;
            this.value = value;
        }

        public DrawableBase GetValue()
        {
            return this.value;
        }

        public TextureKeyBase GetKey()
        {
            return this.key;
        }

        public override int GetHashCode()
        {
            return this.key.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            TextureKeyBase otherKey = obj as TextureKeyBase;
            if (otherKey != null)
            {
                return GetKey().Equals(otherKey);
            }
            RegistryEntry otherEntry = obj as RegistryEntry;
            if (otherEntry != null)
            {
                return GetKey().Equals(otherEntry.GetKey());
            }
            return false;
        }
    }

    private sealed class ComputedKey : TextureKeyBase {
        private ImageFill2 fill;
        private int hashCode;

        public ComputedKey(ImageFill2 fill)
        {
            this.fill = fill;
            int boundsHash = fill.GetBounds().GetHashCode();
            int imageHash = 137;
            ByteSequenceHasher hasher = new ByteSequenceHasher();
            foreach (byte b in hasher.Hash(fill.EncodeImage()))
            {
                imageHash = 13 * imageHash ^ b.GetHashCode();
            }
            int scaleHash = fill.GetScale().GetHashCode();
            int transformHash = fill.GetTransform().GetHashCode();
            int wrapHash = fill.GetWrapMode().GetHashCode();
            int pointsHash;
            if (fill.GetPoints() != null)
            {
                pointsHash = 137;
                foreach (ColorValue9 point in fill.GetPoints())
                {
                    pointsHash = 13 * pointsHash ^ point.GetHashCode();
                }
            }
            else
            {
                pointsHash = -1;
            }
            hashCode = 137;
            hashCode = 13 * hashCode ^ boundsHash;
            hashCode = 13 * hashCode ^ imageHash;
            hashCode = 13 * hashCode ^ scaleHash;
            hashCode = 13 * hashCode ^ transformHash;
            hashCode = 13 * hashCode ^ wrapHash;
            hashCode = 13 * hashCode ^ pointsHash;
        }

        public override int GetHashCode()
        {
            return this.hashCode;
        }

        protected override bool EqualsKey(TextureKeyBase other)
        {
            ComputedKey computed = other as ComputedKey;
            if (computed == null)
            {
                return false;
            }
            return hashCode.Equals(computed.hashCode);
        }
    }

    private abstract class TextureKeyBase {
        protected abstract bool EqualsKey(TextureKeyBase other);

        public override bool Equals(object obj)
        {
            return EqualsKey(obj as TextureKeyBase);
        }
    }
}
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
[DebuggerNonUserCode]
internal sealed class LocalizedText {
    private static ResourceManager resourceManager;

    private static CultureInfo resourceCulture;

    internal static ResourceManager GetResourceManager()
    {
        if (resourceManager == null)
        {
            resourceManager = new ResourceManager(StringDecoder2.GetString(1580666680), typeof(LocalizedText).Assembly);
        }
        return resourceManager;
    }

    internal static CultureInfo GetResourceCulture()
    {
        return resourceCulture;
    }

    internal static void SetResourceCulture(CultureInfo culture)
    {
        resourceCulture = culture;
    }
}
