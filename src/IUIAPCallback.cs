/*
 * Receives UIAPManager's results: initialize, restore, purchase and consume failures, restore's
 * end, each processed purchase.
 */
using UnityEngine.Purchasing;

/// <summary>
/// UIAPManagerの結果を受け取るI/F。
/// </summary>
public interface IUIAPCallback
{
    void InitializeFailed();

    void RestoreFailed();

    void RestoreFinesh(bool result);

    void PurchaseFailed(UIAPManager.ERRORCODE errorCode);

    void ConsumFailed();

    void ProcessPurchase(PurchaseEventArgs args);
}
