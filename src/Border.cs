/*
 * Trigger volume that respawns players who touch it and destroys vehicles, items and turrets that
 * enter it. In a networked room only the object's owner acts; offline or outside a room the local
 * copy acts.
 */
using System.Collections.Generic;
using UnityEngine;

public class Border : Photon.MonoBehaviour {
    public List<GameObject> collidersInside = new List<GameObject>();

    private void Start() {
    }

    private void Update() {
    }

    /// <summary>
    /// Runs every physics step while a collider stays inside. The list stops repeated handling of
    /// destroyed roots, and players are removed again at once.
    /// </summary>
    private void OnTriggerStay(Collider collider) {
        if (!collidersInside.Contains(collider.gameObject)) {
            if (collider.gameObject.tag == "Player") {
                collidersInside.Add(collider.gameObject);
                if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode) {
                    if (collider.GetComponent<PlayerMain>().photonView.isMine) {
                        PlayerMain.Instance.RespawnPlayer();
                        collidersInside.Remove(collider.gameObject);
                    }
                }
                else {
                    PlayerMain.Instance.RespawnPlayer();
                }
                collidersInside.Remove(collider.gameObject);
            }
            else if (
                GetPerent(collider.transform).tag == "Car" ||
                GetPerent(collider.transform).tag == "Item" ||
                GetPerent(collider.transform).tag == "Helicopter" ||
                GetPerent(collider.transform).tag == "Bike" ||
                GetPerent(collider.transform).tag == "AirCraft" ||
                GetPerent(collider.transform).tag == "Turel") {
                // Acts on the hierarchy's root, so a child collider such as a wheel destroys the
                // whole vehicle.
                GameObject thisgo = GetPerent(collider.transform).gameObject;

                collidersInside.Add(thisgo);


                if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode) {
                    // Ownership comes from ItemFunctions on the root, so each tagged root must
                    // carry it.
                    if (thisgo.GetComponent<ItemFunctions>().photonView.isMine) {
                        PhotonNetwork.Destroy(thisgo);
                    }
                }
                else {
                    Destroy(thisgo);
                }
            }
        }
    }

    /// <summary>
    /// Follows parent links recursively and returns the topmost transform, or the transform itself
    /// when it has no parent.
    /// </summary>
    Transform GetPerent(Transform tr) {
        if (tr.parent == null) {
            return tr;
        }
        else {
            return GetPerent(tr.parent);
        }
    }
}
