/*
 * Converts a set of signup messages between XmlNode trees and objects, and writes them back out
 * through an XmlTextWriter. Each class has a public parameterless constructor for building a
 * message in code. It also has an internal constructor that fills properties from a node's direct
 * children, and an internal Write...Xml method that writes the same children in a fixed order.
 * Transaction wrappers hold one payload plus an optional extension, and the change-user-info sync
 * classes hold lists of those wrappers. Child element names come from StringTable2.fmp, and each
 * class reads and writes under the same keys, so a parsed value is written back under the key it
 * was read from.
 */
namespace Aspose.Finance.Ofx.Signup
{
	using System;
	using System.Collections.Generic;
	using System.Xml;

	/// <summary>
	/// Transaction-level wrapper whose payload is a single AccountRequest, next to an optional
	/// extension. The shared transaction data is read and written by AbstractTransactionRequest.
	/// </summary>
	public class AccountTransactionRequest : AbstractTransactionRequest
	{
		#region private fields


		/// <summary>
		/// Null means no extension child was read or set, and the writer then leaves that element
		/// out.
		/// </summary>
		OfxExtensionType ofxExtension;

		/// <summary>
		/// Null means no payload child was found or assigned, so the writer emits only the base
		/// data and any extension.
		/// </summary>
		AccountRequest accountRequest;
		
		#endregion


		//default constructor
		public AccountTransactionRequest()
		{
		    
		}

