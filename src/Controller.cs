using UnityEngine;

[System.Serializable]
public class Controller : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// The play level's flags that the cue ball reads and sets. Player 1 moves first, and both cue
    /// levels start at 1 so that a shot has force.
    /// </summary>
    public static bool fs;
    public static bool foul;
    public static bool p1win;
    public static bool p2win;
    public static bool isGameOver;
    public static bool next;
    public static bool p9;
    public static bool player1 = true;
    public static Vector3 dir;
    public static float power;
    public static float clevel1 = 1;
    public static float clevel2 = 1;

}
