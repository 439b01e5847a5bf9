using UnityEngine;

public class selectEffect : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Target is the start scale plus 0.03 (1 becomes 1.03); pingPong eases back every 0.7s.
        iTween.ScaleTo(gameObject, iTween.Hash(
            "x", (gameObject.transform.localScale.x + 0.03f),
            "y", (gameObject.transform.localScale.y + 0.03f),
            "time", 0.7f,
            "easetype", iTween.EaseType.easeInOutSine,
            "loopType", iTween.LoopType.pingPong
            ));
    }

    // Update is called once per frame
    void Update () {
	
	}
}
