/// <summary>
/// Holds 73 public static strings, each produced by StringDecoder2.GetString from a numeric id as
/// part of the type's static initialization. Some ids also appear directly in ColorSpaceDescriptor:
/// StringResource04, StringResource08 and StringResource52 use the ids that class passes for its
/// value, last-node flag and keys entries. The fields are not readonly, so any code may reassign
/// them after initialization.
/// </summary>
internal sealed class StringResources
{
	public static string StringResource01 = StringDecoder2.GetString(1580565906);

	public static string StringResource02 = StringDecoder2.GetString(1580207020);

	public static string StringResource03 = StringDecoder2.GetString(1580719262);

	public static string StringResource04 = StringDecoder2.GetString(1580271814);

	public static string StringResource05 = StringDecoder2.GetString(1580707625);

	public static string StringResource06 = StringDecoder2.GetString(1580565818);

	public static string StringResource07 = StringDecoder2.GetString(1580711327);

	public static string StringResource08 = StringDecoder2.GetString(1580565954);

	public static string StringResource09 = StringDecoder2.GetString(1580245650);

	public static string StringResource10 = StringDecoder2.GetString(1580245669);

	public static string StringResource11 = StringDecoder2.GetString(1580608964);

	public static string StringResource12 = StringDecoder2.GetString(1581197187);

	public static string StringResource13 = StringDecoder2.GetString(1580652964);

	public static string StringResource14 = StringDecoder2.GetString(1580246405);

	public static string StringResource15 = StringDecoder2.GetString(1580231561);

	public static string StringResource16 = StringDecoder2.GetString(1580396475);

	public static string StringResource17 = StringDecoder2.GetString(1580723026);

	public static string StringResource18 = StringDecoder2.GetString(1580565523);

	public static string StringResource19 = StringDecoder2.GetString(1581159429);

	public static string StringResource20 = StringDecoder2.GetString(1580674416);

	public static string StringResource21 = StringDecoder2.GetString(1580565563);

	public static string StringResource22 = StringDecoder2.GetString(1580565962);

	public static string StringResource23 = StringDecoder2.GetString(1580565970);

	public static string StringResource24 = StringDecoder2.GetString(1580565555);

	public static string StringResource25 = StringDecoder2.GetString(1580566010);

	public static string StringResource26 = StringDecoder2.GetString(1581178979);

	public static string StringResource27 = StringDecoder2.GetString(1580719115);

	public static string StringResource28 = StringDecoder2.GetString(1580231447);

	public static string StringResource29 = StringDecoder2.GetString(1581179002);

	public static string StringResource30 = StringDecoder2.GetString(1580231791);

	public static string StringResource31 = StringDecoder2.GetString(1581179094);

	public static string StringResource32 = StringDecoder2.GetString(1581179100);

	public static string StringResource33 = StringDecoder2.GetString(1581218495);

	public static string StringResource34 = StringDecoder2.GetString(1581179112);

	public static string StringResource35 = StringDecoder2.GetString(1581178893);

	public static string StringResource36 = StringDecoder2.GetString(1580665465);

	public static string StringResource37 = StringDecoder2.GetString(1580719636);

	public static string StringResource38 = StringDecoder2.GetString(1580665441);

	public static string StringResource39 = StringDecoder2.GetString(1580711584);

	public static string StringResource40 = StringDecoder2.GetString(1581178884);

	public static string StringResource41 = StringDecoder2.GetString(1580717684);

	public static string StringResource42 = StringDecoder2.GetString(1580719866);

	public static string StringResource43 = StringDecoder2.GetString(1580711592);

	public static string StringResource44 = StringDecoder2.GetString(1580727562);

	public static string StringResource45 = StringDecoder2.GetString(1580232429);

	public static string StringResource46 = StringDecoder2.GetString(1580232410);

	public static string StringResource47 = StringDecoder2.GetString(1580565539);

	public static string StringResource48 = StringDecoder2.GetString(1580565794);

	public static string StringResource49 = StringDecoder2.GetString(1580207276);

	public static string StringResource50 = StringDecoder2.GetString(1580711603);

	public static string StringResource51 = StringDecoder2.GetString(1580565707);

	public static string StringResource52 = StringDecoder2.GetString(1580566002);

	public static string StringResource53 = StringDecoder2.GetString(1580630519);

	public static string StringResource54 = StringDecoder2.GetString(1580250140);

	public static string StringResource55 = StringDecoder2.GetString(1580271668);

	public static string StringResource56 = StringDecoder2.GetString(1580230965);

	public static string StringResource57 = StringDecoder2.GetString(1580727784);

	public static string StringResource58 = StringDecoder2.GetString(1580449300);

	public static string StringResource59 = StringDecoder2.GetString(1580250312);

	public static string StringResource60 = StringDecoder2.GetString(1580700880);

	public static string StringResource61 = StringDecoder2.GetString(1580704890);

	public static string StringResource62 = StringDecoder2.GetString(1581178911);

	public static string StringResource63 = StringDecoder2.GetString(1580250135);

	public static string StringResource64 = StringDecoder2.GetString(1581178984);

	public static string StringResource65 = StringDecoder2.GetString(1581178921);

	public static string StringResource66 = StringDecoder2.GetString(1581178912);

	public static string StringResource67 = StringDecoder2.GetString(1580727779);

	public static string StringResource68 = StringDecoder2.GetString(1581178961);

	public static string StringResource69 = StringDecoder2.GetString(1581178939);

	public static string StringResource70 = StringDecoder2.GetString(1581178902);

	public static string StringResource71 = StringDecoder2.GetString(1581179077);

	public static string StringResource72 = StringDecoder2.GetString(1581178930);

	public static string StringResource73 = StringDecoder2.GetString(1581208801);
}
