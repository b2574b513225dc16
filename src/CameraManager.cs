/*
 * Switches the player view between first-person and third-person. changeCameraMode first turns off
 * both views, the cape and player renderers, and the first-person arm and knife objects. It then
 * turns on only the set for the chosen mode and records that mode. toggleCameraMode flips between
 * the two modes, and Start fills camFps and camTps before forcing first-person, since
 * changeCameraMode uses them.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {

    public enum CameraMode { Fps=0, Tps=1}

    public GameObject cam_fps;
    public Camera camFps;

    public GameObject cam_tps;
    public Camera camTps;

    public GameObject go_tpsmodel;

    public CameraMode activeMode;

    public MeshRenderer rend_cape;
    public SkinnedMeshRenderer rend_player;

    //EKştra objeler

    public GameObject go_fpseller;
    public GameObject go_fpsbicak;

	// Use this for initialization
	void Start () {
        camFps = cam_fps.GetComponent<Camera>();
        camTps = cam_tps.GetComponent<Camera>();
        changeCameraMode(CameraMode.Fps);
    }

    public void changeCameraMode(CameraMode mode)
    {
        // The first-person view is hidden by disabling its Camera component. The third-person view
        // is hidden by deactivating its whole GameObject.
        camFps.enabled = false;
        cam_tps.SetActive(false);

        rend_cape.enabled = false;
        rend_player.enabled = false;

        go_fpseller.SetActive(false);
        go_fpsbicak.SetActive(false);

        // A mode other than Fps or Tps would leave everything off while still being recorded as
        // active.
        if(mode == CameraMode.Fps)
        {
            go_fpseller.SetActive(true);
            go_fpsbicak.SetActive(true);
            camFps.enabled = true;
        }else if(mode == CameraMode.Tps)
        {
            cam_tps.SetActive(true);

            rend_cape.enabled = true;
            rend_player.enabled = true;

            go_tpsmodel.SetActive(true);
        }

        activeMode = mode;
    }
	
    public void toggleCameraMode()
    {
        if(activeMode == CameraMode.Fps)
        {
            changeCameraMode(CameraMode.Tps);
        }else if(activeMode == CameraMode.Tps)
        {
            changeCameraMode(CameraMode.Fps);
        }
    }
}
