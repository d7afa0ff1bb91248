/*
 * Tracks whether the Player-tagged object is inside this region by setting
 * SpeedPlayer.Instance.inGrayArea; leaving the region or disabling this component clears that flag
 * and sets the player's sprite color to black.
 */
using System;
using UnityEngine;

public class GrayAreaScript : MonoBehaviour {
    void Start() {
        // Trigger mode lets the player pass through and raises enter/exit callbacks instead of
        // collisions.
        GetComponent<BoxCollider2D>().isTrigger = true;
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.transform.tag.Equals("Player")) {
            SpeedPlayer.Instance.inGrayArea = true;
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        if (other.transform.tag.Equals("Player")) {
            SpeedPlayer.Instance.GetComponent<SpriteRenderer>().color = Color.black;
            SpeedPlayer.Instance.inGrayArea = false;
        }
    }

    void OnDisable() {
        SpeedPlayer.Instance.inGrayArea = false;
        SpeedPlayer.Instance.GetComponent<SpriteRenderer>().color = Color.black;
    }
}
