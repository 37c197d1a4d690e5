using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Trailing bar that shrinks toward hpbar's x scale at 1 unit per second. It never grows back.
/// </summary>
public class smoothhp : MonoBehaviour {
    public RectTransform hpbar;
    RectTransform rec;
    // Use this for initialization
    void Start () {
        rec = GetComponent<RectTransform>();
    }
	
	// Update is called once per frame
	void Update () {
        // Can drop past hpbar by up to one frame's step before it stops.
        if (rec.localScale.x > hpbar.localScale.x)
        {
            Vector3 vec = rec.localScale - new Vector3(Time.deltaTime,0,0);
            this.transform.localScale = vec;
        }
	}
}
