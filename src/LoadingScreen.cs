/*
 * Survives scene loads and covers the whole screen with loadingTexture during frames when
 * Application.isLoadingLevel is true. Awake also resets the UINumber preference to 0, the value
 * MainMenuBttn_Click.LoadUI treats as the main menu.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
    public Texture loadingTexture;
    private bool loading = true;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        PlayerPrefs.SetInt("UINumber", 0);

    }

    void Update()
    {
        if (Application.isLoadingLevel)
        {
            loading = true;
        }
        else
        {
            loading = false;
        }
    }

    void OnGUI()
    {
        if (loading)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadingTexture, ScaleMode.StretchToFill);
        }
    }
}
