/*
 * Opens and closes an info panel when the key stored in GameManager.GM.ocib is pressed.
 */
using UnityEngine;

public class InfoBoxOpenClose : MonoBehaviour
{
    public GameObject InfoBoxUI;
    /// <summary>
    /// This flag is static, so every instance shares it and other scripts can read it. Start sets
    /// it to false so that each scene begins with the panel closed.
    /// </summary>
    public static bool InfoBoxOpen = false;

    public void OpenInfoBox()
    {
        InfoBoxUI.SetActive(true);
        InfoBoxOpen = true;
    }
    public void CloseInfoBox()
    {
        InfoBoxUI.SetActive(false);
        InfoBoxOpen = false;
    }
    public void Start()
    {
        InfoBoxUI.SetActive(false);
        InfoBoxOpen = false;
    }
    void Update()
    {
        if (Input.GetKeyDown(GameManager.GM.ocib))
        {
            if (InfoBoxOpen == false)
            {
                OpenInfoBox();
            }
            else
            {
                CloseInfoBox();
            }
        }
    }
}
