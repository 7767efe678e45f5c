/*
 * Applies the saved anti-aliasing level at start, defaulting to and saving 2, and saves each
 * dropdown change.
 */
using UnityEngine;
using UnityEngine.UI;

public class QualityScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Dropdown d = GetComponent<Dropdown>();
        if (PlayerPrefs.HasKey("Quality"))
        {
            // The dropdown index is used directly as the anti-aliasing sample count, so index 2
            // means 2x.
            int i = PlayerPrefs.GetInt("Quality", 2);//2=2x

            QualitySettings.antiAliasing = i;
            d.value = i;
        }
        else
        {
            QualitySettings.antiAliasing = 2;
            PlayerPrefs.SetInt("Quality", 2);
            d.value = 2;
        }

    }

    public void OnValueChanged(Dropdown target)
    {
        QualitySettings.antiAliasing = target.value;
        PlayerPrefs.SetInt("Quality", target.value);
    }

}
