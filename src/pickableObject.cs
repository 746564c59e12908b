/*
 * A collectible that spins while visible and is captured when a car touches it, either by
 * collision or through a trigger hit by a collider two levels below the car. Capture goes through
 * ItemsDesc.captureObject, which hides or destroys it, and Boost and Food items then act on the
 * car root. Unnamed items get a random type at Start.
 */
using UnityEngine;

public class pickableObject : MonoBehaviour {
	[HideInInspector] public string itemName;
    float timeToShow;
    public float hideDuration = 0;
    public Vector3 rotateSpeed = Vector3.zero;
    public Vector2 boostForce = new Vector2(20, 2);

    RacingSystem system;
    CommentaryManager commentaryManager;

    void Start() {
        // Only unnamed pickups are randomised, so a name set beforehand is kept.
        if (itemName == string.Empty)
            ItemsDesc.assignRandItem(this);

        system = FindObjectOfType(typeof(RacingSystem)) as RacingSystem;

        GameObject obj = GameObject.Find("CommentaryManager");
        if (obj != null) {
	        commentaryManager = obj.GetComponent<CommentaryManager>();
		}
    }
	
	void OnCollisionEnter(Collision collision) {
        print("OnCollisionEnter  " + collision);
		var behave = collision.gameObject.GetComponent<CarControl>();
		if(behave != null) {
			ItemsDesc.captureObject(this);
		}
	}

    void OnTriggerEnter(Collider other) {
        // A hidden pickup has its collider off, so it cannot be collected again.
        if (!collider.enabled) return;

        var parent = other.transform.parent;
        if (parent == null) return;

        // The car is expected two levels above the touching collider; other layouts are ignored.
        var root = parent.parent;
		
		if (root == null) return;

        var behave = root.GetComponent<CarControl>();
        if(behave == null) return;
        ItemsDesc.captureObject(this);
        
		if (itemName == "Boost") {
			ApplyBoost ab = root.GetComponent<ApplyBoost>();
			if (ab == null) {
				// Added disabled, and initialised when it has no system yet, before boosting.
				ab = root.gameObject.AddComponent<ApplyBoost>();
				ab.enabled = false;
			}
			if (ab.system == null){
				ab.Init();
			} 
    		ab.Boost(4f);
		}
        else if (itemName == "Food") {
            // Sent to the pickup itself with the car's root Transform as argument.
            gameObject.SendMessage("ProcessFoodFor", root, SendMessageOptions.DontRequireReceiver);
        }
	}

    void Update() {
        if (!visible) return;

        transform.rotation *= Quaternion.Euler(rotateSpeed * Time.deltaTime);
    }

    /// <summary>
    /// Uses the Renderer when present, else a UITextureDynamic; setting it also turns the collider
    /// on or off.
    /// </summary>
    bool visible {
        get {
            if (renderer == null) {
                var obj = GetComponent<UITextureDynamic>();
                return obj != null && obj.enabled;
            }
            return renderer.enabled;
        }
        set {
            if (renderer == null) {
                var rend = GetComponent<UITextureDynamic>();
                if (rend != null) { rend.enabled = value; }
            }
            else {
                renderer.enabled = value;
            }
            
            collider.enabled = value;
        }
    }

    public void hideOrDestroy() {

        visible = false;

        timeToShow = hideDuration;

        // Networked pickups are destroyed only when they have a networkView, with their buffered
        // RPCs removed first.
        if (Network.isClient || Network.isServer) {

			if (gameObject.networkView) {
                Network.RemoveRPCs(gameObject.networkView.viewID);
                Network.Destroy(gameObject);
            }
        }
        else {
            Destroy(gameObject);
        } 
    }
}
