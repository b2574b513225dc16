/*
 * Lays prefabColumns along z in front of the player, adding one copy per frame while the last
 * spawn point is under 40 units ahead, each one bosluk past the previous.
 */
using UnityEngine;

public class LevelManagerColumnsAdvanced : MonoBehaviour
{
    public Vector3 bosluk = new Vector3(0, 0, 18);
    public GameObject prefabColumns;

    Transform player;

    Vector3 lastAdded;

    [SerializeField]
    private float fark;

    // Use this for initialization
    void Start()
    {
        player = GameState.playerRigidBody.gameObject.transform;

        lastAdded = new Vector3(0, 0, 50);
    }

    // Update is called once per frame
    void Update()
    {
        // A player far ahead is caught up one column per frame. For example, a player at z 100
        // with lastAdded at 50 gets columns at 68, 86, 104, 122 and 140, and spawning stops when
        // fark reaches 40.
        fark = lastAdded.z - player.position.z;

        if (fark < 40)//oyuncu yaklasma mesafesi
        {
            lastAdded += bosluk;

            GameObject go = Instantiate(prefabColumns);
            go.transform.position = lastAdded;
        }
    }

}
