/*
 * Captures the current screen into a texture and hands it to an Android share intent with a fixed
 * title and message.
 */
using UnityEngine;
using System.Collections;

public class ShareController : MonoBehaviour {

    public void ShareScreehshot()
    {
        StartCoroutine(PostScreenshot());
	}

    //Share screenshot
    private IEnumerator PostScreenshot()
    {
        // Reading pixels works only after the frame has rendered, which is why it waits.
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        AndroidSocialGate.StartShareIntent("Bobsleigh via Cardboard",
                                               "Look at me! I am playing in Bobsleigh via Cardboard device!",
                                               tex,
                                               string.Empty);
       
        // The texture is freed right after the share call returns.
        Destroy(tex);
       
    }
}
