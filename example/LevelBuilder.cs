/*
 * Builds one level prefab out of named objects, each floor piece, hazard and pickup a
 * BoxCollider2D box carrying the game's components with their inspector fields set in code. Build
 * lays the pieces out along x from the constants below, puts the solid pieces on
 * SceneBuilder.GroundLayer so the player's collision mask meets them, and makes the finished root
 * an asset through Engine.MakeAsset; the turret's bullet becomes an asset of its own. Every
 * chapter and level gets the same layout; only chapter 1 level 1 adds the tutorial.
 */
using System;
using UnityEngine;

/// <summary>
/// The small test levels, one prefab per chapter and level. The floor's top is at y = 0 and the
/// player starts at x = 0; a run at slider 50 (20 units a second) crosses three stars, the broken
/// tile, the moving platform, a checkpoint, the camera-lock zone, the gray area and reaches the door
/// at DoorX without jumping. The hazards hang above the running player, where a jump at the wrong
/// moment meets them; the air-jump pickup hangs where a jump reaches it. Level 1-1 also holds the
/// tutorial.
/// </summary>
public static class LevelBuilder
{
    /// <summary>
    /// Build places the door, checkpoint, stars, broken tile, platform, first spike and air-jump
    /// pickup at these x values, so changing one here moves that object in every level.
    /// </summary>
    public const float DoorX = 190;
    public const float CheckPointX = 110;
    public static readonly float[] StarX = { 20, 40, 120 };
    public const float BrokenTileX = 62;
    public const float PlatformX = 95;
    public const float SpikeX = 30;
    public const float AirJumpX = 172;

