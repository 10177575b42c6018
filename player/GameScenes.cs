// The game scenes that HUD loads by name (shape + game type): the game manager, and the block of cubes on its rotator.
using System.Collections.Generic;
using UnityEngine;
using static Build;

static class GameScenes
{
    public static void Register()
    {
        foreach (var shape in new[] { "Cube", "Sphere", "Fixed" })
            foreach (var game in new[] { "StandardGame", "BuilderGame", "MatchItGame" })
            {
                string s = shape, g = game;
                // Builder and match-it games are offered on the cube shapes only (HUD.PlayCubeOnlyGame)
                if (s != "Sphere" || g == "StandardGame") Host.RegisterScene(s + g, () => Create(s, g));
            }
    }

    // A cube block is a grid of n x n x n cubes; an odd one holds a hidden CentreCube. A sphere holds the same number of
    // cubes on a sphere of radius 4 (where Cube.DoAssembleAnimation puts them). Each picture shows on an equal number of cubes.
    static void Create(string shape, string game)
    {
        bool builder = game == "BuilderGame", matchIt = game == "MatchItGame", sphere = shape == "Sphere";
        int n = builder ? 4 : 3, pictures = builder ? 16 : 13;

        var prefabs = Obj("GamePrefabs", null, false).transform;
        var particle = Obj("DisintegrateParticles", prefabs);
        Set(particle.AddComponent<ParticleSystem>(), "m_Duration", 1f);
        particle.AddComponent<Renderer>();

        var managerObject = Obj("GameManager");
        GameManager manager = builder ? Add<BuilderGameManager>(managerObject) : matchIt ? Add<MatchItGameManager>(managerObject) : Add<StandardGameManager>(managerObject);
        manager.spherical = sphere;

        // BlockRotation turns the block by reparenting it between the yaw and pitch pivots; the Fixed shape doesn't turn.
        var rotator = Obj("BlockRotator");
        var yaw = Obj("Yaw", rotator.transform);
        var pitch = Obj("Pitch", rotator.transform);
        Set(Add<BlockRotation>(rotator), "yaw", yaw.transform, "pitch", pitch.transform, "rotateSpeed", shape == "Fixed" ? 0f : 5f);

        var blockObject = Obj("Block", pitch.transform);
        int count = n * n * n;
        int made = 0;
        for (int i = 0; i < count; i++)
        {
            Vector3 p = new Vector3(i % n, i / n % n, i / (n * n)) - Vector3.one * ((n - 1) / 2f);
            bool centre = n % 2 == 1 && i == count / 2;
            if (sphere)
            {
                if (centre) continue;
                int k = made, total = count - n % 2;
                float y = 1 - (k + 0.5f) * 2 / total, r = Mathf.Sqrt(1 - y * y), a = k * 2.39996f;
                p = new Vector3(Mathf.Cos(a) * r, y, Mathf.Sin(a) * r) * 4;
            }
            var go = Build.Cube(centre ? "CentreCube" : "Cube" + (made + 1), blockObject.transform);
            go.transform.localPosition = p;
            if (centre) continue;
            if (matchIt) Add<MatchItCube>(go); else Add<global::Cube>(go);
            made++;
        }

        var infos = new List<ImageInfo>();
        for (int i = 0; i < pictures; i++) infos.Add(new ImageInfo());
        var block = builder ? Add<BuilderGameBlock>(blockObject) : Add<Block>(blockObject);
        Set(block, "picturesInfo", infos, "disintegratePrefab", particle);
        manager.currentBlock = block;

        if (matchIt)
        {
            var canvas = Canvas("GameCanvas");
            var image = Image("CubeToMatch", canvas.transform);
            Size(image.gameObject, 200, 200);
            Text("Text", image.transform);
            Set(manager, "cubeToMatch", Add<CubeToMatch>(image.gameObject));
        }
    }
}
