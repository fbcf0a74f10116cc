/*
 * Tracks whether any camera currently renders this object, using Unity's visibility callbacks.
 */
using UnityEngine;

public class isVisible : MonoBehaviour {

    public bool visible;

	// Use this for initialization
	void Start () {
        visible = true;
	}

    public void OnBecameInvisible()
    {
        visible = false;
    }
    
    public void OnBecameVisible() {
        visible = true;
    }

}
