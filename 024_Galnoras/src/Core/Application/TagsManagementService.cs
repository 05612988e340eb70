namespace Galnoras.Core.Application
{
	using System.Linq;

	using Galnoras.Data;
	using Galnoras.Auxiliary;
	using Galnoras.Services;

	/// <summary>
	/// Implements tags management service.
	/// </summary>
	public class TagsManagementService : ITagsManagementService
	{
		private ITagService _tagService;

		/// <summary>
		/// Tags management service constructor.
		/// </summary>
		public TagsManagementService(ITagService tagSvc)
		{
			this._tagService = tagSvc;
		}

		/// <summary>
		/// Get document tags.
		/// </summary>
		public Tag[] GetDocumentTags(decimal documentId)
		{
			return this._tagService.GetDocumentTags(documentId);
		}

		/// <summary>
		/// Set document tags.
		/// </summary>
		public void SetDocumentTags(decimal documentId, string[] tags)
		{
			// Tags are matched by name. Each match is taken out of this list, so what is left at
			// the end are tags no longer wanted. Example: existing {a, b} and input {b, c} add c
			// and remove a.
			var existingTags = this._tagService.GetDocumentTags(documentId).ToList();

			foreach (string tag in tags)
			{
				int index = existingTags.FindIndex(t => t.Name == tag);
				if (index >= 0)
				{
					existingTags.RemoveAt(index);
					continue;
				}

				// An unknown tag is created once and then linked to the document.
				Tag entity = this._tagService.FindTag(tag);
				if (entity == null)
				{
					entity = new Tag() { Name = tag };
					this._tagService.AddTag(entity);
				}
				this._tagService.AddDocumentTag(documentId, entity);
			}

			foreach (Tag tag in existingTags)
			{
				this._tagService.RemoveDocumentTag(documentId, tag);
			}
		}

		/// <summary>
		/// Remove tags from document.
		/// </summary>
		public void RemoveDocumentTags(decimal documentId)
		{
			this._tagService.RemoveDocumentTags(documentId);
		}
	}
}
