/*
 * Moves and dresses a player model using target values held in public fields. Update eases the
 * transform toward those targets, in world space or, while parented to a moving platform, in local
 * space, and then passes the result to an MpGroundCheck. SetParent keeps str_parent and the
 * transform parent in step, and IsOnMovingPlatform reads str_parent to choose the space. afkCheck
 * hides the model when the target has stopped changing, and the Ayarla methods turn on visuals
 * that Start hides.
 */
using UnityEngine;
using UnityEngine.UI;
using SocketIO;

public class NetworkPlayer : MonoBehaviour
{
    /// <summary>
    /// World-space goal for Update while off a platform; afkCheck compares it with lastPos.
    /// </summary>
    public Vector3 targetPos;
    public Vector3 newpos;
    public Vector3 newposl;
    /// <summary>
    /// Goal relative to the platform parent, used instead of targetPos while str_parent is not "-".
    /// </summary>
    public Vector3 targetLocalPos;
    public Vector3 lastParentPos = Vector3.zero;
    public Quaternion targetRot;
    /// <summary>
    /// Beyond this distance (8 units by default) Update snaps to the target instead of easing
    /// toward it.
    /// </summary>
    public float interpDistance = 8f;
    Network net;
    public Text txtNick;
    public Image imgRank;
    public GameObject goNickbg;
    public GameObject goCape;
    public GameObject goPlayerEffect;
    public MpGroundCheck mpgc;
    public ItemBilgiCapeMaterials itemBilgiCapeMats;
    /// <summary>
    /// Key into PlatformCatcher.i.platforms, or "-" for none; any other value, including empty or
    /// null, counts as being on a platform.
    /// </summary>
    public string str_parent;
    public bool parentChanged;

    /// <summary>
    /// Seconds between afkCheck runs; the first run also waits this long after Start.
    /// </summary>
    float afkCheckInterval = 90;  //fazla yalnız kaldıysa kendi kendini sakla

    void Start()
    {
        // The nick, rank, backdrop, cape and every effect child start hidden; CanvasAyarla,
        // CapeAyarla and PlayerEffectAyarla turn them on.
        this.txtNick.gameObject.SetActive(false);
        this.imgRank.gameObject.SetActive(false);
        this.goNickbg.SetActive(false);
        this.goCape.SetActive(false);

        for (int i = 0; i < goPlayerEffect.transform.childCount; i++)
        {
            GameObject go = goPlayerEffect.transform.GetChild(i).gameObject;
            if (go != null)
            {
                go.SetActive(false);
            }
        }

        net = FindObjectOfType<Network>();
        mpgc = GetComponent<MpGroundCheck>();
        InvokeRepeating("afkCheck", this.afkCheckInterval, this.afkCheckInterval);
    }

    /// <summary>
    /// Reparents only when the key changes. If the platform table is missing or lacks the key, it
    /// returns before storing p, so str_parent keeps the old key and a later call with the same p
    /// retries.
    /// </summary>
    public void SetParent(string p)
    {
        if (this.str_parent != p)
        {
            Debug.LogWarning("str_parent != p");
            if (p!="-") {
                if (PlatformCatcher.i.platforms == null)
                {
                    Debug.LogWarning("SetParent: PlatformCatcher.i.platforms == null");
                    return;
                }
                else if (!PlatformCatcher.i.platforms.ContainsKey(p))
                {
                    Debug.LogWarning("SetParent: !PlatformCatcher.i.platforms.ContainsKey(p): " + p);
                    return;
                }
                Debug.LogWarning("SetParent: transform.parent = PlatformCatcher.i.platforms[p]");
                this.transform.parent = PlatformCatcher.i.platforms[p];
            } else {
                this.transform.parent = null;
                Debug.LogWarning("SetParent: transform.parent = null");
            }
        }
        this.str_parent = p;
    }

    public Vector3 lastPos;
    public GameObject playerModel;
    public GameObject playerCanvas;
    void afkCheck()
    {
        Debug.LogWarning("afkCheck: " + Time.time);
        // Hides the player when targetPos has not changed since the previous check, 90 seconds
        // earlier by default, then records the current target for the next comparison.
        if (this.lastPos == this.targetPos)
        {
            this.playerModel.SetActive(false);
            this.playerCanvas.SetActive(false);
        }
        else
        {
            this.playerModel.SetActive(true);
            this.playerCanvas.SetActive(true);
        }
        this.lastPos = this.targetPos;
    }

    public bool IsOnMovingPlatform()
    {
        if (this.str_parent == "-")
        {
            return false;
        }
        return true;
    }

