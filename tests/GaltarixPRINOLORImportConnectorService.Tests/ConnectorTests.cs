using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Galtarix.ACFaxShare.ACPublishedMetadata;
using Galtarix.ACFaxShare.AscentCaptureData;
using Galtarix.PRINOLOR.ImportConnector;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Destination;
using Galtarix.PRINOLOR.ImportConnector.Destination.GaltarixCapture;
using Galtarix.PRINOLOR.ImportConnector.MessageSource.MC;
using Galtarix.PRINOLOR.ImportConnector.Messages;
using Microsoft.Win32;
using PrinolorMessageServer;
using Xunit;

namespace GaltarixPRINOLORImportConnectorService.Tests
{
    public class ConnectorTests
    {
        private static readonly string Work = Path.Combine(Path.GetTempPath(), "calremex-tests-" + Guid.NewGuid().ToString("N"));

        static ConnectorTests()
        {
            // PRINOLOR brand, as the service runs under the communication server's supervisor
            // (TCSRV): its data folder (configuration, message header schema) is a temp folder.
            BrandProviderRegistry.IsPRINOLOR = true;
            string data = Path.Combine(Work, "data");
            Directory.CreateDirectory(data);
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(ConnectorTests).Assembly.Location), "MessageHeader.xsd"), Path.Combine(data, "MessageHeader.xsd"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Obdera\CaptureConnector\"))
            {
                key.SetValue("DataPath", data);
            }
        }

        /// <summary>
        /// The capture stand-in's server folder with one published batch class "Orders" (document
        /// class and form type "Order" with the index field "Subject").
        /// </summary>
        private static string CaptureServer()
        {
            string server = Path.Combine(Work, "capture");
            Directory.CreateDirectory(server);
            PublishedMetadataFile metadata = new PublishedMetadataFile();
            metadata.BatchClassSetups = new[]
            {
                new BatchClassSetup
                {
                    BatchClasses = new[] { new BatchClass { Name = "Orders" } },
                    DocumentClasses = new[]
                    {
                        new DocumentClass
                        {
                            Name = "Order",
                            IndexFieldDefinitions = new[] { new IndexFieldDefinition { Name = "Subject" } },
                            FormTypes = new[] { new FormType { Name = "Order" } }
                        }
                    }
                }
            };
            using (FileStream stream = File.Create(Path.Combine(server, PublishedMetadataFile.FileName)))
            {
                new System.Xml.Serialization.XmlSerializer(typeof(PublishedMetadataFile)).Serialize(stream, metadata);
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Galtarix Image Products\Ascent Capture\3.0"))
            {
                key.SetValue("ServerPath", server);
            }
            return server;
        }

        /// <summary>
        /// What the service does with a message once the server handed it over: the destination
        /// processor imports it as a batch of the destination's batch class into capture.
        /// </summary>
        [Fact]
        public void AReceivedMessageIsImportedAsABatchIntoCapture()
        {
            string server = CaptureServer();
            ConfigInfo configuration = new ConfigInfo { CaptureUserId = "connector" };
            ImporterRegistry.SetConfig(configuration);
            Galtarix.PRINOLOR.ImportConnector.Messages.Locking.LockStoreFactory.SetConfig(configuration);
            ConnectionConfig connection = new ConnectionConfig { Id = 1, ConnectionName = "Orders", TwsUrl = "http://127.0.0.1:1/soap/tws", QueueList = new List<string> { "IN" } };
            DestinationConfig destination = new DestinationConfig();
            destination.Default();
            destination.Id = 1;
            destination.DestinationName = "Orders";
            destination.BatchClass = "Orders";
            destination.DocumentClass = "Order";
            destination.FormType = "Order";

            Message message = new Message { MessageId = "4711", TransferID = "T4711", RecipientSubject = "Order 4711" };
            Attachment page = new Attachment(1) { FileName = "order.tif", Extension = ".tif" };
            page.Content = File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(typeof(ConnectorTests).Assembly.Location), "order.tif"));
            page.IsOriginal = true;
            page.OriginalContentType = Attachment.eContentType.BINARY_IMAGE;
            message.BodyAttachments.Add(page);
            // The subject as the message source adds it, mapped to the index field "Subject".
            string subject = BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_GENERAL_SUBJECT;
            message.Fields[subject] = "Order 4711";
            destination.IndexFieldMappings.Add(new FieldMapping(BrandProviderRegistry.Instance().GetConnectorMappingPrefix() + subject + "}", "Subject"));
            // As the message monitor does before it queues the message for the destination.
            message.BatchClassName = destination.BatchClass;

            GaltarixCaptureMessageProcessor processor = new GaltarixCaptureMessageProcessor(connection, destination, null, null, null, new MemoryMessageQueue(1, 60, "Orders"));
            ProcessMessageResult result = processor.Process(new List<Message> { message });

            Assert.Equal(eMessageStatus.NOT_CONFIRM_SUCCESS, message.ConfirmStatus);
            string[] batches = Directory.GetFiles(Path.Combine(server, "Batches"), "batch.xml", SearchOption.AllDirectories);
            Assert.Single(batches);
            XElement batch = XElement.Load(batches[0]);
            Assert.Equal("Orders", (string)batch.Attribute("BatchClass"));
            XElement document = batch.Element("Document");
            Assert.Equal("Order", (string)document.Attribute("FormType"));
            Assert.Equal("Order 4711", document.Element("Field").Value);
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(batches[0]), (string)document.Element("Page").Attribute("File"))));
        }

        [Fact]
        public void TheServerRefusesTheLicenceElementSoNoMessageIsTaken()
        {
            string store = Path.Combine(Work, "store");
            Directory.CreateDirectory(Path.Combine(store, "IN"));
            File.WriteAllText(Path.Combine(store, "IN", "order.txt"), "order 4711");
            int port = 25000 + new Random().Next(5000);
            using (MessageServer server = new MessageServer("http://127.0.0.1:" + port + "/", store))
            {
                server.Start();
                ConnectionConfig connection = new ConnectionConfig { ConnectionName = "Orders", TwsUrl = "http://127.0.0.1:" + port + "/soap/tws", TwsUser = "connector", QueueList = new List<string> { "IN" } };

                using (TWSMessageProvider provider = new TWSMessageProvider(new ConfigInfo(), connection))
                {
                    Assert.Null(provider.GetNextMessageHeader());
                    Assert.Contains("Licence element refused; 1 message(s) waiting in queue 'IN'", provider.GetLastSystemError());
                }
            }
            Assert.True(File.Exists(Path.Combine(store, "IN", "order.txt")));
        }
    }
}
