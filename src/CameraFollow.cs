using UnityEngine;


public class CameraFollow : MonoBehaviour {

    public GameObject target;
    Transform targetPos;
    // Use this for initialization
    void Start() {
        initCameraTarget();
    }


    // Update is called once per frame
    void Update() {
        if (targetPos != null)
        {
            // Keeps the camera's own z so it stays in front of the scene, and sits 3 units below
            // the target.
            transform.position = new Vector3(targetPos.position.x, targetPos.position.y - 3f, transform.position.z);
        }
    }

    public void initCameraTarget()
    {
        // Throws if target is unassigned; until this runs, Update leaves the camera still.
        targetPos = target.transform;
    }
}
