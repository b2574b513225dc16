/*
 * Turns the loading icon in fixed steps: nextAngle degrees each rotateTime seconds, e.g. 30
 * degrees every 0.1 s is a full turn in about 1.2 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingRotate : MonoBehaviour
{
    public RectTransform loadingIcon;
    public float rotateTime;
    public float nextAngle;

    private float startTime;
    // Use this for initialization
    void Start()
    {
        startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if ((Time.time - startTime) >= rotateTime)
        {
            Vector3 tempRotateAngle = loadingIcon.localEulerAngles;
            tempRotateAngle.z += nextAngle;
            loadingIcon.localEulerAngles = tempRotateAngle;
            // The timer restarts from the frame that made the step, so any time past rotateTime is
            // dropped.
            startTime = Time.time;
        }
    }
}
