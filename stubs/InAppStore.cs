// Stand-in for the app store's in-app purchases: no store is reached, and every purchase answers unpaid
// unless a test itself sets paid.
using UnityEngine;

public static class InAppStore
{
    public static bool paid;

    public static bool BuyItem(string itemId)
    {
        Debug.Log("Store: " + itemId + (paid ? " bought" : " not paid"));
        return paid;
    }
}
