/*
 * A single chat line that destroys its own GameObject once the seconds given to StartDestroy have
 * passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatTextItem : MonoBehaviour {
    public Text chatText;

    public void StartDestroy(float sec)
    {
        Invoke("_Destroy", sec);
    }

    private void _Destroy()
    {
        Destroy(this.gameObject);
    }

}
