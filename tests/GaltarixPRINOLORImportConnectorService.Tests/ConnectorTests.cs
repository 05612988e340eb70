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
using Galtarix.PRINOLOR.ImportConnector.Messages.Locking;
using Microsoft.Win32;
using PrinolorMessageServer;
using Xunit;

namespace GaltarixPRINOLORImportConnectorService.Tests
{
    public class ConnectorTests
    {
        /// <summary>
        /// A one-page bilevel TIFF (8 x 8 pixels, uncompressed).
        /// </summary>
        private static readonly byte[] OrderTiff = { 0x49, 0x49, 0x2A, 0x00, 0x08, 0x00, 0x00, 0x00, 0x09, 0x00, 0x00, 0x01, 0x03, 0x00, 0x01, 0x00, 0x00, 0x00, 0x08, 0x00, 0x00, 0x00, 0x01, 0x01, 0x03, 0x00, 0x01, 0x00, 0x00, 0x00, 0x08, 0x00, 0x00, 0x00, 0x02, 0x01, 0x03, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x03, 0x01, 0x03, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x06, 0x01, 0x03, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x11, 0x01, 0x04, 0x00, 0x01, 0x00, 0x00, 0x00, 0x7A, 0x00, 0x00, 0x00, 0x15, 0x01, 0x03, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x16, 0x01, 0x03, 0x00, 0x01, 0x00, 0x00, 0x00, 0x08, 0x00, 0x00, 0x00, 0x17, 0x01, 0x04, 0x00, 0x01, 0x00, 0x00, 0x00, 0x08, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0xAA, 0xAA, 0xAA, 0xAA, 0xAA, 0xAA, 0xAA, 0xAA };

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
            DestinationConfig destination = Destination("Orders");

            Message message = new Message { MessageId = "4711", TransferID = "T4711", RecipientSubject = "Order 4711" };
            Attachment page = new Attachment(1) { FileName = "order.tif", Extension = ".tif" };
            page.Content = OrderTiff;
            page.IsOriginal = true;
            page.OriginalContentType = Attachment.eContentType.BINARY_IMAGE;
            message.BodyAttachments.Add(page);
            // The subject as the message source adds it, mapped to the index field "Subject".
            string subject = BrandProviderRegistry.Instance().MESSAGE_MESSAGE_FIELD_GENERAL_SUBJECT;
            message.Fields[subject] = "Order 4711";
            destination.IndexFieldMappings.Add(new FieldMapping(BrandProviderRegistry.Instance().GetConnectorMappingPrefix() + subject + "}", "Subject"));
            // As the message monitor does before it queues the message for the destination.
            message.BatchClassName = destination.BatchClass;

            Import(destination, message);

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

        /// <summary>
        /// A message an import command rejects (its attachment could not be converted and the
        /// destination rejects on conversion errors) stays rejected to the end of the import: it
        /// is not confirmed as imported and its batch is not stored as ready.
        /// </summary>
        [Fact]
        public void ARejectedMessageStaysRejectedAndItsBatchIsNotStoredAsReady()
        {
            string batches = Path.Combine(CaptureServer(), "Batches");
            List<string> before = new List<string>(Directory.Exists(batches) ? Directory.GetDirectories(batches) : new string[0]);
            DestinationConfig destination = Destination("Orders");
            destination.RejectOnDocConvError = true;
            Message message = new Message { MessageId = "4713", TransferID = "T4713" };
            Attachment page = new Attachment(1) { FileName = "order.tif", Extension = ".tif" };
            page.Content = OrderTiff;
            page.IsOriginal = true;
            page.OriginalContentType = Attachment.eContentType.BINARY_IMAGE;
            page.DocConversionError = "conversion failed";
            message.BodyAttachments.Add(page);
            message.BatchClassName = destination.BatchClass;

            Import(destination, message);

            List<string> stored = new List<string>(Directory.Exists(batches) ? Directory.GetDirectories(batches) : new string[0]);
            stored.RemoveAll(before.Contains);
            try
            {
                Assert.Equal(eMessageStatus.Rejected, message.ConfirmStatus);
                foreach (string batch in stored)
                {
                    Assert.NotEqual("Ready", (string)XElement.Load(Path.Combine(batch, "batch.xml")).Attribute("State"));
                }
            }
            finally
            {
                // The other imports count the batches of the shared capture folder.
                foreach (string batch in stored) Directory.Delete(batch, true);
            }
        }

