namespace DraneZo.Facades {
	public sealed partial class PdfFileEditor : EditorBase {
		/// <summary>
		/// Rewrites the named destinations of one outline item and its descendants from old to new
		/// names. The action entry is written back even when its name is unchanged. The seen check
		/// comes after the rewrite, so an item reached twice is rewritten each time but its
		/// children are walked only once.
		/// </summary>
		private void RemapOutlineDestinations(
			DraneZo.OutlineItemCollection item,
			System.Collections.Generic.List<int> visitedItems,
			System.Collections.Generic.Dictionary<string, string> renamedDestinations ) {
			if ( item.hihe().__n2df2806579443dbb33beeca3( StringTable.ezih( 936650765 ) )
				&& item.hihe()[ StringTable.ezih( 936650765 ) ].__nce988007bbac7410c647fb11() != null ) {
				var action = item.hihe()[ StringTable.ezih( 936650765 ) ].__nce988007bbac7410c647fb11();
				if ( action.__n2df2806579443dbb33beeca3( StringTable.ezih( 936640881 ) ) ) {
					DraneZo.Annotations.NamedDestination actionDestination
						= DestinationFactory.fwkw( action[ StringTable.ezih( 936640881 ) ] )
						as DraneZo.Annotations.NamedDestination;
					if (actionDestination != null) {
						var destinationName = actionDestination.Name;
						if (renamedDestinations != null) {
							string renamedName;
							if (renamedDestinations.TryGetValue(destinationName, out renamedName)) {
								destinationName = renamedName;
							}
						}

						PdfString nameObject = new PdfString((INodeBase)action, destinationName);
						action.__n0b2088b2941d5cfd5cadc479(
							StringTable.ezih( 936640881 ),
							(IDocumentObject)nameObject );
					}
				}
			}

			if ( item.hihe().__n2df2806579443dbb33beeca3( StringTable.ezih( 936620565 ) ) ) {
				DraneZo.Annotations.NamedDestination destination
					= DestinationFactory.fwkw( item.hihe()[ StringTable.ezih( 936620565 ) ] )
					as DraneZo.Annotations.NamedDestination;
				string newName;
				if ( destination != null && renamedDestinations != null && renamedDestinations.TryGetValue( destination.Name, out newName ) ) {
					if ( destination.hctd() is ITextBlock ) {
						item.hihe().__n0b2088b2941d5cfd5cadc479(
							StringTable.ezih( 936620565 ),
							PdfObjectFactory.gcst( newName ) );
					} else if ( destination.hctd() is IDocumentNode ) {
						item.hihe().__n0b2088b2941d5cfd5cadc479(
							StringTable.ezih( 936620565 ),
							PdfObjectFactory.gcsz( newName, (INodeBase)item.hihc ) );
					}
				}
			}

			if ( visitedItems.Contains( item.hihc.__nc59bb5cfc32734a3b41db0c7() ) ) {
				return;
			}

			visitedItems.Add( item.hihc.__nc59bb5cfc32734a3b41db0c7() );
			foreach ( DraneZo.OutlineItemCollection child in item ) {
				RemapOutlineDestinations( child, visitedItems, renamedDestinations );
			}
		}

		private void CopyOutlines2(
			Document source,
			Document target,
			IObjectCopier copier,
			System.Collections.Generic.Dictionary<string, string> renamedDestinations ) {
			if ( source.hdwj.__na55231e2764044c50b92bd17().__nce988007bbac7410c647fb11()
				.__n2df2806579443dbb33beeca3( StringTable.ezih( 936635392 ) )
				&& !source.Outlines.higd() ) {
				// Exceptions thrown while copying outlines are caught and dropped, so the merge
				// goes on.
				try {
					target.Outlines.higg();
					OutlineCopier outlineCopier = new OutlineCopier( copier, target );
					foreach ( DraneZo.OutlineItemCollection copiedItem
						in outlineCopier.fcnr( source.Outlines ) ) {
						bool addItem = true;
						// An item is dropped only when the target already has one with the same
						// title and AreOutlinesEqual holds. An item with the same title and
						// different content is still added.
						if ( MergeDuplicateOutlines ) {
							DraneZo.OutlineItemCollection existingItem
								= FindOutlineItem( target.Outlines, copiedItem.Title );
							if ( existingItem != null ) {
								addItem = !AreOutlinesEqual( copiedItem, existingItem );
							}
						}

						if ( addItem ) {
							// Each top-level item gets a fresh seen list, so the guard covers only
							// that item's subtree.
							RemapOutlineDestinations(
								copiedItem,
								new System.Collections.Generic.List<int>(),
								renamedDestinations );
							target.Outlines.higf( copiedItem, false );
						}
					}

					target.Outlines.__nf800ed643e509c2c625062c8();
				} catch ( System.Exception ) {
				}
			}
		}

		/// <summary>
		/// Turns a flat label tree into one with a single child. The existing numbers array moves
		/// into a new child node, with a two-entry range [min, max] when the array is not empty,
		/// and the flat entry is removed from the root. Does nothing when the root already has
		/// children. CopyPageLabels calls it so copied children can be appended next to the
		/// target's own.
		/// </summary>
		private void AddPageLabelRange( INamedObjectCollection labelTree ) {
			if ( labelTree.__n2df2806579443dbb33beeca3( StringTable.ezih( 936620824 ) ) ) {
				return;
			}

			IItemList3 numbers = labelTree[ StringTable.ezih( 937257835 ) ]
				.GetLayout();
			IItemList3 kids = PdfObjectFactory.gcte( (INodeBase)labelTree );
			INamedObjectCollection childNode
				= PdfObjectFactory.gcta( (INodeBase)labelTree );
			int maxIndex;
			int minIndex;
			if ( TryGetNumberRange( numbers, out maxIndex, out minIndex ) ) {
				IItemList3 limits = PdfObjectFactory.gcte( (INodeBase)kids );
				limits.__n015ae0946d4d309b01699e0f(
					new PdfNumber( (double)minIndex ) );
				limits.__n015ae0946d4d309b01699e0f(
					new PdfNumber( (double)maxIndex ) );
				childNode.__n015ae0946d4d309b01699e0f(
					StringTable.ezih( 937197847 ),
					(IDocumentObject)limits );
			}

			childNode.__n015ae0946d4d309b01699e0f(
				StringTable.ezih( 937257835 ),
				(IDocumentObject)numbers );
			kids.__n015ae0946d4d309b01699e0f(
				(IDocumentObject)childNode );
			labelTree.__n015ae0946d4d309b01699e0f(
				StringTable.ezih( 936620824 ),
				(IDocumentObject)kids );
			labelTree.__n52de986a549fe12954e02218( StringTable.ezih( 937257835 ) );
		}

