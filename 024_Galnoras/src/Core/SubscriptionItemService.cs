using System.Collections.Generic;
using Galnoras.Auxiliary;
using Galnoras.Data;

namespace Galnoras.Core
{
    /// <summary>
    /// Subscription item service
    /// </summary>
    public class SubscriptionItemService : ServiceBase<ISubscriptionItemRepository>, ISubscriptionItemService
    {
        public SubscriptionItemService(ISubscriptionItemRepository repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Adds a new subscription item.
        /// </summary>
        /// <param name="item">The item to create.</param>
        public bool AddSubscriptionItem(SubscriptionItem item)
        {
            Throw.IfNull(item, "item");
            return _repository.Add(item);
        }

        /// <summary>
        /// Removes a subscription item.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        public bool RemoveSubscriptionItem(SubscriptionItem item)
        {
            Throw.IfNull(item, "item");
            return _repository.Remove(item);
        }

        /// <summary>
        /// Updates an item.
        /// </summary>
        /// <param name="item">The item to update.</param>
        public bool UpdateSubscriptionItem(SubscriptionItem item)
        {
            Throw.IfNull(item, "item");
            return _repository.Update(item);
        }

        /// <summary>
        /// Returns a subscription item given an item identifier.
        /// </summary>
        /// <param name="id">The item identifier.</param>
        public SubscriptionItem GetSubscriptionItem(decimal id)
        {
            Throw.IfNotGreater(id, 0, "id");
            return _repository.Get(id);
        }


        public SubscriptionItem[] GetSubscriptionPlanItems(decimal planId)
        {
            // Plan ids must be greater than zero; 0 or a negative value throws before any query.
            Throw.IfNotGreater(planId, 0, "planId");

            return _repository.GetSubscriptionPlanItems(planId);
        }


        /// <summary>
        /// Set subscription plan items.
        /// </summary>
        /// <param name="planId">Subscription plan identifier.</param>
        /// <param name="items">Items to set.</param>
        public void SetSubscriptionPlanItems(decimal planId, SubscriptionItem[] items)
        {
            // The plan's current items. Each item matched below is taken out of this list, so
            // whatever is left at the end is missing from the new set and gets deleted.
            var currentList = new List<SubscriptionItem>(_repository.GetSubscriptionPlanItems(planId));

            foreach (var item in items)
            {
                var plusItem = item;
                var findIndex = currentList.FindIndex(i => i.Id == plusItem.Id);

                // An item whose Id matches none of the plan's current items is added as new and
                // attached to this plan.
                if (findIndex < 0)
                {
                    item.SubscriptionPlanId = planId;
                    _repository.Add(item);
                    continue;
                }

                // For a matched item only these five fields are copied onto the stored item; other
                // fields of the incoming item are ignored.
                currentList[findIndex].Name = item.Name;
                currentList[findIndex].Description = item.Description;
                currentList[findIndex].MaxValue = item.MaxValue;
                currentList[findIndex].MinValue = item.MinValue;
                currentList[findIndex].ExtraPrice = item.ExtraPrice;
                _repository.Update(currentList[findIndex]);
                // A second item in the array with the same Id then finds no match and is added as
                // a new item.
                currentList.RemoveAt(findIndex);
            }

            // Unmatched items are deleted, so an empty items array removes every item of the plan.
            if (currentList.Count > 0)
            {
                _repository.Remove(currentList);
            }
        }
    }
}
