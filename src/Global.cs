/*
 * Static fields carry mode, player countries and names from the menu into play.
 */
using UnityEngine;

[System.Serializable]
public class Global : UnityEngine.MonoBehaviour
{
    public static int mode;
    public static int Player1Country;
    public static int Player2Country;
    public static string name1;
    public static string name2;

}
