/*
 * Shows one Wifi sprite for the strongest signal among the Wifi components on the direct children
 * of Buildings. Start collects them and subscribes SetSprite to all five bar events, so the sprite
 * follows each Wifi's Index. Leaving a building through its EnterMechanic removes that Wifi and
 * shows the empty sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WifiImage : MonoBehaviour
{
    [Header("Setting")]
    public Transform Buildings;
    public List<Sprite> WifiSprites; // 0 None, 1 Weakest, 2 Weak, 3 Mid, 4 Strong, 5 Strongest

    [Header("References")]
    public int IndexStored;
    private Image image;
    private List<Wifi> wifiList = new List<Wifi>();

    void Start() {
        image = GetComponent<Image>();
        GetBuilding();

        foreach (Wifi wifi in wifiList) {
            wifi.OnFirstBarEnter.AddListener(SetSprite);
            wifi.OnSecondBarEnter.AddListener(SetSprite);
            wifi.OnThirdBarEnter.AddListener(SetSprite);
            wifi.OnForthBarEnter.AddListener(SetSprite);
            wifi.OnFifthBarEnter.AddListener(SetSprite);

            wifi.GetComponent<EnterMechanic>().OnExitEvent.AddListener(() => Reset(wifi));
        }
    }

    void GetBuilding() {
        foreach (Transform BuildingTF in Buildings) {
            Wifi wifi = BuildingTF.GetComponent<Wifi>();
            if(wifi != null) {
                wifiList.Add(wifi);
            }
        }
    }

    /// <summary>
    /// Takes the highest Index over all tracked Wifis, so WifiSprites needs entries 0 to 5.
    /// </summary>
    void SetSprite() {

        int index = 0;
        foreach(Wifi wifi in wifiList) {
            if (index < wifi.Index) {
                index = wifi.Index;
            }
        }
        IndexStored = index;
        image.sprite = WifiSprites[index];
    }

    /// <summary>
    /// Breaking right after Remove stops the foreach before it moves on over the changed list,
    /// which would throw.
    /// </summary>
    void Reset(Wifi exited) {
        foreach(Wifi wifi in wifiList) {
            if(wifi == exited) {
                wifiList.Remove(wifi);
                break;
            }
        }

        IndexStored = 0;
        image.sprite = WifiSprites[IndexStored];
    }

}
