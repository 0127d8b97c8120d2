using UnityEngine;

/// <summary>
/// The player's wallet: "Stars" and "Boosters" balances, each kept in PlayerPrefs under its own name.
/// </summary>
public class StoreManager : MonoBehaviour
{
    public static StoreManager instance;

    public int Stars { get { return PlayerPrefs.GetInt("Stars"); } }

    public int Boosters { get { return PlayerPrefs.GetInt("Boosters"); } }

    void Awake()
    {
        // The first instance becomes the shared one, and any later copy destroys its own object.
        if (!instance) instance = this; else Destroy(gameObject);
        DontDestroyOnLoad(gameObject);
    }

    public void CreditBalance(string currency, int amount)
    {
        PlayerPrefs.SetInt(currency, PlayerPrefs.GetInt(currency) + amount);
        Debug.Log("Credited " + amount + " " + currency);
    }

    public void DebitBalance(string currency, int amount)
    {
        PlayerPrefs.SetInt(currency, PlayerPrefs.GetInt(currency) - amount);
        Debug.Log("Debited " + amount + " " + currency);
    }

    // Set by the infinite boosters purchase, in the shop or through Purchaser.
    public bool hasInfiniteBooster()
    {
        return PlayerPrefs.GetInt("infiniteBoosters") == 1;
    }
}
