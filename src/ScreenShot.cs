/*
 * Captures the screen to a PNG file and passes its path to a callback once the capture is done.
 * Take grabs the whole screen and reports after a fixed half-second wait; TakeRect reads a pixel
 * rectangle at the end of a frame, replaces the previous file and polls until it exists. Both run
 * as coroutines on one persistent object made on first use.
 */
using UnityEngine;
using System.Collections;

public class ScreenShot : MonoBehaviour {
    private static ScreenShot _instance;
    private string fileNameNormal = "screenShotNormal.png";
    private string fileNameRect = "screenShotRect.png";
    
    public static ScreenShot Instance
    {   
        get
        {  
            if (_instance == null)
            {
             _instance = new GameObject ("ScreenShot").AddComponent<ScreenShot>();
             DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    public void Take(System.Action<string> callback) {
        StartCoroutine(_takePicture((path) => { 
            callback(path);
        }));
    }

    IEnumerator _takePicture(System.Action<string> callback) { 
        Application.CaptureScreenshot(fileNameNormal);
        // The half-second wait gives the capture time to be written; the path is passed on without
        // checking that the file exists.
        yield return new WaitForSeconds(0.5f);
        callback(_getNormalScreenShotPath());
    }

    public void TakeRect(Rect rect, System.Action<string> callback) {
        StartCoroutine(_takeRect(rect, (path) => {
            Debug.Log("path:"+path);
            callback(path);
        }));
    }

    IEnumerator _takeRect(Rect rect, System.Action<string> callback) { 
        // ReadPixels reads the current frame buffer, which is complete only after rendering, so
        // the read waits for the end of the frame.
        yield return new WaitForEndOfFrame();

        // Width and height are truncated to whole pixels, and RGB24 drops alpha.
        var Tex = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        Tex.ReadPixels(rect, 0, 0);
        Tex.Apply();
        
        byte[] pngData = Tex.EncodeToPNG();
        Destroy(Tex);
        var screenShotPath = _getRectScreenShotPath();
        // The old file is removed and the loop waits frame by frame until it is gone, so the
        // existence check after writing cannot see the previous capture.
        System.IO.File.Delete(screenShotPath);
        while (true)
        {
            if (System.IO.File.Exists(screenShotPath))
            {
                yield return 0;
            }
            else
            {
                break;
            }
        }
        
        System.IO.File.WriteAllBytes(screenShotPath, pngData);
        
        // Gives up after about half a second of frames without the file and reports null instead
        // of a path.
        float timer = 0;

        while (true)
        {
            if (System.IO.File.Exists(screenShotPath))
            {
                callback(screenShotPath);
                break;
            }
            else
            {
                timer += Time.deltaTime;
                if (timer > 0.5f)
                {
                    callback(null);
                    break;
                }
            }

            yield return 0;
        }
    }

    string _getNormalScreenShotPath() { 
        return Application.persistentDataPath + "/" + fileNameNormal;
    }

    string _getRectScreenShotPath() { 
        return Application.persistentDataPath + "/" + fileNameRect;
    }
}
