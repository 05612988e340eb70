/*
 * Loads one taxonomy schema into an XmlDocument, stores it on its SchemaRef and registers that
 * SchemaRef in the shared collection by href and by namespace. Load opens the URI and checks that
 * the content parses as an XML Schema. It then reads namespace declarations, then linkbase
 * references under import elements, and last the imported schemas. Each import is loaded by a new
 * SchemaLoader, so loading recurses through the import graph, while the href dictionary reuses
 * schemas already loaded. The constructor only stores its arguments; RootNode is set by Load.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Net;

using Aspose.Finance.Xbrl;

internal sealed class SchemaLoader 
{
	XmlDocument document;
	XmlSchema schema;
	XmlSchemaSet schemaSet;
	XmlNamespaceManager namespaceManager;
	internal XmlNode RootNode;
	/// <summary>
	/// Starts as the constructor's URI and becomes the local cache path when Load falls back to the
	/// cache. Linkbase hrefs, the href registration and the namespace fallback key all use its
	/// current value.
	/// </summary>
	string schemaUri;
	internal SchemaRef SchemaRef;
	string localCacheHome;

	internal SchemaLoader(string phyLocalCacheHome, SchemaRef schemaRef, string remoteUri)
	{
		this.localCacheHome = phyLocalCacheHome;
		this.SchemaRef = schemaRef;
		this.schemaUri = remoteUri;
	}
	
	internal void Load()
	{
		Stream headResponsesChannel = null;
		try
		{
			// 优先加载本地缓存文件
			headResponsesChannel = LocalCacheService.OpenStream(schemaUri);
		}
		catch (FileNotFoundException)
		{
			throw new XbrlException(XbrlExceptionType.InvalidData, Resources.SchemaIRI + this.schemaUri);
		}
		catch (WebException ce)
		{
			bool addTryCache = false;
			string cacheFile = string.Empty;
			// 远程地址不存在时，按文件名尝试从本地缓存目录中加载
			HttpWebResponse httpReponse = ce.Response as HttpWebResponse;
			// The cache fallback is tried only for an HTTP 404 response and only when a cache
			// directory was given; any other web error goes straight to the exception below.
			if (httpReponse != null && httpReponse.StatusCode == HttpStatusCode.NotFound && !string.IsNullOrEmpty(localCacheHome))
			{
				try
				{
					// 解析 FileName 并合法化本地缓存路径
					cacheFile = GetLocalCachePath();

					// 尝试从本地缓存中创建流
					headResponsesChannel = LocalCacheService.OpenStream(cacheFile);
					addTryCache = true;
				}
				catch (Exception)
				{
					// Any failure while building the path or opening the cached file leaves
					// addTryCache false, so the original IRI is reported.
					addTryCache = false;
				}
			}

			if (!addTryCache)
			{
				throw new XbrlException(XbrlExceptionType.InvalidData, Resources.SchemaIRI + this.schemaUri);
			}

			// 如果试探成功，更新成员变量；否则，抛出异常
			this.schemaUri = cacheFile;
		}

		// The stream is read twice: once to parse it as an XmlSchema, then, after seeking back to
		// the start, into an XmlDocument, so it must support seeking. The finally block closes it
		// whichever step fails.
		try
		{
		// 校验是否有效架构
		if (!this.ReadSchema(headResponsesChannel))
		{
			throw new XbrlException(XbrlExceptionType.InvalidData, Resources.InvalidSchema + this.schemaUri);
		}

		// 解析 schema
		headResponsesChannel.Seek(0, SeekOrigin.Begin);
		document = new XmlDocument();
		document.XmlResolver = null;
		document.Load(headResponsesChannel);
		}
		finally
		{
		if (headResponsesChannel != null)
			headResponsesChannel.Close();
		}

		// 保存 XML 文档
		SchemaRef.SetDocument(document);

		namespaceManager = new XmlNamespaceManager(document.NameTable);
		namespaceManager.AddNamespace("xs", XbrlNames2.XbrlToken67);
		// RootNode stays null when the root element is not schema in the namespace bound to xs.
		// The schema is then still registered, but its namespaces, linkbases and imports are not
		// read.
		RootNode = document.SelectSingleNode("/xs:schema", namespaceManager);

		// Registering by href before imports are followed lets LoadReferencedSchema return this
		// SchemaRef if an import chain leads back to it, instead of loading it again.
		SchemaRef.GetSchemaRefCollection().GetSchemasByHref().Add(schemaUri, SchemaRef);

		if (RootNode != null)
		{
			SchemaRef.SetSchema(schema);
			SchemaRef.SetSchemaSet(schemaSet);
			ReadNamespaces();			// namespace
			ReadImports();			// import
            ReadSchemaReferences();			// schemaRef
		}

		SchemaRef.GetSchemaRefCollection().GetSchemasByNamespace().Add(SchemaRef.TargetNamespace != null ? SchemaRef.TargetNamespace : schemaUri.Substring(0, schemaUri.LastIndexOf('.')), SchemaRef);
	}

	/// <summary>
	/// For each import child with a schemaLocation, loads or reuses the imported schema and links
	/// the two both ways: a SchemaDocument entry goes into this schema's child items, and this
	/// schema goes into the imported one's child refs. Imports without schemaLocation are skipped.
	/// </summary>
	void ReadSchemaReferences()
    {
        foreach(XmlNode node in RootNode.ChildNodes)
        {
            if(node.LocalName.Equals("import"))
            {
                string schemaLocation = XbrlNames2.GetAttributeValue(node, "schemaLocation");
                if (!string.IsNullOrEmpty(schemaLocation))
                {
                    SchemaRef found = LoadReferencedSchema(RootNode.BaseURI, schemaLocation);
                    SchemaDocument item = new SchemaDocument();
                    item.FileName = schemaLocation;
                    item.LinkNode = node;
                    item.SchemaReference = found;
                    SchemaRef.GetChildSchemaItems().Add(item);
                    found.GetChildSchemaRefs().Add(SchemaRef);
                }
            }
        }
    }

	SchemaRef LoadReferencedSchema(string directory, string schemaLocation)
	{
		// Relative locations resolve against the document's base URI, or against this schema's own
		// URI when that base is empty.
		if (string.IsNullOrEmpty(directory))
			directory = schemaUri;
		string cacheUri = XbrlNames2.ResolveUri(directory, schemaLocation, null);

		if (SchemaRef.GetSchemaRefCollection().GetSchemasByHref().ContainsKey(cacheUri))
            return SchemaRef.GetSchemaRefCollection().GetSchemasByHref()[cacheUri];

		SchemaRef newSchemaRef = new SchemaRef(SchemaRef);
		// cacheUri 是从 SchemaRef 所在的路径解析后的绝对路径
		newSchemaRef.Href = schemaLocation;
		SchemaLoader instanceHandler = new SchemaLoader(localCacheHome, newSchemaRef, cacheUri);
		// 装载架构
		instanceHandler.Load();


		return newSchemaRef;
	}

	/// <summary>
	/// 根据 SchemaRef 的 Href，解析文件名并获得文件的本地缓存路径
	/// </summary>
	/// <returns>
	/// 返回本地缓存路径，格式如下
	/// &lt;本地缓存目录&gt;\aapl-20100925.xsd
	/// </returns>
	string GetLocalCachePath()
	{
		// 解析 Href 的文件名
		Uri uri = new Uri(this.SchemaRef.Href);
		int segment = uri.Segments.Length;
		string fileName = uri.Segments[segment - 1];

		string tryLocalPath = System.IO.Path.Combine(localCacheHome, fileName);

		return tryLocalPath;
	}

	bool ReadSchema(Stream openStream)
	{
		try
		{
			XmlReader rd = XmlReader.Create(openStream);
			this.schema = XmlSchema.Read(rd, null);		// 未指定 ValidationEventHandler，使用内置的默认 handler 进行校验，获得错误将产生异常
			
			// 清空要引用的目标架构文件
			this.schema.Includes.Clear();
			
			return true;
		}
		catch (XmlSchemaException ex)
		{
			throw new XbrlException(XbrlExceptionType.Format,
					Resources.InvalidSchema + this.schemaUri +
					Resources.InvalidSchemaV + ex.LineNumber +
					Resources.InvalidSchemaVV + ex.LinePosition +
					Resources.InvalidSchemaVVV + ex.Message);
		}
		catch (OutOfMemoryException)
		{
			return false;
		}
	}

	internal string GetPrefixForNamespace(string ns)
	{
		string name = null;
		foreach (XmlQualifiedName qName in schema.Namespaces.ToArray())
		{
			if (qName.Namespace.Equals(ns))
			{
				name = qName.Name;
				break;
			}
		}
		return name;
	}

	/// <summary>
	/// targetNamespace fills both TargetNamespace and NamespaceUri. Each xmlns:prefix attribute
	/// goes into the namespace manager and into min, where Add throws on a prefix already present.
	/// A default xmlns attribute has no prefix and is not recorded.
	/// </summary>
	void ReadNamespaces()
	{
		foreach (XmlAttribute attr in RootNode.Attributes)
		{
			if (attr.LocalName.Equals("targetNamespace"))
			{
				this.SchemaRef.TargetNamespace = this.SchemaRef.NamespaceUri = attr.Value;
			}
			else if (attr.Prefix.Equals("xmlns"))
			{
                /* 命名空间，可以添加要使用的命名空间 */
				namespaceManager.AddNamespace(attr.LocalName, attr.Value);
                if (this.SchemaRef.min == null)
                    this.SchemaRef.min = new Dictionary<string, string>();
                this.SchemaRef.min.Add(attr.LocalName, attr.Value);
			}
		}
	}
	
    // 解析 import 子节点
	void ReadImports()
	{
		foreach (XmlNode child in RootNode.ChildNodes)
		{
			if (child.LocalName.Equals("import"))
			{
				this.ReadImport(child);
			}
		}
	}

	void ReadImport(XmlNode importNode)
	{
		foreach (XmlNode child in importNode.ChildNodes)
		{
			if (child.LocalName.Equals("linkbaseRef"))
			{
				ReadLinkbaseRefs(child);
			}
		} // foreach
	}

	/// <summary>
	/// 解析 linkbaseRef 子节点
	/// </summary>
	/// <param name="linkbaseRefNode">linkbaseRef 节点</param>
	void ReadLinkbaseRefs(XmlNode linkbaseRefNode)
	{
		string cacheBaseURI = schemaUri;

		foreach (XmlNode child in linkbaseRefNode.ChildNodes)
		{
			// Only children in the linkbase namespace are used: roleRef and arcroleRef become role
			// and arcrole types of this schema, and arc elements are dispatched by arcrole.
			if (child.NamespaceURI.Equals(XbrlNames2.LinkbaseNamespaceUri) && child.LocalName.Equals("roleRef"))
			{
				AddRoleType(child);
			}
			else if (child.NamespaceURI.Equals(XbrlNames2.LinkbaseNamespaceUri) && child.LocalName.Equals("arcroleRef"))
			{
				AddArcroleType(child);
			}
			else if (child.NamespaceURI.Equals(XbrlNames2.LinkbaseNamespaceUri) && child.LocalName.Equals("arc"))
			{
				string arcroleValue = XbrlNames2.GetAttributeValue(child, "arcrole");
				if (!string.IsNullOrEmpty(arcroleValue))
				{
					// Each matched arcrole follows the same steps: wrap the node in its
					// linkbase-ref kind, add it to this schema's collection, resolve its href
					// against schemaUri, and load the linked file into the shared collection. An
					// arc with any other arcrole, or none, is skipped.
					if (arcroleValue.Equals(XbrlNames2.XbrlToken61))
					{
						CalculationLinkbaseRef foundLinkBase = new CalculationLinkbaseRef(child);
						foundLinkBase.SetXmlNode(child);
						this.SchemaRef.LinkbaseRefCollection.mgi(foundLinkBase);
						string str2 = XbrlNames2.ResolveUri(cacheBaseURI, foundLinkBase.Href, string.Empty);
						CalculationLinkbaseLoader loader = new CalculationLinkbaseLoader(foundLinkBase, str2);
						loader.LoadCalculationLinks(this.SchemaRef.GetSchemaRefCollection());
						continue;
					}

					if (arcroleValue.Equals(XbrlNames2.XbrlToken62))
					{
						DefinitionLinkbaseRef foundLinkBase = new DefinitionLinkbaseRef(child);
						foundLinkBase.SetXmlNode(child);
						this.SchemaRef.LinkbaseRefCollection.mgi(foundLinkBase);
						string str2 = XbrlNames2.ResolveUri(cacheBaseURI, foundLinkBase.Href, string.Empty);
						DefinitionLinkWrapper handler = new DefinitionLinkWrapper(foundLinkBase, str2);
						handler.LoadDefinitions(this.SchemaRef.GetSchemaRefCollection());
						continue;
					}

					if (arcroleValue.Equals(XbrlNames2.XbrlToken63))
					{
						LabelLinkbaseRef foundLinkBase = new LabelLinkbaseRef(child);
						foundLinkBase.SetXmlNode(child);
						this.SchemaRef.LinkbaseRefCollection.mgi(foundLinkBase);
						string str2 = XbrlNames2.ResolveUri(cacheBaseURI, foundLinkBase.Href, string.Empty);
						LabelLinkbaseLoader handler = new LabelLinkbaseLoader(foundLinkBase, str2);
						handler.LoadLabelLinks(this.SchemaRef.GetSchemaRefCollection());
						continue;
					}

					if (arcroleValue.Equals(XbrlNames2.XbrlToken64))
					{
						PresentationLinkbaseRef foundLinkBase = new PresentationLinkbaseRef(child);
						foundLinkBase.SetXmlNode(child);
						this.SchemaRef.LinkbaseRefCollection.mgi(foundLinkBase);
						string str2 = XbrlNames2.ResolveUri(cacheBaseURI, foundLinkBase.Href, string.Empty);
						PresentationLinkbaseLoader handler = new PresentationLinkbaseLoader(foundLinkBase, str2);
						handler.LoadLinks(this.SchemaRef.GetSchemaRefCollection());
						continue;
					}

					if (arcroleValue.Equals(XbrlNames2.XbrlToken65))
					{
						ReferenceLinkbaseRef foundLinkBase = new ReferenceLinkbaseRef(child);
						foundLinkBase.SetXmlNode(child);
						this.SchemaRef.LinkbaseRefCollection.mgi(foundLinkBase);
						string str2 = XbrlNames2.ResolveUri(cacheBaseURI, foundLinkBase.Href, string.Empty);
						ReferenceLinkbaseWriter handler = new ReferenceLinkbaseWriter(foundLinkBase, str2);
						handler.AddReferenceLinks(this.SchemaRef.GetSchemaRefCollection());
						continue;
					}
				}
			} // if
		} // foreach
	}

	void AddRoleType(XmlNode roleRefNode)
	{
		this.SchemaRef.RoleTypes.Add(new RoleType(roleRefNode, this.SchemaRef));
	}

	void AddArcroleType(XmlNode arcroleRefNode)
	{
		this.SchemaRef.ArcroleTypes.Add(new ArcroleType(arcroleRefNode, this.SchemaRef));
	}
}
