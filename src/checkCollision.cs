/*
 * Latches collision to true on the first 2D contact with an obstacle-tagged object; it is not
 * cleared afterwards.
 */
using UnityEngine;

public class checkCollision : MonoBehaviour {
    public bool collision;
    void Start () {
        collision = false;

    }

    private void OnCollisionEnter2D(Collision2D c)
    {
        if (c.gameObject.tag == Constants.OBSTACLE_TAG)
        {
            
            collision = true;
        }
    }

}
