using System;
using UnityEngine;

namespace com.ootii.Base
{
    /// <summary>
    /// Basic class for all objects that need to be tracked.
    /// </summary>
    [Serializable]
    public class BaseMonoObject : MonoBehaviour, IBaseObject
    {
        /// <summary>
        /// Unique ID for the object. This ID is only unique in the current
        /// application since it is non-persisted.
        /// </summary>
        [HideInInspector]
        public string _ID = string.Empty;

        /// <summary>
        /// Unique ID for the object. This is a Guid so it will be persistent
        /// </summary>
        [HideInInspector]
        public string _GUID = string.Empty;

        /// <summary>
        /// Constructor for the object
        /// </summary>
        public BaseMonoObject()
            : base()
        {
            // The counter is BaseObject.NextID, shared with BaseObject, so IDs are unique across
            // both kinds of object.
            _ID = BaseObject.NextID.ToString();
            // Increment after reading, so the first object gets "1" and the counter then reads 2.
            BaseObject.NextID++;
        }

        /// <summary>
        /// Constructor for the object
        /// </summary>
        public BaseMonoObject(string rID)
        {
            // Goes through the property so a numeric ID pushes the shared counter past it.
            ID = rID;
        }

        /// <summary>
        /// Unique ID for the object. A unique ID is assigned by default if none
        /// is supplied. This ID is only guarenteed to be unique in the current
        /// instance of the application.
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
                    // With NextID at 10, an ID of "41" moves it to 42; an ID of "5" leaves it at
                    // 10.
                    if (BaseObject.NextID <= lNumericID)
                    {
                        BaseObject.NextID = lNumericID + 1;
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
                // Any assigned value is discarded; only GenerateGUID stores a value.
                _GUID = string.Empty;
            }
        }

        /// <summary>
        /// Generates a GUID for the object
        /// </summary>
        public void GenerateGUID()
        {
            // A new random Guid each call replaces any earlier one.
            _GUID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Called when the object has been deserialized
        /// </summary>
        public virtual void OnDeserialized() { }
    }
}
