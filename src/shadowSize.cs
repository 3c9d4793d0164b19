/*
 * When the stored GIANT_GOAT flag is 1, multiplies this object's projector far clip plane by four
 * at start, if it has a projector.
 */
using UnityEngine;

public class shadowSize : MonoBehaviour {

    private Projector projector;

    void Start() {
        if (PlayerPrefs.HasKey("GIANT_GOAT") && PlayerPrefs.GetInt("GIANT_GOAT") == 1) {
            projector = gameObject.GetComponent<Projector>();
            if (projector != null) {
                projector.farClipPlane = projector.farClipPlane * 4.0f;
            }
        }
    }

}
