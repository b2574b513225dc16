/*
 * Marks the start box nearest the local player and reports a death when a networked player enters
 * that box's trigger. Start gathers every BaslangicKutu and defers the distance check by 0.001
 * seconds through Invoke. Each instance then stores the nearest box in its own baslangicKutu
 * field, and OnTriggerEnter reports through DeathControlPanel only when its own GameObject is that
 * box.
 */
using UnityEngine;

public class BaslangicKutu : MonoBehaviour {

    public BaslangicKutu[] baslangiclar;
    public GameObject baslangicKutu;

    public static BaslangicKutu i;
    bool mesafekontrolyapildi = false;

    void Start () {
        // The array includes this instance, so the nearest-box search can pick itself.
        baslangiclar = FindObjectsOfType<BaslangicKutu>();

        Invoke("BaslangicMesafeKontrol", 0.001f);

        i = this;
    }

    private void BaslangicMesafeKontrol()
    {
        mesafekontrolyapildi = true;

        i = this;

        float enYakinMesafe = float.MaxValue;
        foreach (BaslangicKutu bk in baslangiclar)
        {
            float f_mesafe = Vector3.Distance(bk.transform.position, GameState.gameManagerSingle.m_player.transform.position);            
            Debug.LogWarning("BaslangicKutu: " + bk.name + " " + f_mesafe);

            // The test is strict, so when two boxes are equally close the one earlier in the array
            // is kept.
            if (f_mesafe < enYakinMesafe)
            {
                enYakinMesafe = f_mesafe;
                baslangicKutu = bk.gameObject;
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        NetworkPlayer networkPlayer = col.gameObject.GetComponent<NetworkPlayer>();

        if (networkPlayer != null)
        {
            string nickname = networkPlayer.txtNick.text;
            // Players whose nick text is still the literal "nickname" are ignored.
            if (nickname == "nickname")
            {
                return;
            }

            if (gameObject == baslangicKutu)
            {
                DeathControlPanel.AddDeath(networkPlayer.txtNick.text);
            }
        }

    }


}
