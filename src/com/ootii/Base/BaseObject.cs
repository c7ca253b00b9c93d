using System;
using UnityEngine;

namespace com.ootii.Base
{
    /// <summary>
    /// Basic class for all other classes to extend.
    /// </summary>
    [Serializable]
    public class BaseObject : IBaseObject
    {
        /// <summary>
        /// Tracks the next ID to assign
        /// </summary>
        public static int NextID = 1;
        /// <summary>
        /// Unique ID for the object. This ID is only unique in the current
        /// application since it is non-persisted.
        /// </summary>
        public string _ID = string.Empty;

        /// <summary>
        /// Unique ID for the object. This is a Guid so it will be persistent
        /// </summary>
        public string _GUID = string.Empty;

        /// <summary>
        /// Constructor for the object
        /// </summary>
        public BaseObject()
        {
            // Every default-constructed object consumes one number from the counter, starting at
            // 1.
            _ID = NextID.ToString();
            NextID++;
        }

        /// <summary>
        /// Constructor for the object
        /// </summary>
        public BaseObject(string rID)
        {
            // Explicit IDs do not consume a counter number unless they are numeric and at or above
            // it.
            ID = rID;
        }

        /// <summary>
        /// Unique ID for the object. A unique ID is assigned by default
        /// if none is supplied. This ID is only guarenteed to be unique
        /// in the current instance of the application.
        /// </summary>
        public string ID
        {
            get { return _ID; }

            set
            {
                _ID = value;

                int lNumericID = 0;

                // If the ID is numeric, make sure the ID is at most the same as the next
                // ID we'll hand out.
                if (int.TryParse(_ID, out lNumericID))
                {
                    // Keeps NextID strictly above every numeric ID seen; with NextID 3, setting
                    // "7" makes it 8.
                    if (NextID <= lNumericID)
                    {
                        NextID = lNumericID + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Unique ID for the object. Note that this is a "Guid", which means it should be unique,
        /// is immutable, and persists through save sessions.
        /// </summary>
        public string GUID
        {
            get { return _GUID; }

            set
            {
                // Ignores the incoming value and clears the field.
                _GUID = string.Empty;
            }
        }

        /// <summary>
        /// Generates a GUID for the object
        /// </summary>
        public void GenerateGUID()
        {
            // Calling this again overwrites the previous Guid.
            _GUID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Called when the object has been deserialized
        /// </summary>
        public virtual void OnDeserialized() { }
    }
}
