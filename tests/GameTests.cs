/*
 * Tests the scene through Scene.Frame, the same way the console start drives it. Each test gets a
 * fresh instance, whose constructor reloads the static scene. Tests then run frames and check the
 * player, the camera and the clones named with "(Clone)".
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Needed because GameObject.scene and Time.time are static. Without the reload, objects and
    /// time would carry over between tests.
    /// </summary>
    public GameTests() => Scene.Load();

    static void Run(string line, int frames = 1)
    {
        for (int i = 0; i < frames; i++)
            Scene.Frame(line);
    }

    /// <summary>
    /// Relies on Instantiate naming each copy after its original plus "(Clone)".
    /// </summary>
    static GameObject[] Spawned(string name) => GameObject.scene.Where(g => g.name == name + "(Clone)").ToArray();
    static Vector3 Aim => Scene.camera.transform.forward;

    [Fact]
    public void WalkAndJump()
    {
        // Ten frames of 0.02 s at moveSpeed 5 give 5 × 0.2 = 1 unit along z.
        Run("Vertical=1", 10);
        Assert.Equal(1f, Scene.player.transform.position.z, 3);
        Assert.Equal(1f, Scene.player.GetComponent<Animator>().parameters["InputY"]);
        Run("Jump");
        Run("", 20);
        Assert.True(Scene.player.transform.position.y > 0.5f);
        Run("Jump");
        Run("", 40);
        Assert.Equal(0f, Scene.player.transform.position.y);
    }

    [Fact]
    public void NameTagAndCamera()
    {
        Run("");
        var info = Scene.player.transform.Find("FloatingInfo");
        Assert.Matches("^Player[0-9]+$", info.GetComponent<TextMesh>().text);
        Assert.True(Scene.camera.activeSelf);
        Assert.Equal("(0.00, -0.30, 0.60) 0.1", $"{info.localPosition} {info.localScale.x}");
    }

    [Fact]
    public void MouseLook()
    {
        Run("");
        Run("Mouse X=1");
        Assert.Equal(0.174f, Aim.x, 3);
        Run("Mouse Y=1", 3);
        Assert.Equal(0.259f, Aim.y, 3);
        Run("Mouse Y=-1", 5);
        Assert.Equal(-0.342f, Aim.y, 3);
    }

    [Fact]
    public void FireWithCooldown()
    {
        // Puts a second Fire on the camera object, so this test also covers a Fire set up without
        // Load's fields.
        Scene.camera.AddComponent<Fire>();
        Run("Mouse0", 45);
        Assert.Empty(Spawned("Bullet"));
        Run("", 10);
        Run("Mouse X=9");
        Run("Mouse0");
        var bullet = Spawned("Bullet").Single();
        Assert.Equal(0.7f, bullet.transform.position.x, 3);
        Assert.Equal(10f, bullet.GetComponent<Rigidbody>().velocity.x, 3);
        Run("Mouse0", 5);
        Assert.Single(Spawned("Bullet"));
    }

    [Fact]
    public void AmmoRunsOut()
    {
        // Each 50-frame gap lets the previous clone be destroyed, so at most one bullet exists at
        // a time. The 61st shot must spawn none.
        for (int shot = 1; shot <= 61; shot++)
        {
            Run("", 50);
            Run("Mouse0");
            Assert.Equal(shot <= 60 ? 1 : 0, Spawned("Bullet").Length);
        }
    }

    [Fact]
    public void BulletEffects()
    {
        Run("", 55);
        Run("Mouse0");
        Run("");
        // The trail copy is expected to be parented to the bullet copy, so it is removed with it.
        Assert.Equal("Bullet(Clone)", Spawned("Trail").Single().transform.parent.gameObject.name);
        Run("", 30);
        Assert.Single(Spawned("Flash"));
        Assert.Single(Spawned("BlastWave"));
        Assert.Empty(Spawned("Bullet").Concat(Spawned("Trail")));
        Run("", 25);
        Assert.Empty(Spawned("Flash"));
    }

    [Fact]
    public void CubeButton()
    {
        // A single Button item is expected to spawn two cubes at the spawner's position (2, 0, 2),
        // set in Load.
        Run("Button");
        Assert.Equal(2, Spawned("Cube").Length);
        Assert.All(Spawned("Cube"), c => Assert.Equal("(2.00, 0.00, 2.00)", c.transform.position.ToString()));
    }
}