		/// <summary>
		/// Handles four cases. If neither document has labels, nothing happens. If only the target
		/// has labels, the last one is continued over the pageCount pages appended at pageOffset.
		/// If both are flat, the source entries are appended shifted. If the source has children,
		/// the target is made a tree if needed and the shifted children are appended.
		/// </summary>
		private void CopyPageLabels(
			Document source,
			Document target,
			int pageCount,
			int pageOffset,
			IObjectCopier copier ) {
			bool sourceHasLabels = source.hdwj.__na55231e2764044c50b92bd17().__nce988007bbac7410c647fb11()
				.__n2df2806579443dbb33beeca3( StringTable.ezih( 937326696 ) );
			bool targetHasLabels = target.hdwj.__na55231e2764044c50b92bd17().__nce988007bbac7410c647fb11()
				.__n2df2806579443dbb33beeca3( StringTable.ezih( 937326696 ) );
			if ( !sourceHasLabels && !targetHasLabels ) {
				return;
			}

			DraneZo.PageLabelCollection targetLabels = target.PageLabels;
			targetLabels.hiqi();
			if ( !sourceHasLabels ) {
				if ( targetLabels.hiqg().__n2df2806579443dbb33beeca3( StringTable.ezih( 937257835 ) ) ) {
					IItemList3 numbers
						= targetLabels.hiqg()[ StringTable.ezih( 937257835 ) ]
						.GetLayout();
					CopyPageRefs(
						pageCount,
						pageOffset,
						numbers,
						numbers[ numbers.GetCount() - 1 ],
						copier );
					return;
				}

				// The target has only children here, so a new child is built for the appended
				// pages, starting from a copy of the target's last label.
				int[] labeledPages = targetLabels.GetPages();
				if ( labeledPages.Length != 0 ) {
					DraneZo.PageLabel lastLabel
						= targetLabels.GetLabel(
							labeledPages[ labeledPages.Length - 1 ] );

					IItemList3 kids
						= targetLabels.hiqg()[ StringTable.ezih( 936620824 ) ]
						.GetLayout();

					INamedObjectCollection newNode
						= new PdfDictionary(
							(INodeBase)kids );

					IItemList3 newNumbers
						= new DirectPdfArray(
							(INodeBase)kids );

					CopyPageRefs(
						pageCount,
						pageOffset,
						newNumbers,
						lastLabel.hiqc(),
						copier );
					int maxIndex, minIndex;
					if ( TryGetNumberRange( newNumbers, out maxIndex, out minIndex ) ) {
						IItemList3 limits
							= new DirectPdfArray(
								(INodeBase)kids );
						limits.__n015ae0946d4d309b01699e0f(
							new PdfNumber( (double)minIndex ) );
						limits.__n015ae0946d4d309b01699e0f(
							new PdfNumber( (double)maxIndex ) );
						newNode.__n015ae0946d4d309b01699e0f(
							StringTable.ezih( 937197847 ),
							(IDocumentObject)limits );
					}

					newNode.__n015ae0946d4d309b01699e0f(
						StringTable.ezih( 937257835 ),
						(IDocumentObject)newNumbers );
					kids.__n015ae0946d4d309b01699e0f(
						(IDocumentObject)newNode );
				}

				return;
			}
			if (source.PageLabels.hiqg().__n2df2806579443dbb33beeca3( StringTable.ezih( 937257835 ) )
				&& targetLabels.hiqg().__n2df2806579443dbb33beeca3( StringTable.ezih( 937257835 ) ) ) {
				IItemList3 targetNumbers
					= targetLabels.hiqg()[ StringTable.ezih( 937257835 ) ]
					.GetLayout();
				CopyPageLabelEntries(
					source.PageLabels.hiqg()[ StringTable.ezih( 937257835 ) ]
					.GetLayout(),
					targetNumbers,
					copier,
					pageOffset );
				return;
			}

			if ( source.PageLabels.hiqg().__n2df2806579443dbb33beeca3( StringTable.ezih( 936620824 ) ) ) {
				if ( !targetLabels.hiqg().__n2df2806579443dbb33beeca3( StringTable.ezih( 936620824 ) ) ) {
					AddPageLabelRange( targetLabels.hiqg() );
				}

				IDocumentObject sourceKids
					= source.PageLabels.hiqg()[ StringTable.ezih( 936620824 ) ];
				IDocumentObject targetKids
					= targetLabels.hiqg()[ StringTable.ezih( 936620824 ) ];
				CopyLabelValues( sourceKids, targetKids, copier, pageOffset );
			}
		}

		/// <summary>
		/// Reads only the even slots, which hold page indices; the odd slots hold label entries. On
		/// an empty array it returns false and leaves the outputs at int.MaxValue and int.MinValue.
		/// For [0, a, 4, b, 2, c] it gives min 0 and max 4. The maximum comes first in the out
		/// parameters, then the minimum.
		/// </summary>
		private static bool TryGetNumberRange(
			IItemList3 numbers,
			out int maxIndex,
			out int minIndex ) {
			minIndex = int.MaxValue;
			maxIndex = int.MinValue;
			if ( numbers.GetCount() == 0 ) {
				return false;
			}

			for ( int index = 0; index < numbers.GetCount(); index += 2 ) {
				int pageIndex = numbers[ index ]
					.GetSource()
					.AsInt32();
				if ( pageIndex > maxIndex ) {
					maxIndex = pageIndex;
				}

				if ( pageIndex < minIndex ) {
					minIndex = pageIndex;
				}
			}

			return true;
		}

