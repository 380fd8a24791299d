/*
 * Plays the driving level through Game text commands and checks the state lines it reports:
 * torques, steering, lights, engine pitch, timer, panels, cameras, smoke and the persisting
 * OnlyOneInstance2. xUnit builds a new LevelTests for each test, so every test starts from a
 * freshly loaded Level scene.
 */
using UnityEngine;
using Xunit;

/// <summary>The driving level, played through the example's commands.</summary>
public class LevelTests
{
    readonly Game game = new Game();
    readonly string start;

    public LevelTests()
    {
        // Kept so a test can check what the scene reported on load, before any time passes.
        start = game.Execute("scene Level");
    }

    [Fact]
    public void PedalsGearAndTopSpeedSetTheRearTorques()
    {
        Assert.Contains("motor 5000, brake 0", game.Execute("call CarControlScript.accelerate"));
        // Changing gear while the accelerator is held flips the rear motor torque's sign; the
        // back-lights test pairs this call with Reverse.
        Assert.Contains("motor -5000, brake 0", game.Execute("call CarControlScript.changeGear false"));
        Assert.Contains("motor 0, brake 3000", game.Execute("call CarControlScript.brake"));
        game.Execute("call CarControlScript.debrake");
        Assert.Contains("motor 0, brake 200", game.Execute("call CarControlScript.deaccelerate"));
        game.Execute("call CarControlScript.accelerate");
        // At 1200 rpm the car reads 158 km/h, and 0.02 s later the motor torque is 0, the cut the
        // test's name ties to top speed.
        Assert.Contains("speed 158 km/h", game.Execute("rpm 1200"));
        Assert.Contains("motor 0, brake 0", game.Execute("wait 0.02"));
    }

    [Fact]
    public void DraggingTheWheelRightSteersRightAndLessAtSpeed()
    {
        Assert.Contains("Front steer 2.5, 2.5", game.Execute("drag 50"));
        string moving = game.Execute("rpm 500");
        Assert.Contains("speed 66 km/h", moving);
        Assert.Contains("Front steer 1.68, 1.68", moving);
        Assert.Contains("Front steer 0, 0", game.Execute("release"));
    }

    [Fact]
    public void BackLightsEnginePitchAndWheelMeshesFollowTheCar()
    {
        game.Execute("rpm 500");
        Assert.Contains("Back lights Brake", game.Execute("call CarControlScript.brake"));
        game.Execute("rpm 0");
        // With the car stopped the lights go back to Normal although the brake has not been
        // released.
        Assert.Contains("Back lights Normal", game.Execute("wait 0.02"));
        game.Execute("call CarControlScript.debrake");
        game.Execute("call CarControlScript.changeGear false");
        Assert.Contains("Back lights Reverse", game.Execute("rpm -100"));
        string thirty = game.Execute("rpm 227");
        Assert.Contains("speed 30 km/h", thirty);
        Assert.Contains("engine pitch 1.5", thirty);
        // Negative rpm gives the same pitch as positive, so the pitch follows the magnitude alone.
        Assert.Contains("engine pitch 1.5", game.Execute("rpm -227"));
        Assert.Contains("Wheel mesh FL: height 0.35", thirty);
    }

    [Fact]
    public void TheTimerCountsDownToGameOver()
    {
        Assert.Contains("Time 1:05", start);
        Assert.Contains("Time 1:04", game.Execute("wait 1"));
        // From 1:05, one second and then 64 more bring the clock to zero, shown as 00:00.
        string over = game.Execute("wait 64");
        Assert.Contains("Time 00:00", over);
        // The newline after the panel name keeps a longer list of panels from matching.
        Assert.Contains("Panels on: GameOverPanel\n", over);
    }

    [Fact]
    public void AHurdleFailsTheLevelAndHoldsTheCar()
    {
        game.Execute("call CarControlScript.accelerate");
        string failed = game.Execute("hit Hurdle");
        Assert.Contains("motor 0", failed);
        Assert.Contains("Panels on: GameOverPanel\n", failed);
    }

    [Fact]
    public void TheFinishCompletesTheLevelAndStopsTheTimer()
    {
        string finished = game.Execute("hit Finish");
        Assert.Contains("Panels on: LevelCompletePanel\nCamera none", finished);
        // The whole report a second later equals the one at the finish, so the timer and the rest
        // stay frozen.
        Assert.Equal(finished, game.Execute("wait 1"));
    }

    [Fact]
    public void CycleCameraMovesToTheNextAndWraps()
    {
        Assert.Contains("Camera Camera2", game.Execute("call CycleThroughCameras.cyclecamera"));
        Assert.Contains("Camera Camera1", game.Execute("call CycleThroughCameras.cyclecamera"));
    }

    [Fact]
    public void TheSmokeGoesAfterItsTime()
    {
        Assert.Contains("smoke there", game.Execute("wait 2.9"));
        Assert.Contains("smoke gone", game.Execute("wait 0.2"));
    }

    [Fact]
    public void OnlyTheFirstOnlyOneInstance2Persists()
    {
        OnlyOneInstance2 first = OnlyOneInstance2.Instance;
        // Renaming the first instance lets Find("Keeper") below show whether any other object by
        // that name survives the scene change.
        first.name = "First keeper";
        game.Execute("scene MainMenu");
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Same(first, OnlyOneInstance2.Instance);
        // Unity's bool conversion on an Object is false once it is destroyed, so this checks the
        // kept instance is still alive.
        Assert.True(first);
        Assert.Null(GameObject.Find("Keeper"));
    }
}
