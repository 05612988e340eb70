using System.Collections.Generic;
using System.IO;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Xunit;

namespace GaltarixPrinolorImportConnector.Tests
{
    public class ConfigInfoTests
    {
        [Fact]
        public void SavedConfigurationLoadsBackFromTheBrandConfigFile()
        {
            string folder = TestData.Folder;
            BrandProviderRegistry.IsPRINOLOR = false;
            string configFile = BrandProviderRegistry.Instance().GetConfigFilePath();
            Assert.Equal(folder, Path.GetDirectoryName(configFile));
            if (File.Exists(configFile)) File.Delete(configFile);

            ConfigInfo config = ConfigInfo.Load(true);
            ConnectionConfig connection = new ConnectionConfig();
            connection.Default();
            connection.ConnectionName = config.ProposeNewName("Connection", config.Connections);
            connection.Id = config.GetMaxConnectionId() + 1;
            connection.TwsUrl = "http://127.0.0.1:25086";
            config.Connections.Add(connection);
            DestinationConfig destination = new DestinationConfig();
            destination.DestinationName = config.ProposeNewName("Destination", config.Destinations);
            destination.Id = config.GetMaxDestinationId() + 1;
            destination.BatchClass = "Invoices";
            config.Destinations.Add(destination);
            config.InstanceConfiguration.Count = 2;
            config.WebservicesConfiguration.Port = 8123;
            ConfigInfo.IsConfigAltered = false;
            config.SaveConfig();

            Assert.True(ConfigInfo.IsConfigAltered);
            ConfigInfo loaded = ConfigInfo.Load(true);
            Assert.Equal("Connection1", loaded.GetConnection(1).ConnectionName);
            Assert.Equal("http://127.0.0.1:25086", loaded.GetConnection(1).TwsUrl);
            Assert.Equal("Invoices", loaded.GetDestination(1).BatchClass);
            Assert.Equal(2, loaded.InstanceConfiguration.Count);
            Assert.Equal(8123, loaded.WebservicesConfiguration.Port);
        }

        [Fact]
        public void LoadOfAMissingFileGivesNothingUnlessAskedToCreate()
        {
            string missing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "none.xml");
            Assert.Null(ConfigInfo.Load(missing, false));
            ConfigInfo created = ConfigInfo.Load(missing, true);
            Assert.Empty(created.Connections);
            Assert.Equal(missing, created.FilePath);
        }

        [Fact]
        public void ProposedNamesSkipNamesInUseIgnoringCase()
        {
            ConfigInfo config = new ConfigInfo();
            List<ConnectionConfig> list = new List<ConnectionConfig>();
            ConnectionConfig a = new ConnectionConfig();
            a.ConnectionName = "connection1";
            ConnectionConfig b = new ConnectionConfig();
            b.ConnectionName = "Connection2";
            list.Add(a);
            list.Add(b);
            Assert.Equal("Connection3", config.ProposeNewName("Connection", list));
            Assert.Equal("Connection1", config.ProposeNewName("Connection", new List<ConnectionConfig>()));
        }

        [Fact]
        public void NewIdsFollowTheHighestIdOfTheirKind()
        {
            ConfigInfo config = new ConfigInfo();
            Assert.Equal(0, config.GetMaxConnectionId());
            ConnectionConfig connection = new ConnectionConfig();
            connection.Id = 7;
            connection.Pop3MailboxList = new List<Pop3MailBox>();
            connection.FolderImportConfigList = new List<FolderImportConfig>();
            Pop3MailBox mailbox = new Pop3MailBox();
            mailbox.Id = 4;
            connection.Pop3MailboxList.Add(mailbox);
            FolderImportConfig folder = new FolderImportConfig();
            folder.Id = 9;
            connection.FolderImportConfigList.Add(folder);
            config.Connections.Add(connection);

            Assert.Equal(7, config.GetMaxConnectionId());
            Assert.Equal(4, config.GetMaxPop3MailboxId(connection));
            Assert.Equal(9, config.GetMaxPassiveInputID(connection, typeof(FolderImportConfig)));
            Assert.Equal(0, config.GetMaxPassiveInputID(connection, typeof(FaxImportConfig)));
        }

        [Fact]
        public void APasswordTakenOutOfItsSecureStringSurvivesClearingTheString()
        {
            GaltarixSecureString password = new GaltarixSecureString("s3cret");
            char[] chars;
            password.ToCharArrayAndClear(out chars);
            password.SecureClear();
            Assert.Equal("s3cret", new string(chars));
        }

        [Fact]
        public void ExtraTypesWithTheSameShortNameGetTheirOwnSerializer()
        {
            Serializer serializer = new Serializer();
            Assert.Contains("<A>Inner</A>", serializer.Serialize(new Holder { Item = new NsA.Item { A = "Inner" } }, typeof(Holder), new[] { typeof(NsA.Item) }));
            Assert.Contains("<B>Outer</B>", serializer.Serialize(new Holder { Item = new NsB.Item { B = "Outer" } }, typeof(Holder), new[] { typeof(NsB.Item) }));
        }

        public class Holder
        {
            public object Item;
        }
    }
}

namespace GaltarixPrinolorImportConnector.Tests.NsA
{
    public class Item
    {
        public string A;
    }
}

namespace GaltarixPrinolorImportConnector.Tests.NsB
{
    public class Item
    {
        public string B;
    }
}
