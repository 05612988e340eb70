/*
 * Parses a token-delimited block of keyed entries into a configuration object, handing each
 * recognized key to a replaceable reader. A Try method checks the opening token and stores the
 * reader in a field that all helpers share. ReadEntries then loops until the block's end token and
 * recurses for nested blocks. The four handlers are created with defaults on first use; setting
 * one to null restores the default on the next get.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class TokenDispatcher2
{
	internal ArrayEntry TryReadArray(TokenReader3 tokenReader)
	{
		// The opening token is consumed even when it does not match, so a null result leaves the
		// reader one token further on.
		if (tokenReader.ReadToken() != StringTable5.Lookup(-844397355))
		{
			return null;
		}
		this.reader = tokenReader;
		ArrayEntry entry = new ArrayEntry();
		this.ReadEntries(entry);
		return entry;
	}

	internal PluginHost TryReadStream(TokenReader3 tokenReader)
	{
		if (tokenReader.ReadToken() != StringTable5.Lookup(-844397342))
		{
			return null;
		}
		this.reader = tokenReader;
		PluginHost host = new PluginHost();
		this.ReadEntries(host);
		return host;
	}

	private void ReadEntries(ConfigurableBase2 target)
	{
		// The first token is passed to every MoveNextWithin call and bounds the loop.
		string endToken = this.reader.ReadToken();
		while (this.reader.MoveNextWithin(endToken))
		{
			string key = this.reader.ReadToken();
			if (key != null)
			{
				// The key table is static, built on first use and shared by all instances.
				if (CharMapTables.CharMapTable06 == null)
				{
					CharMapTables.CharMapTable06 = new Dictionary<string, int>(9)
					{
						{
							StringTable5.Lookup(-844397322),
							0
						},
						{
							StringTable5.Lookup(-844397320),
							1
						},
						{
							StringTable5.Lookup(-844397425),
							2
						},
						{
							StringTable5.Lookup(-844397342),
							3
						},
						{
							StringTable5.Lookup(-845107411),
							4
						},
						{
							StringTable5.Lookup(-844397421),
							5
						},
						{
							StringTable5.Lookup(-845107444),
							6
						},
						{
							StringTable5.Lookup(-844397416),
							7
						},
						{
							StringTable5.Lookup(-844397387),
							8
						}
					};
				}
				int num;
				if (CharMapTables.CharMapTable06.TryGetValue(key, out num))
				{
					// Keys 1 and 2 both use ReadColor. Key 3 is the same token TryReadStream
					// requires, and it starts a nested block. Keys 6 to 8 are skipped like unknown
					// or null keys, which fall through to SkipValue below.
					switch (num)
					{
					case 0:
						this.GetOperatorHandler().ReadBlockAttributes(this.reader, target);
						continue;
					case 1:
						this.ReadColor(target);
						continue;
					case 2:
						this.ReadColor(target);
						continue;
					case 3:
						this.ReadNested(target);
						continue;
					case 4:
						this.ReadResource(target);
						continue;
					case 5:
					{
						// Only a PluginHost target receives this entry's converted value.
						PluginHost host = target as PluginHost;
						if (host == null)
						{
							this.reader.SkipValue();
							continue;
						}
						host.SetConfig(this.GetImageHandler().Convert(this.reader));
						continue;
					}
					case 6:
					case 7:
					case 8:
						this.reader.SkipValue();
						continue;
					}
				}
			}
			this.reader.SkipValue();
		}
	}

	private void ReadResource(ConfigurableBase2 target)
	{
		ContextRunner runner = this.GetResourceHandler().Resolve(this.reader);
		target.Add(runner);
	}

	private void ReadNested(ConfigurableBase2 target)
	{
		// The nested host is filled completely through the same shared reader before it is added
		// to target.
		PluginHost host = new PluginHost();
		this.ReadEntries(host);
		target.Add(host);
	}

	private void ReadColor(ConfigurableBase2 target)
	{
		ScopedInterceptor interceptor = this.GetColorHandler().Read(this.reader);
		target.Add(interceptor);
	}

	public IColorReader GetColorHandler()
	{
		if (this.colorHandler == null)
		{
			this.colorHandler = new ConfigReader();
		}
		return this.colorHandler;
	}

	public void SetColorHandler(IColorReader handler)
	{
		this.colorHandler = handler;
	}

	public IResourceResolver GetResourceHandler()
	{
		if (this.resourceHandler == null)
		{
			this.resourceHandler = new DefaultResourceResolver();
		}
		return this.resourceHandler;
	}

	public void SetResourceHandler(IResourceResolver handler)
	{
		this.resourceHandler = handler;
	}

	public PropertyReader GetOperatorHandler()
	{
		if (this.operatorHandler == null)
		{
			this.operatorHandler = new PropertyReader();
		}
		return this.operatorHandler;
	}

	public void SetOperatorHandler(PropertyReader handler)
	{
		this.operatorHandler = handler;
	}

	public IConverter3 GetImageHandler()
	{
		if (this.imageHandler == null)
		{
			this.imageHandler = new DocumentReader2();
		}
		return this.imageHandler;
	}

	public void SetImageHandler(IConverter3 handler)
	{
		this.imageHandler = handler;
	}

	private PropertyReader operatorHandler;

	private IResourceResolver resourceHandler;

	private TokenReader3 reader;

	private IColorReader colorHandler;

	private IConverter3 imageHandler;
}
