// Stand-in for the parts of the ootii library that the ootii scripts name: the base object
// interface, the camera rig, the number helper, and the other namespaces Controller.cs opens.
using UnityEngine;

namespace com.ootii.Base
{
    /// <summary>An object with an ID that is unique in this run and a GUID that persists.</summary>
    public interface IBaseObject
    {
        string ID { get; set; }
        string GUID { get; set; }
    }
}

namespace com.ootii.Cameras
{
    /// <summary>The rig that carries the camera; its transform is where the camera looks.</summary>
    public class CameraRig : MonoBehaviour { }
}

namespace com.ootii.Helpers
{
    public static class NumberHelper
    {
        /// <summary>
        /// The signed angle in degrees about y from one direction to the other on the horizontal
        /// plane, from -180 to 180: positive where a positive turn about y carries from toward to.
        /// </summary>
        public static float GetHorizontalAngle(Vector3 from, Vector3 to)
        {
            // A positive turn about y carries +z toward +x, so a heading is atan2(x, z).
            float angle = (Mathf.Atan2(to.x, to.z) - Mathf.Atan2(from.x, from.z)) * Mathf.Rad2Deg;
            if (angle > 180) angle -= 360;
            if (angle <= -180) angle += 360;
            return angle;
        }
    }
}

namespace com.ootii.Collections { }
namespace com.ootii.Geometry { }
namespace com.ootii.Graphics { }
namespace com.ootii.Messages { }
namespace com.ootii.Physics { }
namespace com.ootii.Utilities.Debug { }