        /// <summary>
        /// The lock delete worker deletes the lock of a message whose confirmation the lock store
        /// recorded once the OK timeout is over, and leaves the lock of a message that is being
        /// closed into capture (the close marks it so that the cleanup cannot unlock it).
        /// </summary>
        [Fact]
        public void TheLockDeleteWorkerDeletesFinishedLocksAndKeepsLocksOfBatchesBeingClosed()
        {
            string path = Path.Combine(Work, "locks");
            ConfigInfo configuration = new ConfigInfo { LockStoreEnabled = true, LockStorePath = path, LockStoreOKTimeoutMin = 0, LockStoreActionTimeoutMin = 0 };
            LockStoreFactory.SetConfig(configuration);
            ILockStore store = LockStoreFactory.GetLockStore(77);
            Message confirmed = new Message { TransferID = "T4714", Correlation = new byte[] { 1 } };
            Message closing = new Message { TransferID = "T4715", Correlation = new byte[] { 2 } };
            Assert.True(store.LockMessage(confirmed));
            Assert.False(store.LockMessage(confirmed));
            store.UpdateMessageStatus(confirmed.GetCurrentTransferID(), MessageLockStatus.Confirmed);
            store.FreeMessage(confirmed.GetCurrentTransferID());
            Assert.True(store.LockMessage(closing));
            store.UpdateMessageStatus(closing.GetCurrentTransferID(), MessageLockStatus.AddPagesMsg);
            store.FreeMessage(closing.GetCurrentTransferID());

            LockDeleteWorker worker = new LockDeleteWorker(configuration);
            worker.Start();
            DateTime until = DateTime.Now.AddSeconds(20);
            while (File.Exists(Path.Combine(path, "T4714")) && DateTime.Now < until)
            {
                System.Threading.Thread.Sleep(200);
            }
            worker.Stop(true, 10000, "LockDeleteWorker");

            Assert.False(File.Exists(Path.Combine(path, "T4714")));
            Assert.True(File.Exists(Path.Combine(path, "T4715")));
        }

        /// <summary>
        /// The lock delete worker takes over a lock file by transfer ID: a second lock of an ID the
        /// store holds is refused and locking stays on for the connection.
        /// </summary>
        [Fact]
        public void ASecondLockByTransferIdIsRefusedAndTheStoreStaysOn()
        {
            LockStoreFactory.SetConfig(new ConfigInfo { LockStoreEnabled = true, LockStorePath = Path.Combine(Work, "locks-by-id") });
            ILockStore store = LockStoreFactory.GetLockStore(78);
            Assert.True(store.LockMessage(new Message { TransferID = "T4716", Correlation = new byte[] { 3 } }));
            store.FreeMessage("T4716");

            Assert.True(store.LockMessage("T4716"));
            Assert.False(store.LockMessage("T4716"));
            Assert.Same(store, LockStoreFactory.GetLockStore(78));
            Assert.False(LockStoreFactory.GetLockStore(78).LockMessage("T4716"));
        }

