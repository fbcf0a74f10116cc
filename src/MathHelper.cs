/*
 * Helpers built on UnityEngine.Random for choosing spawn points and items, plus small builders for
 * a timed line and a density-scaled GUI style. No state is kept between calls.
 */
using UnityEngine;

public class MathHelper : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// x is uniform within ±widthOrtographic of the reference point, y is lowered by
    /// heightOrtographic and z is forced to 0. The next method is identical except that it raises
    /// y.
    /// </summary>
    public Vector3 getRandomPositionObstacle(Vector3 positionPlayer, float widthOrtographic, float heightOrtographic)
    {
        return new Vector3(Random.Range(positionPlayer.x - widthOrtographic, positionPlayer.x + widthOrtographic), positionPlayer.y - heightOrtographic, 0);
    }

    public Vector3 getRandomRectTransformPositionObstacle(Vector3 positionPlayer, float widthOrtographic, float heightOrtographic)
    {
        return new Vector3(Random.Range(positionPlayer.x - widthOrtographic, positionPlayer.x + widthOrtographic), positionPlayer.y + heightOrtographic, 0);
    }

    public void drawLine(Vector3 start, Vector3 end, Color color,
        float duration = 0.2f,
        float widthLine = 0.1f, Material material = null)
    {
        GameObject myLine = new GameObject();
        myLine.transform.position = start;
        myLine.AddComponent<LineRenderer>();
        LineRenderer lr = myLine.GetComponent<LineRenderer>();
        lr.material = material;
        lr.startColor = color;
        lr.endColor = color;
        lr.startWidth = widthLine;
        lr.endWidth = widthLine;
        lr.SetPosition(0, start);
        lr.SetPosition(1, end);
        GameObject.Destroy(myLine, duration);
    }

    public bool randomTrueFalse()
    {
        // The int overload excludes its maximum, so the result is 0 or 1 with equal odds.
        int random = Random.Range(0, 2);
        if (random == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public GameObject randomListInterval(GameObject[] arrayObjects)
    {

        // Indices run from 0 to Length-1. An empty array yields 0, and indexing it fails.
        int randomValue = Random.Range(0, arrayObjects.Length);

        return arrayObjects[randomValue];
    }
	
	public GUIStyle configGuiStyle(Font font)
	{
		GUIStyle guiStyle  = new GUIStyle();
		guiStyle.font = font;
		guiStyle.normal.textColor = Color.white;
		guiStyle.alignment = TextAnchor.MiddleCenter;
		// For example, at 300 dpi the middle branch gives size 45. A dpi reported as 0 (unknown)
		// falls through to 40.
		if (Screen.dpi > 320) {
			guiStyle.fontSize = 50;
		} else if (Screen.dpi > 240) {
			guiStyle.fontSize = 45;
		} else {
			guiStyle.fontSize = 40;
		}

		return guiStyle;
	}
    
}
