/*
 * Loads scenes by name in a host, drives them with text commands, and checks the camera's mouse
 * turning, per-corner hue colouring on a cube, and the blue highlight of the plane face under a
 * mover.
 */
using System.Linq;
using ProBuilder2.Common;
using UnityEngine;
using Xunit;

public class SceneTests
{
    [Fact]
    public void MouseTurnsTheCamera()
    {
        Host host = new Host("mouselook");
        host.Do("mouse 0 0");
        // Moving 30 right and 10 down should give a yaw of 30 and a pitch of 10.
        host.Do("mouse 30 -10");
        Vector3 turned = host.Find("Camera").transform.rotation.eulerAngles;
        Assert.Equal(10f, turned.x, 2);
        Assert.Equal(30f, turned.y, 2);
    }

    [Fact]
    public void HueCubeGivesEachCornerItsOwnHue()
    {
        Host host = new Host("huecube");
        host.Do("wait 0.1");
        pb_Object cube = Object.FindObjectOfType<pb_Object>();
        Assert.Equal(8, cube.colors.Distinct().Count());
        // Each shared-index group is one corner, so all its vertices must share a colour.
        Assert.All(cube.sharedIndices, corner => Assert.Single(corner.array.Select(i => cube.colors[i]).Distinct()));
    }

    [Fact]
    public void NearestFaceUnderTheMoverTurnsBlue()
    {
        Host host = new Host("highlight");
        host.Do("wait 3");
        pb_Object plane = Object.FindObjectOfType<pb_Object>();
        pb_Face blue = Assert.Single(plane.faces, f => f.distinctIndices.All(i => plane.colors[i].Equals(Color.blue)));
        // Indices 0 and 3 are taken as opposite corners of the quad, so their midpoint is the face
        // centre.
        Vector3 centre = (plane.vertices[blue.distinctIndices[0]] + plane.vertices[blue.distinctIndices[3]]) * 0.5f;
        // The mover is put in the plane's local space and its height dropped before the distance
        // check.
        Vector3 mover = plane.transform.InverseTransformPoint(host.Find("Mover").transform.position);
        Assert.True(Vector3.Distance(new Vector3(mover.x, 0f, mover.z), centre) < 1.4f);
    }
}
