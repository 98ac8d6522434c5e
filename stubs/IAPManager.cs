// Stand-in for the store (in-app purchases are not to be had here). No payment is ever taken, so
// every purchase answers unpaid and grants nothing.
using UnityEngine;

public class IAPManager : MonoBehaviour
{
    public static IAPManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void BuyGold()
    {
        Unpaid("50000 coins");
    }

    public void BuyGem()
    {
        Unpaid("gems");
    }

    public void BuyNoAd()
    {
        Unpaid("no ads");
    }

    private void Unpaid(string product)
    {
        Debug.Log("Store stand-in: " + product + " not paid, nothing granted");
    }
}