		/// <summary>
		/// Runs the base constructor on the same node first, then scans the direct children again
		/// for the two elements this class owns. Children matching neither key are ignored here. If
		/// a key appears twice, the later child replaces the object built from the earlier one.
		/// </summary>
		internal AccountTransactionRequest(XmlNode myXmlNode):
            base(myXmlNode)
		{
			foreach (XmlNode node in myXmlNode.ChildNodes)
			{
				// String.Equals is an ordinal, case-sensitive comparison on LocalName, so a
				// namespace prefix on the child does not matter but letter case must match
				// exactly.
				if(node.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					OfxExtension = new OfxExtensionType(node);
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901573056)))
				{
					AccountRequest = new AccountRequest(node);
				}
				
			}
			
			
			
		}

		#region public properties

		/// <summary>
		/// Plain read/write property; assigning null drops the extension from the next write.
		/// </summary>
		public OfxExtensionType OfxExtension
		{
			get { return ofxExtension; }
			set { ofxExtension = value; }
		}

		public AccountRequest AccountRequest
		{
			get { return accountRequest; }
			set { accountRequest = value; }
		}


		/// <summary>
		/// Wraps everything in an element named by the caller. Output order is always base data,
		/// then extension, then payload, whatever order those children had in parsed input.
		/// </summary>
		internal void WriteAccountTransactionXml(XmlTextWriter writer, string elementName)
		{
		    
			writer.WriteStartElement(elementName);
			
			
			
			// Base data has to come after WriteStartElement so it lands inside the wrapper; called
			// earlier, it would be written as siblings of the wrapper.
			WriteXml(writer);	// call the base class method first			

			

            if (ofxExtension != null)
			{
				// The extension writes its own element under the same key the constructor matched,
				// so a parsed extension is written back under that name.
				ofxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			
			if (accountRequest != null)
			{
				accountRequest.WriteAccountRequest(writer, StringTable2.fmp(1901573056));
			}
			
            // Closes the wrapper opened at the top; without it the caller's next element would be
            // nested inside this one.
            writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// Response counterpart of AccountTransactionRequest, built on AbstractTransactionResponse,
	/// with an AccountResponse payload matched under its own StringTable2.fmp key.
	/// </summary>
	public class AccountTransactionResponse : AbstractTransactionResponse
	{
		#region private fields


		OfxExtensionType ofxExtension;

		AccountResponse accountResponse;
		
		#endregion


		//default constructor
		public AccountTransactionResponse()
		{
		    
		}

		/// <summary>
		/// Same two-pass pattern as the request: the base reads the node first, then this loop
		/// picks out the extension and the response payload, with the last duplicate winning.
		/// </summary>
		internal AccountTransactionResponse(XmlNode myXmlNode):
            base(myXmlNode)
		{
			foreach (XmlNode node in myXmlNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					OfxExtension = new OfxExtensionType(node);
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901573071)))
				{
					AccountResponse = new AccountResponse(node);
				}
				
			}
			
			
			
		}

		#region public properties

		public OfxExtensionType OfxExtension
		{
			get { return ofxExtension; }
			set { ofxExtension = value; }
		}

		public AccountResponse AccountResponse
		{
			get { return accountResponse; }
			set { accountResponse = value; }
		}


		/// <summary>
		/// Same layout as the request writer. A null payload leaves a wrapper holding only base
		/// data and any extension.
		/// </summary>
		internal void WriteAccountTransactionResponseXml(XmlTextWriter writer, string elementName)
		{
		    
			writer.WriteStartElement(elementName);
			
			
			
			WriteXml(writer);	// call the base class method first			

			

            if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			
			if (accountResponse != null)
			{
				accountResponse.WriteAccountResponse(writer, StringTable2.fmp(1901573071));
			}
			
            writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// Flat payload of thirteen optional contact strings, one child element per field. It has no
	/// base class, so it carries no transaction data of its own.
	/// </summary>
	public class ChangeUserInfoRequest
	{
		#region private fields


		/// <summary>
		/// All fields start null. Null means absent and suppresses the element on write, while an
		/// empty string still produces an empty element.
		/// </summary>
		string firstName;

		string middleName;

		string lastName;

		string address1;

		string address2;

		string address3;

		string city;

		string state;

		string postalCode;

		string country;

		string dayPhone;

		string eveningPhone;

		string email;
		
		#endregion


		//default constructor
		public ChangeUserInfoRequest()
		{
		    
		}

		/// <summary>
		/// Each matching child's InnerText is stored unchanged, with no trimming or validation.
		/// InnerText joins all descendant text, so a child with nested markup gives its flattened
		/// text. Unknown children are skipped, and a repeated child overwrites the earlier value.
		/// </summary>
		internal ChangeUserInfoRequest(XmlNode myXmlNode)
		{
			foreach (XmlNode node in myXmlNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901579679)))
				{
					FirstName = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579663)))
				{
					MiddleName = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579710)))
				{
					LastName = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579695)))
				{
					Address1 = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579611)))
				{
					Address2 = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579591)))
				{
					Address3 = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579635)))
				{
					City = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579644)))
				{
					State = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579624)))
				{
					PostalCode = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579547)))
				{
					Country = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579529)))
				{
					DayPhone = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579574)))
				{
					EveningPhone = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579559)))
				{
					Email = node.InnerText;
				}
				
			}
			
			
			
		}

		#region public properties

		public string FirstName
		{
			get { return firstName; }
			set { firstName = value; }
		}

		public string MiddleName
		{
			get { return middleName; }
			set { middleName = value; }
		}

		public string LastName
		{
			get { return lastName; }
			set { lastName = value; }
		}

		public string Address1
		{
			get { return address1; }
			set { address1 = value; }
		}

		public string Address2
		{
			get { return address2; }
			set { address2 = value; }
		}

		public string Address3
		{
			get { return address3; }
			set { address3 = value; }
		}

		public string City
		{
			get { return city; }
			set { city = value; }
		}

		public string State
		{
			get { return state; }
			set { state = value; }
		}

		public string PostalCode
		{
			get { return postalCode; }
			set { postalCode = value; }
		}

		public string Country
		{
			get { return country; }
			set { country = value; }
		}

		public string DayPhone
		{
			get { return dayPhone; }
			set { dayPhone = value; }
		}

		public string EveningPhone
		{
			get { return eveningPhone; }
			set { eveningPhone = value; }
		}

		public string Email
		{
			get { return email; }
			set { email = value; }
		}


		/// <summary>
		/// Emits one child per non-null field in a fixed order: names, the three address lines,
		/// city through country, the two phones, then email. WriteElementString escapes XML special
		/// characters in the values. Example: with only FirstName set to "A" and Email set, the
		/// wrapper contains exactly two children, the first-name key first and the email key
		/// second.
		/// </summary>
		internal void WriteChangeUserInfoRequestXml(XmlTextWriter writer, string elementName)
		{
		    
			writer.WriteStartElement(elementName);
			
			
			

			

            if (firstName != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579679), firstName);
			}
			
			if (middleName != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579663), middleName);
			}
			
			if (lastName != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579710), lastName);
			}
			
			if (address1 != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579695), address1);
			}
			
			if (address2 != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579611), address2);
			}
			
			if (address3 != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579591), address3);
			}
			
			if (city != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579635), city);
			}
			
			if (state != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579644), state);
			}
			
			if (postalCode != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579624), postalCode);
			}
			
			if (country != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579547), country);
			}
			
			if (dayPhone != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579529), dayPhone);
			}
			
			if (eveningPhone != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579574), eveningPhone);
			}
			
			if (email != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579559), email);
			}

            // Ends the element begun with the caller's name; an object with every field null still
            // writes this empty wrapper.
            writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// Same thirteen contact fields as ChangeUserInfoRequest, read and written under identical
	/// keys, plus InfoChangeDate as one extra trailing element.
	/// </summary>
	public class ChangeUserInfoResponse
	{
		#region private fields


		string firstName;

		string middleName;

		string lastName;

		string address1;

		string address2;

		string address3;

		string city;

		string state;

		string postalCode;

		string country;

		string dayPhone;

		string eveningPhone;

		string email;

		/// <summary>
		/// Kept as raw element text. No date parsing or format check happens here, so whatever
		/// string is read is written back unchanged.
		/// </summary>
		string infoChangeDate;
		
		#endregion


		//default constructor
		public ChangeUserInfoResponse()
		{
		    
		}

		/// <summary>
		/// Same matching as the request constructor, with one extra branch for the change-date key;
		/// unknown children are ignored and the last duplicate wins.
		/// </summary>
		internal ChangeUserInfoResponse(XmlNode myXmlNode)
		{
			foreach (XmlNode node in myXmlNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901579679)))
				{
					FirstName = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579663)))
				{
					MiddleName = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579710)))
				{
					LastName = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579695)))
				{
					Address1 = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579611)))
				{
					Address2 = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579591)))
				{
					Address3 = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579635)))
				{
					City = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579644)))
				{
					State = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579624)))
				{
					PostalCode = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579547)))
				{
					Country = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579529)))
				{
					DayPhone = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579574)))
				{
					EveningPhone = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579559)))
				{
					Email = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901573114)))
				{
					InfoChangeDate = node.InnerText;
				}
				
			}
			
			
			
		}

		#region public properties

		public string FirstName
		{
			get { return firstName; }
			set { firstName = value; }
		}

		public string MiddleName
		{
			get { return middleName; }
			set { middleName = value; }
		}

		public string LastName
		{
			get { return lastName; }
			set { lastName = value; }
		}

		public string Address1
		{
			get { return address1; }
			set { address1 = value; }
		}

		public string Address2
		{
			get { return address2; }
			set { address2 = value; }
		}

		public string Address3
		{
			get { return address3; }
			set { address3 = value; }
		}

		public string City
		{
			get { return city; }
			set { city = value; }
		}

		public string State
		{
			get { return state; }
			set { state = value; }
		}

		public string PostalCode
		{
			get { return postalCode; }
			set { postalCode = value; }
		}

		public string Country
		{
			get { return country; }
			set { country = value; }
		}

		public string DayPhone
		{
			get { return dayPhone; }
			set { dayPhone = value; }
		}

		public string EveningPhone
		{
			get { return eveningPhone; }
			set { eveningPhone = value; }
		}

		public string Email
		{
			get { return email; }
			set { email = value; }
		}

		public string InfoChangeDate
		{
			get { return infoChangeDate; }
			set { infoChangeDate = value; }
		}


		/// <summary>
		/// Writes the shared fields in the request's order and puts the change date last, skipping
		/// every null.
		/// </summary>
		internal void WriteChangeUserInfoResponseXml(XmlTextWriter writer, string elementName)
		{
		    
			writer.WriteStartElement(elementName);
			
			
			

			

            if (firstName != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579679), firstName);
			}
			
			if (middleName != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579663), middleName);
			}
			
			if (lastName != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579710), lastName);
			}
			
			if (address1 != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579695), address1);
			}
			
			if (address2 != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579611), address2);
			}
			
			if (address3 != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579591), address3);
			}
			
			if (city != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579635), city);
			}
			
			if (state != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579644), state);
			}
			
			if (postalCode != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579624), postalCode);
			}
			
			if (country != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579547), country);
			}
			
			if (dayPhone != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579529), dayPhone);
			}
			
			if (eveningPhone != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579574), eveningPhone);
			}
			
			if (email != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579559), email);
			}
			
			if (infoChangeDate != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901573114), infoChangeDate);
			}

            writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// Sync-level wrapper that can carry any number of ChangeUserInfoTransactionRequest entries
	/// plus an optional extension, on top of the data handled by AbstractSyncRequest.
	/// </summary>
	public class ChangeUserInfoSyncRequest : AbstractSyncRequest
	{
		#region private fields


		OfxExtensionType ofxExtension;

		/// <summary>
		/// Stays null until first read through the property. The writer reads this field directly,
		/// so writing never allocates a list.
		/// </summary>
		List<ChangeUserInfoTransactionRequest> changeUserInfoTransactionRequests;
		
		#endregion


		//default constructor
		public ChangeUserInfoSyncRequest()
		{
		    
		}

		/// <summary>
		/// Each child with the transaction key appends a new entry, so document order is kept and
		/// duplicates all stay. A later extension child replaces an earlier one.
		/// </summary>
		internal ChangeUserInfoSyncRequest(XmlNode myXmlNode):
            base(myXmlNode)
		{
			foreach (XmlNode node in myXmlNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					OfxExtension = new OfxExtensionType(node);
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901573098)))
				{
					// Goes through the property getter, which creates the list on the first match;
					// with no matching children the field stays null.
					ChangeUserInfoTransactionRequests.Add(new ChangeUserInfoTransactionRequest(node));
				}
				
			}
			
			
			
		}

		#region public properties

		public OfxExtensionType OfxExtension
		{
			get { return ofxExtension; }
			set { ofxExtension = value; }
		}

		/// <summary>
		/// The getter never returns null because it allocates an empty list on demand. Assigning
		/// null just returns to that lazy state. The returned list is the stored instance, so
		/// adding to it changes what the writer emits.
		/// </summary>
		public List<ChangeUserInfoTransactionRequest> ChangeUserInfoTransactionRequests
		{
			get {
				if(changeUserInfoTransactionRequests == null) 
				{
					changeUserInfoTransactionRequests = new List<ChangeUserInfoTransactionRequest>();
				}
				return changeUserInfoTransactionRequests; 
			}
			set { changeUserInfoTransactionRequests = value; }
		}


		/// <summary>
		/// Writes base data, the extension, then one child per list entry in list order. Example:
		/// two entries parsed from input plus one added through the property give three entry
		/// elements in that order. A null or empty list writes no entries, and the wrapper still
		/// closes.
		/// </summary>
		internal void WriteChangeUserInfoSyncRequestXml(XmlTextWriter writer, string elementName)
		{
		    
			writer.WriteStartElement(elementName);
			
			
			
			WriteXml(writer);	// call the base class method first			

			

            if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			
				
			
			if (changeUserInfoTransactionRequests != null)
			{
				if (changeUserInfoTransactionRequests.Count > 0)
				{
					foreach (ChangeUserInfoTransactionRequest changeUserInfoTransactionRequest in changeUserInfoTransactionRequests)  
					{
						// Each entry opens and closes its own element under the transaction key. A
						// null entry in the list throws NullReferenceException here, because the
						// method is called on it.
						changeUserInfoTransactionRequest.WriteChangeUserInfoTransactionRequestXml(writer, StringTable2.fmp(1901573098));
						
					}						
				}
			}
            
		
            writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// Response mirror of ChangeUserInfoSyncRequest over AbstractSyncResponse, holding
	/// ChangeUserInfoTransactionResponse entries under its own key.
	/// </summary>
	public class ChangeUserInfoSyncResponse : AbstractSyncResponse
	{
		#region private fields


		OfxExtensionType ofxExtension;

		List<ChangeUserInfoTransactionResponse> changeUserInfoTransactionResponses;
		
		#endregion


		//default constructor
		public ChangeUserInfoSyncResponse()
		{
		    
		}

		/// <summary>
		/// Appends one entry per matching child in document order; the base constructor has already
		/// read the node before this loop runs.
		/// </summary>
		internal ChangeUserInfoSyncResponse(XmlNode myXmlNode):
            base(myXmlNode)
		{
			foreach (XmlNode node in myXmlNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					OfxExtension = new OfxExtensionType(node);
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901572995)))
				{
					ChangeUserInfoTransactionResponses.Add(new ChangeUserInfoTransactionResponse(node));
				}
				
			}
			
			
			
		}

		#region public properties

		public OfxExtensionType OfxExtension
		{
			get { return ofxExtension; }
			set { ofxExtension = value; }
		}

		/// <summary>
		/// Same lazy, never-null getter as the request list. The stored instance is shared with
		/// callers.
		/// </summary>
		public List<ChangeUserInfoTransactionResponse> ChangeUserInfoTransactionResponses
		{
			get {
				if(changeUserInfoTransactionResponses == null) 
				{
					changeUserInfoTransactionResponses = new List<ChangeUserInfoTransactionResponse>();
				}
				return changeUserInfoTransactionResponses; 
			}
			set { changeUserInfoTransactionResponses = value; }
		}


		/// <summary>
		/// Mirrors the request writer: base, extension, then entries in list order, with nothing
		/// written for a null or empty list.
		/// </summary>
		internal void WriteChangeUserInfoSyncResponseXml(XmlTextWriter writer, string elementName)
		{
		    
			writer.WriteStartElement(elementName);
			
			
			
			WriteXml(writer);	// call the base class method first			

			

            if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			
				
			
			if (changeUserInfoTransactionResponses != null)
			{
				if (changeUserInfoTransactionResponses.Count > 0)
				{
					foreach (ChangeUserInfoTransactionResponse changeUserInfoTransactionResponse in changeUserInfoTransactionResponses)  
					{
						changeUserInfoTransactionResponse.WriteChangeUserInfoTransactionResponseXml(writer, StringTable2.fmp(1901572995));
						
					}						
				}
			}
            
		
            writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// Transaction wrapper around one ChangeUserInfoRequest. It is the entry type of
	/// ChangeUserInfoSyncRequest's list and uses the same base, extension, payload layout as
	/// AccountTransactionRequest.
	/// </summary>
	public class ChangeUserInfoTransactionRequest : AbstractTransactionRequest
	{
		#region private fields


		OfxExtensionType ofxExtension;

		ChangeUserInfoRequest changeUserInfoRequest;
		
		#endregion


		//default constructor
		public ChangeUserInfoTransactionRequest()
		{
		    
		}

		/// <summary>
		/// Base reads the node first; then the last extension child and the last payload child
		/// found are kept.
		/// </summary>
		internal ChangeUserInfoTransactionRequest(XmlNode myXmlNode):
            base(myXmlNode)
		{
			foreach (XmlNode node in myXmlNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					OfxExtension = new OfxExtensionType(node);
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901573048)))
				{
					ChangeUserInfoRequest = new ChangeUserInfoRequest(node);
				}
				
			}
			
			
			
		}

		#region public properties

		public OfxExtensionType OfxExtension
		{
			get { return ofxExtension; }
			set { ofxExtension = value; }
		}

		public ChangeUserInfoRequest ChangeUserInfoRequest
		{
			get { return changeUserInfoRequest; }
			set { changeUserInfoRequest = value; }
		}


		/// <summary>
		/// Called once per list entry by the sync writer, which supplies the element name.
		/// </summary>
		internal void WriteChangeUserInfoTransactionRequestXml(XmlTextWriter writer, string elementName)
		{
		    
			writer.WriteStartElement(elementName);
			
			
			
			WriteXml(writer);	// call the base class method first			

			

            if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			
			if (changeUserInfoRequest != null)
			{
				changeUserInfoRequest.WriteChangeUserInfoRequestXml(writer, StringTable2.fmp(1901573048));
			}
			
            writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// Response-side wrapper around one ChangeUserInfoResponse, used as the entries of
	/// ChangeUserInfoSyncResponse.
	/// </summary>
	public class ChangeUserInfoTransactionResponse : AbstractTransactionResponse
	{
		#region private fields


		OfxExtensionType ofxExtension;

		ChangeUserInfoResponse changeUserInfoResponse;
		
		#endregion


		//default constructor
		public ChangeUserInfoTransactionResponse()
		{
		    
		}

		internal ChangeUserInfoTransactionResponse(XmlNode myXmlNode):
            base(myXmlNode)
		{
			foreach (XmlNode node in myXmlNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					OfxExtension = new OfxExtensionType(node);
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901573036)))
				{
					ChangeUserInfoResponse = new ChangeUserInfoResponse(node);
				}
				
			}
			
			
			
		}

		#region public properties

		public OfxExtensionType OfxExtension
		{
			get { return ofxExtension; }
			set { ofxExtension = value; }
		}

		public ChangeUserInfoResponse ChangeUserInfoResponse
		{
			get { return changeUserInfoResponse; }
			set { changeUserInfoResponse = value; }
		}


		/// <summary>
		/// When the payload is null, the entry still carries base data and any extension.
		/// </summary>
		internal void WriteChangeUserInfoTransactionResponseXml(XmlTextWriter writer, string elementName)
		{
		    
			writer.WriteStartElement(elementName);
			
			
			
			WriteXml(writer);	// call the base class method first			

			

            if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			
			if (changeUserInfoResponse != null)
			{
				changeUserInfoResponse.WriteChangeUserInfoResponseXml(writer, StringTable2.fmp(1901573036));
			}
			
            writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// Payload with the same contact fields as ChangeUserInfoRequest, plus four identity strings
	/// and one optional account stored as AbstractAccount.
	/// </summary>
	public class EnrollRequest
	{
		#region private fields


		string firstName;

		string middleName;

		string lastName;

		string address1;

		string address2;

		string address3;

		string city;

		string state;

		string postalCode;

		string country;

		string dayPhone;

		string eveningPhone;

		string email;

		string userId;

		string taxId;

		string securityName;

		/// <summary>
		/// Raw element text, not parsed as a date.
		/// </summary>
		string birthDate;

		/// <summary>
		/// Holds whichever of the four account types was read or assigned last. On write, the
		/// element name is chosen from its runtime type.
		/// </summary>
		AbstractAccount accountFrom;
		
		#endregion


		//default constructor
		public EnrollRequest()
		{
		    
		}

		/// <summary>
		/// Uses the same contact-field keys as the change-user-info classes. Four different child
		/// keys all target AccountFrom, each building a different concrete account from the node.
		/// If several appear, the last one in document order wins and the earlier objects are
		/// dropped.
		/// </summary>
		internal EnrollRequest(XmlNode myXmlNode)
		{
			foreach (XmlNode node in myXmlNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901579679)))
				{
					FirstName = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579663)))
				{
					MiddleName = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579710)))
				{
					LastName = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579695)))
				{
					Address1 = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579611)))
				{
					Address2 = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579591)))
				{
					Address3 = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579635)))
				{
					City = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579644)))
				{
					State = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579624)))
				{
					PostalCode = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579547)))
				{
					Country = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579529)))
				{
					DayPhone = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579574)))
				{
					EveningPhone = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579559)))
				{
					Email = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901591908)))
				{
					UserId = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901572928)))
				{
					TaxId = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901572940)))
				{
					SecurityName = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901572961)))
				{
					BirthDate = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579160)))
				{
					// The concrete type built here decides which write method and element name
					// WriteEnrollRequestXml uses later.
					AccountFrom = new BankAccount(node);
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901579149)))
				{
					AccountFrom = new CreditCardAccount(node);
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901587757)))
				{
					AccountFrom = new InvestmentAccount(node);
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901592248)))
				{
					AccountFrom = new PresentmentAccount(node);
				}
				
			}
			
			
			
		}

		#region public properties

		public string FirstName
		{
			get { return firstName; }
			set { firstName = value; }
		}

		public string MiddleName
		{
			get { return middleName; }
			set { middleName = value; }
		}

		public string LastName
		{
			get { return lastName; }
			set { lastName = value; }
		}

		public string Address1
		{
			get { return address1; }
			set { address1 = value; }
		}

		public string Address2
		{
			get { return address2; }
			set { address2 = value; }
		}

		public string Address3
		{
			get { return address3; }
			set { address3 = value; }
		}

		public string City
		{
			get { return city; }
			set { city = value; }
		}

		public string State
		{
			get { return state; }
			set { state = value; }
		}

		public string PostalCode
		{
			get { return postalCode; }
			set { postalCode = value; }
		}

		public string Country
		{
			get { return country; }
			set { country = value; }
		}

		public string DayPhone
		{
			get { return dayPhone; }
			set { dayPhone = value; }
		}

		public string EveningPhone
		{
			get { return eveningPhone; }
			set { eveningPhone = value; }
		}

		public string Email
		{
			get { return email; }
			set { email = value; }
		}

		public string UserId
		{
			get { return userId; }
			set { userId = value; }
		}

		public string TaxId
		{
			get { return taxId; }
			set { taxId = value; }
		}

		public string SecurityName
		{
			get { return securityName; }
			set { securityName = value; }
		}

		public string BirthDate
		{
			get { return birthDate; }
			set { birthDate = value; }
		}

		/// <summary>
		/// Any AbstractAccount can be assigned, but only the four types tested by the writer are
		/// written.
		/// </summary>
		public AbstractAccount AccountFrom
		{
			get { return accountFrom; }
			set { accountFrom = value; }
		}


		/// <summary>
		/// Writes contact fields, then identity fields, then the account, each only when non-null.
		/// </summary>
		internal void WriteEnrollRequestXml(XmlTextWriter writer, string elementName)
		{
		    
			writer.WriteStartElement(elementName);
			
			
			

			

            if (firstName != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579679), firstName);
			}
			
			if (middleName != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579663), middleName);
			}
			
			if (lastName != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579710), lastName);
			}
			
			if (address1 != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579695), address1);
			}
			
			if (address2 != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579611), address2);
			}
			
			if (address3 != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579591), address3);
			}
			
			if (city != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579635), city);
			}
			
			if (state != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579644), state);
			}
			
			if (postalCode != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579624), postalCode);
			}
			
			if (country != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579547), country);
			}
			
			if (dayPhone != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579529), dayPhone);
			}
			
			if (eveningPhone != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579574), eveningPhone);
			}
			
			if (email != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901579559), email);
			}
			
			if (userId != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901591908), userId);
			}
			
			if (taxId != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901572928), taxId);
			}
			
			if (securityName != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901572940), securityName);
			}
			
			if (birthDate != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901572961), birthDate);
			}
			
			if (accountFrom != null)
			{
				
				// Dispatches on runtime type so each account writes itself under the key the
				// constructor matched for that type. The four types expose differently named write
				// methods, so each branch calls its own. An AbstractAccount of any other type
				// fails every test and produces no element.
				if (accountFrom is BankAccount)
				{
					(accountFrom as BankAccount).WriteXmlElement(writer, StringTable2.fmp(1901579160));
				}
				else if (accountFrom is CreditCardAccount)
				{
					(accountFrom as CreditCardAccount).iqj(writer, StringTable2.fmp(1901579149));
				}
				else if (accountFrom is InvestmentAccount)
				{
					(accountFrom as InvestmentAccount).WriteXml(writer, StringTable2.fmp(1901587757));
				}
				else if (accountFrom is PresentmentAccount)
				{
					(accountFrom as PresentmentAccount).WriteXml(writer, StringTable2.fmp(1901592248));
				}
				
			}
			
            writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// Payload of three optional strings for an enrollment reply: temporary password, user id and
	/// expiry, each kept as raw element text.
	/// </summary>
	public class EnrollResponse
	{
		#region private fields


		string temporaryPassword;

		string userId;

		string expireDate;
		
		#endregion


		//default constructor
		public EnrollResponse()
		{
		    
		}

		/// <summary>
		/// Reuses the user-id key that EnrollRequest reads. The expiry text is stored without date
		/// parsing.
		/// </summary>
		internal EnrollResponse(XmlNode myXmlNode)
		{
			foreach (XmlNode node in myXmlNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901572881)))
				{
					TemporaryPassword = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901591908)))
				{
					UserId = node.InnerText;
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901591415)))
				{
					ExpireDate = node.InnerText;
				}
				
			}
			
			
			
		}

		#region public properties

		public string TemporaryPassword
		{
			get { return temporaryPassword; }
			set { temporaryPassword = value; }
		}

		public string UserId
		{
			get { return userId; }
			set { userId = value; }
		}

		public string ExpireDate
		{
			get { return expireDate; }
			set { expireDate = value; }
		}


		/// <summary>
		/// Writes password, user id and expiry in that order, skipping nulls. The password goes out
		/// as plain element text like any other field.
		/// </summary>
		internal void WriteEnrollResponseXml(XmlTextWriter writer, string elementName)
		{
		    
			writer.WriteStartElement(elementName);
			
			
			

			

            if (temporaryPassword != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901572881), temporaryPassword);
			}
			
			if (userId != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901591908), userId);
			}
			
			if (expireDate != null)
			{
				writer.WriteElementString(StringTable2.fmp(1901591415), expireDate);
			}

            writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// Transaction wrapper around one EnrollRequest with an optional extension, following the
	/// common base, extension, payload layout.
	/// </summary>
	public class EnrollTransactionRequest : AbstractTransactionRequest
	{
		#region private fields


		OfxExtensionType ofxExtension;

		EnrollRequest enrollRequest;
		
		#endregion


		//default constructor
		public EnrollTransactionRequest()
		{
		    
		}

		/// <summary>
		/// Base reads the node first; then the last extension child and the last enroll-request
		/// child are kept.
		/// </summary>
		internal EnrollTransactionRequest(XmlNode myXmlNode):
            base(myXmlNode)
		{
			foreach (XmlNode node in myXmlNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					OfxExtension = new OfxExtensionType(node);
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901572894)))
				{
					EnrollRequest = new EnrollRequest(node);
				}
				
			}
			
			
			
		}

		#region public properties

		public OfxExtensionType OfxExtension
		{
			get { return ofxExtension; }
			set { ofxExtension = value; }
		}

		public EnrollRequest EnrollRequest
		{
			get { return enrollRequest; }
			set { enrollRequest = value; }
		}


		/// <summary>
		/// Delegates the payload to WriteEnrollRequestXml, which opens and closes its own element
		/// under the payload key.
		/// </summary>
		internal void WriteEnrollTransactionRequestXml(XmlTextWriter writer, string elementName)
		{
		    
			writer.WriteStartElement(elementName);
			
			
			
			WriteXml(writer);	// call the base class method first			

			

            if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			
			if (enrollRequest != null)
			{
				enrollRequest.WriteEnrollRequestXml(writer, StringTable2.fmp(1901572894));
			}
			
            writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// Response-side wrapper around one EnrollResponse, built on AbstractTransactionResponse.
	/// </summary>
	public class EnrollTransactionResponse : AbstractTransactionResponse
	{
		#region private fields


		OfxExtensionType ofxExtension;

		EnrollResponse enrollResponse;
		
		#endregion


		//default constructor
		public EnrollTransactionResponse()
		{
		    
		}

		internal EnrollTransactionResponse(XmlNode myXmlNode):
            base(myXmlNode)
		{
			foreach (XmlNode node in myXmlNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901579079)))
				{
					OfxExtension = new OfxExtensionType(node);
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901572879)))
				{
					EnrollResponse = new EnrollResponse(node);
				}
				
			}
			
			
			
		}

		#region public properties

		public OfxExtensionType OfxExtension
		{
			get { return ofxExtension; }
			set { ofxExtension = value; }
		}

		public EnrollResponse EnrollResponse
		{
			get { return enrollResponse; }
			set { enrollResponse = value; }
		}


		/// <summary>
		/// Same order as the request wrapper. A null EnrollResponse leaves only base data and any
		/// extension inside.
		/// </summary>
		internal void WriteEnrollTransactionResponseXml(XmlTextWriter writer, string elementName)
		{
		    
			writer.WriteStartElement(elementName);
			
			
			
			WriteXml(writer);	// call the base class method first			

			

            if (ofxExtension != null)
			{
				ofxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
			}
			
			if (enrollResponse != null)
			{
				enrollResponse.WriteEnrollResponseXml(writer, StringTable2.fmp(1901572879));
			}
			
            writer.WriteEndElement();
		}
		#endregion
	}

	/// <summary>
	/// Service action whose only data is one target account, held as AbstractAccount and matched
	/// under four StringTable2.fmp keys that differ from the ones EnrollRequest uses for its
	/// account.
	/// </summary>
	public class ServiceAdd : AbstractServiceAction
	{
		#region private fields


		/// <summary>
		/// The last account child read or the last value assigned wins. Null leaves the written
		/// wrapper empty.
		/// </summary>
		AbstractAccount accountTo;
		
		#endregion


		//default constructor
		public ServiceAdd()
		{
		    
		}

		/// <summary>
		/// Has no base(myXmlNode) call, so AbstractServiceAction's parameterless constructor runs
		/// and the base never sees the node; only account children are read here.
		/// </summary>
		internal ServiceAdd(XmlNode myXmlNode)
		{
			foreach (XmlNode node in myXmlNode.ChildNodes)
			{
				if(node.LocalName.Equals(StringTable2.fmp(1901589373)))
				{
					AccountTo = new BankAccount(node);
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901572924)))
				{
					AccountTo = new CreditCardAccount(node);
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901572909)))
				{
					AccountTo = new InvestmentAccount(node);
				}
				else if(node.LocalName.Equals(StringTable2.fmp(1901572829)))
				{
					AccountTo = new PresentmentAccount(node);
				}
				
			}
			
			
			
		}

		#region public properties

		public AbstractAccount AccountTo
		{
			get { return accountTo; }
			set { accountTo = value; }
		}


		/// <summary>
		/// Writes no base-class data either. The wrapper holds at most the account element, chosen
		/// by runtime type as in WriteEnrollRequestXml, and an account of any other type leaves it
		/// empty.
		/// </summary>
		internal void WriteServiceAddXml(XmlTextWriter writer, string elementName)
		{
		    
			writer.WriteStartElement(elementName);
			
			
			

			

            if (accountTo != null)
			{
				
				if (accountTo is BankAccount)
				{
					(accountTo as BankAccount).WriteXmlElement(writer, StringTable2.fmp(1901589373));
				}
				else if (accountTo is CreditCardAccount)
				{
					(accountTo as CreditCardAccount).iqj(writer, StringTable2.fmp(1901572924));
				}
				else if (accountTo is InvestmentAccount)
				{
					(accountTo as InvestmentAccount).WriteXml(writer, StringTable2.fmp(1901572909));
				}
				else if (accountTo is PresentmentAccount)
				{
					(accountTo as PresentmentAccount).WriteXml(writer, StringTable2.fmp(1901572829));
				}
				
			}
			
            writer.WriteEndElement();
		}
		#endregion
	}
}
