/*
 * Holds the product ids and grants purchases directly. The instance set in Awake gives access from
 * elsewhere. BuyProductID compares the id by ordinal match: skip10 stores a skip count of 10 and
 * refreshes the menu's skip text, and premium saves the unlock and notifies the map scene. Ids
 * that match neither do nothing.
 */
using UnityEngine;
using System;

public class IAPManager : MonoBehaviour
{
    public static IAPManager Instance { set; get; }
    
    public static string PRODUCT_PREMIUM = "premium";
    
    public string PRODUCT_SKIP_10 = "skip10";

    void Awake()
    {
        Instance = this;
    }


    void Start()
    {
    }

    public void InitializePurchasing()
    {
        IsInitialized();
    }

    private bool IsInitialized()
    {
        return true;
    }


    public void buySkip10(){
        BuyProductID(PRODUCT_SKIP_10);
    }

    public void buyPremium(){
        BuyProductID(PRODUCT_PREMIUM);
    }

    void BuyProductID(string productId)
    {
       

        if (string.Equals(productId, PRODUCT_SKIP_10, StringComparison.Ordinal))
        {
            GameManager.getInstance.saveSkipLevelCount(10);
            // Both branches find their UI objects with FindObjectOfType, so that object has to be
            // in the loaded scene.
            FindObjectOfType<MenuWindow>().prepareSkipText();
        }
        else if (string.Equals(productId, PRODUCT_PREMIUM, StringComparison.Ordinal))
        {
            GameManager.getInstance.savePremiumUnlocked();
            FindObjectOfType<MapScene>().purchasePremium();
        }

        
    }

    
}      
