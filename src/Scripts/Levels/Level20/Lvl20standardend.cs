/*
 * Makes the mouse cursor visible when CursorVisible is called.
 */
using UnityEngine;

public class Lvl20standardend : MonoBehaviour
{
    public void CursorVisible()
    {
        Cursor.visible = true;
    }
}
