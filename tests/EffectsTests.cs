/*
 * Checks the show car's effect components in the Garage scene. Each test starts a new run,
 * advances the frame loop with Host.Run or Host.Frame, then reads the car and camera transforms
 * and the materials of the effect objects. Angle lets the yaw checks ignore the seam where 0 and
 * 360 degrees meet.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The Garage's show car effects: camera orbit, flipbook, rotation, scroll and particle queue.</summary>
public class EffectsTests
{
    static Material Material(string path) { return Play.Get<Renderer>(path).material; }

    /// <summary>
    /// Wraps any degree value into -180 up to 180. The added 540 makes the remainder positive and
    /// shifts it by 180. For example, 370 gives 10 + 540 = 550, then 550 % 360 = 190, minus 180 is
    /// 10. For -190, C# % keeps the sign: -190 + 540 = 350, minus 180 is 170.
    /// </summary>
    static float Angle(float degrees) { return ((degrees % 360f) + 540f) % 360f - 180f; }

    [Fact]
    public void ShowCarEffectsRunOnTheFrameLoop()
    {
        Play.NewRun("Garage");
        Transform car = Play.Obj("ShowCar").transform, cam = Play.Obj("MainCamera").transform;
        float start = car.eulerAngles.y;
        // The car's starting yaw is only known to fall in this band, so the spin is checked as a
        // wrapped difference from it.
        Assert.InRange(start, 0.6f, 20.7f);
        Host.Run(1f);
        Assert.Equal(20f, Angle(car.eulerAngles.y - start), 2);
        // A texture scale of (0.25, 0.5) makes each flipbook cell a quarter of the width and half
        // of the height, giving 8 cells.
        Assert.Equal(new Vector2(0.25f, 0.5f), Material("ShowCar/Flipbook").GetTextureScale("_MainTex"));
        Assert.Equal(0.5f, Material("ShowCar/Flipbook").GetTextureOffset("_MainTex").y);
        Assert.Equal(Time.time, Material("ShowCar/Scroll").GetFloat("_EnvTimer"), 4);
        Assert.Equal(30000, Material("ShowCar/Particle").renderQueue);
        Assert.InRange(cam.position.y, 1.25f, 2.5f);
        // The camera faces the world origin: its forward vector equals the unit vector from its
        // position back to zero.
        Assert.Equal(-cam.position.normalized, cam.rotation * Vector3.forward);
    }

    [Fact]
    public void CameraOrbitsFromMinus45AtThirtyDegreesASecondLookingAtTheGround()
    {
        Play.NewRun("Garage");
        Transform car = Play.Obj("ShowCar").transform, cam = Play.Obj("MainCamera").transform;
        car.position = new Vector3(1f, 2f, 0f);
        Host.Run(10f);
        Vector3 d = cam.position - car.position;
        float angle = (float)Math.Atan2(-d.x, -d.z) * Mathf.Rad2Deg;
        // The orbit may trail the ideal angle of -45 minus 30 degrees per second by up to 3
        // degrees. At t = 10 the ideal is -345, which Angle wraps to 15.
        Assert.InRange(Angle(angle - (-45f - 30f * Time.time)), 0f, 3f);
        Assert.Equal(5f, new Vector3(d.x, 0f, d.z).magnitude, 1);
        Assert.Equal(1.25f, cam.position.y, 2);
        Assert.Equal((new Vector3(1f, 0f, 0f) - cam.position).normalized, cam.rotation * Vector3.forward);
        // With the target cleared, the camera must hold still for the next second.
        cam.GetComponent<CarCamAround>().target = null;
        Vector3 at = cam.position;
        Host.Run(1f);
        Assert.Equal(at, cam.position);
    }

    [Fact]
    public void FlipbookStepsAtItsRateLoopsOrStopsOnTheLastCell()
    {
        Play.NewRun("Garage");
        FlipbookAnimator book = Play.Get<FlipbookAnimator>("ShowCar/Flipbook");
        Material material = Material("ShowCar/Flipbook");
        // Each call runs n more frames of 0.06 s on top of the earlier calls, then returns the
        // current cell offset.
        Func<int, Vector2> frames = n => { for (int i = 0; i < n; i++) Host.Frame(0.06f); return material.GetTextureOffset("_MainTex"); };
        Assert.Equal(new Vector2(0f, 0f), frames(2));
        Assert.Equal(new Vector2(0.25f, 0f), frames(1));
        // The cell has not changed after 2 frames (0.12 s) and has moved on after 3. At 12 frames
        // x is back to 0 and y is 0.5, and at 24 frames the loop has wrapped to the first cell.
        Assert.Equal(new Vector2(0f, 0.5f), frames(9));
        Assert.Equal(new Vector2(0f, 0f), frames(12));
        Assert.Equal(new Vector2(0.25f, 0f), frames(3));
        book.isLoop = false;
        // Without looping, the animation runs to the last cell, (0.75, 0.5), and stays there
        // through 9 more frames.
        Assert.Equal(new Vector2(0.75f, 0.5f), frames(18));
        Assert.Equal(new Vector2(0.75f, 0.5f), frames(9));
    }

    [Fact]
    public void ScrollRunsBackwardWhenFlippedAndParticleAppliesItsQueueOnceWhenAsked()
    {
        Play.NewRun("Garage");
        SetScrollSpeed scroll = Play.Get<SetScrollSpeed>("ShowCar/Scroll");
        float timer = Material("ShowCar/Scroll").GetFloat("_EnvTimer");
        scroll.speed = 2f;
        // The timer moves by speed times frame time: 2 × 0.5 = +1. After the flip, 1.5 s takes it
        // down 3, to 2 below the start.
        Host.Frame(0.5f);
        Assert.Equal(timer + 1f, Material("ShowCar/Scroll").GetFloat("_EnvTimer"), 4);
        scroll.flipDirection = true;
        Host.Frame(1.5f);
        Assert.Equal(timer - 2f, Material("ShowCar/Scroll").GetFloat("_EnvTimer"), 4);
        ControlParticle particle = Play.Get<ControlParticle>("ShowCar/Particle");
        particle.renderQueue = 3100;
        Host.Frame();
        Assert.Equal(3100, Material("ShowCar/Particle").renderQueue);
        // With runOnlyOnce, 3200 is applied on the next frame and the component disables itself,
        // so 3300 is never applied.
        particle.runOnlyOnce = true;
        particle.renderQueue = 3200;
        Host.Frame();
        particle.renderQueue = 3300;
        Host.Frame();
        Assert.Equal((3200, false), (Material("ShowCar/Particle").renderQueue, particle.enabled));
    }
}
