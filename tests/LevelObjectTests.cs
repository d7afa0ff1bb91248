/*
 * Plays level 1-2 through the shared PlayTest helpers and checks each level object as the player
 * reaches it. Each stage steers the player with slider, wait and jump commands, advances to an x
 * position with RunTo, then reads positions, velocities and object states straight from the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelObjectTests : PlayTest
{
    [Fact]
    public void LevelObjectsDoTheirPartWhenMet()
    {
        Play(2);
        // The boss has set off along its path.
        Assert.True(Level.Find("Boss").position.x < 181);
        Run("slider 50");
        RunTo(94.5f);
        // The moving platform carries a player standing still at its middle.
        Run("slider 0", "wait 0.1");
        Transform platform = Level.Find("MovingPlatform");
        // The offset is taken once the player stands still, so an unchanged offset 0.5 s later
        // shows the platform carried the player rather than the player sliding on it.
        float offset = Player.transform.position.x - platform.position.x;
        Run("wait 0.5");
        Assert.NotEqual(95, platform.position.x, 2);
        Assert.Equal(offset, Player.transform.position.x - platform.position.x, 3);
        Assert.Equal(0.5f, Player.transform.position.y, 3);

        // The camera-lock zone holds the camera's height through a jump.
        Run("slider 50");
        RunTo(146);
        Jump();
        Run("wait 0.2");
        Assert.True(Player.transform.position.y > 2);
        Assert.Equal(3, Camera.main.transform.position.y);

        // In the gray area the speed is kept in the air whatever the slider says, until landing.
        RunTo(156);
        Run("slider 0");
        float x = Player.transform.position.x;
        Run("wait 0.1");
        // A 2-unit advance in 0.1 s, checked to one decimal, means about 20 units a second is kept
        // after the slider dropped to 0.
        Assert.Equal(x + 2, Player.transform.position.x, 1);
        Assert.Equal(ColorsScript.Instance.grayAreaPlayer, Player.GetComponent<SpriteRenderer>().color);
        Run("wait 0.5");
        x = Player.transform.position.x;
        Run("wait 0.2");
        Assert.Equal(x, Player.transform.position.x);

        // A jump in the air does nothing until the air-jump pickup is taken; then it lifts again.
        Run("slider 50");
        RunTo(167);
        Jump();
        Run("wait 0.1");
        // The fall speed after the first jump is the baseline; an ignored second jump leaves the
        // next frame's velocity lower still as the fall goes on.
        float fall = Player.velocity.y;
        Jump();
        Engine.Step();
        Assert.True(Player.velocity.y < fall);
        // Steps at most 60 frames until the pickup has enabled air jumps; the next assert checks
        // that the pickup object was switched off.
        for (int i = 0; i < 60 && !Player.AirJumpEnabled; i++)
        {
            Engine.Step();
        }
        Assert.False(Level.Find("AirJump").gameObject.activeSelf);
        Run("wait 0.2");
        Assert.True(Player.velocity.y < 0);
        Jump();
        Assert.True(Player.velocity.y > 10);
    }

    [Fact]
    public void AFastForwardTurretResetInItsWarmUpFiresOnceASecond()
    {
        Launch();
        PlayerPrefManager.Instance.SetLevelUnlocked(1, 2);
        Launch();
        // The flag is set on the loaded level asset before PlayLevel, so a turret built from that
        // asset carries it.
        Resources.Load<GameObject>("Levels/1/2").transform.Find("Turret").GetComponent<BulletScript>().fastForward = true;
        PlayLevel(1, 2);
        GameManager.Instance.HandlePlayerDeath();
        Run("wait 4.5");
        Transform turret = Level.Find("Turret");
        List<GameObject> bullets = new List<GameObject>();
        // Bullet clones may sit under the turret or under its BulletPool, so both parents are
        // searched.
        foreach (Transform parent in new[] { turret, turret.Find("BulletPool") })
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                if (parent.GetChild(i).name == "Bullet(Clone)") bullets.Add(parent.GetChild(i).gameObject);
            }
        }
        Assert.Equal(3, bullets.Count);
        int shots = 0;
        for (int frame = 0; frame < 240; frame++)
        {
            // Activity is snapshotted before each step; only an inactive-to-active change counts
            // as a shot, so a bullet that stays active is counted once.
            bool[] was = bullets.ConvertAll(b => b.activeSelf).ToArray();
            Engine.Step();
            for (int i = 0; i < bullets.Count; i++)
            {
                if (!was[i] && bullets[i].activeSelf) shots++;
            }
        }
        Assert.InRange(shots, 3, 5);
    }

    [Fact]
    public void ABrokenTileDropsAStoppedPlayerAndIsWholeAfterTheReset()
    {
        Play(2);
        Run("slider 50");
        RunTo(61);
        Run("slider 0", "wait 0.4");
        // The tile blinks and still bears the player, then breaks.
        Assert.Equal(0.5f, Player.transform.position.y, 3);
        Run("wait 0.8");
        Assert.Equal(1, UIScript.Instance.deathCount);
        Assert.True(CameraFollow.Instance.lockY);
        Assert.False(Level.Find("BrokenTile").gameObject.activeSelf);

        // Releasing the slider and waiting 1 s covers the reset; the tile must then be whole
        // again, with its collider and sprite on and Body back on the tile's own position.
        Run("pointer up slider", "wait 1");
        Transform tile = Level.Find("BrokenTile");
        Assert.True(tile.gameObject.activeSelf);
        Assert.True(tile.Find("Ground").GetComponent<BoxCollider2D>().enabled);
        Assert.True(tile.Find("Body").GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(tile.position, tile.Find("Body").position);
        Assert.False(CameraFollow.Instance.lockY);
        Run("slider 50");
        RunTo(66);
        Assert.Equal(0.5f, Player.transform.position.y, 3);
    }
}