    public static GameObject Build(int chapter, int level)
    {
        Transform root = new GameObject("Level" + chapter + "-" + level, typeof(LevelData)).transform;
        LevelData data = root.GetComponent<LevelData>();
        // The reset point stands half a unit above the floor's top at y = 0, the same spot
        // SceneBuilder gives the player at start.
        data.playerResetPos = new Vector2(0, 0.5f);
        // Three, one for each entry of StarX.
        data.totalCoins = 3;
        // At the 20 units a second of slider 50, the 190 units to the door take 9.5 seconds, under
        // this 15.
        data.timerToBeat = 15;

        // The solid pieces abut along x: floor -10 to 60, the broken tile 60 to 64, floor 64 to
        // 90, the platform 90 to 100, then floor 100.5 to 200. Each is one unit tall and centred
        // at y = -0.5, so its top is at y = 0.
        Ground(Box(root, "Floor", new Vector2(25, -0.5f), new Vector2(70, 1), false, typeof(SpriteRenderer)));
        BrokenTile(root);
        Ground(Box(root, "Floor", new Vector2(77, -0.5f), new Vector2(26, 1), false, typeof(SpriteRenderer)));
        Transform platform = Ground(Box(root, "MovingPlatform", new Vector2(PlatformX, -0.5f), new Vector2(10, 1), false, typeof(SpriteRenderer), typeof(MovingPlatformController)));
        MovingPlatformController mover = platform.GetComponent<MovingPlatformController>();
        // One local waypoint half a unit to the right, moved at speed 0.5.
        mover.localWaypoints = new[] { new Vector3(0.5f, 0, 0) };
        mover.speed = 0.5f;
        // Bit 8 shifted gives 256, a mask that selects only the player's layer.
        mover.passengerMask = 1 << SceneBuilder.PlayerLayer;
        Ground(Box(root, "Floor", new Vector2(150.25f, -0.5f), new Vector2(99.5f, 1), false, typeof(SpriteRenderer)));

        foreach (float x in StarX)
        {
            // Each star is a 1×1 trigger resting on the floor with its centre at y = 0.5, tagged
            // "Star", holding five sprite parts.
            Transform star = Box(root, "Star", new Vector2(x, 0.5f), Vector2.one, true, typeof(Collectible));
            star.gameObject.tag = "Star";
            star.GetComponent<Collectible>().animTime = 0.5f;
            for (int i = 0; i < 5; i++)
            {
                Part(star, "Part" + i, typeof(SpriteRenderer));
            }
        }

        Transform checkPoint = CheckPoint(root, CheckPointX);
        checkPoint.gameObject.tag = "Checkpoint";

        // A trigger 260 wide centred at x = 95 spans -35 to 225, wider than the whole level, and
        // sits twelve units below the floor.
        Box(root, "FallCheck", new Vector2(95, -12), new Vector2(260, 2), true, typeof(FallCheckScript));
        Box(root, "Spike", new Vector2(SpikeX, 2.6f), Vector2.one, true, typeof(SpriteRenderer), typeof(SpikeTriggerScript));

        // The rotating spike is a bare parent without a collider; the harmful part is its Arm
        // child box 1.5 below it, at y = 3. It gets no waypoints, a time of 2 and an end angle of
        // 360.
        Transform saw = Part(root, "RotatingSpike", typeof(RotatingSpikeScript));
        saw.localPosition = new Vector3(50, 4.5f, 0);
        RotatingSpikeScript sawScript = saw.GetComponent<RotatingSpikeScript>();
        sawScript.localWaypoints = new Vector3[0];
        sawScript.time = 2;
        sawScript.endAngle = 360;
        Box(saw, "Arm", new Vector2(0, -1.5f), Vector2.one, true, typeof(SpriteRenderer), typeof(SpikeTriggerScript));

        Box(root, "SpikeWheel", new Vector2(75, 3), Vector2.one, true, typeof(SpriteRenderer), typeof(SpikeTriggerScript), typeof(SpikeWheelAnimation))
            .GetComponent<SpikeWheelAnimation>().animTime = 0.5f;
        Box(root, "TimingSpike", new Vector2(85, 2.6f), Vector2.one, true, typeof(SpriteRenderer), typeof(SpikeTriggerScript), typeof(TimingSpike));

        // Same pattern: the moving parent has no collider and the spike child sits at its origin,
        // so the child follows it; the parent's single waypoint is one unit up.
        Transform movingSpike = Part(root, "MovingSpike", typeof(MovingObjects));
        movingSpike.localPosition = new Vector3(105, 3.5f, 0);
        movingSpike.GetComponent<MovingObjects>().localWaypoints = new[] { new Vector3(0, 1, 0) };
        Box(movingSpike, "Spike", Vector2.zero, Vector2.one, true, typeof(SpriteRenderer), typeof(SpikeTriggerScript));

        Turret(root);

        Transform rotator = Box(root, "MoveAndRotator", new Vector2(140, 4.5f), Vector2.one, true, typeof(SpriteRenderer), typeof(SpikeTriggerScript), typeof(MoveAndRotatorScript));
        rotator.GetComponent<MoveAndRotatorScript>().localWaypoints = new[] { new Vector3(4, 0, 0) };

        // The lock zone spans x 145 to 155 and y -2 to 8 and holds the camera's y at 3.
        CameraLockScript cameraLock = Box(root, "CameraLock", new Vector2(150, 3), new Vector2(10, 10), true, typeof(CameraLockScript)).GetComponent<CameraLockScript>();
        cameraLock.lockY = true;
        cameraLock.yVal = 3;
        Box(root, "GrayArea", new Vector2(160, 3), new Vector2(10, 6), true, typeof(GrayAreaScript));
        Box(root, "AirJump", new Vector2(AirJumpX, 2.2f), Vector2.one, true, typeof(SpriteRenderer), typeof(AirJumpScript)).gameObject.tag = "AirJump";

        Transform boss = Box(root, "Boss", new Vector2(182, 3.3f), Vector2.one, true, typeof(SpriteRenderer), typeof(BossScript));
        BossScript bossScript = boss.GetComponent<BossScript>();
        // Two waypoints, four units left and back at the start point, after a half-second start
        // delay.
        bossScript.localWaypoints = new[] { new Vector3(-4, 0, 0), Vector3.zero };
        bossScript.startDelay = 0.5f;
        bossScript.unitSpeed = 1;

        // A 1×2 door centred at y = 1 stands with its bottom on the floor's top.
        Box(root, "Door", new Vector2(DoorX, 1), new Vector2(1, 2), true, typeof(SpriteRenderer), typeof(EndDoor)).GetComponent<EndDoor>().animTime = 0.5f;

        if (chapter == 1 && level == 1)
        {
            Tutorial(root);
        }
        // Made an asset only after all children exist; the same root is returned for SceneBuilder
        // to register.
        Engine.MakeAsset(root.gameObject);
        return root.gameObject;
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the new object's local values, so positions
    /// set afterwards are relative to the parent.
    /// </summary>
    static Transform Part(Transform parent, string name, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        go.transform.SetParent(parent, false);
        return go.transform;
    }

    /// <summary>
    /// BoxCollider2D goes first in the component list, ahead of the caller's types, so every box
    /// has a collider of the given size; trigger boxes only detect overlaps, solid ones block.
    /// </summary>
    static Transform Box(Transform parent, string name, Vector2 position, Vector2 size, bool trigger, params Type[] types)
    {
        Type[] all = new Type[types.Length + 1];
        all[0] = typeof(BoxCollider2D);
        types.CopyTo(all, 1);
        Transform t = Part(parent, name, all);
        t.localPosition = position;
        BoxCollider2D box = t.GetComponent<BoxCollider2D>();
        box.size = size;
        box.isTrigger = trigger;
        return t;
    }

    static Transform Ground(Transform t)
    {
        // Puts the object on the layer PlayerController's collisionMask selects in SceneBuilder,
        // so the player collides with objects on this layer.
        t.gameObject.layer = SceneBuilder.GroundLayer;
        return t;
    }

    static void BrokenTile(Transform root)
    {
        // The tile's trigger is 4×1.4 with its centre lifted 0.2, so it spans y -1.0 to 0.4 and
        // reaches into the space where the player stands on it; the solid part is the separate 4×1
        // Ground child added at the end.
        Transform tile = Box(root, "BrokenTile", new Vector2(BrokenTileX, -0.5f), new Vector2(4, 1.4f), true, typeof(SpriteRenderer), typeof(BrokenTileScript));
        tile.gameObject.tag = "Broken";
        tile.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0.2f);
        BrokenTileScript script = tile.GetComponent<BrokenTileScript>();
        script.animTime = 0.1f;
        script.currentColor = Color.black;
        script.blinkColor = Color.white;
        Part(tile, "Body", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().color = Color.black;
        Transform pieces = Part(tile, "Pieces");
        // Four pieces at half scale, one at each corner of the tile.
        Vector2[] corners = { new Vector2(-1, 0.25f), new Vector2(1, 0.25f), new Vector2(-1, -0.25f), new Vector2(1, -0.25f) };
        foreach (Vector2 corner in corners)
        {
            Transform piece = Part(pieces, "Piece", typeof(SpriteRenderer));
            piece.localPosition = corner;
            piece.localScale = Vector3.one * 0.5f;
            piece.GetComponent<SpriteRenderer>().color = Color.black;
        }
        Ground(Box(tile, "Ground", Vector2.zero, new Vector2(4, 1), false));
    }

    static Transform CheckPoint(Transform parent, float x)
    {
        // A 1×3 trigger from the floor up to y = 3; the respawn point stored is (x, 0.5), the same
        // standing height as the level's reset point.
        Transform checkPoint = Box(parent, "Checkpoint", new Vector2(x, 1.5f), new Vector2(1, 3), true, typeof(CheckPointScript));
        checkPoint.GetComponent<CheckPointScript>().checkPointPos = new Vector2(x, 0.5f);
        Part(checkPoint, "Flag", typeof(SpriteRenderer));
        // The effect starts with x scale 0.
        Part(checkPoint, "Effect", typeof(SpriteRenderer)).localScale = new Vector3(0, 1, 1);
        return checkPoint;
    }

    static void Turret(Transform root)
    {
        // The bullet is its own root, not a child of the level, made an asset and handed to the
        // turret as a prefab; its collider is 0.5×0.5 with a spike script.
        Transform bullet = new GameObject("Bullet", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(SpikeTriggerScript)).transform;
        bullet.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        Engine.MakeAsset(bullet.gameObject);

        Transform turret = Box(root, "Turret", new Vector2(128, 3), Vector2.one, true, typeof(BulletScript));
        BulletScript script = turret.GetComponent<BulletScript>();
        Part(turret, "SpikeImage", typeof(SpriteRenderer));
        Part(turret, "Barrel", typeof(SpriteRenderer));
        Transform effect = Part(turret, "BulletEndEffect");
        for (int i = 0; i < 3; i++)
        {
            Part(effect, "Piece" + i, typeof(SpriteRenderer));
        }
        // The end effect, with three pieces, starts hidden; the empty BulletPool child becomes the
        // turret's reset object.
        effect.gameObject.SetActive(false);
        script.bulletResetObj = Part(turret, "BulletPool").gameObject;
        script.BulletPrefab = bullet.gameObject;
        // One waypoint ten units to the left, with objCounts 3, time 1 and a one-second bullet
        // delay.
        script.localWaypoints = new[] { new Vector3(-10, 0, 0) };
        script.time = 1;
        script.bulletDelayTime = 1;
        script.objCounts = 3;
        script.bulletEndEffectTime = 0.3f;
    }

    static void Tutorial(Transform root)
    {
        Transform tutorial = Box(root, "Tutorial", new Vector2(10, 3), new Vector2(10, 6), true, typeof(TutorialLevelManager));
        TutorialLevelManager t = tutorial.GetComponent<TutorialLevelManager>();
        // Sets the world, not the local, position, so the six texts sit at y = 5 and x 0, 12, 24,
        // 36, 48 and 60 wherever the tutorial box is.
        Transform Text(string name, float x)
        {
            Transform text = Part(tutorial, name, typeof(TextMesh));
            text.position = new Vector3(x, 5, 0);
            return text;
        }
        t.text1 = Text("Text1", 0);
        t.text2 = Text("Text2", 12);
        t.text3 = Text("Text3", 24);
        t.text4 = Text("Text4", 36);
        t.text5 = Text("Text5", 48);
        t.text6 = Text("Text6", 60);
        // Each of the first four texts has a reset x and a max x eight units further: 0 to 8, 12
        // to 20, 24 to 32, 36 to 44.
        t.text1MaxX = 8;
        t.text1ResetX = 0;
        t.text2ResetX = 12;
        t.text2MaxX = 20;
        t.text3ResetX = 24;
        t.text3MaxX = 32;
        t.text4ResetX = 36;
        t.text4MaxX = 44;
        // CheckPoint places its box by local position, which under the tutorial box at (10, 3)
        // would put it at (35, 4.5); the next line resets the world position to (25, 1.5), the
        // height of the level's own checkpoint.
        t.checkPoint1 = CheckPoint(tutorial, 25);
        t.checkPoint1.position = new Vector3(25, 1.5f, 0);
        t.checkPoint2 = CheckPoint(tutorial, 45);
        t.checkPoint2.position = new Vector3(45, 1.5f, 0);
        t.checkPointPos1 = new Vector2(25, 0.5f);
        t.checkPointPos2 = new Vector2(45, 0.5f);
        // The third respawn point is the level's own checkpoint at CheckPointX.
        t.checkPointPos3 = new Vector2(CheckPointX, 0.5f);
    }
}