    void Update()
    {
        // After afkCheck hides the model, this skips all easing and ground-check updates until a
        // new targetPos arrives; every other frame shows the model again.
        if (this.targetPos == this.lastPos && !this.playerModel.activeSelf)
        {
            //KORU EDILEBILIR BURAYA GIRMEMELI
            return;
        }
        this.playerModel.SetActive(true);
        this.playerCanvas.SetActive(true);

        bool onmovingpl = IsOnMovingPlatform();

        if (!onmovingpl)
        {
            Vector3 toTarget = this.targetPos - this.transform.position;
            if (toTarget.magnitude < this.interpDistance)
            {
                // Per-frame easing factor: at 60 fps deltaTime is about 0.0167, which gives 0.083
                // and closes about 8% of the gap; at 10 fps the value 0.5 is clamped to 0.45.
                float smoothing = Mathf.Clamp((Time.deltaTime * 5), 0, 0.45f);

                newpos = Vector3.Lerp(this.transform.position, targetPos, smoothing);

                // Height eases at twice that rate (0.167 at 60 fps), so vertical moves catch up
                // faster than horizontal ones.
                newpos.y = Mathf.Lerp(transform.position.y, targetPos.y, (smoothing * 2));

                this.transform.position = newpos;

                this.transform.rotation = Quaternion.Lerp(this.transform.rotation, targetRot, smoothing);
            }
            else
            {
                //PLATFORM GORUNMEZ OLUYOR. KOPUYOR-MI?
                this.transform.rotation = targetRot;
                this.transform.position = targetPos;
            }
        }

        if (onmovingpl)
        {
            // Works in the parent's local space, so the player rides the platform and only the
            // offset on it is smoothed.
            Vector3 toTarget = this.targetLocalPos - this.transform.localPosition;
            if (toTarget.magnitude < this.interpDistance)
            {
                // Slower than off a platform: about 0.0167 at 60 fps, with height at 0.033.
                float smoothing = Mathf.Clamp(Time.deltaTime * 1f, 0, 0.45f);
                newposl = Vector3.Lerp(this.transform.localPosition, targetLocalPos, smoothing);

                newposl.y = Mathf.Lerp(this.transform.localPosition.y, targetLocalPos.y, (smoothing * 2));

                this.transform.localPosition = newposl;

                // Rotation is still eased in world space toward the same targetRot.
                this.transform.rotation = Quaternion.Lerp(this.transform.rotation, targetRot, smoothing);
            }
            else
            {
                //PLATFORM GORUNMEZ OLUYOR. KOPUYOR-MI?
                this.transform.localPosition = targetLocalPos;
                this.transform.rotation = targetRot;
            }
        }

        // Every frame that is not skipped hands the final transform and platform flag to the
        // ground checker.
        mpgc.SetLocalPosition(this.transform.localPosition);
        mpgc.SetPosition(this.transform.position);
        mpgc.SetRotation(this.transform.rotation);
        mpgc.SetIsOnMovingPlatform(onmovingpl);
    }

    public void CanvasAyarla(string nick, string rank_str, int rank_id, int score)
    {
        Debug.Log("CanvasAyarla");
        this.txtNick.text = nick;
        this.txtNick.gameObject.SetActive(true);
        this.goNickbg.SetActive(true);

        // rank_id indexes this array directly, so a non-zero id must be below its length or an
        // IndexOutOfRangeException is thrown.
        Sprite[] sprites = ScoreBoardManager.i.replaceImages;

        if (rank_id == 0)
        {
            this.imgRank.gameObject.SetActive(false);
        }
        else
        {
            //new rank system
            this.imgRank.sprite = sprites[rank_id];
            this.imgRank.gameObject.SetActive(true);
        }
    }

    public void PlayerEffectAyarla(string playereffect_str)
    {
        Debug.LogWarning("TODO: NetworkPlayer PlayerEffectAyarla: " + playereffect_str);

        int id = 0;
        // Ids count from 1 up to the number of effect children, so "3" activates child index 2;
        // "0" does nothing, and ids above the child count only log.
        if (int.TryParse(playereffect_str, out id))
        {
            if (id == 0)
            {
                return;
            }
            Transform t = id <= goPlayerEffect.transform.childCount ? goPlayerEffect.transform.GetChild(id - 1) : null;
            if (t != null)
            {
                t.gameObject.SetActive(true);
            }
            else
            {
                Debug.LogWarning("t null HATA PlayerEffectAyarla: " + playereffect_str);
            }
        }
        else
        {
            Debug.LogWarning("parse HATA PlayerEffectAyarla: " + playereffect_str);
        }
    }



    /// <summary>
    /// A numeric id picks a cape material after wrapping by the material count; 0, a non-number, or
    /// an id that wraps to 0 hides the cape.
    /// </summary>
    internal void CapeAyarla(string cape_str)
    {
        int id = 0;
        if (int.TryParse(cape_str, out id))
        {
            //numerik cape id se
            Material[] cMats = itemBilgiCapeMats.MaterialsCape;
            Debug.Log("itemBilgiCapeMats.MaterialsCape: " + itemBilgiCapeMats.MaterialsCape);
            Debug.Log("cape_str numerik cape mat ayarlaniyor. cape_id: " + id);
            Debug.Log("CapeMaterials.Length: " + cMats.Length);

            if (id == 0)
            {
                goCape.SetActive(false);
            }
            else
            {
                //modulo
                id = id % cMats.Length;

                // With 5 materials, id 7 wraps to 2 and uses cMats[2], while id 10 wraps to 0 and
                // hides the cape, so index 0 is never applied.
                if (id > 0)
                {
                    goCape.SetActive(true);

                    MeshRenderer mRend = goCape.GetComponent<MeshRenderer>();
                    Debug.Log("cape_id degistiriliyor: " + id);
                    // sharedMaterials returns a copy of the array, so slot 0 is changed in the
                    // copy and the whole array is assigned back; the other slots keep their
                    // materials.
                    Material[] mats = mRend.sharedMaterials;
                    mats[0] = cMats[id];
                    mRend.materials = mats;
                }
                else
                {
                    goCape.SetActive(false);
                }
            }
        }
        else
        {
            goCape.SetActive(false);
            Debug.Log("cape_str numerik degil goCape kapa");
        }
    }

}
