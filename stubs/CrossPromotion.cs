// Stand-in for the cross-promotion ad service: no icon is drawn, each call only logs what would
// be shown or hidden.
using UnityEngine;

public class CrossPromotion : MonoBehaviour
{
    public void showCPIcon()
    {
        Debug.Log("CrossPromotion: icon shown");
    }

    public void hideCPIcon()
    {
        Debug.Log("CrossPromotion: icon hidden");
    }
}
