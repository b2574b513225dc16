/*
 * Spawns prefabColumns ahead of the player along z: whenever the last spawn point is less than 40
 * units ahead, one more copy is placed bosluk further on.
 */
using UnityEngine;

public class LevelManagerColumns : MonoBehaviour
{
    public Vector3 bosluk = new Vector3(0, 0, 18);

    public GameObject prefabColumns;

    Transform player;

    Vector3 lastAdded;

    [SerializeField]
    private float fark;

    void Start()
    {
        player = GameState.playerRigidBody.gameObject.transform;

        // With the defaults, the first column lands at z 68 once the player passes z 10.
        lastAdded = new Vector3(0, 0, 50);
    }

    void Update()
    {
        fark = lastAdded.z - player.position.z;

        if (fark < 40)//oyuncu yaklasma mesafesi
        {
            lastAdded += bosluk;

            GameObject go = Instantiate(prefabColumns);
            go.transform.position = lastAdded;
        }
    }
}
