/*
 * Registers itself with InAppPurchasing on Start. Press requests the remove_ads item, and
 * RemoveAds hides the button, stops ads and saves showAds as false.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoveAdsButton : MonoBehaviour
{

    [SerializeField]
    private Button button;
    [SerializeField]
    private RectTransform buttonRT;

    void Start(){
        InAppPurchasing.instance.removeAdsButton = this;
    }

    public void Press(){
        InAppPurchasing.instance.BuyItem("remove_ads");
    }
    
    public void RemoveAds(){
        buttonRT.gameObject.SetActive(false);
        AdLoader.instance.DisableAds();
        GSettings.instance.showAds = false;
        SaveAndLoad.SaveSettings();
    }
}
