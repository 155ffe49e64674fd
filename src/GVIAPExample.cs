/*
 * Sample handlers that show purchase results in a UI text: a restore result as its ToString
 * summary, or a fixed success or failure message.
 */
using GVNativeIAP;
using UnityEngine;
using UnityEngine.UI;

public class GVIAPExample : MonoBehaviour
{
    public Text responseText;
    int first = 5;
    int second = 10;

    void Start()
    {
    }

    public void callThisEventResponse(IAPRestoreIDs obj)
    {
        responseText.text = obj.ToString();
    }

    public void itemPurchaseSuccess()
    {
        responseText.text = "Item Purchase Successfully";
    }

    public void itemPurchaseFail()
    {
        responseText.text = "Fail To Purchase Item";
    }

}
