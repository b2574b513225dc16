/*
 * Captures the current screen to a PNG in persistent storage and, outside the editor, passes it to
 * Android's share sheet through an ACTION_SEND intent. A capture starts from the generic share
 * button, the showcase button or the in-game share button, which first shows an uploading panel.
 * The buttons are hidden before the capture so they stay out of the image, and ShareScreenshot
 * restores them afterwards. When the uploading panel is still visible at the end, a done panel
 * shows for three seconds and the Facebook button returns fifteen seconds after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShareImageCanvas : MonoBehaviour {

    private bool isProcessing;
    public Image buttonShare;

    public string mensaje;
    public GameObject btnShareShowcase, btnOyunIciPaylasFacebook, OyuniciPaylas, pnlOyuniciPaylasUploading, pnlOyuniciPaylasDone;

    public bool debugMode = true;

    public void ButtonShare() {
        // The button is disabled even when a capture is already running; ShareScreenshot
        // re-enables it when it finishes.
        buttonShare.enabled = false;
        // isProcessing is set before the coroutine's first yield, so a second click in the same
        // frame already sees it.
        if (!isProcessing) {
            StartCoroutine(ShareScreenshot());
        }
    }

    void Start() {
        if ( GameState.OyunMode != OyunMode.Showcase && btnShareShowcase ) {
            btnShareShowcase.SetActive(false);
        }
        if (OyuniciPaylas != null) {
            OyuniciPaylas.SetActive(false);
        }
        if (pnlOyuniciPaylasUploading != null) {
            pnlOyuniciPaylasUploading.SetActive(false);
            // Assumes that whenever the uploading panel is assigned, the done panel is assigned
            // too.
            pnlOyuniciPaylasDone.SetActive(false);
        }

        if (GameState.OyunMode != OyunMode.Showcase && OyuniciPaylas != null) {
            RectTransform rect = OyuniciPaylas.GetComponent<RectTransform>();
            // Outside showcase mode, a panel placed left of its parent's centre is mirrored to the
            // right. For example, x -200 becomes 200, while 150 stays 150.
            if (rect.localPosition.x < 0) {
                Vector3 pos = rect.localPosition;
                pos.x = pos.x * -1;
                rect.localPosition = pos;
            }
        }
    }

    void OyuniciUploadTamamlandi(object gonderen, object veri) {
        print("OyuniciUploadTamamlandi");
        StartCoroutine("OyuniciPaylasTamamlandi");
    }

    IEnumerator OyuniciPaylasTamamlandi() {
        print("OyuniciPaylasTamamlandi");
        pnlOyuniciPaylasUploading.SetActive(false);
        pnlOyuniciPaylasDone.SetActive(true);
        yield return new WaitForSeconds(3);
        pnlOyuniciPaylasDone.SetActive(false);
        yield return new WaitForSeconds(15); // show after 15sec
        btnOyunIciPaylasFacebook.SetActive(true);
    }

    public void On_ButtonShareShowcase() {
        GameState.btnShareShowcase = btnShareShowcase;

        btnShareShowcase.SetActive(false);
        btnOyunIciPaylasFacebook.SetActive(false);
        StartCoroutine(ShareScreenshot());
    }

    public void On_ButtonOyuniciPaylas() {
        btnOyunIciPaylasFacebook.SetActive(false);
        pnlOyuniciPaylasUploading.SetActive(false);
        // The uploading panel stays hidden for 0.3 seconds, then pnlUploadingGoster shows it and
        // starts the capture.
        Invoke("pnlUploadingGoster", 0.3f);
    }

    void pnlUploadingGoster() {
        pnlOyuniciPaylasUploading.SetActive(true);
        StartCoroutine(ShareScreenshot());
    }

    public IEnumerator ShareScreenshot() {
        isProcessing = true;

        // Waiting for the end of the frame lets rendering finish, so ReadPixels copies the
        // completed frame without the buttons that were just hidden.
        yield return new WaitForEndOfFrame();

        // Create a texture the size of the screen, RGB24 format
        int width = Screen.width;
        int height = Screen.height;
        var tex = new Texture2D(width, height, TextureFormat.RGB24, true);

        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        tex.Apply();

        // Encode texture into PNG
        var bytes = tex.EncodeToPNG();
        Destroy(tex);

        // The file is named by local time down to the second, so two captures in the same second
        // write to the same file.
        var destination = System.IO.Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        System.IO.File.WriteAllBytes(destination, bytes);

        if (!Application.isEditor) {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

            intentObject.Call<AndroidJavaObject>("setType", "text/plain");//need
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), string.Empty + mensaje);//need
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");
            // This setType replaces the earlier one, so the intent is sent as image/png.
            intentObject.Call<AndroidJavaObject>("setType", "image/png");
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }

        isProcessing = false;
        buttonShare.enabled = true;
        if ( GameState.OyunMode == OyunMode.Showcase ) {
            btnShareShowcase.SetActive(true);
            btnOyunIciPaylasFacebook.SetActive(true);
        }
        // Only the in-game path makes the uploading panel visible, so only that path leads to the
        // done panel and the delayed Facebook button.
        if (pnlOyuniciPaylasUploading.activeSelf) {
            OyuniciUploadTamamlandi(this, null);
        }
    }
}
