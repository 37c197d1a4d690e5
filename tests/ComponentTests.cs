/*
 * Tests single scripts on hand-built objects: each test calls Engine.Reset, makes its objects and,
 * where needed, a camera tagged MainCamera, adds the script, advances with Engine.Frame or
 * Engine.Run and checks child order, scale, rotation, animation or fields. Engine.Run takes time,
 * as its FrameTime multiples show.
 */
using UnityEngine;
using Xunit;

public class ComponentTests
{
    static GameObject Camera(Vector3 at)
    {
        // The MainCamera tag together with a Camera component is what Camera.main looks for.
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.transform.position = at;
        return cam;
    }

    [Fact]
    public void HealthbarRootDrawsTheNearestBarLast()
    {
        Engine.Reset();
        Camera(new Vector3(0, 0, 0));
        var root = new GameObject("bars");
        foreach (float z in new[] { 5f, 20f, 1f })
        {
            var bar = new GameObject("bar" + z);
            bar.transform.position = new Vector3(0, 0, z);
            bar.transform.parent = root.transform;
        }
        root.AddComponent<HealthbarRoot>();
        Engine.Frame();
        // With the camera at z 0, bars at z 20, 5 and 1 must end in that order, farthest first, so
        // the nearest is drawn last.
        Assert.Equal(new[] { "bar20", "bar5", "bar1" }, new[] { root.transform.GetChild(0).name, root.transform.GetChild(1).name, root.transform.GetChild(2).name });
    }

    [Fact]
    public void SmoothhpTrailsDownToTheBarAndStops()
    {
        Engine.Reset();
        var hp = new GameObject("hp");
        hp.transform.localScale = new Vector3(0.5f, 1, 1);
        var trail = new GameObject("trail");
        trail.AddComponent<smoothhp>().hpbar = hp.GetComponent<RectTransform>();
        Engine.Frame();
        // After one frame the trail is 1 - FrameTime, so it starts full and falls FrameTime a
        // frame; after Engine.Run(2) it must sit between 0.5 - FrameTime and 0.5.
        Assert.Equal(1 - Engine.FrameTime, trail.transform.localScale.x, 4);
        Engine.Run(2);
        Assert.InRange(trail.transform.localScale.x, 0.5f - Engine.FrameTime, 0.5f);
    }

    [Fact]
    public void EnemyHealthPlaysDeathAtZeroAndIdleAbove()
    {
        Engine.Reset();
        var enemy = new GameObject("enemy");
        var anim = enemy.AddComponent<Animation>();
        var health = enemy.AddComponent<EnemyHealth>();
        health.Health = 10;
        Engine.Frame();
        Assert.Equal("Idle", anim.playing);
        health.GetDamage(10);
        Engine.Frame();
        Assert.Equal("Death", anim.playing);
        int plays = anim.plays;
        Engine.Run(1);
        // The play count must not grow while health stays at zero, so Death plays once rather than
        // every frame.
        Assert.Equal(plays, anim.plays);
        health.Health = 3;
        Engine.Frame();
        Assert.Equal("Idle", anim.playing);
    }

    [Fact]
    public void DestroylaterFacesTheCameraAndGoesOnFrameMaxtimesPlusOne()
    {
        Engine.Reset();
        var effect = new GameObject("effect");
        var later = effect.AddComponent<destroylater>();
        later.maxtimes = 3;
        later.camlookat = true;
        Engine.Frame();
        Assert.True(effect.transform.rotation == Quaternion.identity);
        Camera(new Vector3(-10, 0, 0));
        // With the camera at x -10, atan2(-10, 0) gives -90 degrees of yaw, so the effect turns to
        // Euler(0, -90, 0); with no camera in the first frame it stayed at identity.
        Engine.Run(2 * Engine.FrameTime);
        Assert.True(effect);
        Assert.True(effect.transform.rotation == Quaternion.Euler(0, -90, 0));
        Engine.Frame();
        // Alive after frames 1 to 3 and gone on frame 4, that is maxtimes plus one.
        Assert.False(effect);
    }

    [Fact]
    public void LookatcameraTurnsToTheCamera()
    {
        Engine.Reset();
        GameObject cam = Camera(new Vector3(10, 0, 0));
        var face = new GameObject("face");
        face.AddComponent<lookatcamera>();
        Engine.Frame();
        Assert.True(face.transform.rotation == Quaternion.Euler(0, 90, 0));
        cam.transform.position = new Vector3(0, 10, 0);
        Engine.Frame();
        // At x 10 the yaw is atan2(10, 0) = 90; straight above, the pitch is -atan2(10, 0) = -90.
        Assert.True(face.transform.rotation == Quaternion.Euler(-90, 0, 0));
    }

    [Fact]
    public void RemoteFieldsReadAndWriteByName()
    {
        Engine.Reset();
        var later = new GameObject("later").AddComponent<destroylater>();
        var health = new RemoteIntHealth { targetScript = later, fieldName = "maxtimes" };
        health.Value = 7;
        Assert.Equal(7, later.maxtimes);
        health.fieldName = "times";
        later.maxtimes = 100;
        // maxtimes is raised to 100 so the object outlives the three frames that "times" must
        // count.
        Engine.Run(3 * Engine.FrameTime);
        Assert.Equal(3, health.Value);

        var timer = new RemoteFloatHealth { targetScript = new GameObject("cast").AddComponent<skill>(), fieldName = "destroycurtime" };
        timer.Value = 1.5f;
        Assert.Equal(1.5f, timer.Value);
        timer.fieldName = "missing";
        timer.Value = 2;
        // An unknown field name makes writes do nothing and reads give 0, as does a missing
        // target.
        Assert.Equal(0f, timer.Value);
        Assert.Equal(0, new RemoteIntHealth { fieldName = "maxtimes" }.Value);
    }
}
