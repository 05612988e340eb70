using System.Globalization;

using DraneZo.Generator;
using System;

namespace DraneZo.Generator
{

    /// <summary>
    /// Represents the RadioButtons collection in the generated document.
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class RadioButtons : System.Collections.CollectionBase
    {
        /// <summary>
        /// Adds a RadioButton to the RadioButtons collection
        /// </summary>
        /// <param name="button">The new RadioButton to add to the collection.</param>
        public void Add(RadioButton button)
        {
            this.List.Add((object)button);
        }

        /// <summary>
        /// Create a new RadioButton and add it to the RadioButtons collection.
        /// </summary>
        public RadioButton Add()
        {
            // The created button is already part of the collection when it is returned, so callers
            // configure it in place.
            RadioButton button = new RadioButton();
            this.Add(button);
            return button;
        }

        /// <summary>
        /// Removes the RadioButton from the RadioButtons collection
        /// </summary>
        /// <param name="button">The RadioButton to remove.</param>
        public void Remove(RadioButton button)
        {
            // Removing a button that is not in the collection does nothing.
            this.List.Remove((object)button);
        }

        /// <summary>
        /// Inserts a new RadioButton into the collection at the specified index.
        /// </summary>
        /// <param name="index">The index in the collection where the RadioButton is to be inserted.</param>
        /// <param name="button">The RadioButton to insert.</param>
        public void Insert(int index, RadioButton button)
        {
            List.Insert(index, button);
        }

        /// <summary>
        /// Inserts a new RadioButton into the collection after the specified RadioButton.
        /// </summary>
        /// <param name="buttonToInsertAfter">The reference RadioButton after which the RadioButton is to be inserted.</param>
        /// <param name="newButton">The RadioButton to insert.</param>
        public void Insert(RadioButton buttonToInsertAfter, RadioButton newButton)
        {
            int index = this.List.IndexOf((object)buttonToInsertAfter);
            // IndexOf returns -1 when the reference button is not in the collection, so the new
            // button is then inserted at position 0 rather than an exception being thrown.
            this.List.Insert(index + 1, (object)newButton);
        }

        /// <summary>
        /// Retrieve a reference to the given RadioButton  in the RadioButtons collection.
        /// </summary>
        /// <param name="button">The RadioButton to search for.</param>
        /// <returns>A value indicating the index of the specified RadioButton if found or -1 otherwise.</returns>
        public int IndexOf(RadioButton button)
        {
            return this.List.IndexOf((object)button);
        }

        /// <summary>
        /// Indexer member for getting any RadioButton by index.
        /// </summary>
        public RadioButton this[int index]
        {
            get
            {
                // A stored element that is not a RadioButton comes back as null rather than
                // throwing; a bad index still throws ArgumentOutOfRangeException.
                return this.List[index] as RadioButton;
            }
            set
            {
                this.List[index] = (object)value;
            }
        }

        /// <summary>
        /// Culture built from an empty name is the invariant culture, so ID matching does not
        /// depend on the current thread culture.
        /// </summary>
        private static CultureInfo s_culture = new CultureInfo(string.Empty);
        /// <summary>
        /// Indexer member for getting any RadioButton by ID.
        /// </summary>
        public RadioButton this[string buttonID]
        {
            get
            {
                RadioButton result = null;
                foreach (RadioButton button in this)
                {
                    // Case-sensitive comparison; the first button whose ID matches wins, so later
                    // duplicates with the same ID are never reached.
                    if (string.Compare(button.ID, buttonID, false, s_culture) == 0)
                    {
                        result = button;
                        break;
                    }
                }
                // Lookup by ID throws instead of returning null when no button matches.
                if (result != null)
                    return result;
                else
                    throw new ArgumentException("Radiobutton with ID: " + buttonID);
            }
            set
            {
                RadioButton result = null;
                foreach (RadioButton button in this)
                {
                    if (string.Compare(button.ID, buttonID, false, s_culture) == 0)
                    {
                        result = button;
                        break;
                    }
                }
                if (result != null)
                {
                    // A null value is ignored silently, leaving the matched button in place, while
                    // an unknown ID still throws.
                    if (value != null)
                        this.List[this.List.IndexOf(result)] = value;
                }
                else
                    throw new ArgumentException("Radiobutton with ID: " + buttonID);
            }
        }
    }


} // end namespace DraneZo.Generator
