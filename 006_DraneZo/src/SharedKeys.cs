using System.Text;

internal static class SharedKeys
{
    /// <summary>
    /// All keys are looked up once, when the class is first used, from the registry returned at
    /// that time; the fields are readonly afterward.
    /// </summary>
    static SharedKeys()
    {
        // Every field below depends on this registry, so it must be available before any key is
        // first read.
        ServiceRegistry2 registry = DocumentSession2.dzok();

        Key01 = registry.GetBindingByName(StringDecoder2.GetString(1580460819));
        Key02 = registry.GetBindingByName(StringDecoder2.GetString(1580460858));
        Key03 = registry.GetBindingByName(StringDecoder2.GetString(1580460994));
        Key04 = registry.GetBindingByName(StringDecoder2.GetString(1580461034));
        Key05 = registry.GetBindingByName(StringDecoder2.GetString(1580461040));
        Key06 = registry.GetBindingByName(StringDecoder2.GetString(1580460953));
        Key07 = registry.GetBindingByName(StringDecoder2.GetString(1580460967));
        Key08 = registry.GetBindingByName(StringDecoder2.GetString(1580460617));
        Key09 = registry.GetBindingByName(StringDecoder2.GetString(1580460631));

        Key10 = registry.GetBindingByName(StringDecoder2.GetString(1580460643));
        Key11 = registry.GetBindingByName(StringDecoder2.GetString(1580460555));
        Key12 = registry.GetBindingByName(StringDecoder2.GetString(1580460563));
        Key13 = registry.GetBindingByName(StringDecoder2.GetString(1580460597));
        Key14 = registry.GetBindingByName(StringDecoder2.GetString(1580460766));
        Key15 = registry.GetBindingByName(StringDecoder2.GetString(1580460773));
        Key16 = registry.GetBindingByName(StringDecoder2.GetString(1580460786));
        Key17 = registry.GetBindingByName(StringDecoder2.GetString(1580460703));
        Key18 = registry.GetBindingByName(StringDecoder2.GetString(1580460713));
        Key19 = registry.GetBindingByName(StringDecoder2.GetString(1580460726));
        Key20 = registry.GetBindingByName(StringDecoder2.GetString(1580463448));

        Key21 = registry.GetBindingByName(StringDecoder2.GetString(1580463462));
        Key22 = registry.GetBindingByName(StringDecoder2.GetString(1580463372));
        Key23 = registry.GetBindingByName(StringDecoder2.GetString(1580463381));
        Key24 = registry.GetBindingByName(StringDecoder2.GetString(1580463423));
        Key25 = registry.GetBindingByName(StringDecoder2.GetString(1580463557));
        Key26 = registry.GetBindingByName(StringDecoder2.GetString(1580463596));
        Key27 = registry.GetBindingByName(StringDecoder2.GetString(1580463608));
        Key28 = registry.GetBindingByName(StringDecoder2.GetString(1580463494));
        Key29 = registry.GetBindingByName(StringDecoder2.GetString(1580463534));
        Key30 = registry.GetBindingByName(StringDecoder2.GetString(1580463543));

        Key31 = registry.GetBindingByName(StringDecoder2.GetString(1580463196));
        Key32 = registry.GetBindingByName(StringDecoder2.GetString(1580463207));
        Key33 = registry.GetBindingByName(StringDecoder2.GetString(1580463116));
        Key34 = registry.GetBindingByName(StringDecoder2.GetString(1580463124));
        Key35 = registry.GetBindingByName(StringDecoder2.GetString(1580463136));
        Key36 = registry.GetBindingByName(StringDecoder2.GetString(1580463310));
        Key37 = registry.GetBindingByName(StringDecoder2.GetString(1580463317));
        Key38 = registry.GetBindingByName(StringDecoder2.GetString(1580463330));
        Key39 = registry.GetBindingByName(StringDecoder2.GetString(1580463240));
        Key40 = registry.GetBindingByName(StringDecoder2.GetString(1580463254));

        Key41 = registry.GetBindingByName(StringDecoder2.GetString(1580463293));

        Key42 = registry.GetBindingByName(StringDecoder2.GetString(1580463941));
        Key43 = registry.GetBindingByName(StringDecoder2.GetString(1580463954));
        Key44 = registry.GetBindingByName(StringDecoder2.GetString(1580463988));

        Key45 = registry.GetBindingByName(StringDecoder2.GetString(1580462429));
        Key46 = registry.GetBindingByName(StringDecoder2.GetString(1580463900));
        Key47 = registry.GetBindingByName(StringDecoder2.GetString(1580463905));
        Key48 = registry.GetBindingByName(StringDecoder2.GetString(1580464078));
        Key49 = registry.GetBindingByName(StringDecoder2.GetString(1580464085));
        Key50 = registry.GetBindingByName(StringDecoder2.GetString(1580464098));
        Key51 = registry.GetBindingByName(StringDecoder2.GetString(1580464010));
        Key52 = registry.GetBindingByName(StringDecoder2.GetString(1580464018));
        Key53 = registry.GetBindingByName(StringDecoder2.GetString(1580464059));
        Key54 = registry.GetBindingByName(StringDecoder2.GetString(1580463705));
        Key55 = registry.GetBindingByName(StringDecoder2.GetString(1580463714));
        Key56 = registry.GetBindingByName(StringDecoder2.GetString(1580463620));
        Key57 = registry.GetBindingByName(StringDecoder2.GetString(1580463661));
        Key58 = registry.GetBindingByName(StringDecoder2.GetString(1580463671));
        Key59 = registry.GetBindingByName(StringDecoder2.GetString(1580463829));
        Key60 = registry.GetBindingByName(StringDecoder2.GetString(1580463871));
        Key61 = registry.GetBindingByName(StringDecoder2.GetString(1580463748));
        Key62 = registry.GetBindingByName(StringDecoder2.GetString(1580463789));
        Key63 = registry.GetBindingByName(StringDecoder2.GetString(1580463796));
    }

