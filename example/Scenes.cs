// The scenes of the build list, built as the editor would: objects, components and inspector values.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The order is the build index: Home is 0, Shop is 1, the two stage scenes (2 and 3) share one
    /// builder, and Memory_01 (index 4, two pairs) and Memory_02 (three pairs) differ only in pair
    /// count.
    /// </summary>
    public static readonly (string, Action)[] BuildList =
    {
        ("ZTANK/Scenes/Home", () => Camera()),
        ("ZTANK/Scenes/Shop", Shop),
        ("ZTANK/Scenes/Select_SC_01", Stage),
        ("ZTANK/Scenes/Select_SC_02", Stage),
        ("ZTANK/Scenes/Memory_01", () => Memory(2)),
        ("ZTANK/Scenes/Memory_02", () => Memory(3)),
        ("ZTANK/Scenes/End", () => Camera()),
    };

    /// <summary>
    /// The same order serves the shop's carousel and the stage's player prefabs, so a tank's index
    /// means the same tank in both.
    /// </summary>
    static readonly string[] Tanks = { "Topo", "Crab", "Speedy Gonzales", "Rex" };

    /// <summary>
    /// The parent is set first, while the new object still sits at the world origin, so x, y and z
    /// end up relative to the parent.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static Text Label(string name)
    {
        var text = Make(name).AddComponent<Text>();
        // The text starts as the upper-cased object name, e.g. "NAME" for "Name", until a script
        // replaces it.
        text.text = name.ToUpper();
        return text;
    }

    static AudioSource Sound(GameObject g, string clip)
    {
        var audio = g.AddComponent<AudioSource>();
        // The clip name is what the stub AudioSource records in played when this clip plays.
        audio.clip = new AudioClip { name = clip };
        return audio;
    }

    static GameObject Camera()
    {
        var camera = Make("Main Camera");
        camera.tag = "MainCamera";
        return camera;
    }

    static void Shop()
    {
        Camera();
        var shop = Make("Carousel").AddComponent<RotateSelectAll>();
        float[] spots = { 0, 5, 0, -5 };
        // Tank i sits at x = spots[i], z = spots[(i + 1) % 4]: Topo at (0, 0, 5), Crab at (5, 0,
        // 0), Speedy Gonzales at (0, 0, -5) and Rex at (-5, 0, 0), a ring of radius 5 about the
        // origin.
        shop.play1 = Tanks.Select((name, i) => Make(name, null, spots[i], 0, spots[(i + 1) % 4])).ToArray();
        foreach (var tank in shop.play1) tank.AddComponent<RotateSelect>();
        (shop.nametank, shop.cost, shop.gold, shop.inftec) = (Label("Name"), Label("Cost"), Label("Gold"), Label("Specs"));
        (shop.nexta, shop.preva, shop.selec, shop.shure) = (Make("Next"), Make("Back"), Make("Select"), Make("Confirm"));
        // The confirm buttons start hidden.
        shop.shure.SetActive(false);
        (shop.cosTopo, shop.cosCrab, shop.cosSG, shop.cosRex) = (600, 900, 1200, 2000);
        shop.efectos = Sound(Make("Effects"), "confirm");
        shop.music = Sound(Make("Music"), "music");
    }

    static void Stage()
    {
        var camera = Camera();
        var spawn = camera.AddComponent<MasterSpawn>();
        // The spawner and its bonus sound source share the camera object.
        spawn.bonusplay = camera.AddComponent<AudioSource>();
        (spawn.audiobonus, spawn.audioGO) = (new AudioClip { name = "bonus" }, new AudioClip { name = "gameover" });
        spawn.origin = Make("Origin", null, 2, 0, 3).transform;
        (spawn.stageUI, spawn.gold) = (Label("Stage"), Label("Gold"));
        (spawn.numEnemys, spawn.bonus) = (3, 40);
        var target = Make("Target", null, 12, 1, 3).transform;
        // Prefabs in Tanks order; all of their muzzles aim at the one Target.
        spawn.players = Tanks.Select(name => Tank(name, target)).ToArray();
        Make("Smoke").AddComponent<SelftDestroy>().time = 3;
    }

    /// <summary>A prefab: kept inactive, spawned by MasterSpawn. Its muzzle aims at the target.</summary>
    static GameObject Tank(string name, Transform target)
    {
        var tank = Make(name);
        // Being inactive, the prefab gets no Awake or frame messages from the host until a copy is
        // made.
        tank.SetActive(false);
        tank.AddComponent<BoxCollider>();
        var health = tank.AddComponent<PlayerHealth>();
        // The health slider sits 2 above the tank and the turret 1 above it; the muzzle is 1 ahead
        // of the turret.
        health.m_Slider = Make("Health", tank.transform, 0, 2, 0).AddComponent<Slider>();
        health.explosionParticles = Make("Explosion", tank.transform).AddComponent<ParticleSystem>();
        health.explosionParticles.main.duration = 1;
        var turret = Make("Turret", tank.transform, 0, 1, 0);
        turret.AddComponent<RotTurret>();
        Make("Muzzle", turret.transform, 0, 0, 1).AddComponent<RotaFire>().postem = target;
        return tank;
    }

    /// <summary>A level of the card game with the given number of pairs; cards of a pair share a tag.</summary>
    static void Memory(int pairs)
    {
        var camera = Camera();
        camera.AddComponent<AudioSource>();
        var game = camera.AddComponent<Playing>();
        (game.parsound, game.winsound) = (new AudioClip { name = "pair" }, new AudioClip { name = "win" });
        // i / 2 + 1 groups the cards two by two: with two pairs, Card1 and Card2 get tag Pair1,
        // and Card3 and Card4 get Pair2.
        game.naipe = Enumerable.Range(0, 2 * pairs).Select(i => Card(i / 2 + 1, i)).ToArray();
        game.tempo = Make("Tempo");
        game.acerc = Make("Zoom");
        // The zoom image starts hidden.
        game.acerc.AddComponent<Image>().enabled = false;
        game.imagsound = Make("SoundToggle");
        game.imagsound.AddComponent<Toggle>();
    }

    static GameObject Card(int pair, int i)
    {
        // Cards lie 2 apart along x: 0, 2, 4 and so on.
        var card = Make("Card" + (i + 1), null, 2 * i, 0, 0);
        card.tag = "Pair" + pair;
        card.AddComponent<PushSelect>().card = card;
        // The host delivers OnMouseDown only to an object with an enabled BoxCollider or
        // BoxCollider2D, so this makes the card clickable.
        card.AddComponent<BoxCollider2D>();
        var face = card.AddComponent<SpriteRenderer>();
        (face.sprite, face.sortingOrder) = (new Sprite { name = "Face" + pair }, 7);
        return card;
    }
}
