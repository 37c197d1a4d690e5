/*
 * Counts frames and destroys its object once more than maxtimes have passed, optionally turning it
 * to face the main camera each frame.
 */
using UnityEngine;

public class destroylater : MonoBehaviour {
    int times;
    public int maxtimes;
    public bool camlookat;
	// Update is called once per frame
	private void Update () {
        times += 1;

        if (camlookat)
        {
            if (Camera.main)
            {
                this.gameObject.transform.LookAt(Camera.main.transform);
            }
        }
        if (times > maxtimes)
        {
            DestroyImmediate(this.gameObject);
        }
    }
}
