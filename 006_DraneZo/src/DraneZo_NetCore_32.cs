using System;

#nullable disable

internal sealed partial class PendingDescriptor : ReferenceBase { 

	/// <summary>
	/// An initializing constructor
	/// </summary>
	/// <param name="name">A name</param>
	/// <param name="obj">An object index</param>
	/// <param name="references">A reference between objects</param>
	internal PendingDescriptor(string name, int obj, ParseContext references) : base(null, references) { 
		// The base receives null as its first argument. The name and index live only in these two
		// fields and are returned unchanged by GetLabel and GetIndex.
		dxrk=name;
		dxrj=obj;
	}
	

	/// <summary>
	/// Returns the object index.
	/// </summary>
	internal int GetIndex(){int jan;jan=dxrj; return jan;}
	

	/// <summary>
	/// Returns the name.
	/// </summary>
	internal string GetLabel(){string jao;jao=dxrk; return jao;}
	

	/// <summary>
	/// Serialization is not supported for this object.
	/// </summary>
	/// <param name="force">A forcing flag</param>
	/// <param name="resources">An object that stores collections of objects to be serialized</param>
	/// <param name="writer">A writer to store serialized data</param>
	/// <param name="number">An object index</param>
	/// <returns>Never returns; always throws.</returns>
	internal override Expression Build(bool force,Scope2 resources,Expression writer,int number=-1) {
		// This throws whatever force, resources, writer or number are passed. The object holds
		// only a name and an index, so any write path that reaches it fails instead of emitting
		// output.
		throw new System.NotSupportedException(ResourceStrings.gjzz(1336394650));
	}

	/// <summary> 
	/// An accept method that does nothing for this object.
	/// </summary>
	/// <param name="visitor"> A visitor to parametrize visitor method.</param>
	internal override void Visit(Visitor visitor) {
	}

} // class

internal sealed partial class CsoMapping : MappingBase {
	

	/// <summary>
	/// An initializing constructor
	/// </summary>
	static CsoMapping(){
	 // A static constructor runs once, before first use of the type. The getter below therefore
	 // always returns this value.
	 dxxi=typeof(CsoRecord);
	}
	

	/// <summary>
	/// An abstract member initialization method
	/// </summary>
	public override void __n65604a29cc3019bbbef7e714(){
		ellm(ResourceStrings.gjzz(1336578832),EntryFlags.Default);
		// The two keys registered here also appear in TusMapping and ZaaMapping. A change to one
		// should be made in all three.
		ellm(ResourceStrings.gjzz(1336051407),EntryFlags.Default);
	}
	
	/// <summary>
	/// An abstract getter method for a described type
	/// </summary>
	/// <returns>A described type</returns>
	
	[System.Runtime.CompilerServices.SpecialName]
		public override Type __n7a6102b55bd8defa6579a14e() { return dxxi;}

	/// <summary>
	/// A method returned a class for a parent type
	/// </summary>
	/// <returns>A class</returns>
	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetProviderType() { return ProviderFactory.cetf;}

} // class

internal sealed class PdfPageBinder : EntryBinder<EntryModel>  {

	/// <summary>
	/// An initializing constructor
	/// </summary>
	/// <param name="doc">A document</param>
	/// <param name="collection">A collection for enumeration</param>
	/// <param name="typed">A precise type of items or generic one</param>
	public PdfPageBinder(DraneZo.Document doc,EntryModel collection,bool typed) : base(doc,collection,typed) {
		// This runs after the base constructor has stored doc, collection and typed, so akev and
		// akew can rely on those values being set.
		akew(akev());
	}
	
} // class

internal sealed partial class TusMapping : MappingBase {

	/// <summary>
	/// An initializing constructor
	/// </summary>
	static TusMapping(){
	 // This is set once per type by the static constructor, and the described-type getter returns
	 // it.
	 dylh=typeof(TusRecord);
	}
	

	/// <summary>
	/// An abstract member initialization method
	/// </summary>
	public override void __n65604a29cc3019bbbef7e714(){
		ellm(ResourceStrings.gjzz(1336667845),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336667553),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336667895),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336667582),EntryFlags.Default);
		// These are the same two shared keys that close CsoMapping's list.
		ellm(ResourceStrings.gjzz(1336578832),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336051407),EntryFlags.Default);
	}
	
	/// <summary>
	/// An abstract getter method for a described type
	/// </summary>
	/// <returns>A described type</returns>
	
	[System.Runtime.CompilerServices.SpecialName]
		public override Type __n7a6102b55bd8defa6579a14e() { return dylh;}

	/// <summary>
	/// A method returned a class for a parent type
	/// </summary>
	/// <returns>A class</returns>
	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetProviderType() { return ProviderFactory.cetf;}

} // class

internal sealed partial class ZaaMapping : MappingBase {

	/// <summary>
	/// An initializing constructor
	/// </summary>
	static ZaaMapping(){
	 // This is set once per type by the static constructor, and the described-type getter returns
	 // it.
	 dyul=typeof(ZaaRecord);
	}

	/// <summary>
	/// An abstract member initialization method
	/// </summary>
	public override void __n65604a29cc3019bbbef7e714(){
		ellm(ResourceStrings.gjzz(1336051337),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336375550),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336051364),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336051294),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336051613),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336051279),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336051322),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336051308),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336051203),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336051262),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336051244),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336051654),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336051699),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336051596),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336388755),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336902434),EntryFlags.Default);
		// These are the same two shared keys as in CsoMapping and TusMapping, but here one more
		// entry follows them.
		ellm(ResourceStrings.gjzz(1336578832),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336051407),EntryFlags.Default);
		ellm(ResourceStrings.gjzz(1336051683),EntryFlags.Default);
	}
	
	/// <summary>
	/// An abstract getter method for a described type
	/// </summary>
	/// <returns>A described type</returns>
	
	[System.Runtime.CompilerServices.SpecialName]
		public override Type __n7a6102b55bd8defa6579a14e() { return dyul;}

	/// <summary>
	/// A method returned a class for a parent type
	/// </summary>
	/// <returns>A class</returns>
	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetProviderType() { return ProviderFactory.cetf;}

} // class
