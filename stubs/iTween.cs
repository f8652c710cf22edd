// Stand-in for iTween, the tweening library: MoveFrom puts the object at the given x and moves it
// back to where it was, linearly, over "time" seconds.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutCubic }

    Vector3 from, to;
    float duration, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveFrom(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.to = target.transform.position;
        tween.from = new Vector3(System.Convert.ToSingle(args["x"]), tween.to.y, tween.to.z);
        tween.duration = System.Convert.ToSingle(args["time"]);
        target.transform.position = tween.from;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = System.Math.Min(1f, elapsed / duration);
        transform.position = from + (to - from) * t;
        if (t >= 1f) Destroy(this);
    }
}
