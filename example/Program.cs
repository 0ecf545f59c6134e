// The start: does the engine's part. It builds the scene in code, sends Awake to every object,
// then Start, then moves the player and sends Update each frame.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

GameObject gameManager = new GameObject("GameManager");
gameManager.AddComponent<GameManager>();
GameObject player = new GameObject("Player");
player.AddComponent<PlayerController>();
// Kept for the exit sent below: EnterMechanic invokes its event only when the collider's object
// has a PlayerController, as this one does.
Collider playerCollider = player.AddComponent<Collider>();

GameObject buildings = new GameObject("Buildings");
Wifi wifiA = AddBuilding("Building A", 0, true);
Wifi wifiB = AddBuilding("Building B", 20, true);
// The Shop gets neither EnterMechanic nor Wifi, and its null result is dropped, but it still
// becomes a child of Buildings.
AddBuilding("Shop", 40, false);

GameObject icon = new GameObject("WifiIcon");
Image image = icon.AddComponent<Image>();
WifiImage wifiImage = icon.AddComponent<WifiImage>();
wifiImage.Buildings = buildings.transform;
for (int bars = 0; bars <= 5; bars++) {
    wifiImage.WifiSprites.Add(new Sprite { name = bars + " bars" });
}

// Send reads this captured local, so it must be set before the first Send; array order is the
// order each message reaches the objects, and the Shop is left out.
GameObject[] scene = { gameManager, player, buildings, wifiA.gameObject, wifiB.gameObject, icon };
Send("Awake");
Send("Start");

// With A at x 0 and B at 20, the first six points lie 20, 14, 11, 9, 6 and 2 from A; x 14 and 6
// lie 6 and 14 from B.
foreach (float x in new float[] { -20, -14, -11, -9, -6, -2, 14, 6 }) {
    player.transform.position = new Vector3(x, 0, 0);
    Send("Update");
    Print("player at x = " + x);
}

wifiB.gameObject.SendMessage("OnTriggerExit", playerCollider);
Print("player left Building B");
Send("Update");
Print("next frame");
player.transform.position = new Vector3(14, 0, 0);
Send("Update");
Print("player at x = 14");

File file = new File { Size = 50 };
IEnumerator download = wifiA.StartDownload(file);
// The stub's WaitForSeconds does not wait, so this loop runs the whole download at once.
while (download.MoveNext()) {
}
Console.WriteLine("File: " + file.Downloaded + " of " + file.Size + ", " + file.CurFileState);

Console.WriteLine("Gizmos of Building A:");
wifiA.gameObject.SendMessage("OnDrawGizmosSelected");

Wifi AddBuilding(string name, float x, bool hasWifi) {
    GameObject building = new GameObject(name);
    building.transform.position = new Vector3(x, 0, 0);
    building.transform.SetParent(buildings.transform);
    if (!hasWifi) {
        return null;
    }
    building.AddComponent<EnterMechanic>();
    return building.AddComponent<Wifi>();
}

void Send(string methodName) {
    foreach (GameObject gameObject in scene) {
        gameObject.SendMessage(methodName);
    }
}

void Print(string step) {
    Console.WriteLine(step + ": Building A " + wifiA.Index + ", Building B " + wifiB.Index + ", icon " + image.sprite?.name);
}