		/// <summary>
		/// The source children are copied and wrapped in a temporary node that is never attached to
		/// the target. The wrapper exists only so ShiftDestinations can walk them as one tree. The
		/// shifted children go after the target's existing ones.
		/// </summary>
		private void CopyLabelValues(
			IDocumentObject sourceKids,
			IDocumentObject targetKids,
			IObjectCopier copier,
			int pageOffset ) {
			IItemList3 copiedKids
				= copier.djgk(sourceKids)
				.GetLayout();
			INamedObjectCollection wrapperNode
				= PdfObjectFactory.gcta((INodeBase)HostProvider.clzb());
			wrapperNode.__n015ae0946d4d309b01699e0f(
				StringTable.ezih( 936620824 ),
				(IDocumentObject)copiedKids );
			ShiftDestinations( wrapperNode, pageOffset );

			IItemList3 targetList = targetKids.GetLayout();
			foreach ( IDocumentObject kid in copiedKids ) {
				targetList.__n015ae0946d4d309b01699e0f( kid );
			}
		}

		/// <summary>
		/// Extends a flat numbers array with one pair for each new page, pageOffset through
		/// pageOffset + pageCount - 1. Each pair's entry is a copy of the entry before it. A
		/// numeric prefix equal to the current page index, which is the previous page's number,
		/// moves up by one. Otherwise an existing start value is set to the page number. With
		/// pageOffset 5 and a last prefix of "5", index 5 gets "6" and index 6 gets "7".
		/// </summary>
		private static void CopyPageRefs(
			int pageCount,
			int pageOffset,
			IItemList3 numbers,
			IDocumentObject lastEntry,
			IObjectCopier copier ) {
			for ( int index = 0; index < pageCount; index++ ) {
				int pageIndex = pageOffset + index;
				int pageNumber = pageIndex + 1;
				numbers.__n015ae0946d4d309b01699e0f(
					PdfObjectFactory.gctb( pageIndex ) );

				INamedObjectCollection entry
					= copier.djgk( lastEntry )
					.__nce988007bbac7410c647fb11();
				if ( entry.__n2df2806579443dbb33beeca3( StringTable.ezih( 936650958 ) )
					&& entry[ StringTable.ezih( 936650958 ) ]
						.ToString() == pageIndex.ToString() ) {
					entry.__n0b2088b2941d5cfd5cadc479(
						StringTable.ezih( 936650958 ),
						PdfObjectFactory.gcsz(
							pageNumber.ToString(),
							(INodeBase)numbers ) );
				} else if ( entry.__n2df2806579443dbb33beeca3( StringTable.ezih( 937335293 ) ) ) {
					entry[ StringTable.ezih( 937335293 ) ]
						.GetSource()
						.SetValue( pageNumber );
				}

				numbers.__n015ae0946d4d309b01699e0f( (IDocumentObject)entry );
				// Each copy comes from the entry just made, not from the original, so the prefix
				// test compares against the number given to the previous page.
				lastEntry = entry;
			}
		}

		/// <summary>
		/// Numeric entries are page indices and move by pageOffset; everything else is deep-copied
		/// through copier. With offset 10, [0, a, 3, b] is appended as [10, a', 13, b'].
		/// </summary>
		private static void CopyPageLabelEntries(
			IItemList3 sourceNumbers,
			IItemList3 targetNumbers,
			IObjectCopier copier,
			int pageOffset ) {
			foreach ( IDocumentObject entry in sourceNumbers ) {
				INumericValue number
					= entry.GetSource();
				if ( number != null ) {
					targetNumbers.__n015ae0946d4d309b01699e0f(
						PdfObjectFactory.gctb(
							pageOffset + number.AsInt32() ) );
					continue;
				}

				targetNumbers.__n015ae0946d4d309b01699e0f(
					copier.djgk(entry) );
			}
		}

		/// <summary>
		/// Copies the one root entry into the target's root, and only when the source has it.
		/// </summary>
		private void CopyViewerPreferences( Document source, Document target, IObjectCopier copier ) {
			INamedObjectCollection sourceRoot
				= source.hdwj.__na55231e2764044c50b92bd17()
				.__nce988007bbac7410c647fb11();
			if ( !sourceRoot.__n2df2806579443dbb33beeca3( StringTable.ezih( 937326696 ) ) ) {
				return;
			}

			IDocumentObject copiedValue
				= copier.djgk(sourceRoot[ StringTable.ezih( 937326696 ) ]);
			target.hdwj.__na55231e2764044c50b92bd17()
				.__nce988007bbac7410c647fb11().__n015ae0946d4d309b01699e0f(
					StringTable.ezih( 937326696 ),
					copiedValue );
		}

