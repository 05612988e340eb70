namespace DraneZo.Annotations
{
	/// <summary>
	/// Represents a PDF remote GoTo action
	/// </summary>
	public sealed class GoToRemoteAction : GoToAction
	{
		/// <summary>
		/// Gets or sets the file specification which contains the destination document.
		/// </summary>
		public FileSpecification File
		{
			// Returns null when the action dictionary has no file entry; a new wrapper is built on
			// every read.
			get
			{
				if (GetDictionary().ContainsKey(MessageLookup.GetString(1580565794)))
				{
					return new FileSpecification(GetDictionary()[MessageLookup.GetString(1580565794)]);
				}
				return null;
			}

			set
			{
				// The setter only updates an existing file entry that is itself a dictionary; if
				// there is none, the assignment has no effect.
				if (GetDictionary().ContainsKey(MessageLookup.GetString(1580565794)))
				{
					INamedValueMap dictionary = GetDictionary().GetChild(MessageLookup.GetString(1580565794)).AsDictionary();
					if (dictionary != null)
					{
						// The same encoded name object is written to both entries below, so value
						// must not be null.
						ITextCursor text = new EncodedText2((DocumentContext)GetDictionary(), value.Name);
						// Each entry is replaced only if it is already present; no new keys are
						// added.
						if (dictionary.ContainsKey(MessageLookup.GetString(1580565794)))
						{
							dictionary.AddChild(MessageLookup.GetString(1580565794), (IStreamObject)text);
						}

						if (dictionary.ContainsKey(MessageLookup.GetString(1581203857)))
						{
							dictionary.AddChild(MessageLookup.GetString(1581203857), (IStreamObject)text);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the value which causes the document to be opened in new app window.
		/// </summary>
		public ExtendedBoolean NewWindow
		{
			get
			{
				if (GetDictionary().ContainsKey(MessageLookup.GetString(1581203880)))
				{
					// Any present entry counts, and its flag decides between True and False;
					// Undefined means the key is absent.
					if (GetDictionary().GetChild(MessageLookup.GetString(1581203880)).GetFwk().GetFlag())
					{
						return ExtendedBoolean.True;
					}
					else
					{
						return ExtendedBoolean.False;
					}
				}

				return ExtendedBoolean.Undefined;
			}

			set
			{
				// Undefined removes the entry so readers fall back to their default, rather than
				// storing false.
				if (value == ExtendedBoolean.Undefined)
				{
					GetDictionary().RemoveChild(MessageLookup.GetString(1581203880));
				}
				else
				{
					bool value2 = (value == ExtendedBoolean.True);
					GetDictionary().AddChild(MessageLookup.GetString(1581203880), new PdfBoolean(value2));
				}
			}
		}

		/// <summary>
		/// Gets or sets the destination in remote document.
		/// </summary>
		/// <exception cref="System.NotImplementedException">Only explicit destinations can be set as a destination
		///  for <see cref="GoToAction"/> action.</exception>
		public override IAppointment Destination
		{
			get
			{
				return base.Destination;
			}

			set
			{
				ExplicitDestination explicitDestination;
				// Only explicit destinations are accepted; null or any other destination type
				// throws NotImplementedException.
				if (value != null && (explicitDestination = value as ExplicitDestination) != null)
				{
					// An explicit destination whose first array element is an IChannelState is
					// rejected before anything is written, so the dictionary stays unchanged.
					if (explicitDestination.GetArray()[0] is IChannelState)
					{
						throw new PdfException(MessageLookup.GetString(1581203896));
					}

					GetDictionary().AddChild(MessageLookup.GetString(1580717241), (IStreamObject)explicitDestination.GetArray());
				}
				else
				{
					throw new System.NotImplementedException(MessageLookup.GetString(1581203949));
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the GoToRemoteAction class.
		/// </summary>
		/// <param name="remotePdf">Path to remote PDF document.</param>
		/// <param name="destination">Explicit destination within remote file.</param>
		public GoToRemoteAction(string remotePdf, ExplicitDestination destination)
			: base(destination)
		{
			FileSpecification fileSpecification = new FileSpecification(remotePdf);
			IStreamObject fileObject = fileSpecification.ToPdfObject(ServiceContainer4.GetInstance());
			// The file entry is written after the base constructor has stored the destination.
			GetDictionary().AddChild(MessageLookup.GetString(1580566002), new PathReference(MessageLookup.GetString(1581203869)));
			GetDictionary().SetChild(MessageLookup.GetString(1580565794), fileObject);
		}
	}
}
