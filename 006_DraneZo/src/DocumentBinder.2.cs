/*
 * Exposes an HtmlDocument to a script binding layer by registering fifty handler pairs, ten
 * properties and one callable method, each under a name read from StringTable. In every pair the
 * first delegate calls the document's efzw and the second calls efzx, both with one shared
 * StringTable key. The value both receive is DocumentImplementation.cjyg's result for the incoming
 * ResultValue. Each handler looks up that DocumentImplementation through ashb().ActiveDocument
 * when it runs, not when DefineBindings ran. Node-valued getters and the method wrap results
 * through NodeFactory.eizw(...).eizu() and give null when there is no DomNode to wrap.
 */
using System;

/// <summary>
/// Specializes BindingBase for HtmlDocument. ashb(), dvgx and the DefineBindings hook are
/// inherited, since this class declares none of them but calls or overrides them.
/// </summary>
internal sealed class DocumentBinder : BindingBase<HtmlDocument> {
	/// <summary>
	/// Keeps no fields of its own; the context goes to the base class, and handlers reach shared
	/// state only through ashb() at call time.
	/// </summary>
	public DocumentBinder(BindingContext context)
		: base(context)
	{
	}

	/// <summary>
	/// Reads the identifying text from StringTable on every call rather than caching it here.
	/// </summary>
	public override string TypeKey()
	{
		return StringTable.xmu(1666248437);
	}

	/// <summary>
	/// Uses a different StringTable entry from TypeKey, so the key and the label can differ.
	/// </summary>
	public override string TypeLabel()
	{
		return StringTable.xmu(1666249719);
	}

