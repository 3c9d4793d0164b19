/*
 * Tints the skinned mesh's material from three saved RGB floats, or white if any of the three keys
 * is missing. When DISCO_GOAT is 1, a repeating call replaces the colour with a random one every
 * 0.1 s for as long as the object lives.
 */
using UnityEngine;

public class SetColorFromPrefs : MonoBehaviour
{
    private SkinnedMeshRenderer renderer;

    private Color goatColor;
	
    private bool discoGoat;

    private void Start()
    {
        renderer = gameObject.GetComponent<SkinnedMeshRenderer>();

        getSavedColor();

        discoGoat = false;

        if (PlayerPrefs.HasKey("DISCO_GOAT") && PlayerPrefs.GetInt("DISCO_GOAT") == 1)
        {
            goatColor = new Color(Random.value, Random.value, Random.value);
            discoGoat = true;

            InvokeRepeating("randomColorChange", 0.1f, 0.1f);
        }
    }

    private void randomColorChange()
    {
        // Only r, g and b change; alpha keeps the value from the colour built in Start.
        goatColor.r = Random.value;
        goatColor.g = Random.value;
        goatColor.b = Random.value;

        renderer.material.color = goatColor;
    }

    private void getSavedColor()
    {
        if(PlayerPrefs.HasKey("GOAT_COLOR_R") && PlayerPrefs.HasKey("GOAT_COLOR_G") && PlayerPrefs.HasKey("GOAT_COLOR_B"))
        {
            goatColor = new Color(PlayerPrefs.GetFloat("GOAT_COLOR_R"), PlayerPrefs.GetFloat("GOAT_COLOR_G"), PlayerPrefs.GetFloat("GOAT_COLOR_B"));
        }
        else
        {
            goatColor = Color.white;
        }

        renderer.material.color = goatColor;
    }
}
