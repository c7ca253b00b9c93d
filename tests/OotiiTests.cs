/*
 * Checks the ootii controller's turn toward the camera rig's heading, and the ID and GUID rules it
 * shares with BaseObject. BaseObject.NextID is static and shared by both types, so each counter
 * test sets it first.
 */
using com.ootii.AI.Controllers;
using com.ootii.Base;
using UnityEngine;
using Xunit;

public class OotiiTests
{
    [Fact]
    public void FaceCameraForwardTurnsToTheRigsHeadingWhateverItsPitch()
    {
        foreach (float pitch in new[] { 0f, 40f })
        {
            Scene scene = Scene.Build("Controller");
            // A yaw of -90 reads back as 270, and the pitch of 40 must not tilt the controller.
            GameObject.Find("CameraRig").transform.rotation = Quaternion.Euler(new Vector3(pitch, -90, 0));
            scene.Start();
            scene.Call("FaceCameraForward");
            Assert.Equal(new Vector3(0, 270, 0).ToString(), scene.ScriptObject.transform.rotation.eulerAngles.ToString());
        }
    }

    [Fact]
    public void BaseObjectsAndControllersShareOneCounter()
    {
        BaseObject.NextID = 1;
        Assert.Equal("1", new BaseObject().ID);
        Controller controller = new GameObject("controller").AddComponent<Controller>();
        Assert.Equal("2", controller.ID);
        Assert.Equal("3", new BaseObject().ID);

        controller.GenerateGUID();
        string first = controller.GUID;
        controller.GenerateGUID();
        Assert.NotEqual(first, controller.GUID);
        controller.GUID = first;
        Assert.Equal(string.Empty, controller.GUID);
    }

    [Fact]
    public void ANumericIDMovesTheCounterPastIt()
    {
        BaseObject.NextID = 3;
        // A numeric ID at or above the counter moves the counter to that ID + 1; a lower or
        // non-numeric ID leaves it unchanged.
        new BaseObject("7");
        Assert.Equal(8, BaseObject.NextID);
        new BaseObject("5");
        new BaseObject("seven");
        Assert.Equal(8, BaseObject.NextID);
        new GameObject("controller").AddComponent<Controller>().ID = "41";
        Assert.Equal(42, BaseObject.NextID);
    }
}
