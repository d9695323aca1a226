/*
 * Drives whole scenes with Play.Chase or Play.Load and advances time with Program.Run. The tests
 * move objects by hand, then check the minimap, the intro typing effect, hydrant and item
 * reactions, the screen marker, the visibility flag and the helicopter camera.
 */
using UnityEngine;
using Xunit;

public class SceneTests
{
    [Fact]
    public void MiniMapFollowsTheCarAndKeepsRadarPointsInRange()
    {
        GameRunCtrl run = Play.Chase();
        MiniMap map = run.ui.minimap;
        Transform criminal = Object.FindObjectOfType<CriminalCar>().transform;
        run.policeCar.transform.position = new Vector3(50, 0, 100);
        Program.Run(0.02f);
        // The car at world (50, 0, 100) maps to (1, 2) on the minimap. This is world x and z
        // divided by 50, and the map itself is shifted by the negated offset.
        Assert.Equal(new Vector3(1, 2, -0.1f), map.player.localPosition);
        Assert.Equal(new Vector3(-1, -2, 0), map.map.localPosition);
        RadarPoint point = Assert.Single(map.otherPlayers);
        Assert.Equal("mapplayerpoint", point.raderPointSprite.spriteName);
        // The distant criminal's radar point is clamped onto the mapRange circle (to 3 decimal
        // places) and uses the "mapplayerpoint" sprite.
        Assert.Equal(map.mapRange, ((Vector2)map.mapParent.InverseTransformPoint(point.radarPoint.position)).magnitude, 3);
        // The criminal now sits 10 units ahead of the car, so its point is expected to switch to
        // the "mapplayer" sprite.
        criminal.position = new Vector3(50, 0, 110);
        Program.Run(0.02f);
        Assert.Equal("mapplayer", point.raderPointSprite.spriteName);
        map.RemovePlay(criminal);
        Program.Run(0.02f);
        Assert.Empty(map.otherPlayers);
        // Unity's overloaded == reports a destroyed object as null.
        Assert.True(point.raderPointSprite == null);
    }

    [Fact]
    public void IntroTypesOutOncePerRun()
    {
        Play.Fresh();
        Play.Load("Cover");
        HelpDescription help = Object.FindObjectOfType<HelpDescription>();
        Program.Run(1);
        Assert.True(help.keyboardSoundEffect.isPlaying);
        // One second in, the first masker is at x 4, the second is partway between 1 and 1.6, and
        // the cursor follows the second.
        Assert.Equal(4, help.maskers[0].localPosition.x);
        Assert.InRange(help.maskers[1].localPosition.x, 1, 1.6f);
        Assert.Equal(help.maskers[1].localPosition, help.cursor.localPosition);
        Program.Run(1.2f);
        Assert.True(help == null);
        // The component is destroyed, but its fields can still be read, and the sound has been
        // silenced.
        Assert.Equal(0, help.keyboardSoundEffect.volume);
        Play.Load("Cover");
        // A second load of Cover in the same run shows no intro.
        Assert.Null(Object.FindObjectOfType<HelpDescription>());
    }

    [Fact]
    public void HydrantSpraysAndItemBodiesGoAwayAfterAHit()
    {
        Transform car = Play.Chase().policeCar.transform;
        HydrantCtrl hydrant = Object.FindObjectOfType<HydrantCtrl>();
        ItemBody box = Object.FindObjectOfType<ItemBody>();
        car.position = hydrant.transform.position;
        Program.Run(0.02f);
        Assert.False(hydrant.GetComponent<Rigidbody>().isKinematic);
        Assert.True(hydrant.par.isPlaying);
        // The spray starts and is detached from the hydrant.
        Assert.Null(hydrant.par.transform.parent);
        car.position = box.transform.position;
        Program.Run(5);
        car.position = Vector3.zero;
        Program.Run(0.02f);
        // The box is touched again after the car steps away for one frame. After 5.1 more seconds,
        // the hydrant, its spray and the box are all destroyed.
        car.position = box.transform.position;
        Program.Run(5.1f);
        Assert.True(hydrant == null && hydrant.par == null && box == null);
    }

    [Fact]
    public void MarkerIsInCameraAndHeliCameraHelpers()
    {
        GameRunCtrl run = Play.Chase();
        Transform criminal = Object.FindObjectOfType<CriminalCar>().transform;
        Transform marker = new GameObject("Marker").transform;
        run.ui.ShowSceneUI(criminal, marker, Vector3.zero);
        // ShowSceneUI places the marker at z -900.
        Assert.Equal(-900, marker.position.z);
        Assert.True(criminal.GetComponent<IsInCamera>().isRendering);
        criminal.position = new Vector3(0, 0, -100);
        Program.Run(0.06f);
        Assert.False(criminal.GetComponent<IsInCamera>().isRendering);
        HeliCamera heli = Object.FindObjectOfType<HeliCamera>();
        heli.transform.position = new Vector3(10, 20, 0);
        Program.Run(0.02f);
        // The helicopter camera is expected to face the criminal car.
        Assert.Equal((criminal.position - heli.transform.position).normalized, heli.transform.forward);
    }
}
