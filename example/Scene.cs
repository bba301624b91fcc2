// The start: builds the scene and the player prefab, runs a frame per input line and prints it.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds a small scene of plain objects in code, then drives it one 0.02-second frame per input
/// line and reports the result as text. Load must run before Frame, because Frame reads the static
/// player, camera and spawner fields that Load fills.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Set by Load and read by Frame and the tests; these are static, so only one scene exists at a
    /// time.
    /// </summary>
    public static GameObject player, camera;
    public static cubetest spawner;

    /// <summary>
    /// Parents first and then sets localPosition, so up and ahead are offsets from the parent. For
    /// example, the camera sits 1.6 above the player, and Point sits 0.5 ahead of the camera.
    /// </summary>
    static GameObject Add(string name, GameObject parent = null, float up = 0, float ahead = 0)
    {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(0, up, ahead);
        GameObject.scene.Add(g);
        return g;
    }

    /// <summary>
    /// Clears the static scene and clock before building, so calling Load again starts from time
    /// zero with no clones left over.
    /// </summary>
    public static void Load()
    {
        GameObject.scene.Clear();
        Time.time = 0;
        move.localPlayer = false;
        player = Add("Player");
        player.AddComponent<CharacterController>();
        var body = player.AddComponent<move>();
        body.isLocalPlayer = true;
        body.moveSpeed = 5;
        body.jumpspeed = 5;
        body.gravity = 9.81f;
        body.checkRadius = 0.2f;
        body.groundCheck = Add("GroundCheck", player).transform;
        body.playerAnimator = player.AddComponent<Animator>();
        body._floatingInfo = Add("FloatingInfo", player);
        body._playerName = body._floatingInfo.AddComponent<TextMesh>();
        camera = Add("Camera", player, 1.6f);
        // The camera starts inactive, so neither it nor its child Point runs in a frame until
        // something activates it. NameTagAndCamera expects it active after one frame.
        camera.SetActive(false);
        camera.AddComponent<CameraCtrl>().player = player.transform;
        // The bullet prefab and its effect objects are never added to the scene, so RunFrame skips
        // them and only their Instantiate copies run.
        var bullet = new GameObject("Bullet");
        bullet.AddComponent<Rigidbody>();
        var shell = bullet.AddComponent<Bullet>();
        shell.pFlash = new GameObject("Flash");
        shell.pTrail = new GameObject("Trail");
        shell.pBlastWave = new GameObject("BlastWave");
        var gun = player.AddComponent<Fire>();
        gun.isLocalPlayer = true;
        gun.bullet = bullet;
        gun.point = Add("Point", camera, 0, 0.5f);
        spawner = Add("Spawner").AddComponent<cubetest>();
        spawner.transform.position = new Vector3(2, 0, 2);
        spawner.cube = new GameObject("Cube");
    }

    /// <summary>
    /// Input lasts for one frame only, because the axes and pressed buttons are cleared first. For
    /// example, "Vertical=1, Mouse0" sets the Vertical axis to 1 and presses Mouse0. An empty line
    /// adds an empty button name.
    /// </summary>
    public static string Frame(string line)
    {
        Input.axes.Clear();
        Input.down.Clear();
        foreach (var item in line.Split(',', StringSplitOptions.TrimEntries))
        {
            var pair = item.Split('=');
            // An item with more than one '=' is not an axis, so it is treated as a button name.
            if (pair.Length == 2)
                Input.axes[pair[0]] = float.Parse(pair[1]);
            else if (item == "Button")
                spawner.getbtn();
            else
                Input.down.Add(item);
        }
        MonoBehaviour.RunFrame(0.02f);
        var body = player.GetComponent<move>();
        var parameters = body.playerAnimator.parameters.Select(p => $"{p.Key}={p.Value}");
        // Counts Instantiate copies by name, for example "Bullet(Clone) 1".
        var spawned = GameObject.scene.Where(g => g.name.EndsWith("(Clone)")).GroupBy(g => g.name).Select(g => $"{g.Key} {g.Count()}");
        return $"t={Time.time:F2} pos={player.transform.position} aim={camera.transform.forward} ground={body.isGround} name={body._playerName.text} {string.Join(" ", parameters)} | {string.Join(", ", spawned)}";
    }

    /// <summary>
    /// Runs one frame per line until end of input.
    /// </summary>
    static void Main()
    {
        Load();
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Frame(line));
    }
}