    public static readonly NodeDefinition Key01;
    public static readonly NodeDefinition Key02;
    public static readonly NodeDefinition Key03;
    public static readonly NodeDefinition Key04;
    public static readonly NodeDefinition Key05;
    public static readonly NodeDefinition Key06;
    public static readonly NodeDefinition Key07;
    public static readonly NodeDefinition Key08;
    public static readonly NodeDefinition Key09;
    public static readonly NodeDefinition Key10;
    public static readonly NodeDefinition Key11;
    public static readonly NodeDefinition Key12;
    public static readonly NodeDefinition Key13;
    public static readonly NodeDefinition Key14;
    public static readonly NodeDefinition Key15;
    public static readonly NodeDefinition Key16;
    public static readonly NodeDefinition Key17;
    public static readonly NodeDefinition Key18;
    public static readonly NodeDefinition Key19;
    public static readonly NodeDefinition Key20;

    public static readonly NodeDefinition Key21;
    public static readonly NodeDefinition Key22;
    public static readonly NodeDefinition Key23;
    public static readonly NodeDefinition Key24;
    public static readonly NodeDefinition Key25;
    public static readonly NodeDefinition Key26;
    public static readonly NodeDefinition Key27;
    public static readonly NodeDefinition Key28;
    public static readonly NodeDefinition Key29;
    public static readonly NodeDefinition Key30;

    public static readonly NodeDefinition Key31;
    public static readonly NodeDefinition Key32;
    public static readonly NodeDefinition Key33;
    public static readonly NodeDefinition Key34;
    public static readonly NodeDefinition Key35;
    public static readonly NodeDefinition Key36;
    public static readonly NodeDefinition Key37;
    public static readonly NodeDefinition Key38;
    public static readonly NodeDefinition Key39;
    public static readonly NodeDefinition Key40;

    public static readonly NodeDefinition Key41;

    public static readonly NodeDefinition Key42;
    public static readonly NodeDefinition Key43;
    public static readonly NodeDefinition Key44;

    public static readonly NodeDefinition Key45;

    public static readonly NodeDefinition Key46;
    public static readonly NodeDefinition Key47;
    public static readonly NodeDefinition Key48;
    public static readonly NodeDefinition Key49;
    public static readonly NodeDefinition Key50;
    public static readonly NodeDefinition Key51;
    public static readonly NodeDefinition Key52;
    public static readonly NodeDefinition Key53;
    public static readonly NodeDefinition Key54;
    public static readonly NodeDefinition Key55;
    public static readonly NodeDefinition Key56;
    public static readonly NodeDefinition Key57;
    public static readonly NodeDefinition Key58;
    public static readonly NodeDefinition Key59;
    public static readonly NodeDefinition Key60;
    public static readonly NodeDefinition Key61;
    public static readonly NodeDefinition Key62;
    public static readonly NodeDefinition Key63;
}
