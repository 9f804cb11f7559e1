// The game's wrapper around the app store (MainGame's component), over the UnityEngine.Purchasing stand-in. A paid
// purchase goes through the game's receipt check (GameClient.Check_Google_Receipt -> server -> Menu_MainMenu_Shop.ReceiptResult).
using UnityEngine;
using UnityEngine.Purchasing;

public class UnityIAP : MonoBehaviour
{
    public string _package_name = string.Empty;

    public void PurchaseButtonClick(string product_id)
    {
        Store.Purchase(product_id,
            purchase_token => GameClient.Inst.Check_Google_Receipt(product_id, purchase_token, _package_name),
            () => Debug.Log("UnityIAP purchase failed (not paid) : " + product_id));
    }
}
