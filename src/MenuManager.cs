using System.Collections;
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Waits the given seconds, then loads the gameplay scene again.
    /// </summary>
    public IEnumerator LoadScene(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Application.LoadLevel(Application.loadedLevel);
    }
}
