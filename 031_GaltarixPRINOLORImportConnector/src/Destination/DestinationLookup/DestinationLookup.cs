/*
 * Picks the message processor that should receive a message. The constructor stores the message's
 * routing values, and GetDestination passes them to LookupProcessor. LookupProcessor walks the
 * configured destination mappings in order, builds comparers from each mapping's fields, and tests
 * the recipients, address, service, subject, originator and input source name against them. A
 * passing mapping also needs a pooled processor whose id and XML type fit, which GetDestination
 * and XmlTypeCompare find, and the first such processor wins. If none does, the processor with the
 * default destination id is returned.
 */
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using System;
using System.Collections.Generic;

namespace Galtarix.PRINOLOR.ImportConnector.Destination.DestinationLookup
{
    class DestinationLookup : IDestinationLookup
    {

        /// <summary>
        /// Supplies the destination mappings, tested in order, and the default destination id.
        /// </summary>
        private ConnectionConfig _connectionConfig = null;

        /// <summary>
        /// Candidate processors, searched by configured id; when several share an id, the first in
        /// pool order is found.
        /// </summary>
        private readonly List<IMessageProcessor> _messageProcessorPool = null;

        private readonly string _address = null;
        private readonly string _service = null;
        private readonly string _xmlRoot = null;
        private readonly string _xmlNamespace = null;
        private readonly string _recipientlist = null;
        private readonly string _subject = null;
        private readonly string _originator = null;
        private readonly string _inputSourceName = null;

        Galtarix.Common.DORVOLINLog.Logger _logger = Galtarix.Common.DORVOLINLog.Logger.GetLoggerInstance(typeof(DestinationLookup));

        /// <summary>
        /// Stores one message's routing values; each GetDestination call repeats the full lookup
        /// with them.
        /// </summary>
        public DestinationLookup(string recipientlist, string address, string service, string xmlRoot, string xmlNamespace, 
            ConnectionConfig config, List<IMessageProcessor> messageProcessorPool, string subject, 
            string originator, string inputSourceName)
        {
            this._connectionConfig = config;
            this._messageProcessorPool = messageProcessorPool;

            this._address = address;
            this._service = service;
            this._xmlRoot = xmlRoot;
            this._xmlNamespace = xmlNamespace;
            this._recipientlist = recipientlist;
            this._subject = subject;
            this._originator = originator;
            this._inputSourceName = inputSourceName;

        }


        public IMessageProcessor GetDestination()
        {
            return LookupProcessor(this._recipientlist, this._address, this._service, this._xmlRoot, this._xmlNamespace, 
                this._subject, this._originator, _inputSourceName);
        }

        /// <summary>
        /// Returns the processor of the first mapping in configuration order that yields one; later
        /// mappings are not tested after that.
        /// </summary>
        private IMessageProcessor LookupProcessor(string recipientlist, string address, string service, string xmlRoot, 
            string xmlNamespace, string subject, string originator, string inputSourceName)
        {
            LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Looking up destination queue");
            LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Address:{0}", address);
            LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Recipientlist:{0}", recipientlist);
            LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Service:{0}", service);
            LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Xml Root:{0}", xmlRoot);
            LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Xml Namespace:{0}", xmlNamespace);
            LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Subject:{0}", subject);
            LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Originator:{0}", originator);
         
            // inputSourceName may be null.
            LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Input Source Name:{0}", inputSourceName);

            ComparerFactory compareFac = new ComparerFactory();

            foreach (var product in this._connectionConfig.DesinationMappings)
            {
               

                IParamComparer addressCompare = compareFac.CreateComparer(product.Address);
                IParamComparer serviceCompare = compareFac.CreateComparer(product.Service);
                IParamComparer subjectCompare = compareFac.CreateComparer(product.Subject);
                IParamComparer originatorCompare = compareFac.CreateComparer(product.Originator);
				IParamComparer inputSourceNameCompare = compareFac.CreateComparer(product.InputSourceName);

				// A mapping with no RecipientList sets no recipient condition. Otherwise at least
				// one non-empty comma-separated rule must match at least one message recipient.
				// Example: rule "sales*,*orders" with recipients "hr, salesteam" matches through
				// "sales*" and "salesteam". Empty entries, as in "a,,b", are skipped, and a list
				// of only commas leaves the flag true.
				bool recipientlistMatch = true;
                //loops through all the split parameters (the rule can accept multiple recipientlist)
                if (!string.IsNullOrEmpty(product.RecipientList))
                {
                   
                    string[] destinationRules = product.RecipientList.Split(',');
                    foreach (string destinationRule in destinationRules)
                    {
                        if (!string.IsNullOrEmpty(destinationRule))
                        {
                            IParamComparer recipientListCompare = compareFac.CreateComparer(destinationRule.Trim());
                            // Reset for each non-empty rule, and the outer loop stops at the first
                            // rule that matches any recipient, so the flag ends false only when
                            // every rule failed.
                            recipientlistMatch = false;
                            // The message recipients are trimmed, so "a, b" yields "b", which
                            // equality and prefix patterns can match.
                            string[] recipients = recipientlist.Split(',');
                            foreach (string recipientItem in recipients)
                            {
                                if (recipientListCompare.Match(recipientItem.Trim()))
                                {
                                    recipientlistMatch = true;
                                    break;
                                }
                            }
                            if (recipientlistMatch)
                            {
                                break;
                            }
                        }
                    }
                }
                // The && chain stops at the first failing test. Comparers dereference the message
                // value, so a null value passes only a pattern that reduces to an empty left-right
                // wildcard, such as "*". A null recipientlist throws in Split when the mapping has
                // recipient rules.
                if (recipientlistMatch && addressCompare.Match(address) && serviceCompare.Match(service) && subjectCompare.Match(subject) && originatorCompare.Match(originator) && inputSourceNameCompare.Match(inputSourceName))
                {
					// A null result, for example when the destination's XML type does not fit,
					// moves the loop on to the next mapping instead of ending it.
					IMessageProcessor processor = GetDestination(product.DestinationId, xmlRoot, xmlNamespace);
                    if (processor != null)
					{
						LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Matched destination found[{0}]", processor.GetConfig().DestinationName);
                        return processor;

					}

                }
            }

            LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Destination match not found.Dispatching to default destination.");
            // Reached when no mapping yielded a processor. If no pooled processor has the default
            // id, Find returns null and the next line throws NullReferenceException.
            IMessageProcessor messageProcessor = _messageProcessorPool.Find(delegate(IMessageProcessor processor) { return processor.GetConfig().Id == this._connectionConfig.DefaultDestination.DestinationId; });

            LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Default destination: {0}", messageProcessor.GetConfig().DestinationName);
            return messageProcessor;
        }