        /// <summary>
        /// A lock file taken over by transfer ID keeps the source transfer ID and the destination
        /// that the lock recorded.
        /// </summary>
        [Fact]
        public void ALockFileTakenOverKeepsItsSourceTransferIdAndDestination()
        {
            LockStoreFactory.SetConfig(new ConfigInfo { LockStoreEnabled = true, LockStorePath = Path.Combine(Work, "locks-by-source") });
            ILockStore store = LockStoreFactory.GetLockStore(79);
            Assert.True(store.LockMessage(new Message { TransferID = "T4717", SourceTransferID = "S4717", Correlation = new byte[] { 4 } }));
            store.UpdateMessageStatus("S4717", MessageLockStatus.StatusInProgress, 5);
            store.FreeMessage("S4717");

            Assert.True(store.LockMessage("S4717"));
            MessageInfoEx info = store.GetMessageInfo("S4717");
            store.FreeMessage("S4717");
            Assert.Equal("S4717", info.SourceTransferID);
            Assert.Equal(5, info.DestinationId);
        }

        /// <summary>
        /// A lock store folder removed while the connector runs is created again by the next lock.
        /// </summary>
        [Fact]
        public void ALockAfterTheLockFolderWasRemovedCreatesItAgain()
        {
            string path = Path.Combine(Work, "locks-removed");
            LockStoreFactory.SetConfig(new ConfigInfo { LockStoreEnabled = true, LockStorePath = path });
            ILockStore store = LockStoreFactory.GetLockStore(80);
            Directory.Delete(path, true);

            Assert.True(store.LockMessage(new Message { TransferID = "T4718", Correlation = new byte[] { 5 } }));
            Assert.True(File.Exists(Path.Combine(path, "T4718")));
            store.FreeMessage("T4718");
        }

        /// <summary>
        /// A destination whose batch class capture does not publish stops the import with a
        /// configuration error; no batch is stored and the message is not marked imported.
        /// </summary>
        [Fact]
        public void AnUnpublishedBatchClassStopsTheImportWithAConfigurationError()
        {
            string server = CaptureServer();
            string batches = Path.Combine(server, "Batches");
            int before = Directory.Exists(batches) ? Directory.GetFiles(batches, "batch.xml", SearchOption.AllDirectories).Length : 0;
            DestinationConfig destination = Destination("Returns");
            Message message = new Message { MessageId = "4712", TransferID = "T4712" };
            message.BatchClassName = destination.BatchClass;

            GaltarixCaptureMessageProcessor processor = Import(destination, message);

            Assert.True(processor.HasConfigErrors());
            Assert.NotEqual(eMessageStatus.NOT_CONFIRM_SUCCESS, message.ConfirmStatus);
            Assert.Equal(before, Directory.Exists(batches) ? Directory.GetFiles(batches, "batch.xml", SearchOption.AllDirectories).Length : 0);
        }

        /// <summary>
        /// A message from the server queue has no input source name, and its recipient list is
        /// written with a space after each comma; a rule naming its second recipient routes it to
        /// the rule's destination rather than to the default one.
        /// </summary>
        [Fact]
        public void AMessageIsRoutedByASecondRecipientListedAfterACommaAndSpace()
        {
            DestinationConfig orders = Destination("Orders");
            DestinationConfig returns = Destination("Returns");
            returns.Id = 2;
            returns.DestinationName = "Returns";
            ConnectionConfig connection = new ConnectionConfig();
            connection.Default();
            connection.DefaultDestination.DestinationId = 1;
            connection.DesinationMappings.Add(new ConnectionConfig.ConnectionDestinationMapping { Address = "*", Service = "*", RecipientList = "returns@example.org", DestinationId = 2 });
            List<IMessageProcessor> pool = new List<IMessageProcessor>
            {
                new GaltarixCaptureMessageProcessor(connection, orders, null, null, null, new MemoryMessageQueue(1, 60, "Orders")),
                new GaltarixCaptureMessageProcessor(connection, returns, null, null, null, new MemoryMessageQueue(2, 60, "Returns"))
            };

            IMessageProcessor processor = new Galtarix.PRINOLOR.ImportConnector.Destination.DestinationLookup.DestinationLookup(
                "orders@example.org, returns@example.org", "returns@example.org", "SMTP", null, null, connection, pool, "Return 4717", "customer@example.org", null).GetDestination();

            Assert.Equal(2, processor.GetConfig().Id);
        }

