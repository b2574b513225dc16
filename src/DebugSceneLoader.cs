/*
 * Loads hedef_sahne only after the click handler has run hedef_say times, then resets the counter.
 * With hedef_say 5, clicks 1 to 4 log their progress and the fifth loads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class DebugSceneLoader : MonoBehaviour
{
    int sayac = 0;
    public int hedef_say;
    public string hedef_sahne;
    public void On_DebugSceneLoaderClick()
    {
        sayac += 1;
        if (sayac >= hedef_say)
        {
            sayac = 0;
            SceneManager.LoadScene(hedef_sahne);
        }
        else
        {
            Debug.LogWarning("On_DebugSceneLoaderClick: " + sayac + "/"+hedef_say + " "+hedef_sahne+" ");
        }
    }
}
