// Stand-in for the iTween animation plug-in, written for this project: only MoveTo, a straight move of
// the object to the point over the given time, frame by frame.
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float start, duration;

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        while (target.GetComponent<iTween>() != null) Destroy(target.GetComponent<iTween>());
        var tween = target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = position;
        tween.start = Time.time;
        tween.duration = time;
    }

    void Update()
    {
        var done = System.Math.Min(1f, (Time.time - start) / duration);
        transform.position = from + (to - from) * done;
        if (done >= 1f) Destroy(this);
    }
}