		/// <summary>
		/// Runs the same tests as LookupProcessor, except that input source name is not compared
		/// and recipients are matched untrimmed, so in "a, b" the second item is " b". Every
		/// mapping is tested, and the last one that yields a processor wins.
		/// </summary>
		private IMessageProcessor LookupBestProcessor(string recipientlist, string address, string service, string xmlRoot, string xmlNamespace, string subject, string originator)
		{
			LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Looking up destination queue");
			LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Address:{0}", address);
			LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Recipientlist:{0}", recipientlist);
			LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Service:{0}", service);
			LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Xml Root:{0}", xmlRoot);
			LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Xml Namespace:{0}", xmlNamespace);
            LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Subject:{0}", subject);
            LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Originator:{0}", originator);

			
            ComparerFactory compareFac = new ComparerFactory();
			
            IMessageProcessor bestMatchingProcessor = null;
			foreach(var product in this._connectionConfig.DesinationMappings)
			{
				IParamComparer addressCompare = compareFac.CreateComparer(product.Address);
                IParamComparer serviceCompare = compareFac.CreateComparer(product.Service);
                IParamComparer subjectCompare = compareFac.CreateComparer(product.Subject);
                IParamComparer originatorCompare = compareFac.CreateComparer(product.Originator);

				bool recipientlistMatch = true;
                //loops through all the split parameters (the rule can accept multiple recipientlist)
                if (!string.IsNullOrEmpty(product.RecipientList))
                {
                    string[] destinationRules = product.RecipientList.Split(',');
                    foreach (string destinationRule in destinationRules)
                    {
                        if (!string.IsNullOrEmpty(destinationRule))
                        {
                            IParamComparer recipientListCompare = compareFac.CreateComparer(destinationRule.Trim());
                            recipientlistMatch = false;
                            string[] recipients = recipientlist.Split(',');
                            foreach (string recipientItem in recipients)
                            {
                                if (recipientListCompare.Match(recipientItem))
                                {
                                    recipientlistMatch = true;
                                    break;
                                }
                            }
                            if (recipientlistMatch)
                            {
                                break;
                            }
                        }
                    }
                }

                if (recipientlistMatch && addressCompare.Match(address) && serviceCompare.Match(service) && subjectCompare.Match(subject) && originatorCompare.Match(originator))
				{
					IMessageProcessor processor = GetDestination(product.DestinationId, xmlRoot, xmlNamespace);
                    if (processor != null)
					{
						bestMatchingProcessor = processor;
					}
				}
			}

			if (bestMatchingProcessor != null)
			{
                LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Best matched destination found {0}", bestMatchingProcessor.GetConfig().DestinationName);
                return bestMatchingProcessor;

			}
			LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Destination match not found.Dispatching to default destination.");
            IMessageProcessor messageProcessor = _messageProcessorPool.Find(delegate(IMessageProcessor processor) { return processor.GetConfig().Id == this._connectionConfig.DefaultDestination.DestinationId; });
			LogRegistry.GetLoggerInstance().LogInfo(this.GetType(), "Default destination: {0}", messageProcessor.GetConfig().DestinationName);

			return messageProcessor;
		}



        /// <summary>
        /// Returns the first pooled processor whose config id equals destinationId and whose XML
        /// type fits, or null when none does.
        /// </summary>
        private IMessageProcessor GetDestination(int destinationId, string xmlRoot, string xmlNamespace)
		{
			return this._messageProcessorPool.Find
                (delegate(IMessageProcessor proc) { return proc.GetConfig().Id == destinationId && XmlTypeCompare(proc.GetConfig(), xmlRoot, xmlNamespace); });
		}

		/// <summary>
		/// A destination with no XmlTypeRootElement accepts any message. One with a root accepts
		/// only a message with the same root and namespace, compared ordinally with ==, so a
		/// message with no root never reaches it. Example: a destination with root Invoice in
		/// namespace urn:a accepts root Invoice in urn:a but not in urn:b.
		/// </summary>
		private bool XmlTypeCompare(DestinationConfig dest, string xmlRoot, string xmlNamespace)
		{
            bool xmlTypeCompare = false;

            if (!string.IsNullOrEmpty(xmlRoot))
            {
                if (string.IsNullOrEmpty(dest.XmlTypeRootElement) ||
                    (dest.XmlTypeRootElement == xmlRoot && dest.XmlTypeNamespace == xmlNamespace))
                {
                    xmlTypeCompare = true;
                }
            }
            else if (string.IsNullOrEmpty(dest.XmlTypeRootElement))
            {
                xmlTypeCompare = true;
            }

            return xmlTypeCompare;
		}

	}

}
