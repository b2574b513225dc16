/*
 * Stores the assigned object's starting rotation in Start; nothing reads it afterwards.
 */
using UnityEngine;

public class TouchRotate : MonoBehaviour
{
    public GameObject go;
    Quaternion rotStart;

    void Start()
    {
        rotStart = this.go.transform.rotation;
    }

    void Update()
    {
    }
}
