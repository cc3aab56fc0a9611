/*
 * Downloads one AssetBundle at a time through Unity's cache and keeps the prefab from it for later
 * spawning. MainCall reads a saved patch index from PlayerPrefs, creating it at 0 if it is absent,
 * and starts DownloadAndCache with that index. The coroutine stores the loaded GameObject in
 * Patches at the same index and advances the saved index for the next call. Patch1 to Patch5 each
 * spawn the prefab from slots 0 to 4, but only once it has loaded, and place it at the matching
 * entry of Positions.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CachingLoadExample : MonoBehaviour
{
    public string[] BundleURL;
    public string[] AssetName;
    public int version;
    public Text text;
    public GameObject []Patches;
    public Vector3[] Positions;
    public bool isloading;
    public static CachingLoadExample Instance;

    /// <summary>
    /// Only the first instance registers itself and survives scene loads. Later copies stay in
    /// their scene but never replace Instance.
    /// </summary>
    void  Start(){
        if (Instance == null) {

            Instance = this;
            DontDestroyOnLoad (gameObject);
        }
    }

    public void MainCall(){
        if(!PlayerPrefs.HasKey("PatchToBeDownload"))
        {
            PlayerPrefs.SetInt("PatchToBeDownload", 0);
        }

        StartCoroutine (DownloadAndCache (PlayerPrefs.GetInt ("PatchToBeDownload")));
        Debug.Log ("Startttttt");
    }

    IEnumerator DownloadAndCache (int PatchNum) {

        Debug.Log (PatchNum);
        // Wait for the Caching system to be ready
        while (!Caching.ready)
        {
            // isloading stays true while the cache is not ready. It is cleared only after a
            // download returns without error.
            isloading = true;
            yield return null;
        }

        // Load the AssetBundle file from Cache if it exists with the same version or download and store it in the cache
        using (WWW www =  WWW.LoadFromCacheOrDownload(BundleURL[PatchNum], version))
        {

            yield return www;
            if (www.error != null)
                throw new Exception("WWW download had an error:");
            AssetBundle bundle = www.assetBundle;


            isloading = false;


            // The saved index cycles 0, 1, 2, 3, 4, 5 and then back to 0: at 4 the test passes and
            // it becomes 5, and at 5 the test fails and it resets. It only moves after an
            // error-free download, because an error throws before this point.
            if (PlayerPrefs.GetInt("PatchToBeDownload") <= 4) {

                PlayerPrefs.SetInt ("PatchToBeDownload", PlayerPrefs.GetInt("PatchToBeDownload") + 1);
                Debug.Log ("Patch = " + PlayerPrefs.GetInt ("PatchToBeDownload"));

            } else {

                PlayerPrefs.SetInt ("PatchToBeDownload", 0);
               
            }


            // Unload(false) below releases the bundle but keeps this already loaded prefab, so the
            // asset has to be taken out first.
            Patches [PatchNum] = bundle.LoadAsset (AssetName [PatchNum], typeof(GameObject)) as GameObject;

            // Unload the AssetBundles compressed contents to conserve memory
            bundle.Unload(false);

        } // memory is freed from the web stream (www.Dispose() gets called implicitly)


    }



    public void Patch1()
    {
        if (Patches [0] != null) {

            // Spawned at this object's position, then moved to Positions[0] and given a fixed yaw
            // and scale. Patch2 and Patch4 keep the identity rotation.
            GameObject P1 = (GameObject)Instantiate (Patches [0], gameObject.transform.position, Quaternion.identity);
            P1.transform.position = Positions [0];
            P1.transform.eulerAngles = new Vector3 (0, -90f, 0);
            P1.transform.localScale = new Vector3 (110.3781f, 110.3781f, 110.3782f);
        }

    }

    public void Patch2()
    {
        if (Patches [1] != null) {
            GameObject P2 = (GameObject)Instantiate (Patches [1], gameObject.transform.position, Quaternion.identity);
            P2.transform.position = Positions [1];
            P2.transform.localScale = new Vector3 (110.3782f, 110.3781f, 110.3781f);
        }

    }
    public void Patch3()
    {
        if (Patches [2] != null) {

            GameObject P3 = (GameObject)Instantiate (Patches [2], gameObject.transform.position, Quaternion.identity);
            P3.transform.eulerAngles = new Vector3 (0, 90.00001f, 0);
            P3.transform.position = Positions [2];
            P3.transform.localScale = new Vector3 (110.3781f, 110.3781f, 110.3782f);
        }
    }


    public void Patch4()
    {
        if (Patches [3] != null) {
            GameObject P4 = (GameObject)Instantiate (Patches [3], gameObject.transform.position, Quaternion.identity);
            P4.transform.position = Positions [3];
            P4.transform.localScale = new Vector3 (110.3782f, 110.3781f, 110.3781f);
        }
    }

    public void Patch5()
    {
        if (Patches [4] != null) {
            GameObject P5 = (GameObject)Instantiate (Patches [4], gameObject.transform.position, Quaternion.identity);
            P5.transform.eulerAngles = new Vector3 (0, 270, 0);
            P5.transform.position = Positions[4];
            P5.transform.localScale = new Vector3 (110.3781f, 110.3781f, 110.3782f);
        }
    }
}
