// The scene's stand-in: builds in code the objects, tags and inspector values the Unity scene holds,
// with the real scripts, then takes clicks typed one a line: "left P1.3 CD" or "right P2.1 CD".
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

scene.Build();
Console.WriteLine(scene.Show());
for (string line; (line = Console.ReadLine()) != null;)
{
    scene.Click(line);
    Console.WriteLine(scene.Show());
}

public static class scene
{
    static readonly List<(GameObject pit, Text label)> pits = new List<(GameObject, Text)>();
    static Text black;
    static Text white;
    static Transform camera;

    // The scene, run until the balls have spawned.
    public static void Build()
    {
        Engine.Reset();
        pits.Clear();
        // The order must match indices 0 to 4 below, and Show prints these names, which the tests
        // read.
        Material[] materials = "picked defualt point cpoint end_of_cycle".Split(' ').Select(n => new Material { name = n }).ToArray();
        new GameObject("WSCanvas");
        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.transform.position = new Vector3(-5, 10, -1);
        cam.AddComponent<Camera>();
        camera = cam.transform;

        // The balls lie over the pits, so without this layer a click would hit a ball, not the pit
        // beneath it.
        GameObject ball = new GameObject("Ball") { tag = "Ball", layer = 2 }; // Ignore Raycast
        ball.transform.position = new Vector3(0, 0, 10); // the prefab lies on no pit
        ball.AddComponent<Collider>().size = new Vector3(0.4f, 0.4f, 0.4f);
        ball.AddComponent<Renderer>();

        foreach (int row in new[] { 1, 2 })
        {
            for (int n = 1; n <= 6; n++)
            {
                GameObject pit = new GameObject("P" + row + "." + n + " CD") { tag = "Cube" };
                // Pits are 2 apart and 1.6 wide, so neighbours never overlap. For example, P1.3
                // lies at x -4, z 0, and row 2 lies at z -2.
                pit.transform.position = new Vector3(-2 * (n - 1), 0, row == 1 ? 0 : -2);
                pit.AddComponent<Collider>().size = new Vector3(1.6f, 0.5f, 1.6f);
                pit.AddComponent<Renderer>();
                CollisionCount count = pit.AddComponent<CollisionCount>();
                color c = pit.AddComponent<color>();
                c.picked = materials[0];
                c.defualt = materials[1];
                c.point = materials[2];
                c.cpoint = materials[3];
                c.end_of_cycle = materials[4];
                c.collisioncheck = count;
                GameObject label = new GameObject(pit.name + " label");
                label.transform.SetParent(pit.transform);
                pits.Add((pit, label.AddComponent<Text>()));
                label.AddComponent<textcontrol>().collisioncheck = count;
            }
        }

        GameObject game = new GameObject("Game");
        spawning spawn = game.AddComponent<spawning>();
        spawn.spherePrefab = ball;
        moving move = game.AddComponent<moving>();
        move.moveDelay = 0.1f;
        score score = game.AddComponent<score>();
        score.spawncheck = spawn;
        score.moving = move;
        game.AddComponent<turns>();
        GameObject blackLabel = new GameObject("BlackScore");
        blackLabel.transform.SetParent(game.transform);
        black = blackLabel.AddComponent<Text>();
        blackLabel.AddComponent<BlackScoreLabel>().score = score;
        GameObject whiteLabel = new GameObject("WhiteScore");
        whiteLabel.transform.SetParent(game.transform);
        white = whiteLabel.AddComponent<Text>();
        whiteLabel.AddComponent<WhiteScoreLabel>().score = score;
        Engine.Run();
    }

    // A click typed as "left P1.3 CD" or "right P2.1 CD", over that pit or, where no pit has the name, over empty space;
    // then frames run until all that it set going is done.
    public static void Click(string line)
    {
        // The limit of 2 keeps a pit name with its space, such as "P1.3 CD", as one word.
        string[] words = line.Trim().Split(' ', 2);
        // A line of one word finds no pit and so clicks on empty space.
        GameObject pit = pits.Select(p => p.pit).FirstOrDefault(p => words.Length > 1 && p.name == words[1]);
        // ScreenPointToRay adds the screen point (x, y) to the camera's (x, z), so the offset from
        // the camera is given. For P1.3, (-4,0,0) - (-5,10,-1) gives the screen point (1,1) and a
        // ray from (-4,10,0). For empty space the ray starts at x 95, z 99, far from every pit.
        Vector3 at = pit == null ? new Vector3(100, 0, 100) : pit.transform.position - camera.position;
        // Any word but "right" is the left button.
        Input.Click(words[0] == "right" ? 1 : 0, new Vector3(at.x, at.z, 0));
        Engine.Run();
    }

    // One line a pit: its name, its label's text and its material's name; then the two score labels.
    public static string Show() =>
        string.Join("\n", pits.Select(p => p.pit.name + " " + p.label.text + " " + p.pit.GetComponent<Renderer>().material.name))
        + "\n" + black.text + " " + white.text;
}
