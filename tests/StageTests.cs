/*
 * Drives stage scenes through the Play base's string commands, splitting waits to pin timings,
 * then checks spawned tanks, UI text, saved prefs, sounds and turret angles; each test seeds prefs
 * before its load.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests : Play
{
    [Fact]
    public void StageSpawnsItsOwnCopyOfTheSavedTank()
    {
        // Tank choice 1 must yield a Crab clone whose explosion and health slider hang under that
        // same copy.
        Do("pref tanques 1", "load ZTANK/Scenes/Select_SC_01");
        var tank = Get("Crab(Clone)");
        var health = tank.GetComponent<PlayerHealth>();
        Assert.Equal("(2.00, 0.00, 3.00)", tank.transform.position.ToString());
        Assert.Same(tank.transform, health.explosionParticles.transform.parent);
        Assert.Same(tank.transform, health.m_Slider.transform.parent);
        Assert.Equal(100, health.m_Slider.value);
        Assert.False(Of<Text>("Gold").enabled);
        // Stage text must be on at 0.98 seconds and off at 1.00.
        Do("wait 0.98");
        Assert.True(Of<Text>("Stage").enabled);
        Do("wait 0.02");
        Assert.False(Of<Text>("Stage").enabled);
    }

    [Fact]
    public void LastTankSpawnsHalfAUnitHigher()
    {
        Do("pref tanques 3", "load 2");
        // Choice 3 differs from choice 1 only in its 0.5 height.
        Assert.Equal("(2.00, 0.50, 3.00)", Get("Rex(Clone)").transform.position.ToString());
    }

    [Fact]
    public void ClearedStageCountsTheBonusThenSavesAndLoadsTheNext()
    {
        Do("pref Sound 1", "load 2", "call Main Camera Chekin", "wait 1");
        Assert.Equal(4, Of<MasterSpawn>("Main Camera").numEnemys);
        Assert.False(Of<Text>("Gold").enabled);
        // Zeroing the enemy count ends the stage; the scene still reads 2 after 2.38 seconds and 3
        // after 2.40.
        Do("set Main Camera numEnemys 0", "wait 0.06");
        Assert.Equal("GOLD 1", Text("Gold"));
        Assert.StartsWith("bonus ", Of<AudioSource>("Main Camera").played);
        Do("wait 2.32");
        Assert.Equal(2, Scene);
        Do("wait 0.02");
        Assert.Equal((3, 3, 1540), (Scene, Pref("Level"), Pref("Gold")));
    }

    [Fact]
    public void HigherSavedLevelIsKept()
    {
        Do("pref Level 5", "pref Gold 100", "load 2", "set Main Camera numEnemys 0", "wait 2.4");
        // A saved level of 5 outranks this stage's 3, and saved gold of 100 rises to 140.
        Assert.Equal((3, 5, 140), (Scene, Pref("Level"), Pref("Gold")));
    }

    [Fact]
    public void DeathExplodesAndRemovesTheTankBeforeTheExplosion()
    {
        Do("pref Sound 1", "load 2", "call Topo(Clone) TakeDamage 30");
        var tank = Get("Topo(Clone)");
        var explosion = tank.GetComponent<PlayerHealth>().explosionParticles;
        Assert.Equal(70, tank.GetComponent<PlayerHealth>().m_Slider.value);
        // 30 then 69.5 damage leaves 0.5 on the slider, yet death must already register.
        Do("call Topo(Clone) TakeDamage 69.5");
        Assert.True(Of<MasterSpawn>("Main Camera").diedP);
        Assert.False(tank.GetComponent<BoxCollider>().enabled);
        Assert.Null(explosion.transform.parent);
        Assert.True(explosion.isPlaying);
        Do("wait 0.02");
        Assert.Equal(("G A M E  O V E R", "gameover "), (Text("Gold"), Of<AudioSource>("Main Camera").played));
        Do("wait 0.16");
        // The tank survives 0.18 seconds and is gone by 0.20, while its detached explosion lasts
        // until 1.00.
        Assert.True(tank);
        Do("wait 0.02");
        Assert.False(tank);
        Assert.True(explosion.gameObject);
        Do("wait 0.8");
        Assert.False(explosion.gameObject);
    }

    [Fact]
    public void TurretTurnsTowardTheStickOutsideTheDeadZoneWhileItsMuzzleAimsAtTheTarget()
    {
        Do("load 2", "axis Horizontal Turret 0.05", "axis Vertical Turret -0.05", "wait 0.1");
        // Stick values of 0.05 leave the turret at 0.
        Assert.Equal(0, Turn("Turret"));
        Do("axis Horizontal Turret 0", "axis Vertical Turret 1", "wait 0.04");
        Assert.InRange(Turn("Turret"), 356, 357);
        Do("wait 5");
        // The last argument compares at one decimal place.
        Assert.Equal(270, Turn("Turret"), 1);
        Assert.Equal(90, Turn("Muzzle"), 1);
    }

    [Fact]
    public void SmokeIsGoneItsTimeAfterStart()
    {
        Do("load 2");
        var smoke = Get("Smoke");
        Do("wait 2.98");
        Assert.True(smoke);
        Do("wait 0.02");
        // Smoke exists at 2.98 seconds, not at 3.00.
        Assert.False(smoke);
    }
}