        /// <summary>
        /// Resetting the queue of one batch class after its import keeps the attachment files of
        /// the messages another batch class still has queued in the same destination queue.
        /// </summary>
        [Fact]
        public void ResettingOneBatchClassKeepsTheFilesOfAnotherBatchClassStillQueued()
        {
            MemoryMessageQueue queue = new MemoryMessageQueue(10, 60, "Orders");
            Message imported = new Message { MessageId = "4720", BatchClassName = "Orders" };
            Attachment importedPage = new Attachment(queue.GetQueueID()) { FileName = "order.tif", Extension = ".tif" };
            importedPage.Content = OrderTiff;
            imported.BodyAttachments.Add(importedPage);
            Message waiting = new Message { MessageId = "4721", BatchClassName = "Returns" };
            Attachment waitingPage = new Attachment(queue.GetQueueID()) { FileName = "return.tif", Extension = ".tif" };
            waitingPage.Content = OrderTiff;
            waiting.BodyAttachments.Add(waitingPage);
            queue.QueueMessage(imported);
            queue.QueueMessage(waiting);

            queue.Reset("Orders");

            Assert.Equal(1, queue.GetMessageCount());
            Assert.True(File.Exists(waitingPage.FilePath));
        }

        /// <summary>
        /// The web service's conversion error test passes a connection whose share of messages
        /// with conversion errors stays below the client's limit, and fails one above it.
        /// </summary>
        [Fact]
        public void TheConversionErrorTestPassesBelowTheLimitAndFailsAboveIt()
        {
            string healthy = "Healthy-" + Guid.NewGuid().ToString("N");
            string failing = "Failing-" + Guid.NewGuid().ToString("N");
            for (int i = 0; i < 10; i++)
            {
                MessageStatistics.CreateInstance().AddReceivedMessage(healthy, MessageStatistics.ErrorType.None);
                MessageStatistics.CreateInstance().AddReceivedMessage(failing, i < 5 ? MessageStatistics.ErrorType.DocConversionError : MessageStatistics.ErrorType.None);
            }
            KcPluginWSServer service = new KcPluginWSServer();

            TestConversionErrorsOutput passed = service.TestConversionErrors(new TestConversionErrorsInput(null, new TestConversionErrors { ConnectionName = healthy, MinMessageCount = "1", TimeRange = "60", PercLimitOfConvErr = "10" }));
            TestConversionErrorsOutput failed = service.TestConversionErrors(new TestConversionErrorsInput(null, new TestConversionErrors { ConnectionName = failing, MinMessageCount = "1", TimeRange = "60", PercLimitOfConvErr = "10" }));

            Assert.Equal(TestConversionErrorsResponseTestResult.Success, passed.TestConversionErrorsResponse.TestResult);
            Assert.Equal(TestConversionErrorsResponseTestResult.Fail, failed.TestConversionErrorsResponse.TestResult);
        }

        private static DestinationConfig Destination(string batchClass)
        {
            DestinationConfig destination = new DestinationConfig();
            destination.Default();
            destination.Id = 1;
            destination.DestinationName = "Orders";
            destination.BatchClass = batchClass;
            destination.DocumentClass = "Order";
            destination.FormType = "Order";
            return destination;
        }

        /// <summary>
        /// The destination processor as the worker sets it up: capture credentials and lock
        /// stores from the configuration.
        /// </summary>
        private static GaltarixCaptureMessageProcessor Import(DestinationConfig destination, Message message)
        {
            ConfigInfo configuration = new ConfigInfo { CaptureUserId = "connector" };
            ImporterRegistry.SetConfig(configuration);
            Galtarix.PRINOLOR.ImportConnector.Messages.Locking.LockStoreFactory.SetConfig(configuration);
            ConnectionConfig connection = new ConnectionConfig { Id = 1, ConnectionName = "Orders", TwsUrl = "http://127.0.0.1:1/soap/tws", QueueList = new List<string> { "IN" } };
            GaltarixCaptureMessageProcessor processor = new GaltarixCaptureMessageProcessor(connection, destination, null, null, null, new MemoryMessageQueue(1, 60, "Orders"));
            processor.Process(new List<Message> { message });
            return processor;
        }

