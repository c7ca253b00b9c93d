using UnityEngine;

using com.ootii.Base;
using com.ootii.Cameras;
using com.ootii.Collections;
using com.ootii.Geometry;
using com.ootii.Graphics;
using com.ootii.Helpers;
using com.ootii.Messages;
using com.ootii.Physics;
using com.ootii.Utilities;
using com.ootii.Utilities.Debug;

namespace com.ootii.AI.Controllers
{
    /// <summary>
    /// Defines that the speed is trending
    /// </summary>
    public class EnumSpeedTrend
    {
        /// <summary>
        /// Values are plain ints so callers can compare and store them directly; each must stay
        /// distinct within its class.
        /// </summary>
        public const int CONSTANT = 0;
        public const int DECELERATE = 1;
        public const int ACCELERATE = 2;
    }

    /// <summary>
    /// The mode allows us to redefine the way the character behaves
    /// </summary>
    public class EnumControllerMode
    {
        /// <summary>
        /// The active mode is one of these ints; the values only need to be distinct, not ordered.
        /// </summary>
        public const int TRAVERSAL = 0;
        public const int COMBAT_MELEE = 1;
        public const int COMBAT_RANGED = 2;
    }

    /// <summary>
    /// Direction the character is heading. This allows us to easily determine
    /// the motion animation to play
    /// </summary>
    public class EnumControllerHeading
    {
        /// <summary>
        /// One of these values is picked to choose the motion animation, so each must stay
        /// distinct.
        /// </summary>
        public const int FORWARD = 0;
        public const int SIDEWAYS = 1;
        public const int BACKWARD = 2;
    }

    /// <summary>
    /// Controller used to give a simple, reusable interface for AI properties and methods to use
    /// and make it easy to switch out player logic with AI
    /// </summary>
    public class Controller : BaseMonoObject
    {
        /// <summary>
        /// Camera standard components we'll need to resolve the control issues
        /// </summary>
        public CameraRig _CameraRig = null;

        /// <summary>
        /// Camera rig the controller is to follow
        /// </summary>
        public virtual CameraRig CameraRig
        {
            // May be null, and overrides may return a different rig than the serialized field.
            get { return _CameraRig; }
        }

        /// <summary>
        /// Anchor point the camera could follow
        /// </summary>
        public virtual Vector3 CameraRigAnchor
        {
            get
            {
                // The base returns the world origin; subclasses with a real anchor are expected to
                // override this.
                return Vector3.zero;
            }
        }

        /// <summary>
        /// Radius of any of the colliders
        /// </summary>
        public virtual float ColliderRadius
        {
            // Zero means no collider size is known; override where a collider exists.
            get { return 0f; }
        }

        /// <summary>
        /// Rotates the full character so that his forward is the camera's forward
        /// </summary>
        public virtual void FaceCameraForward()
        {
            // Requires _CameraRig to be assigned, or this throws. Only the horizontal angle is
            // taken, so camera pitch does not tilt the character.
            float lAngle = NumberHelper.GetHorizontalAngle(transform.forward, _CameraRig.transform.forward);
            // Rotating about the character's own up axis keeps it upright; an angle of 30 turns it
            // 30 degrees in place.
            transform.Rotate(transform.up, lAngle);
        }
    }
}
