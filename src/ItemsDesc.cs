/*
 * Holds the table of pickup item types and serves static lookups that find it through a scene
 * object named itemsDesc. Pickups get a random type and icon from assignRandItem. On capture,
 * captureObject updates the static counters, spawns the item's effect, removes the pickup and
 * reports its id to the PowerupManager object, over RPC when networked.
 */
using UnityEngine;

public class ItemsDesc : MonoBehaviour {
    [System.Serializable]
    public class allItems {
        public string name;
        public GameObject itemObject;
        public GameObject itemEffect;
        /// <summary>
        /// Added to number1 each time an item of this type is captured.
        /// </summary>
        public float itemkeyValue = 1;
    }

    /// <summary>
    /// Found in Start and cleared in OnDestroy; while null, captures are not reported.
    /// </summary>
    static GameObject PowerupManager;

    /// <summary>
    /// Running sum of itemkeyValue over captures, while number2 counts captures; both are static
    /// and nothing here resets them.
    /// </summary>
    public static float number1 = 0f;
    public static float number2;
    public allItems[] items = new allItems[1];

    void Start() {
        PowerupManager = GameObject.Find("PowerupManager");
    }

    public static int getItemIndex(pickableObject obj) {
        GameObject descriptionObject = GameObject.Find("itemsDesc");
        ItemsDesc _itemsDesc = null;
        if (descriptionObject != null) {
            _itemsDesc = descriptionObject.GetComponent<ItemsDesc>();

            for (int i = 0; i < _itemsDesc.items.Length; i++) {
                // Names compare exactly and the first match wins; -1 means no itemsDesc object or
                // no match.
                if (_itemsDesc.items[i].name == obj.itemName) return i;
            }
        }

        return -1;
    }

    static allItems getItem(pickableObject obj) {
        GameObject descriptionObject = GameObject.Find("itemsDesc");
        ItemsDesc _itemsDesc = null;
        if (descriptionObject != null) {
            _itemsDesc = descriptionObject.GetComponent<ItemsDesc>();
            for (int i = 0; i < _itemsDesc.items.Length; i++) {
                if (_itemsDesc.items[i].name == obj.itemName) return _itemsDesc.items[i];
            }
        }

        return null;
    }

    public static void assignRandItem(pickableObject obj) {
        GameObject descriptionObject = GameObject.Find("itemsDesc");
        if (descriptionObject != null) {
            ItemsDesc _itemsDesc = descriptionObject.GetComponent<ItemsDesc>();
            if (_itemsDesc != null) {
                // The integer Range excludes its upper bound, so each index from 0 to Length-1 is
                // equally likely; the array needs at least one entry.
                int randomIndex = Random.Range(0, _itemsDesc.items.Length);
                allItems randItem = _itemsDesc.items[randomIndex];

                obj.itemName = randItem.name;

                GameObject itemIcon = (GameObject)Instantiate(randItem.itemObject, obj.transform.position, obj.transform.rotation);
                itemIcon.transform.parent = obj.transform; // item icon
            } 
        }
    }

    public static void captureObject(pickableObject obj) {
        allItems aItem = getItem(obj);
        if (aItem != null) {
            // For example, capturing items worth 1 and 2.5 from zero leaves number2 at 2 and
            // number1 at 3.5.
            number2++;
            number1 += aItem.itemkeyValue;

            Instantiate(aItem.itemEffect, obj.transform.position, Quaternion.AngleAxis(0f, Vector3.up));
        }

        int index = getItemIndex(obj);
        // The hash of the pickup's GameObject serves as the id sent to PowerupManager.
        int id = obj.gameObject.GetHashCode();

        obj.hideOrDestroy();

		if (PowerupManager != null)
        {
			// Networked games send the RPC to every peer; offline it is a local message.
			if (Network.isServer || Network.isClient) {
                PowerupManager.networkView.RPC("powerupCollected", RPCMode.All, id);
            }
            else {
                PowerupManager.SendMessage("powerupCollected", id, SendMessageOptions.DontRequireReceiver);
            }
        }
	}

    void OnDestroy() {
        PowerupManager = null;
    }
}
