/*
 * Checks how far the turret turns toward the mouse in one frame at a given speed.
 */
using UnityEngine;
using Xunit;

public class TurretTests : SceneTest
{
    [Fact]
    public void TheTurretTurnsTowardTheMouseAtItsSpeed()
    {
        Scenes.Play();
        Frames(1);
        Transform turret = GameObject.FindGameObjectWithTag("Player").transform;
        Rotating rotating = turret.GetComponent<Rotating>();
        // Level with the turret at (0, -4), to its right.
        Input.mousePosition = new Vector3(1900, 324, 0);

        // The expected values fit a turn toward -90° about z with t = speed × 1/30: speed 30 gives
        // the whole turn (z -0.7071), and 15 gives half of it, -45° (z -0.3827).
        rotating.speed = 30;
        turret.rotation = Quaternion.identity;
        Frames(1);
        Assert.Equal(-0.7071f, turret.rotation.z, 3);
        Assert.Equal(0.7071f, turret.rotation.w, 3);

        rotating.speed = 15;
        turret.rotation = Quaternion.identity;
        Frames(1);
        Assert.Equal(-0.3827f, turret.rotation.z, 3);
    }
}
