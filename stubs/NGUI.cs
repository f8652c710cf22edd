// Stand-in for NGUI, the game's user-interface library: widgets hold their text and sprite names,
// nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
}

public class UIPanel : MonoBehaviour { }

public class UIPlaySound : MonoBehaviour { }

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