        /// <summary>
        /// The service, started as the communication server's supervisor starts it, reads its
        /// configuration and polls the configured server queue; the server refuses its licence
        /// element, so the waiting message stays on the server.
        /// </summary>
        [Fact]
        public void TheStartedServicePollsItsServerWhichRefusesTheLicenceElement()
        {
            string bin = Path.GetDirectoryName(typeof(ConnectorTests).Assembly.Location);
            string store = Path.Combine(Work, "store");
            Directory.CreateDirectory(Path.Combine(store, "IN"));
            File.WriteAllText(Path.Combine(store, "IN", "order.txt"), "order 4711");
            CaptureServer();
            int port = 25000 + new Random().Next(5000);

            ConfigInfo configuration = ConfigInfo.Load(true);
            configuration.CaptureUserId = "connector";
            ConnectionConfig connection = new ConnectionConfig();
            connection.Default();
            connection.Id = 1;
            connection.ConnectionName = "Orders";
            connection.TwsUrl = "http://127.0.0.1:" + port + "/soap/tws";
            connection.TwsUser = "connector";
            connection.QueueList.Add("IN");
            connection.DefaultDestination.DestinationId = 1;
            configuration.Connections.Add(connection);
            DestinationConfig destination = new DestinationConfig();
            destination.Default();
            destination.Id = 1;
            destination.DestinationName = "Orders";
            destination.BatchClass = "Orders";
            destination.DocumentClass = "Order";
            destination.FormType = "Order";
            configuration.Destinations.Add(destination);
            configuration.SaveConfig();

            // The worker merges its default settings into the configuration file in its working
            // folder; errors go to the event log, which Mono keeps in a folder.
            string workDir = Path.Combine(Work, "service");
            string eventLog = Path.Combine(Work, "eventlog");
            Directory.CreateDirectory(workDir);
            File.Copy(Path.Combine(bin, "appDefault.config"), Path.Combine(workDir, "appDefault.config"));
            File.Copy(Path.Combine(bin, "Galtarix.Prinolor.CalreMex.exe.config"), Path.Combine(workDir, "Galtarix.Prinolor.CalreMex.exe.config"));

            string refused = null;
            using (MessageServer server = new MessageServer("http://127.0.0.1:" + port + "/", store))
            {
                server.Start();
                System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + Path.Combine(bin, "Galtarix.Prinolor.CalreMex.exe") + "\" TCSRV Conn0");
                start.WorkingDirectory = workDir;
                start.UseShellExecute = false;
                start.RedirectStandardInput = true;
                start.RedirectStandardOutput = true;
                start.EnvironmentVariables["MONO_IOMAP"] = "all";
                start.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + eventLog;
                using (System.Diagnostics.Process service = System.Diagnostics.Process.Start(start))
                {
                    service.OutputDataReceived += (sender, e) => { };
                    service.BeginOutputReadLine();
                    DateTime until = DateTime.Now.AddSeconds(60);
                    while (refused == null && DateTime.Now < until && !service.HasExited)
                    {
                        System.Threading.Thread.Sleep(500);
                        if (Directory.Exists(eventLog))
                        {
                            foreach (string entry in Directory.GetFiles(eventLog, "*.log", SearchOption.AllDirectories))
                            {
                                string text = File.ReadAllText(entry);
                                if (text.Contains("Cannot retrieve message headers")) refused = text;
                            }
                        }
                    }
                    if (!service.HasExited) service.Kill();
                }
            }

            Assert.NotNull(refused);
            Assert.Contains("Licence element refused; 1 message(s) waiting in queue 'IN'", refused);
            Assert.True(File.Exists(Path.Combine(store, "IN", "order.txt")));
        }
    }
}