		/// <summary>
		/// Shifts a copied label tree by offset pages. In a leaf every page index moves, and a
		/// numeric prefix equal to the old one-based page number is rewritten. A start value gets
		/// the offset added, and the range is shifted. With offset 10, index 2 becomes 12, prefix
		/// "3" becomes "13" and start 1 becomes 11.
		/// </summary>
		private void ShiftDestinations( INamedObjectCollection node, int offset ) {
			if ( !node.__n2df2806579443dbb33beeca3( StringTable.ezih( 936620824 ) ) ) {
				IItemList3 numbers
					= node[ StringTable.ezih( 937257835 ) ]
					.GetLayout();
				for ( int index = 0; index < numbers.GetCount(); index += 2 ) {
					int oldIndex = numbers[ index ]
						.GetSource()
						.AsInt32();
					int newIndex = oldIndex + offset;
					numbers[ index ]
						= new PdfNumber( (double)newIndex );

					INamedObjectCollection label
						= numbers[ index + 1 ].__nce988007bbac7410c647fb11();
					if ( label.__n2df2806579443dbb33beeca3( StringTable.ezih( 936650958 ) ) ) {
						string prefix = label[ StringTable.ezih( 936650958 ) ].ToString();
						int oldNumber = oldIndex + 1;
						if (prefix == oldNumber.ToString()) {
							label.__n0b2088b2941d5cfd5cadc479(
								StringTable.ezih( 936650958 ),
								PdfObjectFactory.gcsz(
									(newIndex + 1).ToString(),
									(INodeBase)numbers ) );
						}
					}

					if ( label.__n2df2806579443dbb33beeca3( StringTable.ezih( 937335293 ) ) ) {
						INumericValue start
							= label[ StringTable.ezih( 937335293 ) ]
							.GetSource();
						start.SetValue(
							start.AsScaledDouble() + offset );
					}
				}

				if ( node.__n2df2806579443dbb33beeca3( StringTable.ezih( 937197847 ) ) ) {
					IItemList3 limits
						= node[ StringTable.ezih( 937197847 ) ]
						.GetLayout();
					// The range is taken to hold exactly two numbers. Both ends move by the same
					// offset, so their order is kept.
					limits[ 0 ] = new PdfNumber(
						(double)( limits[ 0 ]
							.GetSource()
							.AsInt32() + offset ) );
					limits[ 1 ] = new PdfNumber(
						(double)( limits[ 1 ]
							.GetSource()
							.AsInt32() + offset ) );
					return;
				}

				int maxIndex;
				int minIndex;
				if ( TryGetNumberRange( numbers, out maxIndex, out minIndex ) ) {
					IItemList3 newLimits = PdfObjectFactory.gcte( (INodeBase)numbers );
					newLimits.__n015ae0946d4d309b01699e0f(
						new PdfNumber( (double)minIndex ) );
					newLimits.__n015ae0946d4d309b01699e0f(
						new PdfNumber( (double)maxIndex ) );
					node.__n015ae0946d4d309b01699e0f(
						StringTable.ezih( 937197847 ),
						(IDocumentObject)newLimits );
				}

				return;
			}

			IItemList3 kids = node[ StringTable.ezih( 936620824 ) ]
				.GetLayout();
			for ( int kidIndex = 0; kidIndex < kids.GetCount(); kidIndex++ ) {
				// An inner node's range is shifted once, at its first child, before that child is
				// walked. A node with no children keeps its range unchanged.
				if ( kidIndex == 0 && node.__n2df2806579443dbb33beeca3( StringTable.ezih( 937197847 ) ) ) {
					IItemList3 limits
						= node[ StringTable.ezih( 937197847 ) ]
						.GetLayout();
					limits[ 0 ] = new PdfNumber(
						(double)( limits[ 0 ]
							.GetSource()
							.AsInt32() + offset ) );
					limits[ 1 ] = new PdfNumber(
						(double)( limits[ 1 ]
							.GetSource()
							.AsInt32() + offset ) );
				}

				ShiftDestinations( kids[ kidIndex ].__nce988007bbac7410c647fb11(), offset );
			}
		}

		private void ConcatenateDocuments( Document[] documents, ref Document target ) {
			DestinationMapper destinationMapper = null;
			if ( heur ) {
				destinationMapper = new DestinationMapper(
					target.hdwj.__na55231e2764044c50b92bd17().__nce988007bbac7410c647fb11(),
					new PdfIdGenerator() );
			}
			// The starting index is the target's current page count.
			PdfFileEditor.ConcatenationState state = new PdfFileEditor.ConcatenationState( target, GetPageCount( target ), destinationMapper );
			int packetCounter = ConcatenationPacketSize;
			heuy = null;
			for ( int index = 0; index < documents.Length; index++ ) {
				Document document = documents[ index ];
				if ( document == null ) {
					continue;
				}

				packetCounter--;
				// The counter starts at ConcatenationPacketSize and the flush fires once it drops
				// below zero. After the reset the current document is still appended, so a flush
				// comes before every (N+1)th non-null document. With a size of 3, documents 4, 8
				// and 12 each start a new batch on a saved and reopened target.
				if ( UseDiskBuffer && packetCounter < 0 ) {
					packetCounter = ConcatenationPacketSize;
					FlushBufferToDisk( state, ref target );
					// Earlier slots are cleared so the caller's array no longer holds documents
					// already written to disk. The caller's array is changed by this method.
					for ( int savedIndex = 0; savedIndex < index; savedIndex++ ) {
						documents[ savedIndex ] = null;
					}
				}

				heyf( target, document, state, index );
				// Each source is released right after it is appended and its slot is set to null,
				// so this method holds no finished source.
				document.hdwj.__na55231e2764044c50b92bd17().__na1630f2ca6d71cb4a7c46710().__n976a91753741e5bc2efe6605();
				document.FreeMemory();
				document.Dispose();
				documents[ index ] = null;
				if ( !UseDiskBuffer && DictionaryHelper.cdtu( 2000000000 ) ) {
					ObjectCacheManager.fayk().faza();
					DictionaryHelper.cdtv();
				}
			}

			// Runs once after the last document; each flush runs the same steps for the batch it
			// saves.
			state.Wrapper.bmrb();
			if ( state.hfid.Count > 0 ) {
				RemapLayerReferences( target, state.hfid );
			}
			// Done once, after every page has been appended.
			target.PageNodesToBalancedTree( 10 );
		}

		private void ConcatenateDocuments( string[] files, ref Document target ) {
			PdfFileEditor.ConcatenationState state;
			int index, savedIndex;
			DestinationMapper destinationMapper = null;
			if ( heur ) {
				destinationMapper = new DestinationMapper(
					target.hdwj.__na55231e2764044c50b92bd17().__nce988007bbac7410c647fb11(),
					new PdfIdGenerator() );
			}
			state = new PdfFileEditor.ConcatenationState( target, GetPageCount( target ), destinationMapper );
			int packetCounter = ConcatenationPacketSize;
			heuy = null;
			for ( index = 0; index < files.Length; index++ ) {
				// Every entry counts toward the batch here, including paths that OpenOrSkip skips,
				// so a batch may append fewer files than its size.
				packetCounter--;
				if ( UseDiskBuffer && packetCounter < 0 ) {
					packetCounter = ConcatenationPacketSize;
					FlushBufferToDisk( state, ref target );
					for ( savedIndex = 0; savedIndex < index; savedIndex++ ) {
						files[ savedIndex ] = null;
					}
				}

				AppendDocumentPage( target, files, state, index );
				if ( !UseDiskBuffer && DictionaryHelper.cdtu( 2000000000 ) ) {
					ObjectCacheManager.fayk().faza();
					DictionaryHelper.cdtv();
				}
			}

			state.Wrapper.bmrb();
			if ( state.hfid.Count > 0 ) {
				RemapLayerReferences( target, state.hfid );
			}
			target.PageNodesToBalancedTree( 10 );
		}

