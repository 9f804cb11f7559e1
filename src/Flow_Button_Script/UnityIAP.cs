// The game's wrapper around the app store (MainGame's component). The store behind it is a plain stand-in
// (no store SDK here): it answers every purchase unpaid, so nothing is granted. Only a test's own call may set
// TestStoreAnswersPaid; then the purchase is paid and goes through the game's receipt check
// (GameClient.Check_Google_Receipt -> server -> Menu_MainMenu_Shop.ReceiptResult).
using UnityEngine;

public class UnityIAP : MonoBehaviour
{
    public static bool TestStoreAnswersPaid = false;

    public string _package_name = string.Empty;

    public void PurchaseButtonClick(string product_id)
    {
        if (TestStoreAnswersPaid == false)
        {
            Debug.Log("UnityIAP purchase failed (not paid) : " + product_id);
            return;
        }

        string purchase_token = System.Guid.NewGuid().ToString("N");
        GameClient.Inst.Check_Google_Receipt(product_id, purchase_token, _package_name);
    }
}
