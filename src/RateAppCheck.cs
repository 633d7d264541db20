/*
 * Shows the rate popup once the start count reaches the next ask threshold, unless asking has been
 * stopped; otherwise removes only this component.
 */
using UnityEngine;

public class RateAppCheck : MonoBehaviour
{

    [SerializeField]
    private GameObject rateAppPopup;

    void Start()
    {
        if(!GSettings.instance.stopRateAsk && GSettings.instance.startCount >= GSettings.instance.nextRateAsk){
            rateAppPopup.SetActive(true);
        }
        else{
            Destroy(this);
        }
    }

}
