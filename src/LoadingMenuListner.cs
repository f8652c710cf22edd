using UnityEngine;

/// <summary>
/// The "MenusNew/Loading" screen: it reloads the level once it opens.
/// </summary>
public class LoadingMenuListner : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(SingeltonBase<MenuManager>.Instance.LoadScene(1f));
    }
}