		/// <summary>
		/// Saves the merged result, disposes the in-memory target and reopens the saved file as the
		/// new target, so only the current batch stays in memory. The first flush writes to
		/// LastOutputFile(). Later flushes save back into the stream left open by the previous
		/// reopen, and that stream stays open until the next flush.
		/// </summary>
		private void FlushBufferToDisk( PdfFileEditor.ConcatenationState state, ref Document target ) {
			if ( openedFileStream == null ) {
				state.Wrapper.bmrb();
				if ( state.hfid.Count > 0 ) {
					RemapLayerReferences( target, state.hfid );
				}
				target.Save( LastOutputFile() );
				target.hdwj.__na55231e2764044c50b92bd17().__na1630f2ca6d71cb4a7c46710().__n976a91753741e5bc2efe6605();
				target.FreeMemory();
				target.Dispose();
			} else {
				state.Wrapper.bmrb();
				if ( state.hfid.Count > 0 ) {
					RemapLayerReferences( target, state.hfid );
				}
				target.Save();
				target.hdwj.__na55231e2764044c50b92bd17().__na1630f2ca6d71cb4a7c46710().__n976a91753741e5bc2efe6605();
				target.FreeMemory();
				target.Dispose();
				openedFileStream.Dispose();
			}

			// Cleared before reopening, so if opening the file throws, the caller's reference is
			// null rather than a disposed document.
			target = null;
			openedFileStream = null;
			state.Reset();
			ObjectCacheManager.fayk().faza();
			DictionaryHelper.cdtt( 2000000000 );
			openedFileStream = new System.IO.FileStream(
				LastOutputFile(),
				System.IO.FileMode.Open,
				System.IO.FileAccess.ReadWrite );
			target = new Document( openedFileStream );
			state.Session = target.hdwj.__na55231e2764044c50b92bd17();
			// The reopened file's page count becomes the starting index for pages appended next.
			// The per-target maps start empty for the new document.
			state.Index = GetPageCount( target );
			state.Wrapper = new DocumentWrapper( target );
			state.hfid = new DefaultDictionary<string, PdfFileEditor.ItemPair>();
			state.NameIndexes = new System.Collections.Generic.Dictionary<string, int>();
			if ( heur ) {
				state.hfic = new DestinationMapper(
					target.hdwj.__na55231e2764044c50b92bd17().__nce988007bbac7410c647fb11(),
					new PdfIdGenerator() );
			}
		}

		private INodeTree AddPageNode(
			DraneZo.PageCollection pages,
			IObjectCopier copier,
			INodeBase pageNode,
			IObjectTable objectTable) {
			INodeTree node = ((PageReference)(object)pages.hink).bwwx( pageNode, copier );
			((PageReference)(object)objectTable).bwxd( node );
			return node;
		}

		private void AppendDocumentPage( Document target, string[] files, PdfFileEditor.ConcatenationState state, int index ) {
			Document document = null;
			try {
				// A null from OpenOrSkip skips the entry, which the caller has already counted
				// toward the batch.
				document = OpenOrSkip( files, index );
				if ( document == null ) {
					return;
				}
				heyf(
					target,
					document,
					state,
					index );
			} finally {
				// Runs even when appending throws, so a source that was opened is released.
				if ( document != null ) {
					document.FreeMemory();
					document.hdwj.__na55231e2764044c50b92bd17().__na1630f2ca6d71cb4a7c46710().__n976a91753741e5bc2efe6605();
					document.Dispose();
				}
			}
		}

		/// <summary>
		/// Keeps only the renamings that page annotations or outlines actually use. An empty map is
		/// returned as the same instance.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, string> FilterDestinations(
			Document document,
			INodeTree pageTree,
			System.Collections.Generic.Dictionary<string, string> renamedDestinations ) {
			if ( renamedDestinations.Count == 0 ) {
				return renamedDestinations;
			}

			// Collecting here also changes the pages: CollectReferencedNames goes through
			// RenameDestinations, which rewrites every page annotation action whose destination is
			// in the map. The returned set holds the old names.
			System.Collections.Generic.HashSet<string> referencedNames = CollectReferencedNames( pageTree, renamedDestinations );
			System.Collections.Generic.HashSet<string> outlineNames = CollectOutlineNames( document.Outlines, renamedDestinations );
			System.Collections.Generic.Dictionary<string, string> result = new System.Collections.Generic.Dictionary<string, string>();
			foreach ( string name in renamedDestinations.Keys ) {
				if ( referencedNames.Contains( name ) || outlineNames.Contains( name ) ) {
					result[ name ] = renamedDestinations[ name ];
				}
			}

			return result;
		}

