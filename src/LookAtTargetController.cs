/*
 * Keeps this object facing a start point picked from the saved level, easing toward it each frame
 * when smooth is set, otherwise snapping.
 */
using UnityEngine;

public class LookAtTargetController : MonoBehaviour
{
    public Transform Target;
    public bool smooth = true;
    public float damping = 6.0f;

    void Start()
    {
        // The saved level is one-based, so LevelSelected 1 picks StartingPoint[0].
        Target = GameObject.Find("ScriptManager").GetComponent<Game_Manager>().StartingPoint[PlayerPrefs.GetInt("LevelSelected") - 1].gameObject.transform;

    }

    // Update is called once per frame
    void Update()
    {
        if (Target != null)
            {
            if (smooth)
            {
                Quaternion lookDirection = Quaternion.LookRotation(Target.position - transform.position);
                // Each frame covers damping × deltaTime of the remaining turn, about 10% at 6 and
                // 60 fps.
                transform.rotation = Quaternion.Slerp(transform.rotation, lookDirection, Time.deltaTime * damping);
            }
            else
            {
                transform.LookAt(Target);
            }
        }
    }
}
