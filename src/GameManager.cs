/*
 * Keeps the chosen character and cloth indexes and an ad flag in one lazily created instance that
 * scene loads leave untouched.
 */
using UnityEngine;

public class GameManager  {
    private static GameManager instance;
    public int ClothId;
    public int CharacterId;
    public bool isShowAd;
    GameManager()
    {
    }

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }
}