		/// <summary>
		/// Maps each name already in usedNames to its first free variant, built by appending a
		/// separator and 1, 2 and so on. Free names get no entry. Every chosen name is added to the
		/// caller's set, so later names see it. If "x" and "x" plus separator plus 1 are taken, "x"
		/// becomes "x" plus separator plus 2. A name listed twice gets a suffix on its second
		/// occurrence.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, string> MakeUniqueNames(
			System.Collections.Generic.IEnumerable<string> names,
			System.Collections.Generic.HashSet<string> usedNames ) {
			System.Collections.Generic.Dictionary<string, string> renamed = new System.Collections.Generic.Dictionary<string, string>();
			foreach ( string name in names ) {
				int suffix = 1;
				string newName = null;
				string candidate = name;
				while ( !usedNames.Add( candidate ) ) {
					newName = candidate
						= name
						+ StringTable.ezih( 936673026 )
						+ suffix++;
				}

				if ( newName != null ) {
					renamed[ name ] = newName;
				}
			}

			return renamed;
		}

		private System.Collections.Generic.HashSet<string> CollectReferencedNames(
			INodeTree pageTree,
			System.Collections.Generic.Dictionary<string, string> renamedDestinations ) {
			System.Collections.Generic.HashSet<string> referencedNames = new System.Collections.Generic.HashSet<string>();
			INodeTree tree = pageTree;
			int pageCount = GetPageCount( (IContentStream2)pageTree );
			// Pages are numbered from one, and the walk stops at the first missing page even if
			// the count says more.
			for ( int pageNumber = 1; pageNumber <= pageCount; pageNumber++ ) {
				ISerialNode page = tree.__n5b6f249f12564cb0f77bbeae( pageNumber );
				if ( page == null ) {
					break;
				}

				if ( page.GetSerialData() != null
					&& page.GetSerialData().__nf96ff3b2e56af7f6da7c321d() != null ) {
					RenameDestinations( renamedDestinations, referencedNames, page );
				}
			}

			return referencedNames;
		}

		/// <summary>
		/// Rewrites each annotation action in place rather than only recording it. The new name is
		/// stored in the same form the old one had, a text block or a node tied to the page. For
		/// any other form the action keeps its old name, yet the old name is still recorded as
		/// referenced.
		/// </summary>
		private void RenameDestinations(
			System.Collections.Generic.Dictionary<string, string> renamedDestinations,
			System.Collections.Generic.HashSet<string> referencedNames,
			ISerialNode page ) {
			foreach ( IDocumentObject annotation in page.GetSerialData().__nf96ff3b2e56af7f6da7c321d() ) {
				INamedObjectCollection annotationDictionary = annotation.__nce988007bbac7410c647fb11();
				if ( !annotationDictionary.__n2df2806579443dbb33beeca3( StringTable.ezih( 936650765 ) ) ) {
					continue;
				}

				INamedObjectCollection action = annotationDictionary[ StringTable.ezih( 936650765 ) ].__nce988007bbac7410c647fb11();
				if ( action == null ) {
					continue;
				}

				DraneZo.Annotations.NamedDestination destination
					= DestinationFactory.fwkw( action[ StringTable.ezih( 936640881 ) ] )
					as DraneZo.Annotations.NamedDestination;
				string newName;
				if ( destination == null || !renamedDestinations.TryGetValue( destination.Name, out newName ) ) {
					continue;
				}

				referencedNames.Add( destination.Name );

				if ( destination.hctd() is ITextBlock ) {
					action.__n0b2088b2941d5cfd5cadc479(
						StringTable.ezih( 936640881 ),
						PdfObjectFactory.gcst( newName ) );
				} else if ( destination.hctd() is IDocumentNode ) {
					action.__n0b2088b2941d5cfd5cadc479(
						StringTable.ezih( 936640881 ),
						PdfObjectFactory.gcsz( newName, (INodeBase)page ) );
				}
			}
		}

		private System.Collections.Generic.HashSet<string> CollectOutlineNames(
			DraneZo.OutlineCollection outlines,
			System.Collections.Generic.Dictionary<string, string> renamedDestinations ) {
			System.Collections.Generic.HashSet<string> names = new System.Collections.Generic.HashSet<string>();
			foreach ( DraneZo.OutlineItemCollection item in outlines ) {
				CollectOutlineItemNames( item, renamedDestinations, names );
			}

			return names;
		}

		private void CollectOutlineItemNames(
			DraneZo.OutlineItemCollection item,
			System.Collections.Generic.Dictionary<string, string> renamedDestinations,
			System.Collections.Generic.HashSet<string> names ) {
			if ( item.hihe().__n2df2806579443dbb33beeca3( StringTable.ezih( 936620565 ) ) ) {
				DraneZo.Annotations.NamedDestination destination
					= DestinationFactory.fwkw( item.hihe()[ StringTable.ezih( 936620565 ) ] )
					as DraneZo.Annotations.NamedDestination;
				if ( destination != null && renamedDestinations.ContainsKey( destination.Name ) ) {
					names.Add( destination.Name );
				}
			}

			if ( item.hihe().__n2df2806579443dbb33beeca3( StringTable.ezih( 936650765 ) )
				&& item.hihe()[ StringTable.ezih( 936650765 ) ].__nce988007bbac7410c647fb11() != null ) {
				INamedObjectCollection action = item.hihe()[ StringTable.ezih( 936650765 ) ].__nce988007bbac7410c647fb11();
				if ( action.__n2df2806579443dbb33beeca3( StringTable.ezih( 936640881 ) ) ) {
					DraneZo.Annotations.NamedDestination actionDestination
						= DestinationFactory.fwkw( action[ StringTable.ezih( 936640881 ) ] )
						as DraneZo.Annotations.NamedDestination;
					if ( actionDestination != null && renamedDestinations.ContainsKey( actionDestination.Name ) ) {
						names.Add( actionDestination.Name );
					}
				}
			}

			foreach ( DraneZo.OutlineItemCollection child in item ) {
				CollectOutlineItemNames( child, renamedDestinations, names );
			}
		}

		/// <summary>
		/// Sums all file lengths, then counts the characters of the total formatted with a table
		/// string, so the limit depends on that format.
		/// </summary>
		private bool ExceedsSizeLimit( System.IO.FileInfo[] files ) {
			long totalLength = 0L;
			foreach ( System.IO.FileInfo file in files ) {
				totalLength += file.Length;
			}
			return totalLength.ToString(StringTable.ezih(936640881)).Length > 10;
		}

		/// <summary>
		/// Paths that don't exist are dropped without notice and the rest keep their order, so the
		/// result can be shorter than the input.
		/// </summary>
		private System.IO.FileInfo[] GetExistingFiles( string[] paths ) {
			System.Collections.Generic.List<System.IO.FileInfo> files
				= new System.Collections.Generic.List<System.IO.FileInfo>( paths.Length );
			foreach ( string path in paths ) {
				System.IO.FileInfo file = new System.IO.FileInfo( path );
				if ( file.Exists ) {
					files.Add( file );
				}
			}

			return files.ToArray();
		}

		/// <summary>
		/// If the node has the key, its value is replaced by a new array [width, 0, 0, height].
		/// Otherwise every dictionary-valued entry is searched the same way, so all matches in the
		/// subtree are replaced. With 612 and 792 the array becomes [612 0 0 792].
		/// </summary>
		private void ApplyMarginsToBox( INamedObjectCollection node, double width, double height ) {
			if ( node.__n2df2806579443dbb33beeca3( StringTable.ezih( 936505038 ) ) ) {
				node[ StringTable.ezih( 936505038 ) ].GetLayout();
				IItemList3 box = new DirectPdfArray( (INodeBase)node );
				box.__n015ae0946d4d309b01699e0f( new PdfNumber( width ) );
				box.__n015ae0946d4d309b01699e0f( new PdfNumber( 0.0 ) );
				box.__n015ae0946d4d309b01699e0f( new PdfNumber( 0.0 ) );
				box.__n015ae0946d4d309b01699e0f( new PdfNumber( height ) );
				node.__n0b2088b2941d5cfd5cadc479(
					StringTable.ezih( 936505038 ),
					(IDocumentObject)box );
				return;
			}

			foreach ( string key in node.GetKeys() ) {
				if ( node[ key ].__nce988007bbac7410c647fb11() == null ) {
					continue;
				}

				ApplyMarginsToBox( node[ key ].__nce988007bbac7410c647fb11(), width, height );
			}
		}

		/// <summary>
		/// All or some pages of the PDF are resized using the settings passed into the operation to ease printing and saving the pages with different page sizes.
		/// </summary>
		/// <param name="source">The input stream.</param>
		/// <param name="destination">The output stream.</param>
		/// <param name="pages">
		/// The pages that will be resized.
		/// If the page is contained more that once then it will be resized just once.
		/// If the <c>null</c> then all the pages will be resized.
		/// </param>
		/// <param name="parameters">The settings passed into the operation.</param>
		/// <returns>The estimated success.</returns>
		public bool ResizeContents(System.IO.Stream source, System.IO.Stream destination, int[] pages, PdfFileEditor.ContentsResizeParameters parameters) {
			// Null pages means 1 through Pages.Count. The shown code always returns true, and
			// failures surface as exceptions from loading, resizing or saving.
			Document document = new Document( source );
			if ( pages == null ) {
				pages = BuildPageRange( 1, document.Pages.Count );
			}
			ResizeContents( document, pages, parameters );
			document.Save( destination );
			return true;
		}

		/// <summary>
		/// All or some pages of the PDF are resized using the settings passed into the operation to ease printing and saving the pages with different page sizes.
		/// </summary>
		/// <param name="source">The input stream.</param>
		/// <param name="destination">The output stream.</param>
		/// <param name="pages">
		/// The pages that will be resized.
		/// If the page is contained more that once then it will be resized just once.
		/// If the <c>null</c> then all the pages will be resized.
		/// </param>
		/// <param name="newWidth">The new width of each resized page.</param>
		/// <param name="newHeight">The new height of each resized page.</param>
		/// <returns>The estimated success.</returns>
		public bool ResizeContents(System.IO.Stream source, System.IO.Stream destination, int[] pages, double newWidth, double newHeight) {
			PdfFileEditor.ContentsResizeParameters resizeParameters = PdfFileEditor.ContentsResizeParameters.ContentSize( newWidth, newHeight );
			return ResizeContents( source, destination, pages, resizeParameters );
		}

		/// <summary>
		/// All or some pages of the PDF are resized using the settings passed into the operation to ease printing and saving the pages with different page sizes.
		/// </summary>
		/// <param name="source">The input stream.</param>
		/// <param name="destination">The output stream.</param>
		/// <param name="pages">
		/// The pages that will be resized.
		/// If the page is contained more that once then it will be resized just once.
		/// If the <c>null</c> then all the pages will be resized.
		/// </param>
		/// <param name="newWidth">The new width of each resized page in percent.</param>
		/// <param name="newHeight">The new height of each resized page in percent.</param>
		/// <returns>The estimated success.</returns>
		public bool ResizeContentsPct(System.IO.Stream source, System.IO.Stream destination, int[] pages, double newWidth, double newHeight) {
			PdfFileEditor.ContentsResizeParameters resizeParameters = PdfFileEditor.ContentsResizeParameters.ContentSizePercent( newWidth, newHeight );
			return ResizeContents( source, destination, pages, resizeParameters );
		}

		/// <summary>
		/// All or some pages of the PDF are resized using the settings passed into the operation to ease printing and saving the pages with different page sizes.
		/// </summary>
		/// <param name="source">The input stream.</param>
		/// <param name="destination">The output stream.</param>
		/// <param name="pages">
		/// The pages that will be resized.
		/// If the page is contained more that once then it will be resized just once.
		/// If the <c>null</c> then all the pages will be resized.
		/// </param>
		/// <param name="leftMargin">The left margin.</param>
		/// <param name="rightMargin">The right margin.</param>
		/// <param name="topMargin">The top margin.</param>
		/// <param name="bottomMargin">The bottom margin.</param>
		/// <returns>The estimated success.</returns>
		public bool AddMargins(System.IO.Stream source, System.IO.Stream destination, int[] pages, double leftMargin, double rightMargin, double topMargin, double bottomMargin) {
			PdfFileEditor.ContentsResizeParameters resizeParameters = PdfFileEditor.ContentsResizeParameters.Margins( leftMargin, rightMargin, topMargin, bottomMargin );
			return ResizeContents( source, destination, pages, resizeParameters );
		}

		/// <summary>
		/// All or some pages of the PDF are resized using the settings passed into the operation to ease printing and saving the pages with different page sizes.
		/// </summary>
		/// <param name="source">The input stream.</param>
		/// <param name="destination">The output stream.</param>
		/// <param name="pages">
		/// The pages that will be resized.
		/// If the page is contained more that once then it will be resized just once.
		/// If the <c>null</c> then all the pages will be resized.
		/// </param>
		/// <param name="leftMargin">The left margin in percent.</param>
		/// <param name="rightMargin">The right margin in percent.</param>
		/// <param name="topMargin">The top margin in percent.</param>
		/// <param name="bottomMargin">The bottom margin in percent.</param>
		/// <returns>The estimated success.</returns>
		public bool AddMarginsPct(System.IO.Stream source, System.IO.Stream destination, int[] pages, double leftMargin, double rightMargin, double topMargin, double bottomMargin) {
			PdfFileEditor.ContentsResizeParameters resizeParameters = PdfFileEditor.ContentsResizeParameters.MarginsPercent( leftMargin, rightMargin, topMargin, bottomMargin );
			return ResizeContents( source, destination, pages, resizeParameters );
		}

		/// <summary>
		/// All or some pages of the PDF are resized using the settings passed into the operation to ease printing and saving the pages with different page sizes.
		/// </summary>
		/// <param name="source">The input file path.</param>
		/// <param name="destination">The output file path.</param>
		/// <param name="pages">
		/// The pages that will be resized.
		/// If the page is contained more that once then it will be resized just once.
		/// If the <c>null</c> then all the pages will be resized.
		/// </param>
		/// <param name="newWidth">The new width of each resized page.</param>
		/// <param name="newHeight">The new height of each resized page.</param>
		/// <returns>The estimated success.</returns>
		public bool ResizeContents(string source, string destination, int[] pages, double newWidth, double newHeight) {
			PdfFileEditor.ContentsResizeParameters resizeParameters = PdfFileEditor.ContentsResizeParameters.ContentSize( newWidth, newHeight );
			return ResizeContents( source, destination, pages, resizeParameters );
		}

		/// <summary>
		/// All or some pages of the PDF are resized using the settings passed into the operation to ease printing and saving the pages with different page sizes.
		/// </summary>
		/// <param name="source">The input file path.</param>
		/// <param name="destination">The output file path.</param>
		/// <param name="pages">
		/// The pages that will be resized.
		/// If the page is contained more that once then it will be resized just once.
		/// If the <c>null</c> then all the pages will be resized.
		/// </param>
		/// <param name="newWidth">The new width of each resized page in percent.</param>
		/// <param name="newHeight">The new height of each resized page in percent.</param>
		/// <returns>The estimated success.</returns>
		public bool ResizeContentsPct(string source, string destination, int[] pages, double newWidth, double newHeight) {
			PdfFileEditor.ContentsResizeParameters resizeParameters = PdfFileEditor.ContentsResizeParameters.ContentSizePercent( newWidth, newHeight );
			return ResizeContents( source, destination, pages, resizeParameters );
		}

		/// <summary>
		/// All or some pages of the PDF are resized using the settings passed into the operation to ease printing and saving the pages with different page sizes.
		/// </summary>
		/// <param name="source">The input file path.</param>
		/// <param name="destination">The output file path.</param>
		/// <param name="pages">
		/// The pages that will be resized.
		/// If the page is contained more that once then it will be resized just once.
		/// If the <c>null</c> then all the pages will be resized.
		/// </param>
		/// <param name="leftMargin">The left margin.</param>
		/// <param name="rightMargin">The right margin.</param>
		/// <param name="topMargin">The top margin.</param>
		/// <param name="bottomMargin">The bottom margin.</param>
		/// <returns>The estimated success.</returns>
		public bool AddMargins(string source, string destination, int[] pages, double leftMargin, double rightMargin, double topMargin, double bottomMargin) {
			PdfFileEditor.ContentsResizeParameters resizeParameters = PdfFileEditor.ContentsResizeParameters.Margins( leftMargin, rightMargin, topMargin, bottomMargin );
			return ResizeContents( source, destination, pages, resizeParameters );
		}

		/// <summary>
		/// All or some pages of the PDF are resized using the settings passed into the operation to ease printing and saving the pages with different page sizes.
		/// </summary>
		/// <param name="source">The input file path.</param>
		/// <param name="destination">The output file path.</param>
		/// <param name="pages">
		/// The pages that will be resized.
		/// If the page is contained more that once then it will be resized just once.
		/// If the <c>null</c> then all the pages will be resized.
		/// </param>
		/// <param name="leftMargin">The left margin in percent.</param>
		/// <param name="rightMargin">The right margin in percent.</param>
		/// <param name="topMargin">The top margin in percent.</param>
		/// <param name="bottomMargin">The bottom margin in percent.</param>
		/// <returns>The estimated success.</returns>
		public bool AddMarginsPct(string source, string destination, int[] pages, double leftMargin, double rightMargin, double topMargin, double bottomMargin) {
			PdfFileEditor.ContentsResizeParameters resizeParameters = PdfFileEditor.ContentsResizeParameters.MarginsPercent( leftMargin, rightMargin, topMargin, bottomMargin );
			return ResizeContents( source, destination, pages, resizeParameters );
		}

		/// <summary>
		/// All or some pages of the PDF are resized using the settings passed into the operation to ease printing and saving the pages with different page sizes.
		/// </summary>
		/// <param name="source">The input file path.</param>
		/// <param name="destination">The output file path.</param>
		/// <param name="pages">
		/// The pages that will be resized.
		/// If the page is contained more that once then it will be resized just once.
		/// If the <c>null</c> then all the pages will be resized.
		/// </param>
		/// <param name="parameters">The settings passed into the operation.</param>
		/// <returns>The estimated success.</returns>
		public bool ResizeContents(string source, string destination, int[] pages, PdfFileEditor.ContentsResizeParameters parameters) {
			// Same rules as the stream overload: null pages means every page, and the result is
			// always true.
			using ( Document document = new Document( source ) ) {
				if ( pages == null ) {
					pages = BuildPageRange( 1, document.Pages.Count );
				}
				ResizeContents( document, pages, parameters );
				document.Save( destination );
				return true;
			}
		}
	}
}
