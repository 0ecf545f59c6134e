/*
 * Checks Wifi and WifiImage on the scene the constructor builds; the constructor sends Awake and
 * leaves Start to each test, so a test can alter the scene or a Wifi first. xUnit makes a new
 * instance, and so a new scene, per test, and each constructor's Awake resets the static Instance
 * fields. Frame moves the player along x and sends Update, and sprite names equal their list
 * positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test builds the scene as the start does: Wifi at x 0 and 20, radius 10.
public class WifiTests {
    private readonly List<GameObject> scene = new List<GameObject>();
    private readonly GameObject gameManager = new GameObject("GameManager");
    private readonly GameObject player = new GameObject("Player");
    private readonly GameObject buildings = new GameObject("Buildings");
    private readonly Wifi wifiA;
    private readonly Wifi wifiB;
    private readonly Image image;

    public WifiTests() {
        gameManager.AddComponent<GameManager>();
        player.AddComponent<PlayerController>();
        wifiA = AddBuilding(0);
        wifiB = AddBuilding(20);
        new GameObject("Shop").transform.SetParent(buildings.transform);
        GameObject icon = new GameObject("WifiIcon");
        image = icon.AddComponent<Image>();
        WifiImage wifiImage = icon.AddComponent<WifiImage>();
        wifiImage.Buildings = buildings.transform;
        for (int bars = 0; bars <= 5; bars++) {
            wifiImage.WifiSprites.Add(new Sprite { name = bars.ToString() });
        }
        scene.AddRange(new[] { gameManager, player, buildings, wifiA.gameObject, wifiB.gameObject, icon });
        Send("Awake");
    }

    private Wifi AddBuilding(float x) {
        GameObject building = new GameObject("Building");
        building.transform.position = new Vector3(x, 0, 0);
        building.transform.SetParent(buildings.transform);
        building.AddComponent<EnterMechanic>();
        return building.AddComponent<Wifi>();
    }

    private void Send(string methodName) {
        foreach (GameObject gameObject in scene) {
            gameObject.SendMessage(methodName);
        }
    }

    private void Frame(float x) {
        player.transform.position = new Vector3(x, 0, 0);
        Send("Update");
    }

    [Fact]
    public void DistanceTurnsIntoBars() {
        Send("Start");
        // Frame(-distance) puts the player that far from A and distance plus 20 from B.
        foreach ((float distance, int bars) in new[] { (20f, 0), (14f, 1), (11f, 2), (9f, 3), (6f, 4), (2f, 5) }) {
            Frame(-distance);
            Assert.Equal(bars, wifiA.Index);
        }
    }

    [Fact]
    public void BandEdgeGivesNoBars() {
        Send("Start");
        // After x -2, which the first test pairs with 5 bars, each exact edge distance must read
        // 0.
        Frame(-2);
        foreach (float edge in new[] { 5f, 7.5f, 10f, 12.5f, 15f }) {
            Frame(-edge);
            Assert.Equal(0, wifiA.Index);
        }
    }

    [Fact]
    public void NothingCountsBeforeTheGameStarts() {
        // Removed after the constructor's Awake, so GameManager.Instance is set, but with no Start
        // its CurState keeps its default.
        scene.Remove(gameManager);
        Send("Start");
        Frame(-2);
        Assert.Equal(0, wifiA.Index);
    }

    [Fact]
    public void TutorialHandlerLetsListenersHearABarOnce() {
        wifiA._TutorialHandler = new GameObject("Tutorial").AddComponent<TutorialHandler>();
        int heard = 0;
        wifiA.OnFifthBarEnter.AddListener(() => heard++);
        Send("Start");
        Frame(-2);
        // A second frame at the same spot must not reach the listener again.
        Frame(-2);
        Assert.Equal(1, heard);
    }

    [Fact]
    public void IconShowsStrongestBarOfAllSources() {
        Send("Start");
        // x 6 is 6 from A and 14 from B, which the first test pairs with 4 and 1 bars; the icon
        // must show the larger.
        Frame(6);
        Assert.Equal("4", image.sprite.name);
    }

    [Fact]
    public void LeavingABuildingDropsItsSource() {
        Collider playerCollider = player.AddComponent<Collider>();
        Send("Start");
        Frame(6);
        wifiB.gameObject.SendMessage("OnTriggerExit", new GameObject("Other").AddComponent<Collider>());
        Assert.Equal("4", image.sprite.name);
        wifiB.gameObject.SendMessage("OnTriggerExit", playerCollider);
        Assert.Equal("0", image.sprite.name);
        Frame(6);
        Assert.Equal("4", image.sprite.name);
        // A alone gives 1 at 14 away, while B, 6 away, would give 4, so B must stay dropped after
        // further frames.
        Frame(14);
        Assert.Equal("1", image.sprite.name);
    }

    [Fact]
    public void DownloadEndsOnceTheFileIsComplete() {
        File file = new File { Size = 50 };
        IEnumerator download = wifiA.StartDownload(file);
        // Starting at 1 makes chunks one more than the yields; the bounds allow 6 to 10 per chunk:
        // 50 needs at least 5 chunks at 10 and at most 9 at 6.
        int chunks = 1;
        while (download.MoveNext()) {
            Assert.IsType<WaitForSeconds>(download.Current);
            chunks++;
        }
        Assert.Equal(FileState.FinishDownload, file.CurFileState);
        Assert.InRange(chunks, 5, 9);
        Assert.InRange(file.Downloaded, Math.Max(50, chunks * 6), chunks * 10);
    }

    [Fact]
    public void GizmosDrawTheFiveBandEdges() {
        System.IO.StringWriter output = new System.IO.StringWriter();
        Console.SetOut(output);
        // Radius 4 expects spheres at 2 to 6, half to one and a half times it; at radius 10 that
        // gives the 5 to 15 edges tested above.
        wifiA.wifiRadius = 4;
        wifiA.gameObject.SendMessage("OnDrawGizmosSelected");
        Assert.Equal("radius 2|radius 3|radius 4|radius 5|radius 6|", output.ToString().Replace("Wire sphere, ", "").Replace(Environment.NewLine, "|"));
    }
}
