using Store;
using UnityEngine;

/// <summary>
/// In-app purchases: restoring asks the store for the products bought earlier.
/// </summary>
public class InAppMagager : MonoSingleton<InAppMagager>
{
    public void RestorePurchases()
    {
        InAppStore.RestorePurchases(products =>
        {
            if (products.Contains(ShopType.isAds.ToString()))
            {
                PlayerPrefs.SetInt("AdsRemove", 1);
            }
        });
    }
}
