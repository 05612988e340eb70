/// <summary>
/// Keeps two fixed sets of string keys and answers membership queries against them. The static
/// constructor creates a shared instance for GetInstance, but the public constructor can build
/// more, each filling both sets in RegisterKeys: 59 primary keys and 4 secondary ones. Every value
/// stored is null, because only ContainsKey is ever asked. Nothing here adds or removes keys after
/// construction, so both sets stay the same for the life of an instance.
/// </summary>
internal sealed class ResourceKeyRegistry
{
      private static ResourceKeyRegistry instance;

      private DefaultValueDictionary<string, string> primaryKeys;

      private readonly DefaultValueDictionary<string, string> secondaryKeys;

      static ResourceKeyRegistry()
      {
            instance = new ResourceKeyRegistry();
      }

      public ResourceKeyRegistry()
      {
            primaryKeys = new DefaultValueDictionary<string, string>();
            secondaryKeys = new DefaultValueDictionary<string, string>();
            RegisterKeys();
      }

      public static ResourceKeyRegistry GetInstance()
      {
            return instance;
      }

      private void RegisterKeys()
      {
            primaryKeys.Add(StringDecoder2.GetString(1581182474), null);
            primaryKeys.Add(StringDecoder2.GetString(1581182483), null);
            primaryKeys.Add(StringDecoder2.GetString(1581182520), null);
            primaryKeys.Add(StringDecoder2.GetString(1581182685), null);
            primaryKeys.Add(StringDecoder2.GetString(1581182694), null);
            primaryKeys.Add(StringDecoder2.GetString(1581182601), null);
            primaryKeys.Add(StringDecoder2.GetString(1581182608), null);
            primaryKeys.Add(StringDecoder2.GetString(1581182645), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181278), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181285), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181296), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181201), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181238), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181393), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181424), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181341), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181358), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181363), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181012), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181055), null);
            primaryKeys.Add(StringDecoder2.GetString(1581180934), null);
            primaryKeys.Add(StringDecoder2.GetString(1581180965), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181128), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181139), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181178), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181077), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181108), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181777), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181810), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181713), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181748), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181915), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181944), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181849), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181884), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181505), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181546), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181557), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181444), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181481), null);
            primaryKeys.Add(StringDecoder2.GetString(1580565810), null);
            primaryKeys.Add(StringDecoder2.GetString(1580565914), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181490), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181677), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181580), null);
            primaryKeys.Add(StringDecoder2.GetString(1581181605), null);
            primaryKeys.Add(StringDecoder2.GetString(1581184322), null);
            primaryKeys.Add(StringDecoder2.GetString(1581184383), null);
            primaryKeys.Add(StringDecoder2.GetString(1581184280), null);
            primaryKeys.Add(StringDecoder2.GetString(1581184291), null);
            primaryKeys.Add(StringDecoder2.GetString(1581184458), null);
            primaryKeys.Add(StringDecoder2.GetString(1581184489), null);
            primaryKeys.Add(StringDecoder2.GetString(1581184396), null);
            primaryKeys.Add(StringDecoder2.GetString(1581184425), null);
            primaryKeys.Add(StringDecoder2.GetString(1581184074), null);
            primaryKeys.Add(StringDecoder2.GetString(1581184105), null);
            primaryKeys.Add(StringDecoder2.GetString(1581184014), null);
            primaryKeys.Add(StringDecoder2.GetString(1581184047), null);
            primaryKeys.Add(StringDecoder2.GetString(1581184206), null);
            secondaryKeys.Add(StringDecoder2.GetString(1581184233), null);
            secondaryKeys.Add(StringDecoder2.GetString(1581184249), null);
            secondaryKeys.Add(StringDecoder2.GetString(1581184136), null);
            secondaryKeys.Add(StringDecoder2.GetString(1581184149), null);
      }

      public bool ContainsPrimaryKey(string key)
      {
            return primaryKeys.ContainsKey(key);
      }

      public bool ContainsSecondaryKey(string key)
      {
            return secondaryKeys.ContainsKey(key);
      }
}