	/// <summary>
	/// Registers every member in one pass. dvhc takes a name plus two handlers, dvhb takes a name,
	/// a ValueKind, a getter and an optional setter, and dvha takes a name plus a delegate over an
	/// argument array. Where only one half of a pair is written as a named method, the other half
	/// is inline here, with the same body shape as the named ones.
	/// </summary>
	protected override void DefineBindings(BindingRegistry<HtmlDocument>.Registrar registrar)
	{
		// The name passed to dvhc and the key used inside the handlers come from different
		// StringTable entries. AttachHandler01 calls efzw with the key used below, and this inline
		// delegate calls efzx with that same key. As a result, both halves of the pair address one
		// entry on the document.
		registrar.dvhc(StringTable.xmu(1666248322), AttachHandler01, delegate(HtmlDocument document, ResultValue value)
		{
			// The cast throws InvalidCastException if the active document's Implementation is not
			// a DocumentImplementation. The lookup is repeated on each call instead of being
			// captured when the delegate is built.
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			// efzx belongs in the second slot of every pair in this method. Putting efzw here
			// would make both halves of this pair call efzw.
			document.efzx(StringTable.xmu(1666247992), implementation.cjyg(document, value));
		});
		registrar.dvhc(StringTable.xmu(1666248340), AttachHandler02, delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzx(StringTable.xmu(1666246852), implementation.cjyg(document, value));
		});
		registrar.dvhc(StringTable.xmu(1666248359), AttachHandler03, delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzx(StringTable.xmu(1666245324), implementation.cjyg(document, value));
		});
		// In source the order is reversed: the inline delegate fills the first slot and calls
		// efzw, and the named DetachHandler04 fills the second slot and calls efzx. The slot order
		// therefore still matches every other pair.
		registrar.dvhc(StringTable.xmu(1666248360), delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzw(StringTable.xmu(1666245343), implementation.cjyg(document, value));
		}, DetachHandler04);
		registrar.dvhc(StringTable.xmu(1666248376), delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzw(StringTable.xmu(1666245345), implementation.cjyg(document, value));
		}, DetachHandler05);
		// Both halves are inline for this name. Nothing ties their keys together, so an edit to
		// one key has to be made in both delegates.
		registrar.dvhc(StringTable.xmu(1666248273), delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzw(StringTable.xmu(1666245372), implementation.cjyg(document, value));
		}, delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzx(StringTable.xmu(1666245372), implementation.cjyg(document, value));
		});
		// From here most pairs are two named methods. The number in each AttachHandler or
		// DetachHandler name equals the position of its dvhc call, counting from one at the first
		// registration. The seventh call is this one, even though no method carries the number
		// six.
		registrar.dvhc(StringTable.xmu(1666248290), AttachHandler07, DetachHandler07);
		registrar.dvhc(StringTable.xmu(1666248308), AttachHandler08, DetachHandler08);
		registrar.dvhc(StringTable.xmu(1666248194), AttachHandler09, DetachHandler09);
		// Tenth registration, with an inline efzw half and the named DetachHandler10 as the efzx
		// half.
		registrar.dvhc(StringTable.xmu(1666248209), delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzw(StringTable.xmu(1666245300), implementation.cjyg(document, value));
		}, DetachHandler10);
		registrar.dvhc(StringTable.xmu(1666248234), AttachHandler11, DetachHandler11);
		registrar.dvhc(StringTable.xmu(1666248250), AttachHandler12, DetachHandler12);
		registrar.dvhc(StringTable.xmu(1666248652), AttachHandler13, DetachHandler13);
		// AttachHandler14 provides efzw, and the inline delegate calls efzx with the key that
		// AttachHandler14 also uses.
		registrar.dvhc(StringTable.xmu(1666248670), AttachHandler14, delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzx(StringTable.xmu(1666246857), implementation.cjyg(document, value));
		});
		registrar.dvhc(StringTable.xmu(1666248672), AttachHandler15, DetachHandler15);
		registrar.dvhc(StringTable.xmu(1666248690), AttachHandler16, DetachHandler16);
		registrar.dvhc(StringTable.xmu(1666248578), delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzw(StringTable.xmu(1666245239), implementation.cjyg(document, value));
		}, DetachHandler17);
		registrar.dvhc(StringTable.xmu(1666248594), AttachHandler18, DetachHandler18);
		registrar.dvhc(StringTable.xmu(1666248609), AttachHandler19, DetachHandler19);
		registrar.dvhc(StringTable.xmu(1666248627), AttachHandler20, DetachHandler20);
		registrar.dvhc(StringTable.xmu(1666248518), AttachHandler21, DetachHandler21);
		registrar.dvhc(StringTable.xmu(1666248531), AttachHandler22, DetachHandler22);
		registrar.dvhc(StringTable.xmu(1666248556), delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzw(StringTable.xmu(1666245176), implementation.cjyg(document, value));
		}, DetachHandler23);
		registrar.dvhc(StringTable.xmu(1666248570), AttachHandler24, DetachHandler24);
		registrar.dvhc(StringTable.xmu(1666248456), AttachHandler25, DetachHandler25);
		registrar.dvhc(StringTable.xmu(1666248485), delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzw(StringTable.xmu(1666245623), implementation.cjyg(document, value));
		}, DetachHandler26);
		registrar.dvhc(StringTable.xmu(1666248498), delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzw(StringTable.xmu(1666245510), implementation.cjyg(document, value));
		}, DetachHandler27);
		registrar.dvhc(StringTable.xmu(1666247872), AttachHandler28, delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzx(StringTable.xmu(1666245526), implementation.cjyg(document, value));
		});
		registrar.dvhc(StringTable.xmu(1666247903), AttachHandler29, delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzx(StringTable.xmu(1666245543), implementation.cjyg(document, value));
		});
		registrar.dvhc(StringTable.xmu(1666247917), AttachHandler30, DetachHandler30);
		registrar.dvhc(StringTable.xmu(1666247933), delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzw(StringTable.xmu(1666245561), implementation.cjyg(document, value));
		}, DetachHandler31);
		// Thirty-second registration; both halves are inline again and share one key, so neither
		// half has a named method.
		registrar.dvhc(StringTable.xmu(1666247818), delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzw(StringTable.xmu(1666533770), implementation.cjyg(document, value));
		}, delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzx(StringTable.xmu(1666533770), implementation.cjyg(document, value));
		});
		registrar.dvhc(StringTable.xmu(1666247836), AttachHandler33, DetachHandler33);
		registrar.dvhc(StringTable.xmu(1666247855), delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzw(StringTable.xmu(1666245469), implementation.cjyg(document, value));
		}, DetachHandler34);
		registrar.dvhc(StringTable.xmu(1666247871), AttachHandler35, DetachHandler35);
		registrar.dvhc(StringTable.xmu(1666247758), AttachHandler36, delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzx(StringTable.xmu(1666245488), implementation.cjyg(document, value));
		});
		registrar.dvhc(StringTable.xmu(1666247771), AttachHandler37, DetachHandler37);
		registrar.dvhc(StringTable.xmu(1666247789), AttachHandler38, DetachHandler38);
		registrar.dvhc(StringTable.xmu(1666247806), AttachHandler39, DetachHandler39);
		registrar.dvhc(StringTable.xmu(1666247695), delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzw(StringTable.xmu(1666245414), implementation.cjyg(document, value));
		}, DetachHandler40);
		registrar.dvhc(StringTable.xmu(1666247696), AttachHandler41, DetachHandler41);
		registrar.dvhc(StringTable.xmu(1666247712), AttachHandler42, DetachHandler42);
		registrar.dvhc(StringTable.xmu(1666247729), AttachHandler43, DetachHandler43);
		registrar.dvhc(StringTable.xmu(1666248132), AttachHandler44, delegate(HtmlDocument document, ResultValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
			document.efzx(StringTable.xmu(1666244814), implementation.cjyg(document, value));
		});
		registrar.dvhc(StringTable.xmu(1666248148), AttachHandler45, DetachHandler45);
		registrar.dvhc(StringTable.xmu(1666248165), AttachHandler46, DetachHandler46);
		registrar.dvhc(StringTable.xmu(1666248181), AttachHandler47, DetachHandler47);
		registrar.dvhc(StringTable.xmu(1666248066), AttachHandler48, DetachHandler48);
		registrar.dvhc(StringTable.xmu(1666248083), AttachHandler49, DetachHandler49);
		registrar.dvhc(StringTable.xmu(1666248110), AttachHandler50, DetachHandler50);
		// Properties are registered after all fifty handler pairs. Only the Title and Body
		// properties are ValueKind.ReadWrite with a setter; the other eight pass
		// ValueKind.ReadOnly and a getter alone.
		registrar.dvhb(StringTable.xmu(1666486947), ValueKind.ReadWrite, GetTitle, SetTitle);
		registrar.dvhb(StringTable.xmu(1666248126), ValueKind.ReadOnly, GetReferrer);
		registrar.dvhb(StringTable.xmu(1666248015), ValueKind.ReadOnly, GetDomain);
		registrar.dvhb(StringTable.xmu(1666487637), ValueKind.ReadWrite, GetBody, SetBody);
		// The six getters from GetImages to GetStyleSheets use the same null-or-wrap rule as
		// GetBody.
		registrar.dvhb(StringTable.xmu(1666248018), ValueKind.ReadOnly, GetImages);
		registrar.dvhb(StringTable.xmu(1666248037), ValueKind.ReadOnly, GetApplets);
		registrar.dvhb(StringTable.xmu(1666248055), ValueKind.ReadOnly, GetLinks);
		registrar.dvhb(StringTable.xmu(1666248059), ValueKind.ReadOnly, GetForms);
		registrar.dvhb(StringTable.xmu(1666247951), ValueKind.ReadOnly, GetAnchors);
		registrar.dvhb(StringTable.xmu(1666247953), ValueKind.ReadOnly, GetStyleSheets);
		// The single method registration; the delegate receives the script's arguments as an array
		// and returns a ResultValue, or null.
		registrar.dvha(StringTable.xmu(1666247983), delegate(HtmlDocument document, ResultValue[] arguments)
		{
			// Needs at least two arguments, and fewer raise IndexOutOfRangeException. The first
			// must unwrap via aabo to an ObjectTypeRef and the second to a string, otherwise the
			// casts throw InvalidCastException. A null second value passes the string cast as
			// null.
			ObjectTypeRef name = (ObjectTypeRef)arguments[0].aabo();
			string item = (string)arguments[1].aabo();
			// When dlyu returns null or anything that is not a DomNode, the script gets null
			// instead of an error.
			if (!(document.dlyu(name, item) is DomNode node))
			{
				return null;
			}
			// eizw is given the found node and the context from ashb(), and eizu turns that into
			// the ResultValue returned to the script.
			return NodeFactory.eizw(node, ashb()).eizu();
		});
	}

	/// <summary>
	/// dvgx turns the raw Title value into a ResultValue; GetReferrer and GetDomain use the same
	/// helper.
	/// </summary>
	private ResultValue GetTitle(HtmlDocument document)
	{
		return dvgx(document.Title);
	}

	private void SetTitle(HtmlDocument document, ResultValue value)
	{
		// Convert.ChangeType coerces aabt's result to a string, so an int 42 becomes "42",
		// formatted with the current culture. A null result stays null. A value that is neither a
		// string nor IConvertible throws InvalidCastException.
		document.Title = (string)Convert.ChangeType(value.aabt(), typeof(string));
	}

	/// <summary>
	/// Registered without a setter, so this value only flows out to the script.
	/// </summary>
	private ResultValue GetReferrer(HtmlDocument document)
	{
		return dvgx(document.Referrer);
	}

	/// <summary>
	/// Read-only like GetReferrer, and wrapped through dvgx in the same way.
	/// </summary>
	private ResultValue GetDomain(HtmlDocument document)
	{
		return dvgx(document.Domain);
	}

	/// <summary>
	/// Body is typed differently in each direction. This getter accepts any DomNode and wraps it,
	/// while SetBody requires a ControlElement.
	/// </summary>
	private ResultValue GetBody(HtmlDocument document)
	{
		// Returns null both when the document has no body and when the body is not a DomNode.
		if (!(document.Body is DomNode node))
		{
			return null;
		}
		return NodeFactory.eizw(node, ashb()).eizu();
	}

	/// <summary>
	/// Setter for the ReadWrite Body registration.
	/// </summary>
	private void SetBody(HtmlDocument document, ResultValue value)
	{
		// This is a direct cast, not a conversion like SetTitle's. A value that aabo does not
		// unwrap to a ControlElement throws InvalidCastException.
		document.Body = (ControlElement)value.aabo();
	}

	/// <summary>
	/// Calls NodeFactory again on every access; nothing is cached in this class.
	/// </summary>
	private ResultValue GetImages(HtmlDocument document)
	{
		if (!(document.Images is DomNode node))
		{
			return null;
		}
		return NodeFactory.eizw(node, ashb()).eizu();
	}

	/// <summary>
	/// Same null-or-wrap rule as GetImages, applied to Applets.
	/// </summary>
	private ResultValue GetApplets(HtmlDocument document)
	{
		if (!(document.Applets is DomNode node))
		{
			return null;
		}
		return NodeFactory.eizw(node, ashb()).eizu();
	}

	/// <summary>
	/// Same rule applied to Links.
	/// </summary>
	private ResultValue GetLinks(HtmlDocument document)
	{
		if (!(document.Links is DomNode node))
		{
			return null;
		}
		return NodeFactory.eizw(node, ashb()).eizu();
	}

	/// <summary>
	/// Same rule applied to Forms.
	/// </summary>
	private ResultValue GetForms(HtmlDocument document)
	{
		if (!(document.Forms is DomNode node))
		{
			return null;
		}
		return NodeFactory.eizw(node, ashb()).eizu();
	}

	/// <summary>
	/// Same rule applied to Anchors.
	/// </summary>
	private ResultValue GetAnchors(HtmlDocument document)
	{
		if (!(document.Anchors is DomNode node))
		{
			return null;
		}
		return NodeFactory.eizw(node, ashb()).eizu();
	}

	/// <summary>
	/// Same rule applied to StyleSheets. The ReadOnly registration at the top is what keeps this
	/// property from being assigned by script.
	/// </summary>
	private ResultValue GetStyleSheets(HtmlDocument document)
	{
		if (!(document.StyleSheets is DomNode node))
		{
			return null;
		}
		return NodeFactory.eizw(node, ashb()).eizu();
	}

	/// <summary>
	/// Named efzw half of the first registration. Its efzx partner is the inline delegate in
	/// DefineBindings, which uses the same key.
	/// </summary>
	private void AttachHandler01(HtmlDocument document, ResultValue value)
	{
		// The implementation comes from ashb().ActiveDocument, not from the document argument, and
		// cjyg is then given both.
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		// cjyg converts the raw value; efzw receives that result together with this method's key.
		document.efzw(StringTable.xmu(1666247992), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Second registration; its efzx partner is the inline delegate with the matching key.
	/// </summary>
	private void AttachHandler02(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666246852), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Third registration; its inline partner calls efzx with this same key.
	/// </summary>
	private void AttachHandler03(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245324), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Named efzx half of the fourth registration; its efzw half is inline under the fourth dvhc
	/// call.
	/// </summary>
	private void DetachHandler04(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245343), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Named efzx half of the fifth registration, using its own key and paired with an inline efzw
	/// delegate.
	/// </summary>
	private void DetachHandler05(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245345), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Both halves of the seventh registration are named. DetachHandler07 has to keep exactly this
	/// key.
	/// </summary>
	private void AttachHandler07(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245263), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Calls efzx where AttachHandler07 calls efzw; the two are passed together to the seventh dvhc
	/// call.
	/// </summary>
	private void DetachHandler07(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245263), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Paired with DetachHandler08. An edit to this key must be mirrored there.
	/// </summary>
	private void AttachHandler08(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245267), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Mirror of AttachHandler08, differing only in calling efzx.
	/// </summary>
	private void DetachHandler08(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245267), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Ninth registration's efzw half.
	/// </summary>
	private void AttachHandler09(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245283), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Ninth registration's efzx half, with the key from AttachHandler09.
	/// </summary>
	private void DetachHandler09(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245283), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Only the efzx side of the tenth registration is named; the efzw side is inline with the same
	/// key.
	/// </summary>
	private void DetachHandler10(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245300), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Eleventh registration; its partner is DetachHandler11.
	/// </summary>
	private void AttachHandler11(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245199), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Shares the key with AttachHandler11.
	/// </summary>
	private void DetachHandler11(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245199), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Twelfth registration's efzw half.
	/// </summary>
	private void AttachHandler12(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245201), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Twelfth registration's efzx half, with the matching key.
	/// </summary>
	private void DetachHandler12(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245201), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Thirteenth registration, paired with DetachHandler13.
	/// </summary>
	private void AttachHandler13(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666250065), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Mirror of AttachHandler13.
	/// </summary>
	private void DetachHandler13(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666250065), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Fourteenth registration. Its efzx half is inline in DefineBindings, so the key there has to
	/// stay equal to this one.
	/// </summary>
	private void AttachHandler14(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666246857), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Fifteenth registration, paired with DetachHandler15.
	/// </summary>
	private void AttachHandler15(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666670585), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Uses the same key as AttachHandler15.
	/// </summary>
	private void DetachHandler15(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666670585), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Sixteenth registration's efzw half.
	/// </summary>
	private void AttachHandler16(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245221), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Sixteenth registration's efzx half.
	/// </summary>
	private void DetachHandler16(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245221), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Named efzx half of the seventeenth registration; its efzw half is inline.
	/// </summary>
	private void DetachHandler17(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245239), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Eighteenth registration, paired with DetachHandler18.
	/// </summary>
	private void AttachHandler18(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245241), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Mirror of AttachHandler18.
	/// </summary>
	private void DetachHandler18(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245241), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Nineteenth registration's efzw half.
	/// </summary>
	private void AttachHandler19(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245130), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Nineteenth registration's efzx half.
	/// </summary>
	private void DetachHandler19(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245130), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Twentieth registration, paired with DetachHandler20.
	/// </summary>
	private void AttachHandler20(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666576805), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Uses the same key as AttachHandler20.
	/// </summary>
	private void DetachHandler20(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666576805), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Twenty-first registration's efzw half.
	/// </summary>
	private void AttachHandler21(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245150), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Twenty-first registration's efzx half.
	/// </summary>
	private void DetachHandler21(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245150), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Twenty-second registration, paired with DetachHandler22.
	/// </summary>
	private void AttachHandler22(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245165), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Mirror of AttachHandler22.
	/// </summary>
	private void DetachHandler22(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245165), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Named efzx half of the twenty-third registration, paired with an inline efzw delegate.
	/// </summary>
	private void DetachHandler23(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245176), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Twenty-fourth registration's efzw half.
	/// </summary>
	private void AttachHandler24(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245576), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Twenty-fourth registration's efzx half.
	/// </summary>
	private void DetachHandler24(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245576), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Twenty-fifth registration, paired with DetachHandler25.
	/// </summary>
	private void AttachHandler25(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245592), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Mirror of AttachHandler25.
	/// </summary>
	private void DetachHandler25(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245592), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Twenty-sixth registration; only this efzx half is named.
	/// </summary>
	private void DetachHandler26(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245623), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Twenty-seventh registration; only this efzx half is named, and the inline efzw half uses the
	/// same key.
	/// </summary>
	private void DetachHandler27(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245510), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Twenty-eighth registration; its efzx half is inline with this key.
	/// </summary>
	private void AttachHandler28(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245526), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Twenty-ninth registration; its efzx half is likewise inline.
	/// </summary>
	private void AttachHandler29(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245543), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Thirtieth registration, paired with DetachHandler30.
	/// </summary>
	private void AttachHandler30(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245559), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Mirror of AttachHandler30.
	/// </summary>
	private void DetachHandler30(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245559), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Named efzx half of the thirty-first registration.
	/// </summary>
	private void DetachHandler31(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245561), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Thirty-third registration, paired with DetachHandler33.
	/// </summary>
	private void AttachHandler33(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245448), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Mirror of AttachHandler33.
	/// </summary>
	private void DetachHandler33(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245448), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Named efzx half of the thirty-fourth registration, paired with an inline efzw delegate.
	/// </summary>
	private void DetachHandler34(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245469), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Thirty-fifth registration's efzw half.
	/// </summary>
	private void AttachHandler35(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245487), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Thirty-fifth registration's efzx half.
	/// </summary>
	private void DetachHandler35(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245487), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Thirty-sixth registration; its efzx half is inline with this key.
	/// </summary>
	private void AttachHandler36(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245488), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Thirty-seventh registration, paired with DetachHandler37.
	/// </summary>
	private void AttachHandler37(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245391), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Mirror of AttachHandler37.
	/// </summary>
	private void DetachHandler37(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245391), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Thirty-eighth registration's efzw half.
	/// </summary>
	private void AttachHandler38(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245395), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Thirty-eighth registration's efzx half.
	/// </summary>
	private void DetachHandler38(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245395), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Thirty-ninth registration, paired with DetachHandler39.
	/// </summary>
	private void AttachHandler39(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666560508), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Mirror of AttachHandler39.
	/// </summary>
	private void DetachHandler39(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666560508), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Named efzx half of the fortieth registration.
	/// </summary>
	private void DetachHandler40(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245414), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Forty-first registration's efzw half.
	/// </summary>
	private void AttachHandler41(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245417), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Forty-first registration's efzx half.
	/// </summary>
	private void DetachHandler41(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245417), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Forty-second registration, paired with DetachHandler42.
	/// </summary>
	private void AttachHandler42(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666245435), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Mirror of AttachHandler42.
	/// </summary>
	private void DetachHandler42(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666245435), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Forty-third registration's efzw half.
	/// </summary>
	private void AttachHandler43(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666572863), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Forty-third registration's efzx half.
	/// </summary>
	private void DetachHandler43(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666572863), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Forty-fourth registration; its efzx half is inline with this key.
	/// </summary>
	private void AttachHandler44(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666244814), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Forty-fifth registration, paired with DetachHandler45.
	/// </summary>
	private void AttachHandler45(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666244816), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Mirror of AttachHandler45.
	/// </summary>
	private void DetachHandler45(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666244816), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Forty-sixth registration's efzw half.
	/// </summary>
	private void AttachHandler46(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666244835), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Forty-sixth registration's efzx half.
	/// </summary>
	private void DetachHandler46(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666244835), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Forty-seventh registration, paired with DetachHandler47.
	/// </summary>
	private void AttachHandler47(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666244853), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Mirror of AttachHandler47.
	/// </summary>
	private void DetachHandler47(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666244853), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Forty-eighth registration's efzw half.
	/// </summary>
	private void AttachHandler48(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666244740), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Forty-eighth registration's efzx half.
	/// </summary>
	private void DetachHandler48(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666244740), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Forty-ninth registration, paired with DetachHandler49.
	/// </summary>
	private void AttachHandler49(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666244759), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Mirror of AttachHandler49.
	/// </summary>
	private void DetachHandler49(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666244759), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Fiftieth and last handler registration's efzw half.
	/// </summary>
	private void AttachHandler50(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzw(StringTable.xmu(1666244772), implementation.cjyg(document, value));
	}

	/// <summary>
	/// Last handler. Like every named DetachHandler here, it calls efzx with the key that its
	/// AttachHandler passes to efzw.
	/// </summary>
	private void DetachHandler50(HtmlDocument document, ResultValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)ashb().ActiveDocument.Implementation;
		document.efzx(StringTable.xmu(1666244772), implementation.cjyg(document, value));
	}
}
